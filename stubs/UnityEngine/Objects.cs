// Stand-in for the Unity engine, not the engine: objects, components, transforms, behaviours with
// their timers and coroutines, and Time. The frame that calls them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyedSelf;
		private string objectName = "";

		internal virtual bool isDestroyed { get { return destroyedSelf; } }

		public virtual string name { get { return objectName; } set { objectName = value; } }

		private static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.isDestroyed; }

		public static implicit operator bool(Object o) { return alive(o); }

		/// <summary>
		/// Two distinct objects that are both destroyed compare equal here, unlike Unity, which
		/// compares such objects by instance id.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a) || !alive(b)) {
				return !alive(a) && !alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object obj, float t = 0f) { Host.destroyAt(obj, Time.now + t); }

		/// <summary>
		/// Only a GameObject is accepted here, and a component fails the cast, unlike Unity, which
		/// keeps a component's whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).keep = true; }

		public static Object Instantiate(Object original)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject copy = source.copy(null);
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			return component != null ? (Object)copy.GetComponent(original.GetType()) : copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform transform = copy is Component ? ((Component)copy).transform : ((GameObject)copy).transform;
			transform.position = position;
			transform.rotation = rotation;
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Host.liveComponents()) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in Host.liveComponents()) {
				if (c is T) {
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, prefab;
		private bool active = true;
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool live { get { return !isDestroyed && !prefab && activeInHierarchy; } }

		public void SetActive(bool value) { active = value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T));
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyedSelf);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T && !c.destroyedSelf) {
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				found.AddRange(GetComponents<T>());
				foreach (Transform child in transform.children) {
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Host.call(c, methodName, value);
				}
			}
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			SendMessage(methodName, value);
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.BroadcastMessage(methodName, value);
			}
		}

		/// <summary>
		/// Matches the plain name only, unlike Unity, which reads a name with slashes as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.liveObjects().Find(o => o.name == name);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.liveObjects().Find(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.liveObjects().FindAll(o => o.tag == tag).ToArray();
		}

		internal GameObject copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copy.transform.attach(parent);
			foreach (Component c in components) {
				if (!(c is Transform)) {
					copy.components.Add(c.copyTo(copy));
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool isDestroyed { get { return destroyedSelf || gameObject.isDestroyed; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component copyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Keeps the world position, rotation and scale, as the engine does.
		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldScale = lossyScale;
				Quaternion worldRotation = rotation;
				attach(value);
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
			}
		}

		internal void attach(Transform value)
		{
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>
		/// Only direct children are matched by name, unlike Unity, which follows a slash-separated
		/// path.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override Component copyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.copyTo(owner);
			copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke() { Host.timers.RemoveAll(t => t.owner == this); }

		public void CancelInvoke(string methodName) { Host.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.Routine running = new Host.Routine { owner = this, body = routine };
			Host.routines.Add(running);
			Host.step(running);
			return new Coroutine();
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
