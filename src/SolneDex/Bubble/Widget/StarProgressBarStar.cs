/*
 * Holds per-star state for a star progress bar: an inspector index, a toggle that drives the star
 * image, and plain position, value and reached properties that other code fills in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SolneDex.Bubble.Widget
{
    public class StarProgressBarStar : MonoBehaviour
    {
        [SerializeField]
        int _index;
        [SerializeField]
        Toggle imageToggle;
        [SerializeField]
        GameObject _starGameObject;

        public int index
        {
            get
            {
                return _index;
            }
        }

        public float position { get; set; }
        public float value { get; set; }
        public GameObject m_starGameObject { get { return _starGameObject; } }
        public bool m_isReached { get; protected set; }

        public void SetStarImageOn(bool isOn)
        {
            imageToggle.isOn = isOn;
        }

        /// <summary>
        /// Only records the flag; the toggle image is set separately through SetStarImageOn, so the
        /// two can differ.
        /// </summary>
        public void SetReached(bool reached)
        {
            m_isReached = reached;
        }

        public bool IsImageOn
        {
            get
            {
                return imageToggle.isOn == true;

            }
        }
    }

}
