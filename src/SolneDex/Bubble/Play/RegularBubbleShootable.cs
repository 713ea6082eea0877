/*
 * A normal bubble that sticks to the grid. Each half step moves it, updates its cell, and then
 * checks, in this order: the bottom (a miss), the top row for special ammo (attach), the hidden
 * upper area (attach at the last free cell or miss), a bubble hit (attach next to it), a bouncing
 * wall (reflect) and any other wall (attach). If the bubble manager refuses an attach, the logic
 * entity's destroy timer is handed to the timer manager.
 */
namespace SolneDex.Bubble.Play
{
    using System;
    using UnityEngine;

    public class RegularBubbleShootable : BubbleShootable
    {
        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.RegularBubbleShootable;
            }
        }
        private void AttachBubble(BubbleLogicEntity hitBubble, Vector2 velocity)
        {
            // The attach cell comes from the logic entity's world position at contact, and the hit
            // bubble and velocity are passed along.
            HexPoint attachPoint = this._playScene.gameLevel.WorldPositionToCubic(this._bubbleLogic.transform.position);
            if (!this._playScene.bubbleMananger.AttachPlayerBubbleToGrid(this._bubbleLogic, attachPoint, hitBubble, velocity))
            {
                this._playScene.bubbleTimerManager.AddTimer(this._bubbleLogic.m_destroyTimerInfo, 0.1f, 2);
            }
        }

        protected override void OnSpecialBubbleTopRow()
        {
            // The bubble is attached with no neighbor first; the base method then ends the shot.
            this.AttachBubble(null, this.m_lastVelocity);
            base.OnSpecialBubbleTopRow();
        }

        protected override void OnHitLevelBottom()
        {
            // The miss is reported before the base handler runs and ends the shot.
            this.OnBubbleInInvalidPosition();
            base.OnHitLevelBottom();
        }

        protected override void OnBubbleInInvalidPosition()
        {
            // Only RegularBubble types publish a miss; other types end silently.
            if (this._bubbleLogic.m_bubbleType != BubbleType.Type.RegularBubble)
            {
                return;
            }
            this._playScene.Publish(new OnPlayerBubbleMatchResultEvent
            {
                state = OnPlayerBubbleMatchResultEvent.State.Miss,
                bubble =  this._bubbleLogic
            });
        }

        internal override void OnBubbleFoundValidPosition(HexPoint hexPoint)
        {
            // The bubble is attached at the given cell with no neighbor and zero velocity.
            if (!this._playScene.bubbleMananger.AttachPlayerBubbleToGrid(this._bubbleLogic, hexPoint, null, Vector2.zero))
            {
                this._playScene.bubbleTimerManager.AddTimer(this._bubbleLogic.m_destroyTimerInfo, 0.1f, 2);
            }
        }

        private void OnDrawGizmos()
        {
            if (this._bubbleLogic == null)
            {
                return;
            }

            Gizmos.color = Color.red;
            // The editor gizmo shows the inner cast radius around the logic entity.
            Gizmos.DrawSphere(this._bubbleLogic.transform.position, m_innerRadius);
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

            // A true result means the shot has already ended.
            if (this.UpdateRegularBubbleInvisibleAttach())
            {
                return;
            }

            if (_hitWallEntity == null && _hitBubble == null)
            {
                return;
            }

            if (_hitBubble != null)
            {
                this.AttachBubble(_hitBubble, this.m_velocity);
                this.FinishShoot();
                return;
            }

            if (DoWallReflection())
            {
                return;
            }

            // This covers a non-bouncing wall, or a bouncing one whose recast did not find the
            // collider; either way the bubble attaches at its current cell.
            if (_hitWallEntity != null)
            {
                this.AttachBubble(null, this.m_velocity);
                this.FinishShoot();
                return;
            }
        }
    }
}
