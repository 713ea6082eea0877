/*
 * Draws a bar from a maximum and a value; either setter redraws at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A progress bar in a dialog: the fill and "value/max".
    /// </summary>
    public class UIDialogProgressBar : MonoBehaviour
    {
        public Image fillImage;
        public Text valueText;

        private int _max = 1;
        private int _value;

        public void setupMax(int max)
        {
            _max = max;
            refresh();
        }

        public int ProgressValue
        {
            get { return _value; }
            set
            {
                _value = value;
                refresh();
            }
        }

        private void refresh()
        {
            // With value 3 and max 10 this gives fill 0.3 and text "3/10"; the float cast keeps
            // the fraction.
            fillImage.fillAmount = (float)_value / _max;
            valueText.text = _value + "/" + _max;
        }
    }
}
