using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// An animated decoration on an episode map; the map drops the hidden ones.
    /// </summary>
    public class LevelSpineItem : MonoBehaviour
    {
    }
}
