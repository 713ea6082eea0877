using UnityEngine;

namespace SolneDex.Bubble
{
    public class PlayDialog : MonoBehaviour
    {
        public LevelGame levelGame;

    
        void Start()
        {
            this.updateStars(this.levelGame);
        }

        private void updateStars(LevelGame lg)
        {
        }
    }
}
