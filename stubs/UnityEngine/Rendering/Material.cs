// Stand-in for UnityEngine.Material (Unity engine): the colour, main texture and other property values (by id) that
// the game sets; the shader is not held, as nothing reads it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        readonly Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();

        public Material(Shader shader)
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            m_Floats = new Dictionary<int, float>(source.m_Floats);
            m_Textures = new Dictionary<int, Texture>(source.m_Textures);
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
        public void SetTexture(int nameID, Texture value) { m_Textures[nameID] = value; }
    }
}
