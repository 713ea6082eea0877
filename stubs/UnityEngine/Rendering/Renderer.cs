// Stand-in for UnityEngine.Renderer (Unity engine): enabled flag, materials and world bounds; draws nothing.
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

        public Material sharedMaterial
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                m_MaterialOwned = false;
            }
        }

        // The first read copies the shared material, so changes through it touch this renderer only.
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
            set { sharedMaterial = value; }
        }

        // World-space box: empty at the object's position when there is nothing to draw.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // The axis-aligned world box around a local box's eight corners placed by the transform.
        internal static Bounds ToWorld(Transform transform, Bounds local)
        {
            Vector3 c = local.center;
            Vector3 e = local.extents;
            float minX = float.MaxValue, minY = float.MaxValue, minZ = float.MaxValue;
            float maxX = float.MinValue, maxY = float.MinValue, maxZ = float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    c.x + ((i & 1) == 0 ? -e.x : e.x),
                    c.y + ((i & 2) == 0 ? -e.y : e.y),
                    c.z + ((i & 4) == 0 ? -e.z : e.z));
                Vector3 p = transform.TransformPoint(corner);
                minX = Math.Min(minX, p.x); minY = Math.Min(minY, p.y); minZ = Math.Min(minZ, p.z);
                maxX = Math.Max(maxX, p.x); maxY = Math.Max(maxY, p.y); maxZ = Math.Max(maxZ, p.z);
            }
            return new Bounds(
                new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, (minZ + maxZ) * 0.5f),
                new Vector3(maxX - minX, maxY - minY, maxZ - minZ));
        }
    }
}
