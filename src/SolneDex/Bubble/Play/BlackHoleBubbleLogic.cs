/*
 * A black hole bubble that takes damage from each player bubble that hits it. While the hole
 * survives, a hit bubble whose OnDragToBlackHole returns true is detached, killed as absorbed and
 * tweened along a spiral into the centre, after which a point force is applied nearby; if the hit
 * kills the hole, the hole detaches itself and the player bubble is killed as if by a small bomb.
 * Death by any cause plays an explosion and destroys the hole, while entering the hang state
 * destroys it with no effect.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class BlackHoleBubbleLogic : BubbleLogicEntity
    {
        public override BubbleType.Type m_bubbleType
        {
            get { return BubbleType.Type.BlackHoleBubble; }
        }

        protected override void DoInit()
        {
            base.DoInit();
            if (InstanceNum != 1)
            {
                return;
            }
            // Lava, burn and ice deaths get their own handlers, and the Any handler is registered
            // alongside them.
            RegistDeathActionCallback(BubbleHitType.HitByLava, OnKilledByLava);
            RegistDeathActionCallback(BubbleHitType.KillByBurnSkill, OnKilledByBurnSkill);
            RegistDeathActionCallback(BubbleHitType.KillByIceSkill, OnKilledByIceSkill);
            RegistDeathActionCallback(BubbleHitType.Any, DoExplosion);

        }

        void DoExplosion()
        {
            ParticleEntity go = m_playScene.prefabFactory.SpawnEntity<ParticleEntity>(EntityType.Type.Particle_Cherry_Explode);
            go.transform.SetParent(m_playScene.levelTransform.particleRoot.transform, false);
            var pos = this.transform.localPosition;
            go.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - 2f);
            go.Despawn(2f, 0f);
            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_Destroy_BlackHole, go.gameObject);
            m_playScene.bubbleMananger.DestroyBubble(this, 0f);
        }

        protected override void Hang_OnEnter()
        {
            m_playScene.bubbleMananger.DestroyBubble(this, 0f);
        }

        public override void OnHitByPlayerBubble(BubbleLogicEntity bubble)
        {
            // Hits on a hole that is already dead are ignored.
            if (!m_isAlive)
            {
                return;
            }

            // Damage is applied first and m_isAlive is read again afterwards, so this hit alone
            // decides the branch below.
            m_killable.takeDamage(null, BubbleHitType.HitByTouch);

            if (m_isAlive)
            {
                // If OnDragToBlackHole returns false the player bubble is left where it is.
                if (bubble.OnDragToBlackHole(m_bubbleActor))
                {
                    m_playScene.bubbleMananger.DetachBubbleFromLevel(bubble);
                    // Killing with AbsorbByBlackHole lets bubbles such as the assimilate bubble
                    // skip their own pop animation.
                    bubble.m_killable.kill(BubbleHitType.AbsorbByBlackHole, 0f);
                    AbsorbPlayerBubble(bubble);
                }
            }
            else
            {
                m_playScene.bubbleMananger.DetachBubbleFromLevel(this);
                bubble.m_killable.kill(BubbleHitType.HitBySmallBomb, 0f);
            }
        }

        private void AbsorbPlayerBubble(BubbleLogicEntity bubble)
        {
            var cellRadius = m_playScene.gameLevel.bubbleCellRadius;
            // The attach point is converted into the parent's local space and the bubble snapped
            // there, so the path starts where it touched.
            var bubblePos = (Vector2)transform.parent.InverseTransformPoint(bubble.m_playerBubbleAttachedPosition);
            bubble.transform.localPosition = bubblePos;
            var circleCenter = (Vector2)transform.localPosition;
            var dir1 = (bubblePos - circleCenter).normalized;
            var vertical = Mathfx.Cross(1f, ref dir1);
            // Each spiral point takes the Mathfx.Cross result of the previous direction and scales
            // it by a shrinking share of the cell radius, 0.9, 0.7, 0.5 and then 0.3, e.g. with a
            // radius of 0.5 the factors become 0.45, 0.35, 0.25 and 0.15.
            var pos1 = (vertical * cellRadius * 0.9f) + circleCenter;

            var dir2 = (pos1 - circleCenter).normalized;
            var vertical2 = Mathfx.Cross(1f, ref dir2);
            var pos2 = (vertical2 * cellRadius * 0.7f) + circleCenter;

            var dir3 = (pos2 - circleCenter).normalized;
            var vertical3 = Mathfx.Cross(1f, ref dir3);
            var pos3 = (vertical3 * cellRadius * 0.5f) + circleCenter;

            var dir4 = (pos3 - circleCenter).normalized;
            var vertical4 = Mathfx.Cross(1f, ref dir4);
            var pos4 = (vertical4 * cellRadius * 0.3f) + circleCenter;


            float duratin = 2f;

            var pathPos = new Vector3[6];
            pathPos[0] = bubblePos;
            pathPos[1] = pos1;
            pathPos[2] = pos2;
            pathPos[3] = pos3;
            pathPos[4] = pos4;
            pathPos[5] = circleCenter;
            // A Catmull-Rom path through the six points, at resolution 10, runs for 2 seconds
            // while the bubble shrinks to 0.1, and the bubble is destroyed when both end.
            var tweenMove = bubble.transform.DOLocalPath(pathPos, duratin, PathType.CatmullRom, PathMode.Full3D, 10, null);
            var tweenScale = bubble.transform.DOScale(0.1f, duratin);
            DOTween.Sequence()
            .Append(tweenMove)
            .Join(tweenScale)
            .SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
                m_playScene.bubbleMananger.DestroyBubble(bubble);
            });

            SingletonMonoBehavior<SolneDex.Bubble.Audio.AudioManager>.Instance.PlaySound(SolneDex.Bubble.Audio.SfxSoundType.Sfx_BlackHole_Absorb);

            var pointForce = m_playScene.prefabFactory.SpawnEntity<PointForceEntity>(EntityType.Type.PointForce);
            pointForce.transform.SetParent(m_playScene.objectRoot.transform, false);
            // The force is placed 0.05 to 0.1 units off the hole's centre on both x and y, then
            // given radius 1.5 and applied with -20 for 0.2 seconds.
            pointForce.transform.position = this.transform.position + new Vector3(UnityEngine.Random.Range(0.05f, 0.1f), UnityEngine.Random.Range(0.05f, 0.1f), 0);
            pointForce.SetRadius(1.5f);
            pointForce.ApplyForce(-20, 0.2f);
        }
    }
}
