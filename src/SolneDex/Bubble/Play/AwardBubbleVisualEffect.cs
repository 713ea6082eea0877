/*
 * Spawns a cluster of award entities around a spawn point and flies each one along a curved,
 * speed-based path to a destination, dimming the play field first when m_enableDim is set.
 * TriggerEffect starts Do, which fills _awardEntityList, starts one tween per entity, then waits
 * frame by frame until that list is empty. Each tween's completion calls OnAwardReachPos, which
 * notifies the shooter or the subscriber, then removes and despawns the entity. That draining of
 * the list is what lets Do call OnComplete and despawn the effect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;
using SolneDex.Bubble.Play;

namespace SolneDex.Bubble.Play
{
    public class AwardBubbleVisualEffect : BubbleVisualEffect
    {
        public Vector2 m_destinationPosition;
        public Vector2 m_spawnPosition;
        public float m_spawnRadius;
        public int m_awardCount;
        [SerializeField]
        private float _speed;
        [SerializeField]
        private float _speedVariant;

        public bool m_enableDim;

        protected GamePlayScene _playScene;
        private List<AwardEffectEntity> _awardEntityList = new List<AwardEffectEntity>();

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.VisualEffect_Award;
            }
        }

        public override void TriggerEffect()
        {
            StartCoroutine(Do());
        }

        /// <summary>
        /// Drops old subscribers and turns dimming back on, so each new use starts from the default
        /// behaviour.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_onAwardReachEvent = null;
            m_enableDim = true;
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            // Do and OnAwardReachPos read _playScene, so OnSpawn must run before TriggerEffect.
            _playScene = GamePlayScene.Instance;
        }

        /// <summary>
        /// With no subscriber, the default is to tell the scene's shooter that an award bubble
        /// dropped. A subscriber replaces that call rather than adding to it.
        /// </summary>
        protected virtual void OnAwardReachPos(AwardEffectEntity entity)
        {
            if (m_onAwardReachEvent == null)
            {
                _playScene.bubbleShooter.OnDropAwardBubble();
            }
            else
            {
                m_onAwardReachEvent(entity);
            }
            // Removing the entity is what eventually ends the wait loop in Do.
            _awardEntityList.Remove(entity);
            entity.Despawn();
        }

        public event Action<AwardEffectEntity> m_onAwardReachEvent;

        private void PlayPathAnim(AwardEffectEntity entity, Vector3[] paths)
        {
            // Because of SetSpeedBased, the duration argument is a speed: _speed plus a random
            // offset within ±_speedVariant. For example, speed 10 with variant 2 gives each award
            // a speed of about 8 to 12.
            DG.Tweening.ShortcutExtensions.DOPath(entity.transform, paths, _speed + Dest.Math.Rand.Instance.NextFloat(-_speedVariant, _speedVariant), DG.Tweening.PathType.CatmullRom, DG.Tweening.PathMode.Full3D).SetSpeedBased().OnComplete(() => { OnAwardReachPos(entity); }).SetEase(DG.Tweening.Ease.InSine);
        }

        protected virtual IEnumerator Do()
        {
            GamePlayScene playScene = GamePlayScene.Instance;
            if (m_enableDim)
            {
                AlphaPlane dimLayer = playScene.prefabFactory.SpawnEntity<AlphaPlane>(EntityType.Type.AlphaPlane);
                dimLayer.transform.SetParent(playScene.objectRoot.transform, true);
                dimLayer.PlayAnim(1.0f);
            }

            float z = -3.1f;
            float awardRadius = 0.3f;
            float curLenght = 0.0f;

            for (int i = 0; i < m_awardCount; ++i)
            {
                AwardEffectEntity entity = _playScene.prefabFactory.SpawnEntity<AwardEffectEntity>(EntityType.Type.AwardEffect);
                entity.transform.SetParent(playScene.objectRoot.transform, false);
                entity.splineLenght = curLenght;
                // Each later entity gets splineLenght one award diameter lower, so with
                // awardRadius 0.3 the values run 0, -0.6, -1.2 and so on.
                curLenght -= awardRadius * 2;
                entity.gameObject.SetActive(true);

                Vector2 pos = Dest.Math.Rand.Instance.InCircle(m_spawnRadius) + m_spawnPosition;
                entity.transform.position = new Vector3(pos.x, pos.y, z);
                _awardEntityList.Add(entity);
            }

            Vector3 controlPoint;
            // The control height sits a third of the way from the destination back toward the
            // spawn point. For example, destination y 0 and spawn y 6 give controlY 2.
            float controlY = m_destinationPosition.y + (m_spawnPosition.y - m_destinationPosition.y) / 3.0f;
            // When spawn x is less than 1.5 units right of the destination, the control x becomes
            // 1.5 carrying the sign of spawn x; otherwise it is spawn x. For example, spawn x 0.5
            // and destination x 0 give a control x of 1.5.
            if (m_spawnPosition.x  - m_destinationPosition.x < 1.5f)
            {
                controlPoint = new Vector3(Mathf.Sign(m_spawnPosition.x) * 1.5f, controlY, z);
            }
            else
            {
                controlPoint = new Vector3(m_spawnPosition.x, controlY, z);
            }

            for (int i = 0; i < _awardEntityList.Count; ++i)
            {
                AwardEffectEntity entity = _awardEntityList[i];
                // All entities share the control point and destination; only their start differs.
                // The Vector2 destination converts with z 0, while the start is at z -3.1.
                Vector3[] paths = new Vector3[] { entity.transform.position, controlPoint, m_destinationPosition};
                PlayPathAnim(entity, paths);
            }

            // If no entities were added, the list is empty, the loop is skipped, and completion
            // follows at once.
            while(_awardEntityList.Count > 0)
            {
                yield return null;
            }

            OnComplete();
            Despawn(0.0f, 0.1f);
        }
    }
}
