// Stand-in for the Unity engine, not the engine: plain physics on axis-aligned boxes with no
// rotation. Contacts, triggers and push-out are worked out each fixed step; queries skip triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Ignores the transform's rotation, unlike Unity, whose bounds enclose the rotated shape.
		/// </summary>
		public Bounds bounds
		{
			get {
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(scale, center), Vector3.Scale(scale, size));
			}
		}

		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (t.GetComponent<Rigidbody>() != null) {
						return t.GetComponent<Rigidbody>();
					}
				}
				return null;
			}
		}

		internal bool live { get { return enabled && gameObject.live && !destroyedSelf; } }

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Bounds b = bounds;
			float near = 0f, far = maxDistance;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(direction[axis]) < 1e-6f) {
					if (origin[axis] < min[axis] || origin[axis] > max[axis]) {
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - origin[axis]) / direction[axis], t2 = (max[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far) {
				return false;
			}
			hit.collider = this;
			hit.distance = near;
			hit.point = ray.origin + ray.direction * near;
			return true;
		}

		internal bool contains(Vector3 p)
		{
			Bounds b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && p.z >= b.min.z && p.z <= b.max.z;
		}
	}

	public class BoxCollider : Collider { }
	/// <summary>
	/// Like every collider here, this is a box given by size and center, with no radius, unlike
	/// Unity's sphere and capsule colliders.
	/// </summary>
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider
	{
		/// <summary>
		/// Defaults to true here, unlike Unity, where a mesh collider is not convex until it is
		/// set.
		/// </summary>
		public bool convex = true;
	}

	// Not a contact of its own: it only tells whether it touches a solid collider of another body.
	public class WheelCollider : Collider
	{
		public bool isGrounded
		{
			get {
				foreach (Collider other in Physics.solids()) {
					if (other.attachedRigidbody != attachedRigidbody && Physics.overlap(bounds, other.bounds) != null) {
						return true;
					}
				}
				return false;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 centerOfMass;
		internal Vector3 acceleration;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode) {
			case ForceMode.Force: acceleration += force / mass; break;
			case ForceMode.Acceleration: acceleration += force; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		/// <summary>
		/// The position is ignored and no torque is added, unlike Unity, where an off-center force
		/// also spins the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		/// <summary>
		/// Returns the body's velocity for any point, unlike Unity, which adds the body's spin at
		/// that point.
		/// </summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal static readonly HashSet<int> ignored = new HashSet<int>();
		// Each pair in contact, with whether it is a trigger contact.
		internal static Dictionary<Tuple<Collider, Collider>, bool> contacts = new Dictionary<Tuple<Collider, Collider>, bool>();
		private const float touch = 1e-4f;

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore) {
				ignored.Add(key);
			} else {
				ignored.Remove(key);
			}
		}

		private static bool isIgnored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			return ignored.Contains(Math.Min(la, lb) * 32 + Math.Max(la, lb));
		}

		internal static List<Collider> colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				if (c.live && !(c is WheelCollider)) {
					found.Add(c);
				}
			}
			return found;
		}

		internal static List<Collider> solids() { return colliders().FindAll(c => !c.isTrigger); }

		// The overlap on each axis, or null when the boxes neither overlap nor touch.
		internal static Vector3? overlap(Bounds a, Bounds b)
		{
			Vector3 o = new Vector3(Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x),
				Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y),
				Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z));
			return o.x < -touch || o.y < -touch || o.z < -touch ? (Vector3?)null : o;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in solids()) {
				RaycastHit h;
				if (!c.contains(origin) && c.Raycast(new Ray(origin, direction), out h, distance) && (!found || h.distance < hit.distance)) {
					hit = h;
					found = true;
				}
			}
			return found;
		}

		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (Collider c in solids()) {
				Bounds b = c.bounds;
				Vector3 closest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y),
					Mathf.Clamp(position.z, b.min.z, b.max.z));
				if (Vector3.Distance(closest, position) <= radius) {
					return true;
				}
			}
			return false;
		}

		internal static void step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
				if (!body.isKinematic) {
					body.velocity += ((body.useGravity ? gravity : Vector3.zero) + body.acceleration) * dt;
					body.position += body.velocity * dt;
				}
				body.acceleration = Vector3.zero;
			}
			List<Collider> all = colliders();
			Dictionary<Tuple<Collider, Collider>, bool> now = new Dictionary<Tuple<Collider, Collider>, bool>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || isIgnored(a, b)) {
						continue;
					}
					Vector3? o = overlap(a.bounds, b.bounds);
					if (o == null) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger) {
						pushOut(a, ra, b, rb, o.Value);
					}
					now[a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a)] = trigger;
				}
			}
			Dictionary<Tuple<Collider, Collider>, bool> before = contacts;
			contacts = now;
			foreach (KeyValuePair<Tuple<Collider, Collider>, bool> pair in before) {
				bool trigger;
				bool stays = now.TryGetValue(pair.Key, out trigger) && trigger == pair.Value;
				if (!stays && pair.Key.Item1.live && pair.Key.Item2.live) {
					notify(pair.Key, pair.Value ? "OnTriggerExit" : "OnCollisionExit");
				}
			}
			foreach (KeyValuePair<Tuple<Collider, Collider>, bool> pair in now) {
				bool trigger;
				bool stayed = before.TryGetValue(pair.Key, out trigger) && trigger == pair.Value;
				if (!stayed) {
					notify(pair.Key, pair.Value ? "OnTriggerEnter" : "OnCollisionEnter");
				} else if (pair.Value) {
					notify(pair.Key, "OnTriggerStay");
				}
			}
		}

		// A moving body is pushed out along the shallower of x and y, and stops moving into the other.
		private static void pushOut(Collider a, Rigidbody ra, Collider b, Rigidbody rb, Vector3 o)
		{
			bool movesA = ra != null && !ra.isKinematic, movesB = rb != null && !rb.isKinematic;
			if ((!movesA && !movesB) || o.x <= 0f || o.y <= 0f) {
				return;
			}
			Vector3 normal = o.x < o.y ? new Vector3(Math.Sign(a.bounds.center.x - b.bounds.center.x + 1e-9f), 0f, 0f)
				: new Vector3(0f, Math.Sign(a.bounds.center.y - b.bounds.center.y + 1e-9f), 0f);
			float depth = Math.Min(o.x, o.y) / (movesA && movesB ? 2f : 1f);
			if (movesA) {
				ra.position += normal * depth;
				ra.velocity = stopInto(ra.velocity, normal);
			}
			if (movesB) {
				rb.position -= normal * depth;
				rb.velocity = stopInto(rb.velocity, -normal);
			}
		}

		private static Vector3 stopInto(Vector3 velocity, Vector3 normal)
		{
			float into = velocity.x * normal.x + velocity.y * normal.y;
			return into < 0f ? velocity - normal * into : velocity;
		}

		private static void notify(Tuple<Collider, Collider> pair, string message)
		{
			tell(pair.Item1, pair.Item2, message);
			tell(pair.Item2, pair.Item1, message);
		}

		// The message goes to the collider's object, and to its body's object when that is another.
		private static void tell(Collider self, Collider other, string message)
		{
			object argument = message.StartsWith("OnTrigger") ? (object)other
				: new Collision { collider = other, rigidbody = other.attachedRigidbody };
			Rigidbody body = self.attachedRigidbody;
			self.gameObject.SendMessage(message, argument);
			if (body != null && body.gameObject != self.gameObject) {
				body.gameObject.SendMessage(message, argument);
			}
		}
	}
}
