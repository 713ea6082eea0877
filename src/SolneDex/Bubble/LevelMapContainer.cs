using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The container that the map scroller moves; it holds the episode maps.
    /// </summary>
    public class LevelMapContainer : MonoBehaviour
    {
        /// <summary>
        /// The world bounds of all the episode maps in the container.
        /// </summary>
        public Bounds getBoundsWorld()
        {
            PipiLevelMap[] maps = GetComponentsInChildren<PipiLevelMap>(true);
            if (maps.Length == 0)
                return new Bounds(transform.position, Vector3.zero);
            Vector3 min = maps[0].getBoundsWorld().min;
            Vector3 max = maps[0].getBoundsWorld().max;
            foreach (PipiLevelMap map in maps)
            {
                min = Vector3.Min(min, map.getBoundsWorld().min);
                max = Vector3.Max(max, map.getBoundsWorld().max);
            }
            return new Bounds((min + max) / 2f, max - min);
        }
    }
}
