// Stand-in for the Unity 4 engine: colliders, rigidbodies, collisions, raycasts (a small 2D physics in x/y).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1 }

	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>
		/// This looks only on the collider's own GameObject. Unity also returns a Rigidbody on a
		/// parent that the collider is attached to.
		/// </summary>
		public Rigidbody attachedRigidbody { get { return go.GetComponent<Rigidbody>(); } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public Vector3 angularVelocity = Vector3.zero;
		public bool isKinematic;
		public bool useGravity = true;

		// Mass 1: a force acts over this frame's time, an impulse at once.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
		}
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(x, y, z, ForceMode.Force); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddForce(transform.rotation * new Vector3(x, y, z), mode); }
		/// <summary>
		/// The position argument is ignored, so no spin results. Unity also adds torque when the
		/// force acts away from the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	// 2D physics in x/y (z only matters to raycasts along z): non-kinematic bodies move by their velocity in
	// sub-steps no longer than half the smallest collider, are pushed out of non-trigger colliders and have
	// their velocity reflected off the contact normal; OnCollisionEnter/Exit and OnTriggerEnter are sent after the step.
	public static class Physics
	{
		const float Margin = 0.01f, Skin = 0.001f;

		struct Shape
		{
			public bool box;
			public Vector2 a, b; public float r;           // capsule (sphere: a == b)
			public Vector2 c, u, v; public float hx, hy;   // oriented box
			public float z, zExt, br, size;
		}

		// Pairs of colliders touching (contacts) and overlapping a trigger (triggers) after the last step.
		static readonly Dictionary<long, (Collider a, Collider b)> contacts = new Dictionary<long, (Collider a, Collider b)>();
		static readonly Dictionary<long, (Collider a, Collider b)> triggers = new Dictionary<long, (Collider a, Collider b)>();

		internal static void Reset() { contacts.Clear(); triggers.Clear(); }

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		static Vector3 Unit(int i) { return i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward; }
		static Vector2 XY(Vector3 v) { return new Vector2(v.x, v.y); }

		static Shape ShapeOf(Collider col)
		{
			Transform t = col.transform;
			Vector3 ls = t.lossyScale, s = new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z));
			Quaternion q = t.rotation;
			Vector3 centre = t.position;
			var sh = new Shape { z = centre.z, c = XY(centre) };
			BoxCollider box = col as BoxCollider;
			CapsuleCollider cap = col as CapsuleCollider;
			SphereCollider sph = col as SphereCollider;
			if (box != null)
			{
				sh.box = true;
				var axes = new Vector3[3];
				var half = new float[3];
				for (int i = 0; i < 3; i++) { axes[i] = q * Unit(i); half[i] = Math.Abs(Axis(box.size, i)) * Axis(s, i) / 2f; }
				sh.u = XY(axes[0]).sqrMagnitude > 1e-6f ? XY(axes[0]).normalized : XY(axes[2]).sqrMagnitude > 1e-6f ? XY(axes[2]).normalized : new Vector2(1f, 0f);
				sh.v = new Vector2(-sh.u.y, sh.u.x);
				for (int i = 0; i < 3; i++)
				{
					sh.hx += half[i] * Math.Abs(Vector2.Dot(XY(axes[i]), sh.u));
					sh.hy += half[i] * Math.Abs(Vector2.Dot(XY(axes[i]), sh.v));
					sh.zExt += half[i] * Math.Abs(axes[i].z);
				}
				sh.br = (float)Math.Sqrt(sh.hx * sh.hx + sh.hy * sh.hy);
				sh.size = 2f * Math.Min(sh.hx, sh.hy);
				return sh;
			}
			float halfLen = 0f;
			Vector3 dir = Vector3.up;
			if (cap != null)
			{
				int d = cap.direction;
				dir = q * Unit(d);
				sh.r = cap.radius * Math.Max(Axis(s, (d + 1) % 3), Axis(s, (d + 2) % 3));
				halfLen = Math.Max(0f, cap.height * Axis(s, d) / 2f - sh.r);
			}
			else
				sh.r = (sph != null ? sph.radius : 0.5f) * Math.Max(s.x, Math.Max(s.y, s.z));
			sh.a = sh.c - XY(dir) * halfLen;
			sh.b = sh.c + XY(dir) * halfLen;
			sh.zExt = sh.r + halfLen * Math.Abs(dir.z);
			sh.br = (sh.b - sh.a).magnitude / 2f + sh.r;
			sh.size = sh.r > 0f ? 2f * sh.r : (sh.b - sh.a).magnitude;
			return sh;
		}

		static Vector2 Closest(Vector2 a, Vector2 b, Vector2 p)
		{
			Vector2 ab = b - a;
			float l = ab.sqrMagnitude;
			return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector2.Dot(p - a, ab) / l);
		}

		// Signed distance from p to the shape, and the outward normal there (a box gives its face normal).
		static float Distance(ref Shape s, Vector2 p, out Vector2 normal)
		{
			if (!s.box)
			{
				Vector2 d = p - Closest(s.a, s.b, p);
				float m = d.magnitude;
				normal = m > 1e-6f ? d / m : new Vector2(0f, 1f);
				return m - s.r;
			}
			Vector2 rel = p - s.c;
			float lx = Vector2.Dot(rel, s.u), ly = Vector2.Dot(rel, s.v);
			float ox = Math.Abs(lx) - s.hx, oy = Math.Abs(ly) - s.hy;
			normal = ox >= oy ? s.u * (lx < 0f ? -1f : 1f) : s.v * (ly < 0f ? -1f : 1f);
			return new Vector2(Math.Max(ox, 0f), Math.Max(oy, 0f)).magnitude + Math.Min(Math.Max(ox, oy), 0f);
		}

		// How far along the normal the point must move to leave the box (the face it is nearest).
		static float FaceSeparation(ref Shape s, Vector2 p)
		{
			Vector2 rel = p - s.c;
			return Math.Max(Math.Abs(Vector2.Dot(rel, s.u)) - s.hx, Math.Abs(Vector2.Dot(rel, s.v)) - s.hy);
		}

		// Penetration depth of a into b (negative: the gap) and the normal pointing from b towards a.
		static float Contact(ref Shape a, ref Shape b, out Vector2 normal)
		{
			if (a.box && b.box) return BoxBox(ref a, ref b, out normal);
			if (a.box)
			{
				float d = Contact(ref b, ref a, out normal);
				normal = -normal;
				return d;
			}
			// a is a capsule: find the point of its segment nearest to b (distance is convex along it).
			float lo = 0f, hi = 1f;
			Vector2 n;
			Shape bb = b;
			Vector2 sa = a.a, sb = a.b;
			Func<float, float> f = t => Distance(ref bb, sa + (sb - sa) * t, out n);
			if ((a.b - a.a).sqrMagnitude > 1e-10f)
				for (int i = 0; i < 40; i++)
				{
					float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
					if (f(m1) <= f(m2)) hi = m2; else lo = m1;
				}
			Vector2 p = a.a + (a.b - a.a) * ((lo + hi) / 2f);
			float dist = Distance(ref b, p, out normal);
			if (dist - a.r >= 0f || !b.box) return a.r - dist;
			return a.r - FaceSeparation(ref b, p);
		}

		static float BoxBox(ref Shape a, ref Shape b, out Vector2 normal)
		{
			Vector2 d = a.c - b.c;
			float best = float.PositiveInfinity;
			normal = new Vector2(0f, 1f);
			foreach (Vector2 ax in new[] { a.u, a.v, b.u, b.v })
			{
				float ra = a.hx * Math.Abs(Vector2.Dot(a.u, ax)) + a.hy * Math.Abs(Vector2.Dot(a.v, ax));
				float rb = b.hx * Math.Abs(Vector2.Dot(b.u, ax)) + b.hy * Math.Abs(Vector2.Dot(b.v, ax));
				float dd = Vector2.Dot(d, ax);
				float overlap = ra + rb - Math.Abs(dd);
				if (overlap < best) { best = overlap; normal = dd < 0f ? -ax : ax; }
			}
			return best;
		}

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (Component c in World.components)
			{
				Collider col = c as Collider;
				if (col != null && !col.destroyed && col.go.activeInHierarchy && !col.go.IsAsset) list.Add(col);
			}
			return list;
		}

		static long Key(Collider a, Collider b)
		{
			int x = a.id, y = b.id;
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		static bool SameBody(Collider a, Collider b)
		{
			return a.go == b.go || a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform);
		}

		static bool Moves(Collider c)
		{
			Rigidbody rb = c.attachedRigidbody;
			return rb != null && !rb.isKinematic;
		}

		internal static void Step(float dt)
		{
			List<Collider> cols = LiveColliders();
			var shapes = new Dictionary<Collider, Shape>();
			float minSize = float.PositiveInfinity;
			foreach (Collider c in cols)
			{
				Shape s = ShapeOf(c);
				shapes[c] = s;
				if (s.size > 0f) minSize = Math.Min(minSize, s.size);
			}
			var touching = new Dictionary<long, (Collider a, Collider b)>();
			var overlapping = new Dictionary<long, (Collider a, Collider b)>();

			foreach (Component comp in World.components.ToArray())
			{
				Rigidbody body = comp as Rigidbody;
				if (body == null || body.destroyed || body.isKinematic || !body.go.activeInHierarchy || body.go.IsAsset) continue;
				if (body.useGravity) body.velocity += new Vector3(0f, -9.81f, 0f) * dt;
				Transform t = body.transform;
				// Spin is never damped here. A Unity Rigidbody's default angularDrag of 0.05 slows
				// it each step.
				if (body.angularVelocity.sqrMagnitude > 0f)
					t.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * t.rotation;
				List<Collider> own = cols.FindAll(c => c.go == body.go);
				float size = minSize;
				foreach (Collider c in own) if (shapes[c].size > 0f) size = Math.Min(size, shapes[c].size);
				float maxStep = float.IsInfinity(size) ? 1f : Math.Max(0.005f, size / 2f);
				int n = Math.Clamp(Mathf.CeilToInt(XY(body.velocity * dt).magnitude / maxStep), 1, 256);
				for (int k = 0; k < n; k++)
				{
					t.position += body.velocity * (dt / n);
					foreach (Collider mc in own)
					{
						Shape ms = ShapeOf(mc);
						foreach (Collider oc in cols)
						{
							if (SameBody(mc, oc)) continue;
							Shape os = Moves(oc) ? ShapeOf(oc) : shapes[oc];
							if ((ms.c - os.c).magnitude > ms.br + os.br + Margin) continue;
							Vector2 normal;
							float depth = Contact(ref ms, ref os, out normal);
							var touch = (mc, oc);
							if (mc.isTrigger || oc.isTrigger)
							{
								if (depth > 0f) overlapping[Key(mc, oc)] = touch;
								continue;
							}
							// A contact starts when the shapes overlap and lasts while they stay within the margin.
							if (depth <= -Margin || (depth <= 0f && !contacts.ContainsKey(Key(mc, oc)))) continue;
							if (!touching.ContainsKey(Key(mc, oc))) touching[Key(mc, oc)] = touch;
							if (depth <= 0f) continue;
							t.position += (Vector3)(normal * (depth + Skin));
							ms = ShapeOf(mc);
							float vn = Vector2.Dot(XY(body.velocity), normal);
							// Only the inward part of the velocity is flipped, which gives a fully
							// elastic bounce. For example, with velocity (3, -4) and normal (0,
							// 1), vn is -4, and subtracting (0, -8) leaves (3, 4). Unity's default
							// physic material has zero bounciness, so there the body would stop
							// along the normal.
							if (vn < 0f) body.velocity -= (Vector3)(normal * (2f * vn));
						}
					}
				}
			}

			// Triggers against everything, wherever it was moved from.
			foreach (Collider c in cols) shapes[c] = ShapeOf(c);
			// Each trigger is tested against every other collider, even when neither has a
			// non-kinematic Rigidbody. Unity sends trigger messages only when at least one of the
			// pair has a Rigidbody.
			foreach (Collider tc in cols)
			{
				if (!tc.isTrigger) continue;
				Shape ts = shapes[tc];
				foreach (Collider oc in cols)
				{
					if (oc == tc || SameBody(tc, oc)) continue;
					Shape os = shapes[oc];
					if ((ts.c - os.c).magnitude > ts.br + os.br) continue;
					if (Contact(ref ts, ref os, out _) > 0f) overlapping[Key(tc, oc)] = (tc, oc);
				}
			}

			var entered = new List<(Collider a, Collider b)>();
			var exited = new List<(Collider a, Collider b)>();
			foreach (var kv in touching) if (!contacts.ContainsKey(kv.Key)) entered.Add(kv.Value);
			foreach (var kv in contacts) if (!touching.ContainsKey(kv.Key)) exited.Add(kv.Value);
			var triggered = new List<(Collider a, Collider b)>();
			foreach (var kv in overlapping) if (!triggers.ContainsKey(kv.Key)) triggered.Add(kv.Value);
			contacts.Clear();
			foreach (var kv in touching) contacts[kv.Key] = kv.Value;
			triggers.Clear();
			foreach (var kv in overlapping) triggers[kv.Key] = kv.Value;

			// Unity also sends OnCollisionStay, OnTriggerStay and OnTriggerExit. Here only contact
			// enter and exit, and trigger enter, are ever sent.
			foreach (var e in entered) SendCollision("OnCollisionEnter", e.a, e.b);
			foreach (var e in exited) SendCollision("OnCollisionExit", e.a, e.b);
			foreach (var e in triggered)
			{
				if (!e.a.destroyed && !e.b.destroyed) World.SendToObject(e.a.go, "OnTriggerEnter", e.b);
				if (!e.a.destroyed && !e.b.destroyed) World.SendToObject(e.b.go, "OnTriggerEnter", e.a);
			}
		}

		static void SendCollision(string message, Collider a, Collider b)
		{
			if (a.destroyed || b.destroyed || !a.go.activeInHierarchy || !b.go.activeInHierarchy) return;
			World.SendToObject(a.go, message, new Collision { collider = b });
			if (!a.destroyed && !b.destroyed) World.SendToObject(b.go, message, new Collision { collider = a });
		}

		// Nearest collider of a live, active object hit by the ray. The rays are the camera's, along z: a ray
		// hits what lies under its x/y point, at the distance along z where it enters the collider.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Collider c in LiveColliders())
			{
				Shape s = ShapeOf(c);
				float tc = (s.z - o.z) / d.z, te = s.zExt / Math.Abs(d.z);
				if (tc + te < 0f) continue;
				float hit = Math.Max(0f, tc - te);
				if (hit > distance || hit >= best || Distance(ref s, XY(o + d * Math.Max(0f, tc)), out _) > 0f) continue;
				best = hit;
				hitInfo = new RaycastHit { collider = c, point = o + d * hit };
			}
			return hitInfo.collider != null;
		}
	}
}
