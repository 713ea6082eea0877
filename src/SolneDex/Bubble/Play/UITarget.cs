using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A place on the play UI where rescued animals and collected items fly to.
    /// </summary>
    public class UITarget : MonoBehaviour
    {
        public Vector3 GetTargetPosition()
        {
            return transform.position;
        }
    }
}
