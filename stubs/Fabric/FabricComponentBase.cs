// Stand-in for Fabric.Component (Tazman-Audio Fabric), renamed to avoid UnityEngine.Component: an audio node; no sound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public class FabricComponentBase : MonoBehaviour
    {
        // The event this component listens to (Fabric puts this on an EventListener beside the component).
        public string eventName;

        bool _isPlaying;

        public bool Mute { get; set; }

        public void SetVolume(float volume)
        {
            // No sound, so there is no volume to set.
        }

        public virtual bool IsPlaying()
        {
            return _isPlaying;
        }

        internal virtual void Play()
        {
            _isPlaying = true;
        }

        public virtual void Stop()
        {
            _isPlaying = false;
        }

        internal List<FabricComponentBase> ChildComponents()
        {
            var children = new List<FabricComponentBase>();
            for (int i = 0; i < transform.childCount; i++)
            {
                FabricComponentBase c = transform.GetChild(i).GetComponent<FabricComponentBase>();
                if (c != null) children.Add(c);
            }
            return children;
        }

        // Fabric names a component by its path, the GameObject names joined by '_' ("Audio_Music").
        internal bool HasName(string name)
        {
            string path = gameObject.name;
            for (Transform t = transform; ; )
            {
                if (path == name) return true;
                t = t.parent;
                if (t == null || path.Length >= name.Length) return false;
                path = t.gameObject.name + "_" + path;
            }
        }
    }
}
