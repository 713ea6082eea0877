using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// The Pipi friend beside the play area: it comes when the player may play, is happy at each
    /// match and goes when the game is left.
    /// </summary>
    public class PipiFriendManager : BaseGameService
    {
        [SerializeField]
        private Transform _helperPoint;

        private PipiHelperEntity _helper;

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();
            OnEvent<OnPlayerCanPlayEvent>().Subscribe(OnPlayerCanPlay);
            OnEvent<OnPlayerBubblePostMatchEvent>().Subscribe(OnPlayerBubbleMatch);
            OnEvent<OnGameExitEvent>().Subscribe(OnGameExit);
        }

        void OnPlayerCanPlay(OnPlayerCanPlayEvent e)
        {
            if (_helper != null)
                return;
            _helper = GamePlayScene.Instance.prefabFactory.SpawnEntity<PipiHelperEntity>(EntityType.Type.PipiHelper);
            _helper.transform.SetParent(_helperPoint, false);
            _helper.transform.localPosition = Vector3.zero;
            _helper.SetLogic(this);
        }

        void OnPlayerBubbleMatch(OnPlayerBubblePostMatchEvent e)
        {
            if (e.hasMatch && _helper != null)
                _helper.PlayHappy();
        }

        void OnGameExit(OnGameExitEvent e)
        {
            if (_helper != null)
            {
                _helper.Despawn();
                _helper = null;
            }
        }
    }
}
