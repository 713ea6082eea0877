using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class Mathfx
    {
        /// <summary>
        /// The cross product of a scalar and a vector: v turned a quarter counter-clockwise and
        /// scaled by s.
        /// </summary>
        public static Vector2 Cross(float s, ref Vector2 v)
        {
            return new Vector2(-s * v.y, s * v.x);
        }
    }
}
