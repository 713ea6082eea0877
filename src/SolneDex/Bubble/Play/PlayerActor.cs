/*
 * Numbers the player's shots. Start subscribes to the scene's game-loaded event. On load, the ID
 * counter resets to 1, the player profile is fetched, and shot events are subscribed. Each
 * unfinished shot event gives its bubble the next ID and counts the shot.
 */
namespace SolneDex.Bubble.Play
{
    using SolneDex.Bubble;
    using System;
    using UnityEngine;

    [DisallowMultipleComponent]
    public class PlayerActor : MonoBehaviour
    {
        [SerializeField]
        private ActorEntity _actor;
        private int _playerBubbleID;
        private PlayerProfile _playerProfile;
        private int _shootCount;

        public ActorEntity actor
        {
            get
            {
                return this._actor;
            }
        }

        public int playerBubblleID
        {
            get
            {
                return this._playerBubbleID;
            }
        }

        public PlayerProfile playerProfile
        {
            get
            {
                return this._playerProfile;
            }
        }

        public int m_shootCount
        {
            get
            {
                return this._shootCount;
            }
        }

        /// <summary>
        /// Assigned in Awake, so the last instance to wake is the one returned.
        /// </summary>
        public static PlayerActor Instance { get; protected set; }

        private void Awake()
        {
            Instance = this;
        }

        private void OnBubbleAmmoMove(OnShootBubbleEvent e)
        {
            if (!e.isFinished)
            {
                this.OnShootBubble(e.bubbleLogic);
            }
        }

        private void OnGameLoaded(OnGameLoadedEvent e)
        {
            this._playerBubbleID = 1;
            GamePlayScene.Instance.OnEvent<OnShootBubbleEvent>().Subscribe(new Action<OnShootBubbleEvent>(this.OnBubbleAmmoMove));
            this._playerProfile = SingletonMonoBehavior<UserProfileManager>.Instance.GetPlayer();
        }

        public void OnShootBubble(BubbleLogicEntity bubble)
        {
            // The ID is pre-incremented: after a load resets the counter to 1, the first bubble
            // gets 2 and the next gets 3. The shot count is never reset here.
            bubble.m_playerBubbleID = ++this._playerBubbleID;
            this._shootCount++;
        }

        private void Start()
        {
            GamePlayScene.Instance.OnEvent<OnGameLoadedEvent>().Subscribe(new Action<OnGameLoadedEvent>(this.OnGameLoaded));
        }
    }
}
