// Stand-in for UnityEngine's Rigidbody and Collision (not the real engine): the body only holds its settings
// (nothing moves by physics); its presence makes PhysicsWorld send collision messages.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
		public Vector3 velocity { get; set; }
		// Stand-in-only: set by Sleep().
		internal bool sleeping;

		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
	}

	// The other side of a collision, as sent with OnCollisionEnter/Stay/Exit.
	public class Collision
	{
		readonly Collider other;

		internal Collision(Collider other) { this.other = other; }
		public GameObject gameObject { get { return other != null ? other.gameObject : null; } }
	}
}
