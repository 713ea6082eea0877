// Stand-in for UnityEngine.Collision2D (Unity engine): the other side of a contact, passed to OnCollision*2D.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Rigidbody2D rigidbody)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
        }

        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
    }
}
