// Stand-in for the Unity engine, not the engine: the host side that runs frames, loads levels and
// holds the scene. Its public calls are for the example and the tests only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal class Timer { public MonoBehaviour owner; public string method; public double due; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }

		/// <summary>
		/// Fixed at 0.02 s; Unity uses the same default but lets Time.fixedDeltaTime change it.
		/// </summary>
		internal const float fixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		private static readonly List<string> levelNames = new List<string>();
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<KeyValuePair<string, int>> screenshots = new List<KeyValuePair<string, int>>();
		internal static string pendingLevel;
		private static double fixedTime;
		internal static int frameCount;

		public static void Level(string name, Action build)
		{
			levelIndex(name);
			builders[name] = build;
		}

		// A prefab stays out of the scene: it is only copied by Instantiate.
		public static GameObject Prefab(GameObject original)
		{
			original.prefab = true;
			foreach (Transform child in original.transform.children) {
				Prefab(child.gameObject);
			}
			return original;
		}

		public static void Touch(int fingerId, float x, float y) { Input.held[fingerId] = new Vector2(x, y); }

		public static void Lift(int fingerId)
		{
			Input.held.Remove(fingerId);
			Input.lifted.Add(fingerId);
		}

		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static void Run(float seconds, float frameLength = fixedStep)
		{
			for (int frames = (int)Math.Round(seconds / frameLength); frames > 0; frames--) {
				Frame(frameLength);
			}
		}

		public static void Frame(float frameLength = fixedStep)
		{
			frameCount++;
			Input.beginFrame();
			float scaled = frameLength * Time.timeScale;
			foreach (MonoBehaviour b in behaviours(false)) {
				b.started = true;
				call(b, "Start", null);
			}
			fixedTime += scaled;
			while (fixedTime >= fixedStep - 1e-6) {
				fixedTime -= fixedStep;
				Time.deltaTime = fixedStep;
				send("FixedUpdate");
				Physics.step(fixedStep);
			}
			Time.deltaTime = scaled;
			Time.now += scaled;
			Input.sendPointerEvents();
			send("Update");
			runTimers();
			foreach (Routine r in routines.ToArray()) {
				if (r.frame < frameCount && r.wake <= Time.now + 1e-6 && r.owner.gameObject.live && routines.Contains(r)) {
					step(r);
				}
			}
			foreach (Animator a in Object.FindObjectsOfType<Animator>()) {
				if (a.enabled) {
					a.advance(scaled);
				}
			}
			send("LateUpdate");
			destroyDue();
			endFrame();
		}

		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) {
				destroyNow(o);
			}
			doomed.Clear();
			timers.Clear();
			routines.Clear();
			levelNames.Clear();
			builders.Clear();
			screenshots.Clear();
			pendingLevel = null;
			Time.now = fixedTime = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Input.held.Clear();
			Input.lifted.Clear();
			Input.pressed.Clear();
			Input.touches.Clear();
			PlayerPrefs.values.Clear();
			Physics.ignored.Clear();
			Physics.contacts.Clear();
			AndroidJavaObject.calls.Clear();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
		}

		internal static int levelIndex(string name)
		{
			if (!levelNames.Contains(name)) {
				levelNames.Add(name);
			}
			return levelNames.IndexOf(name);
		}

		internal static string levelName(int index) { return levelNames[index]; }

		internal static List<GameObject> liveObjects() { return objects.FindAll(o => o.live); }

		internal static List<Component> liveComponents()
		{
			List<Component> found = new List<Component>();
			foreach (GameObject o in liveObjects()) {
				found.AddRange(o.components.FindAll(c => !c.destroyedSelf));
			}
			return found;
		}

		private static List<MonoBehaviour> behaviours(bool started)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (b.enabled && b.started == started) {
					found.Add(b);
				}
			}
			return found;
		}

		private static void send(string message)
		{
			foreach (MonoBehaviour b in behaviours(true)) {
				if (b.enabled && b.gameObject.live && !b.destroyedSelf) {
					call(b, message, null);
				}
			}
		}

		// Calls a method by name, private ones too, with the argument when it takes one.
		internal static void call(Component target, string name, object argument)
		{
			MethodInfo method;
			string key = target.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length <= 1) {
							method = m;
						}
					}
				}
				methods[key] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static void runTimers()
		{
			foreach (Timer t in timers.ToArray()) {
				while (timers.Contains(t) && t.due <= Time.now + 1e-6 && !t.owner.isDestroyed) {
					if (t.rate > 0f) {
						t.due += t.rate;
					} else {
						timers.Remove(t);
					}
					call(t.owner, t.method, null);
				}
			}
		}

		internal static void step(Routine r)
		{
			r.frame = frameCount;
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, null included, resumes the routine on
			// the next frame, whereas Unity waits for a yielded WWW to finish or a yielded
			// coroutine to end.
			r.wake = wait == null ? 0 : Time.now + wait.seconds;
		}

		internal static void destroyAt(Object target, double due) { doomed.Add(new KeyValuePair<Object, double>(target, due)); }

		private static void destroyDue()
		{
			foreach (KeyValuePair<Object, double> d in doomed.ToArray()) {
				if (d.Value <= Time.now + 1e-6) {
					doomed.Remove(d);
					if (d.Key is GameObject) {
						destroyNow((GameObject)d.Key);
					} else {
						Component c = (Component)d.Key;
						c.destroyedSelf = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		private static void destroyNow(GameObject target)
		{
			foreach (Transform child in target.transform.children.ToArray()) {
				destroyNow(child.gameObject);
			}
			target.transform.attach(null);
			target.destroyedSelf = true;
			objects.Remove(target);
			timers.RemoveAll(t => t.owner.gameObject == target);
			routines.RemoveAll(r => r.owner.gameObject == target);
		}

		private static void endFrame()
		{
			Input.endFrame();
			foreach (KeyValuePair<string, int> shot in screenshots.ToArray()) {
				if (shot.Value <= frameCount) {
					screenshots.Remove(shot);
					Directory.CreateDirectory(Application.persistentDataPath);
					// Every capture gets the same fixed bytes whatever the scene holds, unlike
					// Unity, which saves the rendered screen.
					File.WriteAllBytes(Path.Combine(Application.persistentDataPath, shot.Key), Convert.FromBase64String(
						"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
				}
			}
			if (pendingLevel == null) {
				return;
			}
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray()) {
				if (!o.keep && o.transform.parent == null) {
					destroyNow(o);
				}
			}
			doomed.Clear();
			Application.loadedLevel = levelIndex(name);
			Application.loadedLevelName = name;
			Action build;
			if (builders.TryGetValue(name, out build)) {
				build();
			}
		}
	}
}
