/*
 * A fire bubble that burns through grid bubbles instead of attaching. It flies at 80% of the
 * requested speed without trimming its step at hits. It kills each bubble its fire logic allows,
 * once per bubble, and ends at a bubble it cannot kill, at the second wall-touching half step, at
 * the bottom, or at the top row for special ammo. At the end it adds a combo if anything was
 * killed.
 */
namespace SolneDex.Bubble.Play
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class FireBubbleShootable : BubbleShootable
    {
        /// <summary>
        /// This counts half steps that reported a wall, not distinct walls.
        /// </summary>
        private int _hitWallCount = 0;
        /// <summary>
        /// Hash codes of bubbles already killed this shot, so a bubble still in the cast on later
        /// half steps is skipped.
        /// </summary>
        private HashSet<int> _killedBubbleID = new HashSet<int>();

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.FireBubbleShootable;
            }
        }


        public override void OnShoot(Vector2 dir, float magnitude)
        {
            // Example: a magnitude of 10 becomes 8.
            magnitude *= 0.8f;
            base.OnShoot(dir, magnitude);
        }

        protected override void OnStartShoot()
        {
            base.OnStartShoot();
            this._hitWallCount = 0;
            this._killedBubbleID.Clear();
            this.m_clampMovePosition = false;
        }

        private void Explosion()
        {
            if (this._killedBubbleID.Count > 0)
            {
                this._playScene.comboTracker.AddCombo();
            }
        }

        protected override void OnEndShoot()
        {
            this.Explosion();
            base.OnEndShoot();
        }

        private void OnTriggerBubble(BubbleLogicEntity hitBubble)
        {
            int hash = hitBubble.GetHashCode();
            if (this._killedBubbleID.Contains(hash))
            {
                return;
            }

            // A bubble that is not attached and visible is passed over without ending the shot.
            if (!hitBubble.IsAttachedAndVisible)
            {
                return;
            }

            FireBubbleLogic fireBubbleLogic = this._bubbleLogic as FireBubbleLogic;
            if (fireBubbleLogic.CanKillTarget(hitBubble))
            {
                this._killedBubbleID.Add(hash);
                hitBubble.m_killable.kill(BubbleHitType.HitByFire);
            }
            else
            {
                this.FinishShoot();
            }
        }

        private bool OnHitWall()
        {
            this._hitWallCount++;
            // The first wall touch returns false so the move can continue; the second ends the
            // shot.
            if (this._hitWallCount >= 2)
            {
                this.FinishShoot();
                return true;
            }
            return false;
        }

        protected override void UpdateBubbleMove(float dt)
        {
            UpdateCollision(dt);
            UpdateCurrentHexPoint();
            if (IsHitBottom())
            {
                this.OnHitLevelBottom();
                return;
            }

            if (this.IsSpecialBubbleHitTopRow())
            {
                this.OnSpecialBubbleTopRow();
                return;
            }

            if (_hitWallEntity == null && _hitBubble == null)
            {
                return;
            }

            if (_hitWallEntity != null)
            {
                if (OnHitWall())
                {
                    return;
                }
            }

            if (_hitBubble != null)
            {
                OnTriggerBubble(_hitBubble);
                return;
            }

            // Reached only after a first wall touch, since at most one hit field is set. A
            // bouncing wall turns the velocity here.
            if (DoWallReflection())
            {
                return;
            }
        }
    }
}
