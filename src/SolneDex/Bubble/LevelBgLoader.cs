using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The background loader of the episode maps, which the level game holds; no caller asks it for a picture.
    /// </summary>
    public class LevelBgLoader : MonoBehaviour
    {
    }
}
