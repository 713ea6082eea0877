// Stand-in for Fabric.FabricManager (Tazman-Audio Fabric): finds the audio components by name.
using UnityEngine;

namespace Fabric
{
    public class FabricManager : MonoBehaviour
    {
        static FabricManager s_instance;

        public static FabricManager Instance
        {
            get
            {
                if (s_instance == null) s_instance = FindObjectOfType<FabricManager>();
                if (s_instance == null) s_instance = new GameObject("FabricManager").AddComponent<FabricManager>();
                return s_instance;
            }
        }

        void Awake()
        {
            if (s_instance == null) s_instance = this;
        }

        // The name is a component's GameObject name or its path of parent names ("Audio_Music").
        public FabricComponentBase GetComponentByName(string name)
        {
            foreach (FabricComponentBase c in FindObjectsOfType<FabricComponentBase>())
                if (c.HasName(name)) return c;
            return null;
        }
    }
}
