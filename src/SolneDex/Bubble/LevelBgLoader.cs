using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Loads the background picture of an episode map from Resources.
    /// </summary>
    public class LevelBgLoader : MonoBehaviour
    {
        public string pathPrefix = "Maps/Map";

        public Sprite loadMapImage(int mapIndex)
        {
            return Resources.Load<Sprite>(pathPrefix + mapIndex);
        }
    }
}
