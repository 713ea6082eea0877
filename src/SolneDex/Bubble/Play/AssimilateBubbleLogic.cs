/*
 * Handles a player-shot assimilate bubble by running a match action through the level modify
 * manager and publishing pre-match and post-match events with the hit results. After the match, an
 * unmatched bubble that is still alive kills itself, and a matched one spawns a sweep effect
 * starting one row above it. Its death callback scales it up, spawns a burst particle and destroys
 * it when the tween ends, except after a black hole absorb. The pooled results list is cleared and
 * released at the end of the completion handler, so nothing may hold it after that.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DG.Tweening.Plugins.Options;

namespace SolneDex.Bubble.Play
{
    public class AssimilateBubbleLogic : BubbleLogicEntity
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.AssimilateBubble; }
        }

        /// <summary>
        /// Target scale and tween time for the pop played in onKilled.
        /// </summary>
        [SerializeField]
        float match3Scale = 1.2f;
        [SerializeField]
        float match3Duration = 0.2f;

        internal override void TriggerPlayerBubbleEffect(List<BubbleHitResult> results, BubbleLogicEntity hitBubble)
        {
            // The scan stops at the first result damaged by the hit; the flag goes into both
            // published events.
            bool isTargetDamged = false;
            for (int i = 0; i < results.Count; i++)
            {
                BubbleHitResult r = results[i];
                if (r.IsDamgedByHit)
                {
                    isTargetDamged = true;
                    break;
                }
            }

            LMMatchAction matchAction = LMMatchAction.Create(this, 2);

            matchAction.OnPreMatchEvent += () =>
            {
                // A match counts once the match list reaches m_matchRequiredNum, e.g. two matched
                // bubbles against a requirement of 3 give false.
                var hasMatch = matchAction.m_matchList.Count >= matchAction.m_matchRequiredNum;
                this.m_playScene.Publish(new OnPlayerBubblePreMatchEvent
                {
                    bubble = this,
                    hitResults = results,
                    hasMatch = hasMatch,
                    hasTargetDamaged = isTargetDamged,
                    matchResult = matchAction.m_matchList,
                });
            };

            matchAction.onEventComplete += () =>
            {
                // An unmatched bubble that survived the action is killed here with
                // BubbleHitType.Any.
                if (!matchAction.HasMatch && m_bubbleDef.m_bubbleLogic.m_isAlive)
                {
                    m_killable.kill(BubbleHitType.Any);
                }

                var hasMatch = matchAction.m_matchList.Count >= matchAction.m_matchRequiredNum;

                // A match sweeps the three rows round the bubble.
                if (hasMatch)
                {
                    var effect = this.m_playScene.prefabFactory.SpawnEntity<AssimilateVisualEffect>(EntityType.Type.VisualEffect_Assimilate);
                    effect.transform.SetParent(this.m_playScene.levelTransform.effectRoot.transform, false);
                    // The sweep starts one row past the bubble's Y, e.g. a bubble on row 4 starts
                    // it at row 5.
                    effect.m_fromTopRow = m_bubbleDef.hexPoint.Y + 1;
                    effect.TriggerEffect();
                }

                this.m_playScene.Publish(new OnPlayerBubblePostMatchEvent
                {
                    bubble = this,
                    hitResults = results,
                    hasMatch = hasMatch,
                    hasTargetDamaged = isTargetDamged,
                    matchResult = matchAction.m_matchList,
                });

                // The post-match event carries this same list, so listeners must copy what they
                // need before this clear and release.
                results.Clear();
                ListPool<BubbleHitResult>.Release(results);
            };

            // Both handlers above fire from within the action run by the level modify manager.
            m_playScene.levelModifyManager.PerformAction(matchAction);

        }



        protected override void DoInit()
        {
            base.DoInit();
            if (InstanceNum != 1)
            {
                return;
            }
            // Registration happens only when InstanceNum equals 1.
            RegistDeathActionCallback(BubbleHitType.Any, onKilled);
        }

        void onKilled()
        {
            // A black hole absorb runs its own shrink-and-destroy animation, so the pop is
            // skipped.
            if (m_killable.killedReason == BubbleHitType.AbsorbByBlackHole)
                return;

            var value = match3Scale;
            // Destroy waits for the scale tween, 0.2 seconds by default, to finish.
            var tweener = this.m_bubbleActor.transform.DOScale(new Vector3(value, value, 1f), match3Duration).OnComplete(() =>
            {
                m_playScene.bubbleMananger.DestroyBubble(this, 0);
            }).SetEase(Ease.OutCubic);


            var go = this.m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Bubble_Burst);
            go.Despawn(2f, 1f);
            go.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
            var pos = transform.position;
            // The burst sits one unit lower on z than the bubble and is despawned with a 2 second
            // delay.
            go.transform.position = new Vector3(pos.x, pos.y, pos.z - 1f);
        }

    }
}
