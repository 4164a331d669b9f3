// Stand-in for UnityEngine's 2D physics: Rigidbody2D, colliders, queries and a small simulation (no Unity here).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Has no Static member, unlike Unity's RigidbodyType2D.
	/// </summary>
	public enum RigidbodyType2D { Dynamic, Kinematic }

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public RigidbodyType2D bodyType { get; set; }
		public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
		/// <summary>
		/// Writes the transform at once, unlike Unity, where a new body position reaches the
		/// transform only after the next physics step.
		/// </summary>
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		/// <summary>
		/// WakeUp and Sleep do nothing here, unlike Unity, which changes the body's sleep state.
		/// </summary>
		public void WakeUp() { }
		public void Sleep() { }
		/// <summary>
		/// Only dynamic bodies are moved by Simulate, unlike Unity, where a kinematic body still
		/// moves by its velocity.
		/// </summary>
		internal bool Moves { get { return bodyType == RigidbodyType2D.Dynamic; } }
	}

	public class Collider2D : Behaviour
	{
		static int _nextId;
		[System.NonSerialized] internal readonly int id = ++_nextId;	// not copied by Instantiate: each clone is its own collider
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		public Bounds bounds { get { Physics2D.Shape s = Physics2D.ShapeOf(this); return new Bounds(new Vector3(s.c.x, s.c.y, transform.position.z), s.Extents * 2f); } }
	}

	public sealed class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
	public sealed class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
	}

	public class Collision2D
	{
		public Collider2D collider { get; internal set; }
		public Collider2D otherCollider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public Rigidbody2D otherRigidbody { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		const float Skin = 0.01f, MaxMove = 0.1f;

		static readonly HashSet<long> _ignoredPairs = new HashSet<long>();
		static Dictionary<long, Contact> _contacts = new Dictionary<long, Contact>();

		class Contact { public Collider2D a, b; public bool trigger; public Vector2 n, p; }

		// World shape of a collider: a circle (r) or an oriented box (axes u, v, half extents h).
		internal struct Shape
		{
			public bool circle; public Vector2 c, u, v, h; public float r;
			public Vector3 Extents { get { return circle ? new Vector3(r, r, 0) : new Vector3(Mathf.Abs(u.x) * h.x + Mathf.Abs(v.x) * h.y, Mathf.Abs(u.y) * h.x + Mathf.Abs(v.y) * h.y, 0); } }
			public bool Contains(Vector2 p)
			{
				Vector2 d = p - c;
				return circle ? d.sqrMagnitude <= r * r : Mathf.Abs(Vector2.Dot(d, u)) <= h.x && Mathf.Abs(Vector2.Dot(d, v)) <= h.y;
			}
		}

		internal static Shape ShapeOf(Collider2D col)
		{
			Transform t = col.transform;
			Vector3 s = t.lossyScale;
			Quaternion q = t.rotation;
			Shape sh = new Shape();
			sh.c = t.position + q * Vector3.Scale(col.offset, s);
			sh.u = ((Vector2)(q * Vector3.right)).normalized;
			sh.v = ((Vector2)(q * Vector3.up)).normalized;
			CircleCollider2D cc = col as CircleCollider2D;
			if (cc != null) { sh.circle = true; sh.r = cc.radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); }
			else
			{
				Vector2 size = col is BoxCollider2D ? ((BoxCollider2D)col).size : Vector2.one;
				sh.h = new Vector2(size.x * Mathf.Abs(s.x) * 0.5f, size.y * Mathf.Abs(s.y) * 0.5f);
			}
			return sh;
		}

		// Overlap of a and b: n points from b towards a, depth > 0 means penetration; true if depth > -skin.
		static bool Overlap(Shape a, Shape b, float skin, out Vector2 n, out float depth, out Vector2 p)
		{
			if (a.circle && b.circle)
			{
				Vector2 d = a.c - b.c; float dist = d.magnitude;
				n = dist > 1E-6f ? d / dist : Vector2.up;
				depth = a.r + b.r - dist; p = b.c + n * b.r;
			}
			else if (a.circle || b.circle)
			{
				bool flip = !a.circle;
				Shape c = flip ? b : a, box = flip ? a : b;
				Vector2 d = c.c - box.c;
				float lx = Vector2.Dot(d, box.u), ly = Vector2.Dot(d, box.v);
				float qx = Mathf.Clamp(lx, -box.h.x, box.h.x), qy = Mathf.Clamp(ly, -box.h.y, box.h.y);
				Vector2 nl;
				if (lx != qx || ly != qy)
				{
					float ex = lx - qx, ey = ly - qy, dist = Mathf.Sqrt(ex * ex + ey * ey);
					nl = new Vector2(ex / dist, ey / dist); depth = c.r - dist;
				}
				else
				{
					float fx = box.h.x - Mathf.Abs(lx), fy = box.h.y - Mathf.Abs(ly);
					if (fx < fy) { nl = new Vector2(Mathf.Sign(lx), 0); depth = c.r + fx; qx = nl.x * box.h.x; }
					else { nl = new Vector2(0, Mathf.Sign(ly)); depth = c.r + fy; qy = nl.y * box.h.y; }
				}
				n = box.u * nl.x + box.v * nl.y;
				p = box.c + box.u * qx + box.v * qy;
				if (flip) n = -n;
			}
			else
			{
				Vector2 d = a.c - b.c;
				n = Vector2.up; depth = float.MaxValue; float ra = 0;
				foreach (Vector2 ax in new[] { a.u, a.v, b.u, b.v })
				{
					float pa = a.h.x * Mathf.Abs(Vector2.Dot(a.u, ax)) + a.h.y * Mathf.Abs(Vector2.Dot(a.v, ax));
					float pb = b.h.x * Mathf.Abs(Vector2.Dot(b.u, ax)) + b.h.y * Mathf.Abs(Vector2.Dot(b.v, ax));
					float dist = Vector2.Dot(d, ax), o = pa + pb - Mathf.Abs(dist);
					if (o < depth) { depth = o; n = dist >= 0 ? ax : -ax; ra = pa; }
				}
				p = a.c - n * (ra - depth * 0.5f);
			}
			return depth > -skin;
		}

		static long Key(Collider2D a, Collider2D b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }

		static bool Ignored(Collider2D a, Collider2D b)
		{
			return _ignoredPairs.Contains(Key(a, b));
		}

		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
		{
			if (ignore) _ignoredPairs.Add(Key(a, b)); else _ignoredPairs.Remove(Key(a, b));
		}

		static List<Collider2D> LiveColliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>()) if (c != null && c.enabled) list.Add(c);
			return list;
		}

		// One fixed step: move dynamic bodies (sub-stepped), push them out of solids with a reflected velocity,
		// then send the 2D collision and trigger messages for contacts that began or ended.
		public static bool Simulate(float dt)
		{
			if (dt <= 0f) return false;
			List<Collider2D> cols = LiveColliders();
			int n = cols.Count;
			Rigidbody2D[] rbs = new Rigidbody2D[n];
			Shape[] shapes = new Shape[n];
			Vector2[] lo = new Vector2[n], hi = new Vector2[n];
			System.Action<int> update = k => { shapes[k] = ShapeOf(cols[k]); Vector2 e = shapes[k].Extents; lo[k] = shapes[k].c - e; hi[k] = shapes[k].c + e; };
			for (int i = 0; i < n; i++) { rbs[i] = cols[i].attachedRigidbody; update(i); }

			List<Rigidbody2D> bodies = new List<Rigidbody2D>();
			float maxMove = 0f;
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
				if (rb != null && rb.Moves) { bodies.Add(rb); maxMove = Mathf.Max(maxMove, rb.velocity.magnitude * dt); }
			int steps = Mathf.Clamp(Mathf.CeilToInt(maxMove / MaxMove), 1, 100);
			float h = dt / steps;
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();

			for (int s = 0; s < steps && bodies.Count > 0; s++)
			{
				foreach (Rigidbody2D rb in bodies)
					if (rb != null) rb.transform.position += (Vector3)(rb.velocity * h);
				for (int i = 0; i < n; i++)
					if (rbs[i] != null && rbs[i].Moves) update(i);
				for (int i = 0; i < n; i++)
				{
					Rigidbody2D rb = rbs[i];
					if (rb == null || !rb.Moves || cols[i].isTrigger || cols[i] == null) continue;
					for (int j = 0; j < n; j++)
					{
						Rigidbody2D orb = rbs[j];
						if (j == i || lo[i].x > hi[j].x + Skin || hi[i].x < lo[j].x - Skin || lo[i].y > hi[j].y + Skin || hi[i].y < lo[j].y - Skin || cols[j].isTrigger || (orb != null && (orb == rb || (orb.Moves && j < i))) || Ignored(cols[i], cols[j])) continue;
						Vector2 nrm, p; float depth;
						if (!Overlap(shapes[i], shapes[j], Skin, out nrm, out depth, out p)) continue;
						bool both = orb != null && orb.Moves;
						float v1 = Vector2.Dot(rb.velocity, nrm), v2 = both ? Vector2.Dot(orb.velocity, nrm) : 0f;
						// Within the contact skin and approaching, or overlapping: a contact (velocity is reflected before the message).
						if (depth <= 0f && v1 - v2 >= 0f) continue;
						float push = Mathf.Max(depth, 0f);
						if (both)
						{
							rb.transform.position += (Vector3)(nrm * (push * 0.5f));
							orb.transform.position -= (Vector3)(nrm * (push * 0.5f));
							// Exchanges the two normal speeds, an elastic bounce with the masses
							// taken as equal, unlike Unity, which weighs by mass and, with its
							// default material, does not bounce.
							if (v1 - v2 < 0f) { rb.velocity += nrm * (v2 - v1); orb.velocity += nrm * (v1 - v2); }
							for (int k = 0; k < n; k++) if (rbs[k] == orb) update(k);
						}
						else
						{
							rb.transform.position += (Vector3)(nrm * push);
							// Reflects the normal speed in full, a perfect bounce, unlike Unity,
							// where the default material has no bounciness.
							if (v1 < 0f) rb.velocity -= nrm * (2f * v1);
						}
						for (int k = 0; k < n; k++) if (rbs[k] == rb) update(k);
						now[Key(cols[i], cols[j])] = new Contact { a = cols[i], b = cols[j], n = nrm, p = p };
					}
				}
			}

			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					Collider2D a = cols[i], b = cols[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if ((rbs[i] != null && rbs[i] == rbs[j]) || (!trigger && rbs[i] == null && rbs[j] == null)) continue;
					long key = Key(a, b);
					if (lo[i].x > hi[j].x + Skin || hi[i].x < lo[j].x - Skin || lo[i].y > hi[j].y + Skin || hi[i].y < lo[j].y - Skin || now.ContainsKey(key) || Ignored(a, b)) continue;
					Vector2 nrm, p; float depth;
					if (!Overlap(shapes[i], shapes[j], trigger ? 0f : Skin, out nrm, out depth, out p) || (trigger && depth <= 1E-5f)) continue;
					now[key] = new Contact { a = a, b = b, trigger = trigger, n = nrm, p = p };
				}
			}

			Dictionary<long, Contact> before = _contacts;
			_contacts = now;
			foreach (KeyValuePair<long, Contact> e in before)
				if (!now.ContainsKey(e.Key)) Send(e.Value, false);
			foreach (KeyValuePair<long, Contact> e in now)
				if (!before.ContainsKey(e.Key)) Send(e.Value, true);
			return true;
		}

		static void Send(Contact c, bool enter)
		{
			// Only Enter and Exit messages are sent, never the Stay messages Unity sends on each
			// step while a contact lasts.
			string msg = (c.trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
			for (int side = 0; side < 2; side++)
			{
				Collider2D self = side == 0 ? c.a : c.b, other = side == 0 ? c.b : c.a;
				if (self == null || other == null) continue;
				object arg = other;
				Rigidbody2D rb = self.attachedRigidbody;
				if (!c.trigger)
				{
					Rigidbody2D orb = other.attachedRigidbody;
					Vector2 nrm = side == 0 ? c.n : -c.n;
					arg = new Collision2D
					{
						collider = other, otherCollider = self, rigidbody = orb, otherRigidbody = rb,
						contacts = new[] { new ContactPoint2D { point = c.p, normal = nrm, collider = self, otherCollider = other } }
					};
				}
				self.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
				if (rb != null && self != null && rb.gameObject != self.gameObject)
					rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool InMask(Collider2D c, int mask) { return (mask & (1 << (c.gameObject.layer & 31))) != 0; }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			Vector2 dir = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D col in LiveColliders())
			{
				if (!InMask(col, layerMask)) continue;
				Shape s = ShapeOf(col);
				float t; Vector2 nrm;
				if (s.Contains(origin)) { t = 0f; nrm = -dir; }
				else if (!RayShape(s, origin, dir, out t, out nrm) || t > distance) continue;
				hits.Add(new RaycastHit2D { collider = col, point = origin + dir * t, normal = nrm, distance = t });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits.ToArray();
		}

		static bool RayShape(Shape s, Vector2 o, Vector2 d, out float t, out Vector2 nrm)
		{
			t = 0f; nrm = Vector2.zero;
			if (s.circle)
			{
				Vector2 m = o - s.c;
				float b = Vector2.Dot(m, d), c = m.sqrMagnitude - s.r * s.r, disc = b * b - c;
				if (disc < 0f) return false;
				t = -b - Mathf.Sqrt(disc);
				if (t < 0f) return false;
				nrm = (o + d * t - s.c).normalized;
				return true;
			}
			// Slabs in the box's own axes.
			Vector2 lo = new Vector2(Vector2.Dot(o - s.c, s.u), Vector2.Dot(o - s.c, s.v)), ld = new Vector2(Vector2.Dot(d, s.u), Vector2.Dot(d, s.v));
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; Vector2 nl = Vector2.zero;
			for (int axis = 0; axis < 2; axis++)
			{
				float p = axis == 0 ? lo.x : lo.y, dd = axis == 0 ? ld.x : ld.y, he = axis == 0 ? s.h.x : s.h.y;
				if (Mathf.Abs(dd) < 1E-9f) { if (Mathf.Abs(p) > he) return false; continue; }
				float t1 = (-he - p) / dd, t2 = (he - p) / dd;
				float sign = -1f;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; sign = 1f; }
				if (t1 > tmin) { tmin = t1; nl = axis == 0 ? new Vector2(sign, 0) : new Vector2(0, sign); }
				tmax = Mathf.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0f) return false;
			t = tmin; nrm = s.u * nl.x + s.v * nl.y;
			return true;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			Collider2D[] all = OverlapPointAll(point, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		// Nearest to the camera (smallest z) first.
		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			List<Collider2D> list = LiveColliders().FindAll(c => InMask(c, layerMask) && ShapeOf(c).Contains(point));
			list.Sort((x, y) => x.transform.position.z.CompareTo(y.transform.position.z));
			return list.ToArray();
		}
	}
}
