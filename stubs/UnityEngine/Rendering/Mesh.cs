// Stand-in for UnityEngine.Mesh (Unity engine): vertex, uv and triangle arrays, normals and bounds computed from them.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];
        Vector3[] m_Normals = new Vector3[0];
        Bounds m_Bounds;

        public Mesh()
        {
        }

        internal Mesh(Mesh source)
        {
            name = source.name;
            m_Vertices = (Vector3[])source.m_Vertices.Clone();
            m_Uv = (Vector2[])source.m_Uv.Clone();
            m_Triangles = (int[])source.m_Triangles.Clone();
            m_Normals = (Vector3[])source.m_Normals.Clone();
            m_Bounds = source.m_Bounds;
        }

        // The arrays are copied in and out, as Unity's are.
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        // Setting the triangles recalculates the bounds.
        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            set
            {
                m_Triangles = value == null ? new int[0] : (int[])value.Clone();
                RecalculateBounds();
            }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            float minX = float.MaxValue, minY = float.MaxValue, minZ = float.MaxValue;
            float maxX = float.MinValue, maxY = float.MinValue, maxZ = float.MinValue;
            foreach (Vector3 v in m_Vertices)
            {
                minX = Math.Min(minX, v.x); minY = Math.Min(minY, v.y); minZ = Math.Min(minZ, v.z);
                maxX = Math.Max(maxX, v.x); maxY = Math.Max(maxY, v.y); maxZ = Math.Max(maxZ, v.z);
            }
            m_Bounds = new Bounds(
                new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, (minZ + maxZ) * 0.5f),
                new Vector3(maxX - minX, maxY - minY, maxZ - minZ));
        }

        // Each vertex gets the normalized sum of the (area-weighted) normals of the triangles that use it.
        public void RecalculateNormals()
        {
            int n = m_Vertices.Length;
            float[] sum = new float[n * 3];
            for (int t = 0; t + 2 < m_Triangles.Length; t += 3)
            {
                Vector3 a = m_Vertices[m_Triangles[t]];
                Vector3 b = m_Vertices[m_Triangles[t + 1]];
                Vector3 c = m_Vertices[m_Triangles[t + 2]];
                float ux = b.x - a.x, uy = b.y - a.y, uz = b.z - a.z;
                float vx = c.x - a.x, vy = c.y - a.y, vz = c.z - a.z;
                float nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
                for (int k = 0; k < 3; k++)
                {
                    int i = m_Triangles[t + k] * 3;
                    sum[i] += nx;
                    sum[i + 1] += ny;
                    sum[i + 2] += nz;
                }
            }
            m_Normals = new Vector3[n];
            for (int i = 0; i < n; i++)
            {
                float x = sum[i * 3], y = sum[i * 3 + 1], z = sum[i * 3 + 2];
                float length = MathF.Sqrt(x * x + y * y + z * z);
                m_Normals[i] = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : Vector3.zero;
            }
        }
    }
}
