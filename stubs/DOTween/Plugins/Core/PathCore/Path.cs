// Stand-in for DG.Tweening.Plugins.Core.PathCore.Path (DOTween): the waypoints of a path tween. When the tween
// starts, the target's position becomes the first point; a Catmull-Rom path is sampled with the given number of
// subdivisions per segment and followed at constant speed by length.
using System;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal readonly PathType type;
        internal readonly int subdivisionsXSegment;
        internal float length;
        readonly Vector3[] m_waypoints;
        Vector3[] m_points = new Vector3[0];
        float[] m_distances = new float[0];

        internal Path(PathType type, Vector3[] waypoints, int subdivisionsXSegment)
        {
            this.type = type;
            this.subdivisionsXSegment = Math.Max(1, subdivisionsXSegment);
            m_waypoints = waypoints == null ? new Vector3[0] : (Vector3[])waypoints.Clone();
        }

        internal void Build(Vector3 start)
        {
            Vector3[] wps = new Vector3[m_waypoints.Length + 1];
            wps[0] = start;
            Array.Copy(m_waypoints, 0, wps, 1, m_waypoints.Length);
            if (type == PathType.CatmullRom && wps.Length > 1)
            {
                int last = wps.Length - 1;
                m_points = new Vector3[last * subdivisionsXSegment + 1];
                for (int i = 0; i < last; i++)
                {
                    Vector3 p0 = wps[Math.Max(i - 1, 0)], p1 = wps[i], p2 = wps[i + 1], p3 = wps[Math.Min(i + 2, last)];
                    for (int s = 0; s < subdivisionsXSegment; s++)
                        m_points[i * subdivisionsXSegment + s] = CatmullRom(p0, p1, p2, p3, (float)s / subdivisionsXSegment);
                }
                m_points[m_points.Length - 1] = wps[last];
            }
            else
            {
                // Every type except CatmullRom is walked as straight segments here, which DOTween
                // does only for Linear.
                m_points = wps;
            }
            m_distances = new float[m_points.Length];
            for (int i = 1; i < m_points.Length; i++)
                m_distances[i] = m_distances[i - 1] + Vector3.Distance(m_points[i - 1], m_points[i]);
            length = m_distances[m_distances.Length - 1];
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        internal Vector3 GetPoint(float perc)
        {
            int n = m_points.Length;
            if (n == 0) return Vector3.zero;
            if (length <= 0f || perc >= 1f) return m_points[n - 1];
            if (perc <= 0f) return m_points[0];
            float d = perc * length;
            int i = Array.BinarySearch(m_distances, d);
            if (i >= 0) return m_points[i];
            i = ~i;
            float span = m_distances[i] - m_distances[i - 1];
            return Vector3.LerpUnclamped(m_points[i - 1], m_points[i], (d - m_distances[i - 1]) / span);
        }
    }
}
