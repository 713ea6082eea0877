using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The play scene's tutorials, its children, each for the level of its m_levelIndex. The one handed
    /// out for a level is m_curTutorial until it stops.
    /// </summary>
    public class TutorialManager : MonoBehaviour
    {
        public static TutorialManager Instance { get; private set; }

        public object m_curTutorial;

        private BaseTutorial[] _tutorials;

        void Awake()
        {
            Instance = this;
            _tutorials = GetComponentsInChildren<BaseTutorial>(true);
        }

        /// <summary>
        /// The level's tutorial, ready to show; null when the level has none.
        /// </summary>
        public BaseTutorial GetTutorialByLevel(int level)
        {
            BaseTutorial tutorial = System.Array.Find(_tutorials, t => t.m_levelIndex == level);
            if (tutorial == null)
                return null;
            tutorial.Initialize();
            tutorial.m_onCompleteEvent += () =>
            {
                if (m_curTutorial == tutorial)
                    m_curTutorial = null;
            };
            m_curTutorial = tutorial;
            return tutorial;
        }

        public void StopAllTutorials()
        {
            foreach (BaseTutorial tutorial in _tutorials)
            {
                if (tutorial.m_running)
                    tutorial.StopTutorial();
            }
        }
    }
}
