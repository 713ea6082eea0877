using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The bar at the top of the play UI, with the place the rescued animals fly to.
    /// </summary>
    public class TopBar : MonoBehaviour
    {
        public UITarget target;
    }
}
