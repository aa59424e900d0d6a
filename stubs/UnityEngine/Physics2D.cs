// Stand-in for Unity's 2D physics components: data holders; the engine's frame moves a body by its velocity, nothing
// more is simulated. Collision and trigger messages are sent by the host with SendMessage.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force) { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // Centre at the transform plus offset; no shape, so no size.
        public Bounds bounds
        {
            get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); }
        }
    }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}
