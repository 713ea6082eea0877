// Stand-in for UnityEngine.Mesh (Unity engine): vertex, uv and triangle arrays; bounds computed from the vertices.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        // The local box around the vertices (Unity recalculates it when the triangles are set).
        public Bounds bounds
        {
            get
            {
                if (vertices.Length == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Vector3 min = vertices[0], max = vertices[0];
                foreach (Vector3 v in vertices)
                {
                    min = Vector3.Min(min, v);
                    max = Vector3.Max(max, v);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public void RecalculateNormals()
        {
            // Normals only feed lighting, which is not modelled; nothing reads them.
        }
    }
}
