using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The lucky roll's wheel, which the map hands to the lucky-roll dialog.
    /// </summary>
    public class LuckyRollManager : MonoBehaviour
    {
    }
}
