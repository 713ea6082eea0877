using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The play scene's frame and UI: gameFrame is the world rect the game is shown in; a shot that
    /// falls below it has left the level.
    /// </summary>
    public class PlaySceneUI : MonoBehaviour
    {
        public Rect gameFrame;
        public UITarget uiTarget;
        public TopBar topBar;
        public UIProgressBar uiProgressBar;
        public UIScore uiScore;
    }
}
