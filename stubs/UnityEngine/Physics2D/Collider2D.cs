// Stand-in for UnityEngine.Collider2D (Unity engine): base of the 2D shapes; the world shape comes from the
// transform (position, rotation, lossyScale) and the offset. Plain geometry, no solver.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public bool isTrigger { get; set; }

        public bool OverlapPoint(Vector2 point)
        {
            Vector2 closest;
            return IsLive() && DistanceTo(point, out closest) <= Physics2D.Epsilon;
        }

        // Part of the physics world: enabled, on an active object, and its body (if any) simulated.
        internal bool IsLive()
        {
            Rigidbody2D body;
            return IsLive(out body);
        }

        // body: the Rigidbody2D the collider is attached to (on its object or a parent), or null.
        internal bool IsLive(out Rigidbody2D body)
        {
            body = null;
            if (!isActiveAndEnabled) return false;
            body = GetComponentInParent<Rigidbody2D>();
            return body == null || body.simulated;
        }

        internal virtual void WorldAabb(out Vector2 min, out Vector2 max)
        {
            min = max = (Vector2)transform.TransformPoint(offset);
        }

        // Distance from p to the shape (0 inside it) and the nearest point of the shape (p itself inside).
        internal virtual float DistanceTo(Vector2 p, out Vector2 closest)
        {
            closest = p;
            return float.PositiveInfinity;
        }

        // Travel along the unit direction d at which a circle of radius r starting at o first touches the shape;
        // +Infinity when it never does.
        internal virtual float CircleCast(Vector2 o, Vector2 d, float r)
        {
            return float.PositiveInfinity;
        }

        // Normal used when the cast starts with its centre on the shape, where no direction can be measured.
        internal virtual Vector2 FallbackNormal(Vector2 p, Vector2 d)
        {
            return new Vector2(-d.x, -d.y);
        }
    }
}
