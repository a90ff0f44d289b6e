// Stand-in for Unity's plain physics: colliders as axis-aligned boxes in world space, raycasts and
// sphere checks against them, CharacterController.Move that stops against solid colliders, rigidbodies
// that fall and take impulses, and trigger/collision messages each fixed step. No physics engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
		public PhysicMaterialCombine frictionCombine;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		/// <summary>
		/// Unity returns the Transform of the hit collider's attached rigidbody when there is one.
		/// This stub always returns the collider's own Transform.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		PhysicMaterial mat;
		bool own;

		// As in Unity, the first read gives this collider its own copy of its material.
		public PhysicMaterial material
		{
			get
			{
				if (!own) { PhysicMaterial m = mat; mat = new PhysicMaterial { name = (m != null ? m.name : "Default") + " (Instance)" }; if (m != null) { mat.dynamicFriction = m.dynamicFriction; mat.staticFriction = m.staticFriction; mat.bounciness = m.bounciness; mat.frictionCombine = m.frictionCombine; } own = true; }
				return mat;
			}
			set { mat = value; own = true; }
		}
		public Bounds bounds { get { Vector3 lo, hi; Box(out lo, out hi); return new Bounds((lo + hi) * 0.5f, hi - lo); } }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}

		internal override void ResetCopy() { base.ResetCopy(); own = false; }

		// World-space box; the base collider is a point at the transform.
		internal virtual void Box(out Vector3 lo, out Vector3 hi) { lo = hi = transform.position; }

		internal static Vector3 AbsScale(Transform t) { Vector3 s = t.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override void Box(out Vector3 lo, out Vector3 hi) { transform.WorldBox(center, size, out lo, out hi); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Box(out Vector3 lo, out Vector3 hi)
		{
			Vector3 s = AbsScale(transform), c = transform.TransformPoint(center);
			float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
			Vector3 e = new Vector3(r, r, r);
			lo = c - e; hi = c + e;
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		internal override void Box(out Vector3 lo, out Vector3 hi)
		{
			Mesh m = sharedMesh;
			if (m == null) { MeshFilter f = GetComponent<MeshFilter>(); if (f != null) m = f.mesh; }
			if (m == null) { base.Box(out lo, out hi); return; }
			Vector3 mlo, mhi;
			m.Extent(out mlo, out mhi);
			transform.WorldBox((mlo + mhi) * 0.5f, mhi - mlo, out lo, out hi);
		}
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		/// <summary>
		/// Move and Sweep take no notice of slopeLimit. Any slope acts only through its box,
		/// whereas Unity stops a controller on slopes steeper than this limit.
		/// </summary>
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		CollisionFlags flags;
		Vector3 vel;

		public CollisionFlags collisionFlags { get { return flags; } }
		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }
		public Vector3 velocity { get { return vel; } }

		// The capsule's box: radius by height by radius, the radius scaled by the larger of x and z.
		internal override void Box(out Vector3 lo, out Vector3 hi)
		{
			Vector3 s = AbsScale(transform), c = transform.TransformPoint(center);
			float r = radius * Math.Max(s.x, s.z), h = Math.Max(height * s.y * 0.5f, r);
			Vector3 e = new Vector3(r, h, r);
			lo = c - e; hi = c + e;
		}

		// Moves axis by axis (x, z, then y), stopping at solid colliders of other objects and
		// stepping up ledges no higher than stepOffset.
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled || !gameObject.activeInHierarchy) return CollisionFlags.None;
			// Passing null for the hit list means the move sends no OnControllerColliderHit
			// message. Unity sends that message for each collider the controller touches while
			// moving.
			Vector3 moved = Physics.Sweep(this, motion, stepOffset, out flags, null);
			transform.position = transform.position + moved;
			float dt = Time.deltaTime;
			vel = dt > 0f ? moved / dt : Vector3.zero;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		internal bool sleeping;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f, dt = Hosting.Engine.FixedStep;
			switch (mode)
			{
				case ForceMode.Force: velocity = velocity + force * (dt / m); break;
				case ForceMode.Acceleration: velocity = velocity + force * dt; break;
				case ForceMode.Impulse: velocity = velocity + force / m; break;
				default: velocity = velocity + force; break;
			}
			sleeping = false;
		}

		public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
	}

	public class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		internal const int DefaultRaycastLayers = ~4;
		const float Eps = 1e-4f;

		static readonly List<Collider[]> ignored = new List<Collider[]>();
		static HashSet<Pair> triggers = new HashSet<Pair>(), contacts = new HashSet<Pair>();

		// An unordered pair of colliders.
		sealed class Pair
		{
			public readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public override bool Equals(object o) { Pair p = o as Pair; return p != null && ((ReferenceEquals(a, p.a) && ReferenceEquals(b, p.b)) || (ReferenceEquals(a, p.b) && ReferenceEquals(b, p.a))); }
			public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b); }
		}

		internal static void ResetWorld()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignored.Clear(); triggers.Clear(); contacts.Clear();
			Gizmos.Drawn.Clear(); Gizmos.color = Color.white;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			ignored.RemoveAll(p => (ReferenceEquals(p[0], collider1) && ReferenceEquals(p[1], collider2)) || (ReferenceEquals(p[0], collider2) && ReferenceEquals(p[1], collider1)));
			if (ignore) ignored.Add(new[] { collider1, collider2 });
		}

		static bool Ignored(Collider a, Collider b) { return ignored.Exists(p => (ReferenceEquals(p[0], a) && ReferenceEquals(p[1], b)) || (ReferenceEquals(p[0], b) && ReferenceEquals(p[1], a))); }

		static bool Takes(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		// A collider with its world box.
		struct Shape { public Collider c; public Vector3 lo, hi; }

		// Enabled colliders of active objects in the scene, with their boxes.
		static List<Shape> Live()
		{
			List<Shape> l = new List<Shape>();
			foreach (GameObject go in GameObject.AllInScene())
				if (go.activeInHierarchy)
					foreach (Collider c in go.GetComponents<Collider>())
						if (c.enabled) { Shape s = new Shape { c = c }; c.Box(out s.lo, out s.hi); l.Add(s); }
			return l;
		}

		static bool Under(Transform t, Transform root) { for (; t != null; t = t.parent) if (t == root) return true; return false; }

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}

		// Nearest box the ray enters within distance; triggers count, as in Unity 4; a box the ray starts in does not.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			if (direction.magnitude < 1e-6f) return false;
			Vector3 d = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Shape s in Live())
			{
				Collider c = s.c;
				Vector3 lo = s.lo, hi = s.hi;
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
				int axis = -1; float side = 0f;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f) { miss = origin[i] < lo[i] || origin[i] > hi[i]; continue; }
					float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
					if (t1 > t2) { float w = t1; t1 = t2; t2 = w; }
					if (t1 > tin) { tin = t1; axis = i; side = d[i] > 0 ? -1f : 1f; }
					tout = Math.Min(tout, t2);
					miss = tin > tout;
				}
				if (miss || axis < 0 || tin < 0f || tin > best) continue;
				Vector3 n = Vector3.zero; n[axis] = side;
				best = tin; found = true;
				hitInfo = new RaycastHit { point = origin + d * tin, normal = n, distance = tin, collider = c };
			}
			return found;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			foreach (Shape s in Live())
				if ((layerMask & (1 << s.c.gameObject.layer)) != 0 && (position - Vector3.Max(s.lo, Vector3.Min(s.hi, position))).sqrMagnitude <= radius * radius) return true;
			return false;
		}

		static bool Overlap(Vector3 alo, Vector3 ahi, Vector3 blo, Vector3 bhi, int skip)
		{
			for (int k = 0; k < 3; k++)
				if (k != skip && (alo[k] >= bhi[k] - Eps || ahi[k] <= blo[k] + Eps)) return false;
			return true;
		}

		// Moves self's box by motion axis by axis (x, z, y) against solid colliders outside self's hierarchy;
		// returns the motion made. Boxes already overlapping on an axis do not hold it back.
		internal static Vector3 Sweep(Collider self, Vector3 motion, float step, out CollisionFlags flags, List<Collider> hits)
		{
			flags = CollisionFlags.None;
			Vector3 lo, hi;
			self.Box(out lo, out hi);
			Transform root = self.transform;
			List<Shape> solids = Live().FindAll(s => !s.c.isTrigger && !Under(s.c.transform, root) && !Ignored(self, s.c));
			Vector3 boxLo = lo, done = Vector3.zero;
			// a controller whose feet sank into a solid below its centre (it grew, or the ground came up) is pushed out on top
			if (step > 0f)
				foreach (Shape s in solids)
					if (Overlap(lo, hi, s.lo, s.hi, -1) && (lo.y + hi.y) * 0.5f > s.hi.y) { float up = s.hi.y - lo.y + Eps; lo.y += up; hi.y += up; }
			foreach (int a in new[] { 0, 2, 1 })
			{
				float m = motion[a], d = m;
				if (m == 0f) continue;
				Collider by = null;
				foreach (Shape s in solids)
				{
					if (!Overlap(lo, hi, s.lo, s.hi, a)) continue;
					if (d > 0f && hi[a] <= s.lo[a] + Eps && s.lo[a] - hi[a] < d) { d = Math.Max(0f, s.lo[a] - hi[a]); by = s.c; }
					else if (d < 0f && lo[a] >= s.hi[a] - Eps && s.hi[a] - lo[a] > d) { d = Math.Min(0f, s.hi[a] - lo[a]); by = s.c; }
				}
				if (by != null && a != 1 && step > 0f && Climb(solids, ref lo, ref hi, a, m, step)) d = m;
				else if (by != null)
				{
					flags |= a != 1 ? CollisionFlags.Sides : m < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					if (hits != null) hits.Add(by);
				}
				lo[a] += d; hi[a] += d;
			}
			return lo - boxLo;
		}

		// Lifts the box onto a ledge no higher than step when the lifted box can make the whole move on axis a.
		static bool Climb(List<Shape> solids, ref Vector3 lo, ref Vector3 hi, int a, float m, float step)
		{
			float top = float.NegativeInfinity;
			Vector3 nlo = lo, nhi = hi;
			if (m > 0f) nhi[a] += m; else nlo[a] += m;
			foreach (Shape s in solids) if (Overlap(nlo, nhi, s.lo, s.hi, -1)) top = Math.Max(top, s.hi.y);
			float lift = top - lo.y;
			if (lift <= 0f || lift > step) return false;
			nlo.y += lift + Eps; nhi.y += lift + Eps;
			foreach (Shape s in solids) if (Overlap(nlo, nhi, s.lo, s.hi, -1)) return false;
			lo.y += lift + Eps; hi.y += lift + Eps;
			return true;
		}

		// One fixed step: rigidbodies fall and move, then trigger and collision messages go out.
		internal static void FixedStep(float dt)
		{
			HashSet<Pair> touching = new HashSet<Pair>();
			foreach (GameObject go in GameObject.AllInScene())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (!rb || rb.isKinematic || rb.sleeping) continue;
				if (rb.useGravity) rb.velocity = rb.velocity + gravity * dt;
				if (rb.drag > 0f) rb.velocity = rb.velocity * Math.Max(0f, 1f - rb.drag * dt);
				Vector3 motion = rb.velocity * dt;
				// Only a collider on the rigidbody's own object blocks its motion. In Unity,
				// colliders on child objects form one compound body with the rigidbody.
				Collider own = go.GetComponent<Collider>();
				if (Takes(own) && !own.isTrigger)
				{
					List<Collider> hits = new List<Collider>();
					CollisionFlags f;
					Vector3 moved = Sweep(own, motion, 0f, out f, hits);
					// The materials' friction and bounciness play no part here. A blocked axis
					// simply loses its velocity, where Unity would slow the body by friction and
					// bounce it by bounciness.
					for (int a = 0; a < 3; a++) if (Math.Abs(moved[a] - motion[a]) > Eps) { Vector3 v = rb.velocity; v[a] = 0f; rb.velocity = v; }
					motion = moved;
					foreach (Collider h in hits) touching.Add(new Pair(own, h));
				}
				go.transform.position = go.transform.position + motion;
			}
			// This step sends only OnCollisionEnter, and only for pairs that were not touching in
			// the previous step. It sends no OnCollisionStay or OnCollisionExit, both of which
			// Unity sends.
			List<Pair> entered = new List<Pair>();
			foreach (Pair p in touching) if (!contacts.Contains(p)) entered.Add(p);
			contacts = touching;
			foreach (Pair p in entered)
			{
				if (Takes(p.a) && Takes(p.b)) p.a.gameObject.SendScriptMessage("OnCollisionEnter", new Collision { collider = p.b });
				if (Takes(p.a) && Takes(p.b)) p.b.gameObject.SendScriptMessage("OnCollisionEnter", new Collision { collider = p.a });
			}

			// Trigger pairs: a collider moved by a CharacterController or a rigidbody against any other outside its
			// own hierarchy (or rigidbody), one of the two a trigger.
			List<Shape> all = Live();
			HashSet<Pair> now = new HashSet<Pair>();
			foreach (Shape ms in all)
			{
				Collider m = ms.c;
				Rigidbody mr = m.attachedRigidbody;
				if (!(m is CharacterController) && mr == null) continue;
				foreach (Shape os in all)
				{
					Collider o = os.c;
					if (ReferenceEquals(o, m) || (!m.isTrigger && !o.isTrigger) || o.gameObject == m.gameObject) continue;
					Vector3 mlo = ms.lo, mhi = ms.hi, olo = os.lo, ohi = os.hi;
					if (!(mlo.x < ohi.x && mhi.x > olo.x && mlo.y < ohi.y && mhi.y > olo.y && mlo.z < ohi.z && mhi.z > olo.z)) continue;
					if (Ignored(m, o) || (mr != null ? o.attachedRigidbody == mr : Under(o.transform, m.transform))) continue;
					now.Add(new Pair(m, o));
				}
			}
			HashSet<Pair> before = triggers;
			triggers = now;
			foreach (Pair p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Pair p in before) if (!now.Contains(p) && Takes(p.a) && Takes(p.b)) Send(p, "OnTriggerExit");
		}

		static void Send(Pair p, string message)
		{
			if (Takes(p.a) && Takes(p.b)) p.b.gameObject.SendScriptMessage(message, p.a);
			if (Takes(p.a) && Takes(p.b)) p.a.gameObject.SendScriptMessage(message, p.b);
		}
	}
}
