using UnityEngine;

namespace SolneDex.Bubble.Play
{
    /// <summary>
    /// Brings the dragonfly gadget into the game. When the game starts it flies in from a screen
    /// edge, when asked after a match it flies from where the match was, in both cases to the
    /// spawn point. After m_maxHitCount hits it flies away; when the game is left it goes at once.
    /// </summary>
    public class BubbleGadgetManager : BaseGameService
    {
        public enum SpawnReason
        {
            FirstGame,
            Match,
        }

        [SerializeField]
        private Transform _spawnPoint;
        [SerializeField]
        private int _maxHitCount = 5;

        private DragonFlyEntity _dragonFly;
        private int _hitCount;

        public override void OnFinishSetup()
        {
            base.OnFinishSetup();
            OnEvent<OnSpawnGadageEvent>().Subscribe(OnSpawnGadage);
            OnEvent<OnGameExitEvent>().Subscribe(OnGameExit);
        }

        void OnSpawnGadage(OnSpawnGadageEvent e)
        {
            // One gadget at a time.
            if (_dragonFly != null)
                return;
            if (e.isGameStart)
                Spawn(SpawnReason.FirstGame, Vector3.zero);
            else if (e.isSpawn)
                Spawn(SpawnReason.Match, e.fromPos);
        }

        void Spawn(SpawnReason reason, Vector3 fromPos)
        {
            var root = GamePlayScene.Instance.objectRoot.transform;
            _dragonFly = GamePlayScene.Instance.prefabFactory.SpawnEntity<DragonFlyEntity>(EntityType.Type.DragonFly);
            _dragonFly.transform.SetParent(root, false);
            // The gadget moves in its parent's space.
            _dragonFly.SetSpawnPoint(root.InverseTransformPoint(_spawnPoint.position));
            _dragonFly.m_onCollision += OnDragonFlyHit;
            _hitCount = 0;
            _dragonFly.OnSpawn(reason, root.InverseTransformPoint(fromPos));
        }

        void OnDragonFlyHit(DragonFlyEntity dragonFly)
        {
            _hitCount++;
            if (_hitCount >= _maxHitCount)
            {
                _dragonFly = null;
                dragonFly.OnFlyAway();
            }
        }

        void OnGameExit(OnGameExitEvent e)
        {
            if (_dragonFly != null)
            {
                _dragonFly.OnFlyAway(0);
                _dragonFly = null;
            }
        }
    }
}
