// Stand-in for UnityEngine.Collision2D (Unity engine): the other side of a contact, passed to OnCollision*2D.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, Rigidbody2D otherRigidbody)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            this.rigidbody = rigidbody;
            this.otherRigidbody = otherRigidbody;
        }

        public Collider2D collider { get; private set; }
        public Collider2D otherCollider { get; private set; }
        public Rigidbody2D rigidbody { get; private set; }
        public Rigidbody2D otherRigidbody { get; private set; }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }
}
