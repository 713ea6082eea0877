// Stand-in for UnityEngine.Renderer (Unity engine): enabled flag and material; draws nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [NonSerialized] bool m_MaterialOwned;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // The first read copies the assigned material, so changes through it touch this renderer only.
        public Material material
        {
            get
            {
                if (!m_MaterialOwned && m_Material != null)
                {
                    m_Material = new Material(m_Material);
                    m_Material.name += " (Instance)";
                    m_MaterialOwned = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_MaterialOwned = false;
            }
        }
    }
}
