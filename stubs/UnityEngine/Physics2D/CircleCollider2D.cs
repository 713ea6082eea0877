// Stand-in for UnityEngine.CircleCollider2D (Unity engine): a circle of radius scaled by the larger of the
// transform's x and y lossy scale.
using System;

namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal Vector2 WorldCenter { get { return transform.TransformPoint(offset); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override void WorldAabb(out Vector2 min, out Vector2 max)
        {
            Vector2 c = WorldCenter;
            float r = WorldRadius;
            min = new Vector2(c.x - r, c.y - r);
            max = new Vector2(c.x + r, c.y + r);
        }

        internal override float DistanceTo(Vector2 p, out Vector2 closest)
        {
            Vector2 c = WorldCenter;
            float r = WorldRadius;
            Vector2 v = p - c;
            float len = v.magnitude;
            if (len <= r)
            {
                closest = p;
                return 0f;
            }
            closest = c + v * (r / len);
            return len - r;
        }

        internal override float CircleCast(Vector2 o, Vector2 d, float r)
        {
            return Physics2D.RayCircle(o, d, WorldCenter, WorldRadius + r);
        }

        internal override Vector2 FallbackNormal(Vector2 p, Vector2 d)
        {
            Vector2 v = p - WorldCenter;
            return v.sqrMagnitude > 0f ? v.normalized : base.FallbackNormal(p, d);
        }
    }
}
