// Stand-in for UnityEngine.BoxCollider2D (Unity engine): a box of the given size around the offset, taken as
// the world axis-aligned box around its transformed corners (rotation other than quarter turns is not modelled).
namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override void WorldAabb(out Vector2 min, out Vector2 max)
        {
            Vector2 o = offset;
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            min = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            max = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
            for (int i = 0; i < 4; i++)
            {
                Vector2 corner = transform.TransformPoint(new Vector3(o.x + (i < 2 ? -hx : hx), o.y + (i % 2 == 0 ? -hy : hy), 0f));
                min = new Vector2(System.Math.Min(min.x, corner.x), System.Math.Min(min.y, corner.y));
                max = new Vector2(System.Math.Max(max.x, corner.x), System.Math.Max(max.y, corner.y));
            }
        }

        internal override float DistanceTo(Vector2 p, out Vector2 closest)
        {
            Vector2 min, max;
            WorldAabb(out min, out max);
            closest = new Vector2(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y));
            return (p - closest).magnitude;
        }

        internal override float CircleCast(Vector2 o, Vector2 d, float r)
        {
            Vector2 min, max;
            WorldAabb(out min, out max);
            return Physics2D.SweepBox(o, d, r, min, max);
        }

        // Inside the box: the outward normal of the nearest face.
        internal override Vector2 FallbackNormal(Vector2 p, Vector2 d)
        {
            Vector2 min, max;
            WorldAabb(out min, out max);
            float left = p.x - min.x, right = max.x - p.x, bottom = p.y - min.y, top = max.y - p.y;
            float least = System.Math.Min(System.Math.Min(left, right), System.Math.Min(bottom, top));
            if (least == left) return new Vector2(-1f, 0f);
            if (least == right) return new Vector2(1f, 0f);
            return least == bottom ? new Vector2(0f, -1f) : new Vector2(0f, 1f);
        }
    }
}
