using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// The status bar: its sliding parts and the menu button. What its buttons ask for goes to the
    /// scene as events.
    /// </summary>
    public class StatusBar : MonoBehaviour
    {
        public MenuButton menuButton;
        public List<StatusBarAnim> barAnims = new List<StatusBarAnim>();
        public StatusBarManager manager;

        void Awake()
        {
            foreach (StatusBarAnim anim in barAnims)
                anim.init();
            menuButton.Init(this);
        }

        public void sendStatusbarMessage<T>(T msg)
        {
            manager.Publish(msg);
        }

        /// <summary>
        /// Slides in (or out) the parts that own a bit of the flags.
        /// </summary>
        public void showFeature(int featureFlag, bool isShow)
        {
            foreach (StatusBarAnim anim in barAnims)
                anim.play(featureFlag, isShow);
        }
    }
}
