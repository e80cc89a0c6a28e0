// Stand-in for UnityEngine's Physics (not the real engine): Raycast and SphereCast against the enabled colliders
// of active objects whose layer is in the mask. Boxes and mesh bounds are oriented boxes, spheres and capsules are
// exact; a cast ignores a collider that holds its start; triggers are hit; the nearest hit wins.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, 0f, out hitInfo, distance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, 0f, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, radius, out hitInfo, distance, layerMask);
		}

		public static bool SphereCast(Ray ray, float radius, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Cast(ray.origin, ray.direction, radius, out hit, distance, layerMask);
		}

		// Stand-in-only: the enabled colliders on active objects, in scene order.
		internal static List<Collider> LiveColliders()
		{
			List<Collider> result = new List<Collider>();
			foreach (GameObject go in GameObject.sceneObjects.ToArray()) {
				if (go == null || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray()) {
					Collider col = c as Collider;
					if (col != null && col.enabled)
						result.Add(col);
				}
			}
			return result;
		}

		// A ray (radius 0) or a swept sphere: every shape is grown by the radius and hit by the ray of its centre.
		internal static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			if (direction.sqrMagnitude < 1e-20f || maxDistance < 0f || float.IsNaN(maxDistance))
				return false;
			Vector3 d = direction.normalized;
			if (radius < 0f)
				radius = 0f;
			bool found = false;
			float best = maxDistance;
			foreach (Collider col in LiveColliders()) {
				if ((layerMask & (1 << col.gameObject.layer)) == 0)
					continue;
				ColliderShape s;
				if (!ColliderShape.TryMake(col, out s))
					continue;
				float t;
				Vector3 n;
				if (!s.Raycast(origin, d, radius, out t, out n) || t > best)
					continue;
				found = true;
				best = t;
				hitInfo.hitCollider = col;
				hitInfo.distance = t;
				hitInfo.normal = n;
				hitInfo.point = origin + d * t - n * radius;
			}
			return found;
		}
	}

	// Stand-in-only: a collider's shape in world space, computed from its transform at the time of the call.
	internal struct ColliderShape
	{
		internal enum Kind { Box, Sphere, Capsule }

		internal Kind kind;
		// Box: the transform's pose and scale, and the box in the collider's local space.
		internal Vector3 position, scale, localCenter, localHalf;
		internal Quaternion rotation;
		// Box as a world OBB: centre, unit axes and half lengths.
		internal Vector3 obbCenter;
		internal Vector3[] axes;
		internal float[] halves;
		// Sphere: centre and radius; capsule: segment a-b and radius.
		internal Vector3 a, b;
		internal float radius;

		internal static bool TryMake(Collider col, out ColliderShape s)
		{
			s = new ColliderShape();
			Transform t = col.transform;
			s.position = t.position;
			s.rotation = t.rotation;
			s.scale = t.lossyScale;
			Vector3 sc = s.scale;
			if (col is SphereCollider) {
				SphereCollider sp = (SphereCollider)col;
				s.kind = Kind.Sphere;
				s.a = s.b = s.ToWorld(sp.center);
				s.radius = Mathf.Abs(sp.radius) * Math.Max(Math.Abs(sc.x), Math.Max(Math.Abs(sc.y), Math.Abs(sc.z)));
				return true;
			}
			if (col is CapsuleCollider) {
				CapsuleCollider cap = (CapsuleCollider)col;
				s.kind = Kind.Capsule;
				int dir = cap.direction < 0 || cap.direction > 2 ? 1 : cap.direction;
				float[] abs = { Math.Abs(sc.x), Math.Abs(sc.y), Math.Abs(sc.z) };
				float rScale = 0f;
				for (int i = 0; i < 3; i++)
					if (i != dir)
						rScale = Math.Max(rScale, abs[i]);
				s.radius = Mathf.Abs(cap.radius) * rScale;
				float half = Math.Max(0f, Mathf.Abs(cap.height) * abs[dir] * 0.5f - s.radius);
				Vector3 axis = s.rotation * Unit(dir);
				Vector3 c = s.ToWorld(cap.center);
				s.a = c - axis * half;
				s.b = c + axis * half;
				return true;
			}
			s.kind = Kind.Box;
			if (col is BoxCollider) {
				BoxCollider box = (BoxCollider)col;
				s.localCenter = box.center;
				s.localHalf = Abs(box.size) * 0.5f;
			} else {
				// A MeshCollider is taken as the box of its mesh's bounds, not the mesh itself, so
				// a ray through empty parts of those bounds still hits; Unity casts against the
				// mesh's triangles.
				Mesh mesh = col is MeshCollider ? ((MeshCollider)col).sharedMesh : null;
				if (mesh != null) {
					Bounds mb = mesh.bounds;
					s.localCenter = mb.center;
					s.localHalf = Abs(mb.size) * 0.5f;
				} else {
					// A MeshCollider without a mesh, and a collider of any other kind, becomes a
					// unit box about the transform's origin here; in Unity a MeshCollider with no
					// mesh is hit by nothing.
					s.localCenter = Vector3.zero;
					s.localHalf = new Vector3(0.5f, 0.5f, 0.5f);
				}
			}
			s.obbCenter = s.ToWorld(s.localCenter);
			s.axes = new Vector3[3];
			s.halves = new float[3];
			float[] sa = { sc.x, sc.y, sc.z };
			float[] h = { s.localHalf.x, s.localHalf.y, s.localHalf.z };
			for (int i = 0; i < 3; i++) {
				s.axes[i] = s.rotation * Unit(i);
				s.halves[i] = Math.Abs(sa[i]) * h[i];
			}
			return true;
		}

		internal static Vector3 Unit(int i)
		{
			return i == 0 ? new Vector3(1f, 0f, 0f) : i == 1 ? new Vector3(0f, 1f, 0f) : new Vector3(0f, 0f, 1f);
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		Vector3 ToWorld(Vector3 local)
		{
			return position + rotation * new Vector3(local.x * scale.x, local.y * scale.y, local.z * scale.z);
		}

		internal void GetAabb(out Vector3 min, out Vector3 max)
		{
			if (kind == Kind.Box) {
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
					ext += Abs(axes[i]) * halves[i];
				min = obbCenter - ext;
				max = obbCenter + ext;
				return;
			}
			Vector3 r = new Vector3(radius, radius, radius);
			min = Vector3.Min(a, b) - r;
			max = Vector3.Max(a, b) + r;
		}

		// The first hit of the ray o + d t (d a unit vector), t >= 0, on this shape grown by `grow`;
		// false when the start is inside it.
		internal bool Raycast(Vector3 o, Vector3 d, float grow, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			if (kind == Kind.Sphere)
				return RaySphere(o, d, a, radius + grow, out t, out n);
			if (kind == Kind.Capsule)
				return RayCapsule(a, b, o, d, radius + grow, out t, out n);
			if (grow <= 0f)
				return RayBox(o, d, Vector3.zero, out t, out n);
			if ((ClosestOnBox(o) - o).sqrMagnitude <= grow * grow)
				return false;
			// A box grown by a sphere has rounded edges and corners: the box grown along each axis alone, and its
			// twelve edges as capsules.
			bool found = false;
			float best = float.PositiveInfinity, ti;
			Vector3 ni;
			for (int i = 0; i < 3; i++) {
				int j = (i + 1) % 3, k = (i + 2) % 3;
				if (RayBox(o, d, Unit(i) * grow, out ti, out ni) && ti < best) {
					found = true;
					best = ti;
					n = ni;
				}
				for (int e = 0; e < 4; e++) {
					Vector3 c = obbCenter + axes[j] * (halves[j] * ((e & 1) == 0 ? -1f : 1f)) + axes[k] * (halves[k] * ((e & 2) == 0 ? -1f : 1f));
					if (RayCapsule(c - axes[i] * halves[i], c + axes[i] * halves[i], o, d, grow, out ti, out ni) && ti < best) {
						found = true;
						best = ti;
						n = ni;
					}
				}
			}
			t = best;
			return found;
		}

		// The box grown by `grow` along its local axes.
		bool RayBox(Vector3 o, Vector3 d, Vector3 grow, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			float[] sa = { scale.x, scale.y, scale.z };
			for (int i = 0; i < 3; i++)
				if (Math.Abs(sa[i]) < 1e-12f)
					return false;
			Quaternion inv = Quaternion.Inverse(rotation);
			Vector3 lo = inv * (o - position);
			Vector3 ld = inv * d;
			Vector3 c = localCenter;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int i = 0; i < 3; i++) {
				float oi = Get(lo, i) / sa[i] - Get(c, i);
				float di = Get(ld, i) / sa[i];
				float hi = Get(localHalf, i) + Get(grow, i) / Math.Abs(sa[i]);
				if (Math.Abs(di) < 1e-12f) {
					if (Math.Abs(oi) > hi)
						return false;
					continue;
				}
				float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
				float s = -1f;
				if (t1 > t2) {
					float tmp = t1; t1 = t2; t2 = tmp;
					s = 1f;
				}
				if (t1 > tmin) {
					tmin = t1;
					axis = i;
					sign = s;
				}
				if (t2 < tmax)
					tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (axis < 0 || tmin < 0f)
				return false;
			t = tmin;
			n = (rotation * (Unit(axis) * (sign / sa[axis]))).normalized;
			return true;
		}

		static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			Vector3 oc = o - c;
			float cc = oc.sqrMagnitude - r * r;
			if (cc <= 0f)
				return false;
			float b = Vector3.Dot(oc, d);
			if (b > 0f)
				return false;
			float disc = b * b - cc;
			if (disc < 0f)
				return false;
			t = -b - (float)Math.Sqrt(disc);
			if (t < 0f)
				t = 0f;
			n = (o + d * t - c).normalized;
			return true;
		}

		static bool RayCapsule(Vector3 a, Vector3 b, Vector3 o, Vector3 d, float r, out float t, out Vector3 n)
		{
			t = 0f;
			n = Vector3.zero;
			Vector3 ba = b - a;
			float baba = ba.sqrMagnitude;
			if (baba < 1e-12f)
				return RaySphere(o, d, a, r, out t, out n);
			if ((ClosestOnSegment(a, b, o) - o).sqrMagnitude <= r * r)
				return false;
			bool found = false;
			float best = float.PositiveInfinity;
			Vector3 oa = o - a;
			Vector3 dp = d - ba * (Vector3.Dot(d, ba) / baba);
			Vector3 op = oa - ba * (Vector3.Dot(oa, ba) / baba);
			float qa = dp.sqrMagnitude, qb = Vector3.Dot(dp, op), qc = op.sqrMagnitude - r * r;
			if (qa > 1e-12f) {
				float disc = qb * qb - qa * qc;
				if (disc >= 0f) {
					float tc = (-qb - (float)Math.Sqrt(disc)) / qa;
					if (tc >= 0f) {
						float y = Vector3.Dot(oa + d * tc, ba) / baba;
						if (y >= 0f && y <= 1f) {
							found = true;
							best = tc;
							n = (op + dp * tc).normalized;
						}
					}
				}
			}
			float ts;
			Vector3 ns;
			if (RaySphere(o, d, a, r, out ts, out ns) && ts < best) {
				found = true;
				best = ts;
				n = ns;
			}
			if (RaySphere(o, d, b, r, out ts, out ns) && ts < best) {
				found = true;
				best = ts;
				n = ns;
			}
			t = best;
			return found;
		}

		internal static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
		{
			Vector3 ab = b - a;
			float l = ab.sqrMagnitude;
			if (l < 1e-12f)
				return a;
			float u = Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
			return a + ab * u;
		}

		// Closest points of two segments p1-q1 and p2-q2.
		static void ClosestSegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
		{
			Vector3 d1 = q1 - p1, d2 = q2 - p2, r = p1 - p2;
			float aa = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
			float s, t;
			if (aa < 1e-12f && e < 1e-12f) {
				c1 = p1;
				c2 = p2;
				return;
			}
			if (aa < 1e-12f) {
				s = 0f;
				t = Mathf.Clamp01(f / e);
			} else {
				float c = Vector3.Dot(d1, r);
				if (e < 1e-12f) {
					t = 0f;
					s = Mathf.Clamp01(-c / aa);
				} else {
					float bb = Vector3.Dot(d1, d2);
					float denom = aa * e - bb * bb;
					s = denom > 1e-12f ? Mathf.Clamp01((bb * f - c * e) / denom) : 0f;
					t = (bb * s + f) / e;
					if (t < 0f) {
						t = 0f;
						s = Mathf.Clamp01(-c / aa);
					} else if (t > 1f) {
						t = 1f;
						s = Mathf.Clamp01((bb - c) / aa);
					}
				}
			}
			c1 = p1 + d1 * s;
			c2 = p2 + d2 * t;
		}

		// A capsule seen as its bounding oriented box.
		ColliderShape CapsuleAsBox()
		{
			ColliderShape s = new ColliderShape();
			s.kind = Kind.Box;
			s.obbCenter = (a + b) * 0.5f;
			Vector3 ax = b - a;
			float len = ax.magnitude;
			Vector3 u = len > 1e-6f ? ax / len : new Vector3(0f, 1f, 0f);
			Vector3 v = Vector3.Cross(u, Math.Abs(u.x) < 0.9f ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 1f, 0f)).normalized;
			Vector3 w = Vector3.Cross(u, v);
			s.axes = new Vector3[] { u, v, w };
			s.halves = new float[] { len * 0.5f + radius, radius, radius };
			return s;
		}

		Vector3 ClosestOnBox(Vector3 p)
		{
			Vector3 d = p - obbCenter;
			Vector3 q = obbCenter;
			for (int i = 0; i < 3; i++)
				q += axes[i] * Mathf.Clamp(Vector3.Dot(d, axes[i]), -halves[i], halves[i]);
			return q;
		}

		static bool BoxBox(ColliderShape p, ColliderShape q, float tol)
		{
			Vector3 d = q.obbCenter - p.obbCenter;
			List<Vector3> tests = new List<Vector3>(15);
			tests.AddRange(p.axes);
			tests.AddRange(q.axes);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) {
					Vector3 c = Vector3.Cross(p.axes[i], q.axes[j]);
					if (c.sqrMagnitude > 1e-8f)
						tests.Add(c.normalized);
				}
			foreach (Vector3 l in tests) {
				float rp = 0f, rq = 0f;
				for (int i = 0; i < 3; i++) {
					rp += Math.Abs(Vector3.Dot(p.axes[i], l)) * p.halves[i];
					rq += Math.Abs(Vector3.Dot(q.axes[i], l)) * q.halves[i];
				}
				if (Math.Abs(Vector3.Dot(d, l)) > rp + rq + tol)
					return false;
			}
			return true;
		}

		// Whether two shapes touch or overlap (capsules against boxes use the capsule's bounding box).
		internal static bool Overlap(ColliderShape p, ColliderShape q)
		{
			const float tol = 1e-4f;
			if (p.kind == Kind.Box && q.kind == Kind.Box)
				return BoxBox(p, q, tol);
			if (p.kind != Kind.Box && q.kind != Kind.Box) {
				Vector3 c1, c2;
				ClosestSegmentSegment(p.a, p.b, q.a, q.b, out c1, out c2);
				float r = p.radius + q.radius + tol;
				return (c1 - c2).sqrMagnitude <= r * r;
			}
			ColliderShape box = p.kind == Kind.Box ? p : q;
			ColliderShape other = p.kind == Kind.Box ? q : p;
			if (other.kind == Kind.Capsule)
				return BoxBox(box, other.CapsuleAsBox(), tol);
			float rr = other.radius + tol;
			return (box.ClosestOnBox(other.a) - other.a).sqrMagnitude <= rr * rr;
		}
	}
}
