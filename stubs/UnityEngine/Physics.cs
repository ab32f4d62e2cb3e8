// Stand-in for UnityEngine's physics module (colliders, Rigidbody, joints, Physics): plain bounds overlap; a falling body
// rests on the solid collider below it, and there is no other solver.
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicMaterial : Object { }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial => material;

		internal Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		/// <summary>World axis-aligned box around the collider's shape (rotated and scaled by its transform).</summary>
		public Bounds bounds
		{
			get
			{
				LocalBox(out Vector3 center, out Vector3 size);
				Transform t = transform;
				Quaternion r = t.rotation;
				Vector3 h = Vector3.Scale(size * 0.5f, t.lossyScale);
				Vector3 e = Abs(r * new Vector3(h.x, 0f, 0f)) + Abs(r * new Vector3(0f, h.y, 0f)) + Abs(r * new Vector3(0f, 0f, h.z));
				return new Bounds { center = t.TransformPoint(center), extents = e };
			}
		}

		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.zero;
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2f); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis the capsule runs along: 0 X, 1 Y, 2 Z.</summary>
		public int direction = 1;

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = Vector3.one * (radius * 2f);
			s[direction] = Mathf.Max(height, radius * 2f);
		}
	}

	public class TerrainCollider : Collider
	{
		public TerrainData terrainData;

		internal override void LocalBox(out Vector3 c, out Vector3 s) { s = terrainData.size; c = s * 0.5f; }
	}

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		/// <summary>Slows the body each step, as air friction would.</summary>
		public float drag;
		public RigidbodyInterpolation interpolation;

		/// <summary>Mass is taken as 1: Impulse and VelocityChange add the force to the velocity, Force and Acceleration add it over one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;
		}
	}

	/// <summary>Holds its settings; the joint's pose relative to connectedBody is taken when that is set.</summary>
	public class Joint : Component
	{
		Rigidbody m_Connected;
		internal Vector3 m_Offset;
		internal Quaternion m_Turn;
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;

		public Rigidbody connectedBody
		{
			get { return m_Connected; }
			set
			{
				m_Connected = value;
				if (!value) return;
				Quaternion inv = Quaternion.Inverse(value.transform.rotation);
				m_Offset = inv * (transform.position - value.transform.position);
				m_Turn = inv * transform.rotation;
			}
		}
	}

	/// <summary>Keeps its object where it was against connectedBody, moved each physics step (no forces, never breaks).</summary>
	public class FixedJoint : Joint
	{
		internal void Hold()
		{
			Transform c = connectedBody ? connectedBody.transform : null;
			if (!c) return;
			transform.position = c.position + c.rotation * m_Offset;
			transform.rotation = c.rotation * m_Turn;
		}
	}

	/// <summary>What OnCollisionEnter/Stay/Exit receive: the other side of the contact.</summary>
	public class Collision
	{
		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }

		internal Collision(Collider other) { collider = other; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform
		{
			get
			{
				if (!collider) return null;
				Rigidbody rb = collider.attachedRigidbody;
				return rb ? rb.transform : collider.transform;
			}
		}
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Overlapping pairs of the last step, and whether each is a trigger pair.
		static Dictionary<(Collider, Collider), bool> s_Pairs = new Dictionary<(Collider, Collider), bool>();
		static Collider[] s_Colliders;
		static int s_Frame = -1, s_StepFrame;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		/// <summary>Nearest enabled collider (triggers too) whose world bounds the ray enters within maxDistance; a ray starting inside a collider does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if (!Usable(c) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (Enter(origin, d, c.bounds, out float t) && t <= best)
				{
					best = t;
					found = true;
					hitInfo.point = origin + d * t;
					hitInfo.collider = c;
				}
			}
			return found;
		}

		static bool Enter(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			t = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tin = Mathf.Max(tin, Mathf.Min(t1, t2));
				tout = Mathf.Min(tout, Mathf.Max(t1, t2));
			}
			t = tin;
			return tin >= 0f && tin <= tout;
		}

		// Colliders of active objects, looked up once a frame (and again at each step).
		static Collider[] Colliders()
		{
			if (s_Colliders == null || s_Frame != Time.frameCount)
			{
				s_Colliders = Object.FindObjectsOfType<Collider>();
				s_Frame = Time.frameCount;
			}
			return s_Colliders;
		}

		static bool Usable(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		/// <summary>
		/// One fixed step, called by the runtime after FixedUpdate: moves the non-kinematic bodies by
		/// gravity and velocity (a falling body stops on top of a solid collider it reaches), then sends trigger and
		/// collision messages for the pairs whose bounds overlap (at least one side with a Rigidbody, not both on the same one).
		/// </summary>
		internal static void Simulate(float step)
		{
			// A restarted clock (Runtime.Reset) means the old pairs belong to a world that is gone.
			if (Time.frameCount < s_StepFrame) s_Pairs.Clear();
			s_StepFrame = Time.frameCount;

			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
			{
				if (rb.isKinematic) continue;
				if (rb.useGravity) rb.velocity += gravity * step;
				rb.velocity *= Mathf.Clamp01(1f - rb.drag * step);
				Collider[] own = System.Array.FindAll(rb.GetComponentsInChildren<Collider>(), c => Usable(c) && !c.isTrigger && c.attachedRigidbody == rb);
				float bottom = Bottom(own);
				rb.transform.position += rb.velocity * step;
				if (rb.velocity.y < 0f) Land(rb, own, bottom);
			}
			foreach (FixedJoint j in Object.FindObjectsOfType<FixedJoint>()) j.Hold();

			s_Colliders = null;
			var cols = new List<Collider>();
			foreach (Collider c in Colliders()) if (c.enabled) cols.Add(c);
			var bounds = new Bounds[cols.Count];
			var bodies = new Rigidbody[cols.Count];
			for (int i = 0; i < cols.Count; i++)
			{
				bounds[i] = cols[i].bounds;
				bodies[i] = cols[i].attachedRigidbody;
			}

			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					if (bodies[i] == bodies[j]) continue;	// one body, or none on either side
					if (!bounds[i].Intersects(bounds[j])) continue;
					var key = s_Pairs.ContainsKey((cols[j], cols[i])) ? (cols[j], cols[i]) : (cols[i], cols[j]);
					bool trigger = cols[i].isTrigger || cols[j].isTrigger;
					now[key] = trigger;
					Notify(key.Item1, key.Item2, trigger, s_Pairs.ContainsKey(key) ? "Stay" : "Enter");
				}

			foreach (var pair in s_Pairs)
				if (!now.ContainsKey(pair.Key)) Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
			s_Pairs = now;
		}

		static float Bottom(Collider[] own)
		{
			float y = float.PositiveInfinity;
			foreach (Collider c in own) y = Mathf.Min(y, c.bounds.min.y);
			return y;
		}

		// The highest solid top the body's underside (own colliders) passed this step, under it: the body stands on it and stops.
		static void Land(Rigidbody rb, Collider[] own, float oldBottom)
		{
			float bottom = Bottom(own), top = float.NegativeInfinity;
			foreach (Collider c in Colliders())
			{
				if (!Usable(c) || c.isTrigger || c.attachedRigidbody == rb) continue;
				Bounds o = c.bounds;
				if (o.max.y > oldBottom + 0.001f || o.max.y < bottom || o.max.y <= top) continue;
				foreach (Collider m in own)
				{
					Bounds b = m.bounds;
					if (o.min.x <= b.max.x && o.max.x >= b.min.x && o.min.z <= b.max.z && o.max.z >= b.min.z) { top = o.max.y; break; }
				}
			}
			if (float.IsNegativeInfinity(top)) return;
			rb.transform.position += new Vector3(0f, top - bottom, 0f);
			rb.velocity = Vector3.zero;
		}

		static void Notify(Collider a, Collider b, bool trigger, string phase)
		{
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		// Sends the message to the collider's object and to its Rigidbody's object when that is another one.
		static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			GameObject go = self.gameObject;
			if (!go) return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			object arg = trigger ? other : new Collision(other);
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = self.attachedRigidbody;
			if (rb && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
