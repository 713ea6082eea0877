/*
 * Runs a bomb bubble's player-shot effect as an explosion action limited to the layers in
 * m_targetMask. While the action casts its rays, the bomb's own collider sits on the ignore layer
 * and is put back afterwards, and a non-empty match list adds a combo. When the action completes,
 * a bomb that is still alive plays its explosion particle and sound, is destroyed and killed, and
 * the pooled results list is then cleared and released.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class BombBubbleLogic : BubbleLogicEntity
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.BombBubble; }
        }

        /// <summary>
        /// Layers the explosion's rays take into account.
        /// </summary>
        [SerializeField]
        LayerMask m_targetMask;

        protected override void DoInit()
        {
            base.DoInit();
        }

        void PlayExplosion()
        {
            ParticleEntity go = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Cherry_Explode);
            go.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
            var pos = this.transform.localPosition;
            go.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 2f);
            // The particle sits two units lower on z than the bomb and is despawned after 2
            // seconds.
            go.Despawn(2f, 0f);
            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Explosion, this.gameObject);
            m_playScene.bubbleMananger.DestroyBubble(this, 0f);
        }


        internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
        {
            var explosionAction = LMExplosionAction.Create(this, 2);
            explosionAction.m_layerMask = m_targetMask;
            explosionAction.onEventComplete += () =>
            {
                if (m_isAlive)
                {
                    // The explosion and its destroy run before the kill.
                    PlayExplosion();
                    m_killable.kill(BubbleHitType.Any);
                }

                results.Clear();
                ListPool<BubbleHitResult>.Release(results);
            };

            // The collider's layer is captured at ray start and restored at ray end, so whatever
            // layer it had is kept.
            int myLayer = 0;
            explosionAction.m_onStartRayEvent += () =>
            {
                myLayer = m_bubbleActor.m_mainColliderGO.layer;
                m_bubbleActor.m_mainColliderGO.layer = BubbleLayer.m_ignoreLayerIndex;
            };
            explosionAction.m_onEndRayEvent += () =>
            {
                m_bubbleActor.m_mainColliderGO.layer = myLayer;
                if (explosionAction.m_matchList.Count > 0)
                {
                    m_playScene.comboTracker.AddCombo();
                }
            };

            m_playScene.levelModifyManager.PerformAction(explosionAction);
        }
    }
}
