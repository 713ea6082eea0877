// Stand-in for UnityEngine.Shader (Unity engine): shaders by name and stable ids for property names.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();

        Shader()
        {
        }

        // There are no shader assets: any name finds a shader of that name.
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }

        // The same id for the same name for the whole run.
        public static int PropertyToID(string name)
        {
            if (!s_PropertyIds.TryGetValue(name, out int id))
            {
                id = s_PropertyIds.Count + 1;
                s_PropertyIds[name] = id;
            }
            return id;
        }
    }
}
