// Stand-in for UnityEngine's RaycastHit (not the real engine): what a Physics cast reports.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider hitCollider;

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}
}
