using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// Marks the object that hears the game: music and sounds are posted from it, and positional
    /// sounds are moved to it.
    /// </summary>
    public class MainAudioListener : MonoBehaviour
    {
    }
}
