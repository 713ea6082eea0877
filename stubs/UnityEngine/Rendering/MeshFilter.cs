// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh a MeshRenderer shows.
using System;

namespace UnityEngine
{
    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        [NonSerialized] bool m_MeshOwned;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                m_MeshOwned = false;
            }
        }

        // The first read copies the shared mesh (or makes an empty one), so changes touch this filter only.
        public Mesh mesh
        {
            get
            {
                if (!m_MeshOwned)
                {
                    m_Mesh = m_Mesh == null ? new Mesh() : new Mesh(m_Mesh);
                    m_MeshOwned = true;
                }
                return m_Mesh;
            }
            set { sharedMesh = value; }
        }
    }
}
