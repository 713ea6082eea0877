using UnityEngine;

namespace SolneDex.Bubble.Widget
{
    /// <summary>
    /// The content of one tab of the side table; it shows while its tab is selected.
    /// </summary>
    public class TableViewContent : MonoBehaviour
    {
        public virtual void OnPause()
        {
            gameObject.SetActive(false);
        }

        public virtual void OnResume()
        {
            gameObject.SetActive(true);
        }
    }
}
