// Stand-in for the Unity engine, not the engine: touches, keys, the screen and orthographic cameras.
// The first touch is also the pointer, as on a phone, and sends the OnMouse messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, Mouse0 }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();
		internal static readonly HashSet<int> lifted = new HashSet<int>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly List<KeyCode> down = new List<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();
		private static GameObject hover, pressedOn;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key)
		{
			// True only for Mouse0 while any touch has not ended; every other key reads false even
			// after PressKey, whereas Unity reports any held key.
			return key == KeyCode.Mouse0 && touches.Exists(t => t.phase != TouchPhase.Ended);
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void beginFrame()
		{
			List<Touch> next = new List<Touch>();
			foreach (Touch t in touches) {
				Touch n = t;
				if (t.phase == TouchPhase.Ended) {
					continue;
				} else if (lifted.Contains(t.fingerId)) {
					n.phase = TouchPhase.Ended;
				} else {
					n.position = held[t.fingerId];
					n.phase = n.position.x == t.position.x && n.position.y == t.position.y ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				next.Add(n);
			}
			foreach (KeyValuePair<int, Vector2> finger in held) {
				if (!next.Exists(t => t.fingerId == finger.Key)) {
					next.Add(new Touch { fingerId = finger.Key, position = finger.Value, phase = TouchPhase.Began });
				}
			}
			touches = next;
			lifted.Clear();
			down.AddRange(pressed);
			pressed.Clear();
		}

		internal static void endFrame() { down.Clear(); }

		internal static void sendPointerEvents()
		{
			GameObject under = touches.Count > 0 ? pick(touches[0].position) : null;
			if (under != hover) {
				if (hover != null) {
					hover.SendMessage("OnMouseExit");
				}
				hover = under;
				if (under != null) {
					under.SendMessage("OnMouseEnter");
				}
			}
			if (touches.Count > 0 && touches[0].phase == TouchPhase.Began && under != null) {
				pressedOn = under;
				under.SendMessage("OnMouseDown");
			}
			if (touches.Count > 0 && touches[0].phase == TouchPhase.Ended && pressedOn != null) {
				pressedOn.SendMessage("OnMouseUp");
				pressedOn = null;
			}
		}

		// The collider under a screen point, through the camera of highest depth that shows one.
		private static GameObject pick(Vector2 point)
		{
			List<Camera> cameras = new List<Camera>(Object.FindObjectsOfType<Camera>()).FindAll(c => c.enabled);
			cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach (Camera camera in cameras) {
				Vector3 world = camera.ScreenToWorldPoint(new Vector3(point.x, point.y));
				foreach (Collider c in Physics.colliders()) {
					Bounds b = c.bounds;
					// Only x and y of each bounds are tested and the first match in list order
					// wins, whereas Unity's OnMouse messages follow a camera ray to the nearest
					// collider.
					if (world.x >= b.min.x && world.x <= b.max.x && world.y >= b.min.y && world.y <= b.max.y) {
						return c.gameObject;
					}
				}
			}
			return null;
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float depth;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get { return new List<Camera>(Object.FindObjectsOfType<Camera>()).Find(c => c.enabled && c.tag == "MainCamera"); }
		}

		/// <summary>
		/// Every camera is treated as orthographic with its rotation ignored; Unity cameras default
		/// to perspective.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / (orthographicSize * aspect) * Screen.width / 2f + Screen.width / 2f,
				(position.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, position.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / (Screen.width / 2f) * orthographicSize * aspect,
				c.y + (position.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + position.z);
		}
	}
}
