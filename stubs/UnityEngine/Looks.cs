// Stand-in for the Unity engine, not the engine: there is no renderer and no audio device. These
// hold what would be shown and played, and the animator runs the states the host declares.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public string sortingLayerName = "Default";
		public Material[] materials = { new Material() };

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false once a non-looping clip
		/// finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		private string playing;

		public void Play(string name) { playing = name; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float normalizedTime;
	}

	public class Animator : Behaviour
	{
		private class Transition { public string from, to, parameter; public bool value; }

		private Dictionary<string, float> lengths = new Dictionary<string, float>();
		private List<Transition> transitions = new List<Transition>();
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private string state;
		private float normalizedTime;
		public float speed = 1f;

		// Host side: the state machine is scene data. The first state declared is the default.
		public void AddState(string fullName, float length)
		{
			lengths[fullName] = length;
			if (state == null) {
				state = fullName;
			}
		}

		public void AddTransition(string from, string to, string parameter, bool value)
		{
			transitions.Add(new Transition { from = from, to = to, parameter = parameter, value = value });
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		/// <summary>
		/// The layer index is ignored because there is one state machine, whereas Unity reads the
		/// given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = state == null ? 0 : StringToHash(state), normalizedTime = normalizedTime };
		}

		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) {
				hash = (hash ^ c) * 16777619;
			}
			return (int)hash;
		}

		internal override Component copyTo(GameObject owner)
		{
			Animator copy = (Animator)base.copyTo(owner);
			copy.bools = new Dictionary<string, bool>(bools);
			return copy;
		}

		internal void advance(float deltaTime)
		{
			if (state == null) {
				return;
			}
			Transition taken = transitions.Find(t => t.from == state && (bools.ContainsKey(t.parameter) && bools[t.parameter]) == t.value);
			if (taken != null) {
				state = taken.to;
				normalizedTime = 0f;
			}
			normalizedTime += deltaTime * speed / lengths[state];
		}
	}
}
