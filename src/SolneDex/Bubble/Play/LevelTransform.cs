using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The level's objects: the bubbles on the grid (under bubblesObjectTr, which scrolls), the
    /// effects, the particles and the falling bubbles.
    /// </summary>
    public class LevelTransform : MonoBehaviour
    {
        public Transform bubblesObjectTr;
        public GameObject effectRoot;
        public GameObject particleRoot;
        public GameObject hangRoot;

        /// <summary>
        /// Whether the bubbles on the grid collide: the body that carries their colliders takes
        /// part in physics or not.
        /// </summary>
        public bool EnableCollision
        {
            set { bubblesObjectTr.GetComponent<Rigidbody2D>().simulated = value; }
        }
    }
}
