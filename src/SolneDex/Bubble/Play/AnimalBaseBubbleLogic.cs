/*
 * Saves a multi-cell animal bubble and flies it to the top-bar target, triggered either by a death
 * from any hit or by entering the hang state. The rescue sequence plays a saved animation, leaves
 * physics-enabled empty grid cells over the animal's footprint, hides the grid bubble, waits
 * briefly, then tweens the bubble to the target and destroys it there. Body cells come from
 * Data.getFixedBodyPoint offsets added to the head's hexPoint, and CreateBodys and RemoveBodys
 * keep m_bubbleDef.bodys in step with the level data. The code expects m_bubbleActor to be a
 * MultiGridAnimBubbleRender.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolneDex.Bubble.Audio;

namespace SolneDex.Bubble.Play
{
    public abstract class AnimalBaseBubbleLogic : BubbleLogicEntity
    {
        protected override void DoInit()
        {
            base.DoInit();
            // The death callback is registered only when InstanceNum equals 1; for any other value
            // DoInit runs just the base setup.
            if (InstanceNum != 1)
            {
                return;
            }
            RegistDeathActionCallback(BubbleHitType.Any, DoAbility);
        }

        protected virtual void DoAbility()
        {
            // The coroutine is started on the render's MonoBehaviour, so its lifetime follows that
            // component, not this logic.
            m_bubbleActor.StartCoroutine(GotoMama());
        }

        /// <summary>
        /// Entering the hang state starts the same rescue sequence as a death, instead of any base
        /// hang behaviour.
        /// </summary>
        protected override void Hang_OnEnter()
        {
            DoAbility();
        }

        /// <summary>
        /// Both accessors cast the render to MultiGridAnimBubbleRender, so an override is needed
        /// for any other render type.
        /// </summary>
        protected virtual bool ShowGridBubble
        {
            get
            {
                var render = (m_bubbleActor as MultiGridAnimBubbleRender);
                return render.ShowGridBubble;
            }
            set
            {
                var render = (m_bubbleActor as MultiGridAnimBubbleRender);
                render.ShowGridBubble = value;
            }
        }

        protected virtual void SpawnEmptyGrid()
        {
            var emptyGridRoot = m_playScene.levelTransform.hangRoot.transform;
            var fixedBodyPoints = Data.getFixedBodyPoint();
            // Every fixed body offset, the head's zero offset included, is added to the head's
            // cubic hex point, so one empty grid lands on each cell the animal covered.
            foreach (var point in fixedBodyPoints)
            {
                var worldPos = m_playScene.gameLevel.CubicToWorldPosition(point + m_bubbleDef.hexPoint);
                var emptyGridEntity = m_playScene.prefabFactory.SpawnEntity<EmptyGridEntity>(EntityType.Type.EmptyGrid);
                emptyGridEntity.transform.SetParent(emptyGridRoot, false);
                emptyGridEntity.transform.position = worldPos;
                emptyGridEntity.UpdateRadius(m_playScene.gameLevel.bubbleCellRadius);
                emptyGridEntity.EnablePhysics = true;
            }
        }


        /// <summary>
        /// Runs first in GotoMama, before the animation and the empty grids; it is empty here for
        /// subclasses to fill.
        /// </summary>
        protected virtual void OnSave()
        {
        }

        private IEnumerator GotoMama()
        {
            OnSave();
            var render = m_bubbleActor as MultiGridAnimBubbleRender;
            render.PlaySavedAnim();
            SpawnEmptyGrid();
            ShowGridBubble = false;
            // The 0.2 second pause lets the saved animation start while the bubble is still in its
            // cell.
            yield return new WaitForSeconds(0.2f);

            var duration = Random.Range(0.8f, 1f);

            var targetPosition = m_playScene.playSceneUI.topBar.target.GetTargetPosition() + new Vector3(0f, 0f, -1f);
            // Passing true keeps the world position while moving the bubble out of the level
            // hierarchy, so the tween starts from where it sits on screen.
            this.transform.SetParent(m_playScene.objectRoot.transform, true);
            var tweenMove = this.transform.DOMove(targetPosition, duration).SetEase(Ease.InOutSine);
            var tweenScale = this.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), duration).SetEase(Ease.InOutSine);
            var s = DOTween.Sequence();
            // Move and scale run side by side for the same random 0.8 to 1 second; only when both
            // finish is the target told a bubble arrived and the bubble destroyed with no delay.
            s.Append(tweenMove).Join(tweenScale).OnComplete(() =>
            {
                m_playScene.gameMode.m_gamePlayTarget.OnDropToTarget();
                m_playScene.bubbleMananger.DestroyBubble(this, 0);
            });

            // The sound starts as soon as the tween is set up, without waiting for it, and is
            // skipped for DragonShieldBubble.
            if (m_bubbleType != BubbleType.Type.DragonShieldBubble)
            {
                SingletonMonoBehavior<AudioManager>.Instance.PlaySound(SfxSoundType.Sfx_Animal_Save, this.gameObject);
            }
        }

        protected override void CreateBodys()
        {
            var fixedBodyPoints = Data.getFixedBodyPoint();
            foreach (var point in fixedBodyPoints)
            {
                // The zero offset is the head cell itself, so it gets no body item.
                if (point == HexPoint.Zero)
                {
                    continue;
                }
                var info = m_playScene.gameLevel.levelData.CreateItemBody(point + m_bubbleDef.hexPoint);
                // Each body points back to its head through info.head and is also listed in the
                // head's bodys.
                info.head = m_bubbleDef;
                m_bubbleDef.bodys.Add(info);
            }
        }

        protected override void RemoveBodys()
        {
            foreach (var body in m_bubbleDef.bodys)
            {
                m_playScene.gameLevel.levelData.RemoveBubbleBody(body);
            }
            // Bodies leave the level data first, then the list is emptied, so neither side keeps a
            // stale body.
            m_bubbleDef.bodys.Clear();
        }

        public override Vector2 GetHeightBounds()
        {
            // Height bounds in Data are relative to the head row; adding hexPoint.Y makes them
            // level rows, e.g. bounds (-1, 2) at Y 5 give (4, 7).
            return new Vector2(Data.HeightBounds.x + m_bubbleDef.hexPoint.Y, Data.HeightBounds.y + m_bubbleDef.hexPoint.Y);
        }
    }
}
