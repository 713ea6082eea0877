using DG.Tweening;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The dark layer behind an open menu or panel.
    /// </summary>
    public class DimLayer : MonoBehaviour
    {
        public CanvasGroup canvasGroup;
        public float dimAlpha = 0.6f;

        public void Init()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the layer; with isAnim it fades in over duration.
        /// </summary>
        public void showDim(bool isAnim, float duration = 0.3f)
        {
            gameObject.SetActive(true);
            canvasGroup.DOKill();
            if (isAnim)
            {
                canvasGroup.alpha = 0f;
                canvasGroup.DOFade(dimAlpha, duration);
            }
            else
            {
                canvasGroup.alpha = dimAlpha;
            }
        }

        public void hidDim()
        {
            canvasGroup.DOKill();
            gameObject.SetActive(false);
        }
    }
}
