// Stand-in for UnityEngine's Collider, BoxCollider, SphereCollider, CapsuleCollider and MeshCollider (not the real engine):
// the shapes hold their settings; Physics and PhysicsWorld read them live.
namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		// Stand-in-only: goes up each time the collider is switched off, so that switching it off and on
		// again within one frame makes PhysicsWorld send a fresh Enter.
		internal int disableCount;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled && !value)
					disableCount++;
				isEnabled = value;
			}
		}

		public bool isTrigger { get; set; }

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		// 0 = X, 1 = Y, 2 = Z axis.
		public int direction { get; set; } = 1;
	}

	public class MeshCollider : Collider
	{
		// Tested by the mesh's bounds (a unit box when null).
		public Mesh sharedMesh { get; set; }
	}
}
