/*
 * Wraps an inspector-assigned Image so callers drive a progress bar's fill through Value, which
 * reads and writes the image's fillAmount directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{
    public class StarProgressBarMask : MonoBehaviour
    {

        [SerializeField]
        Image _maskImage;

        public Image maskImage
        {
            get
            {
                return _maskImage;
            }
        }

        public float Value
        {
            get
            {
                return maskImage.fillAmount;
            }
            set
            {
                maskImage.fillAmount = value;
            }
        }
    }
}
