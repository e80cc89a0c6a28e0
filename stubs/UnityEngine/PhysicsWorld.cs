// Stand-in-only physics step (not the real engine): each frame it finds the touching pairs of enabled colliders on
// active objects and sends OnTriggerEnter/Stay/Exit (one of them a trigger) or OnCollisionEnter/Stay/Exit (neither a
// trigger, one with a Rigidbody). A collider switched off, destroyed or deactivated leaves its pairs without Exit,
// as the engine does; switching it off and on again makes a new Enter.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class PhysicsWorld
	{
		struct Pair
		{
			internal Collider a, b;
		}

		class PairComparer : IEqualityComparer<Pair>
		{
			public bool Equals(Pair x, Pair y) { return ReferenceEquals(x.a, y.a) && ReferenceEquals(x.b, y.b); }
			public int GetHashCode(Pair p) { return RuntimeHelpers.GetHashCode(p.a) * 31 + RuntimeHelpers.GetHashCode(p.b); }
		}

		class PairState
		{
			internal bool trigger;
			internal int disabledA, disabledB;
		}

		static Dictionary<Pair, PairState> pairs = new Dictionary<Pair, PairState>(new PairComparer());

		internal static void ResetState() { pairs.Clear(); }

		internal static void Step()
		{
			List<Collider> cols = Physics.LiveColliders();
			int n = cols.Count;
			ColliderShape[] shapes = new ColliderShape[n];
			bool[] valid = new bool[n];
			Vector3[] mins = new Vector3[n], maxs = new Vector3[n];
			Rigidbody[] bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) {
				valid[i] = ColliderShape.TryMake(cols[i], out shapes[i]);
				if (valid[i])
					shapes[i].GetAabb(out mins[i], out maxs[i]);
				bodies[i] = cols[i].attachedRigidbody;
			}
			List<KeyValuePair<string, Collider[]>> messages = new List<KeyValuePair<string, Collider[]>>();
			Dictionary<Pair, PairState> current = new Dictionary<Pair, PairState>(new PairComparer());
			for (int i = 0; i < n; i++) {
				if (!valid[i])
					continue;
				for (int j = i + 1; j < n; j++) {
					if (!valid[j])
						continue;
					Collider a = cols[i], b = cols[j];
					if (ReferenceEquals(a.gameObject, b.gameObject))
						continue;
					if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j]))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					// Trigger messages are sent here even when neither collider has a Rigidbody,
					// unlike Unity, which sends trigger events only when at least one of the two
					// colliders has a Rigidbody attached.
					if (!trigger && bodies[i] == null && bodies[j] == null)
						continue;
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y
						|| mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
						continue;
					if (!ColliderShape.Overlap(shapes[i], shapes[j]))
						continue;
					Pair key = new Pair { a = a, b = b };
					PairState state = new PairState { trigger = trigger, disabledA = a.disableCount, disabledB = b.disableCount };
					current[key] = state;
					PairState old;
					bool same = pairs.TryGetValue(key, out old) && old.trigger == trigger
						&& old.disabledA == state.disabledA && old.disabledB == state.disabledB;
					messages.Add(new KeyValuePair<string, Collider[]>((trigger ? "OnTrigger" : "OnCollision") + (same ? "Stay" : "Enter"), new[] { a, b }));
				}
			}
			foreach (KeyValuePair<Pair, PairState> old in pairs) {
				if (current.ContainsKey(old.Key))
					continue;
				Collider a = old.Key.a, b = old.Key.b;
				if (!Participates(a) || !Participates(b) || a.disableCount != old.Value.disabledA || b.disableCount != old.Value.disabledB)
					continue;
				messages.Add(new KeyValuePair<string, Collider[]>((old.Value.trigger ? "OnTrigger" : "OnCollision") + "Exit", new[] { a, b }));
			}
			pairs = current;
			foreach (KeyValuePair<string, Collider[]> m in messages) {
				Collider a = m.Value[0], b = m.Value[1];
				if (a == null || b == null)
					continue;
				bool trigger = m.Key.StartsWith("OnTrigger", StringComparison.Ordinal);
				a.gameObject.SendMessage(m.Key, trigger ? (object)b : new Collision(b), SendMessageOptions.DontRequireReceiver);
				if (a == null || b == null)
					continue;
				b.gameObject.SendMessage(m.Key, trigger ? (object)a : new Collision(a), SendMessageOptions.DontRequireReceiver);
			}
		}

		static bool Participates(Collider c)
		{
			return c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy;
		}
	}
}
