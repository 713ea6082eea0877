using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Dialog
{
    /// <summary>
    /// A prop in a dialog: its picture (a sprite in Resources) and count.
    /// </summary>
    public class UIDialogProp : MonoBehaviour
    {
        public Image propImage;
        public Text countText;

        public void UpdatePropUI(string img, int count)
        {
            propImage.sprite = Resources.Load<Sprite>(img);
            countText.text = "x" + count;
        }
    }
}
