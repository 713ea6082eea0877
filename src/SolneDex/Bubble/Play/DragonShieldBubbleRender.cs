using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The shield the dragon guards: it takes the colour the logic rolls, and glows while the
    /// dragon sits on it.
    /// </summary>
    public class DragonShieldBubbleRender : MultiGridAnimBubbleRender
    {
        [SerializeField]
        private GameObject _colorfulEffect;

        public void ChangeColor(BubbleColor.Color color)
        {
            OnSetColor(color);
        }

        public void ShowColorfullAnim()
        {
            _colorfulEffect.SetActive(true);
        }

        public void StopColorfullAnim()
        {
            _colorfulEffect.SetActive(false);
        }
    }
}
