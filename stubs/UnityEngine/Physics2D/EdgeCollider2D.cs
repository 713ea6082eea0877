// Stand-in for UnityEngine.EdgeCollider2D (Unity engine): an open chain of segments through the points
// (local space, moved by the offset and the transform); it has no inside.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public Vector2[] points
        {
            get { return (Vector2[])m_Points.Clone(); }
            set
            {
                if (value == null || value.Length < 2) return;
                m_Points = (Vector2[])value.Clone();
            }
        }

        internal Vector2[] WorldPoints()
        {
            var world = new Vector2[m_Points.Length];
            Vector2 o = offset;
            for (int i = 0; i < world.Length; i++) world[i] = transform.TransformPoint(m_Points[i] + o);
            return world;
        }

        internal override void WorldAabb(out Vector2 min, out Vector2 max)
        {
            Vector2[] w = WorldPoints();
            min = max = w[0];
            foreach (Vector2 p in w)
            {
                min = new Vector2(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y));
                max = new Vector2(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y));
            }
        }

        /// <summary>
        /// Segments here have no thickness, unlike Unity, whose edgeRadius widens and rounds the
        /// chain.
        /// </summary>
        internal override float DistanceTo(Vector2 p, out Vector2 closest)
        {
            Vector2[] w = WorldPoints();
            float best = float.PositiveInfinity;
            closest = p;
            for (int i = 0; i + 1 < w.Length; i++)
            {
                Vector2 q;
                float dist = Physics2D.SegmentDistance(p, w[i], w[i + 1], out q);
                if (dist < best)
                {
                    best = dist;
                    closest = q;
                }
            }
            return best;
        }

        internal override float CircleCast(Vector2 o, Vector2 d, float r)
        {
            Vector2[] w = WorldPoints();
            float best = float.PositiveInfinity;
            for (int i = 0; i + 1 < w.Length; i++) best = System.Math.Min(best, Physics2D.SweepSegment(o, d, r, w[i], w[i + 1]));
            return best;
        }

        internal override Vector2 FallbackNormal(Vector2 p, Vector2 d)
        {
            Vector2[] w = WorldPoints();
            Vector2 a = w[0], b = w[1];
            float best = float.PositiveInfinity;
            for (int i = 0; i + 1 < w.Length; i++)
            {
                Vector2 q;
                float dist = Physics2D.SegmentDistance(p, w[i], w[i + 1], out q);
                if (dist < best)
                {
                    best = dist;
                    a = w[i];
                    b = w[i + 1];
                }
            }
            Vector2 n = new Vector2(a.y - b.y, b.x - a.x).normalized;
            if (n.sqrMagnitude == 0f) return base.FallbackNormal(p, d);
            return Vector2.Dot(n, d) > 0f ? -n : n;
        }
    }
}
