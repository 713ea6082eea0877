using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Loads the background pictures of the episode maps.
    /// </summary>
    public class LevelBgLoader : MonoBehaviour
    {
    }
}
