using SolneDex.Bubble.Audio;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// A side wall or the roof. A shot bounces off a wall that can bounce and sticks to one that
    /// cannot.
    /// </summary>
    public class WallEntity : MonoBehaviour
    {
        public bool m_canBounce = true;
        public SfxSoundType bounceSoundType = SfxSoundType.Sfx_Wall_Bounce;
        public EdgeCollider2D m_edgeCollider2D;
    }
}
