/*
 * Moves a shot bubble and decides when its flight ends. OnAttachBubbleLogic first parents the
 * shootable under its logic entity, and OnShoot then sets the velocity. After that, FixedUpdate
 * splits each physics step into two half steps; each one clears the hit state in OnStartUpdate and
 * then runs the subclass's UpdateBubbleMove. Subclasses build that move from the helpers here:
 * UpdateCollision casts ahead, records the first wall or bubble hit and advances the logic
 * transform, while UpdateCurrentHexPoint tracks the current and previous grid cell. The bottom,
 * top-row and hidden-area checks and DoWallReflection decide the outcome, and FinishShoot
 * publishes a finished OnShootBubbleEvent and then tells the logic entity the shot is over.
 */
namespace SolneDex.Bubble.Play
{
    using System;
    using SolneDex.Bubble.Audio;
    using UnityEngine;

    public abstract class BubbleShootable : EntityBase
    {
        /// <summary>
        /// The logic entity this shootable moves. OnAttachBubbleLogic sets it, OnDespawn clears it,
        /// and FixedUpdate does nothing while it is null.
        /// </summary>
        protected BubbleLogicEntity _bubbleLogic;
        /// <summary>
        /// Grid cell under the bubble now. _lastHexPoint holds the cell it was in before the latest
        /// change, which is the fallback attach cell in UpdateRegularBubbleInvisibleAttach.
        /// </summary>
        internal HexPoint _curHextPoint;
        internal HexPoint _lastHexPoint;
        protected Vector2 m_lastVelocity;
        protected GamePlayScene _playScene;
        /// <summary>
        /// Hit results for the current half step, reset by OnStartUpdate and filled by
        /// UpdateCollisionTarget. At most one of the two hit fields is set per cast, because the
        /// scan stops at the first wall or bubble.
        /// </summary>
        protected int _collisonCount;
        protected WallEntity _hitWallEntity;
        protected BubbleLogicEntity _hitBubble;
        /// <summary>
        /// m_innerRadius is the radius of the cast circle, and m_outerRadius is the cast length:
        /// bubble radius plus this half step's travel.
        /// </summary>
        protected float m_innerRadius;
        protected float m_outerRadius;
        protected float m_radius;
        protected Vector2 m_direction;
        [SerializeField]
        protected LayerMask _mask;
        /// <summary>
        /// When true, UpdateCollision shortens the step on a hit so the bubble stops one radius
        /// from the hit point.
        /// </summary>
        protected bool m_clampMovePosition;
        /// <summary>
        /// One result buffer is shared by both circle casts; with three slots, any hits past the
        /// third are dropped.
        /// </summary>
        protected RaycastHit2D[] _tmpHitBuffer = new RaycastHit2D[3];
        protected RaycastHit2D _hitRay = default(RaycastHit2D);

        public Vector2 m_velocity
        {
            get;
            protected set;
        }

        protected override void Awake()
        {
            base.Awake();
        }

        protected virtual bool CanAttachedToBubble(BubbleLogicEntity otherBubble)
        {
            return true;
        }

        protected virtual void OnStartShoot()
        {
            // A row of int.MinValue marks that no cell has been recorded yet, and the last cell
            // starts equal to it.
            this._curHextPoint = new HexPoint(0, int.MinValue);
            this._lastHexPoint = this._curHextPoint;
            this.m_radius = this._bubbleLogic.m_bubbleActor.m_bubbleRadius;
            // Example: a bubble radius of 0.5 gives 0.5 * 0.5 - 0.001 = 0.249.
            this.m_innerRadius = (m_radius * 0.5f) - 0.001f;
            this.m_clampMovePosition = true;
        }

        protected virtual void OnEndShoot()
        {
            this._playScene.Publish(new OnShootBubbleEvent
            {
                bubbleLogic = this._bubbleLogic,
                isFinished = true
            });
        }

        public virtual void OnShoot(Vector2 dir, float magnitude)
        {
            // The speed is dir's length times magnitude, so a non-unit dir also scales it.
            this.m_velocity = dir * magnitude;
            // The logic entity is notified before this class's OnStartShoot, which reads the
            // bubble radius through it.
            this._bubbleLogic.OnStartShoot();
            this.OnStartShoot();
        }

        public virtual void OnAttachBubbleLogic(BubbleLogicEntity bubbleLogic)
        {
            // A second attach while one is held only logs and keeps the first. OnDespawn clears
            // the field so the next spawn can attach.
            if (this._bubbleLogic != null)
            {
                Debug.LogError("error");
            }
            else
            {
                this._playScene = bubbleLogic.m_playScene;
                this._bubbleLogic = bubbleLogic;
                // The local position is zeroed so the shootable sits at the logic entity's origin.
                base.transform.SetParent(this._bubbleLogic.transform, false);
                base.transform.localPosition = Vector3.zero;
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();
            this._bubbleLogic = null;
        }

        protected bool IsHitBottom()
        {
            // Example: velocity (3, -4) gives -4, so the position is checked. Any upward component
            // returns false even below the frame.
            float yImpactVelocity = Vector2.Dot(this.m_velocity, Vector2.up);
            if (yImpactVelocity > 0)
            {
                return false;
            }

            if (this._bubbleLogic.transform.position.y < _playScene.playSceneUI.gameFrame.yMin)
            {
                return true;
            }

            return false;
        }

        public virtual void FinishShoot()
        {
            if (!this.gameObject.activeSelf)
            {
                Debug.LogError("error");
                return;
            }
            this.OnEndShoot();
            this._bubbleLogic.OnEndShoot();
        }

        protected virtual void UpdateCurrentHexPoint()
        {
            HexPoint hex = this._playScene.gameLevel.WorldPositionToCubic(this._bubbleLogic.m_cachedTransform.position);
            // The fields change only when the cell changes, so _lastHexPoint is the previous
            // different cell, not the previous half step's cell.
            if (hex != this._curHextPoint)
            {
                this._lastHexPoint = this._curHextPoint;
                this._curHextPoint = hex;
            }
        }

        protected virtual void OnHitLevelBottom()
        {
            this._bubbleLogic.OnHitLevelBottom();
            // The logic entity's handler may already have deactivated this object; FinishShoot
            // runs only if it is still active.
            if (this.gameObject.activeSelf)
            {
                this.FinishShoot();
            }
        }

        protected virtual bool IsSpecialBubbleHitTopRow()
        {
            // The shot counts as reaching the top only for special ammo, only when the roof does
            // not bounce, and only once the row is above the top visible height.
            if (!this._bubbleLogic.Data.IsSpecialAmmo)
            {
                return false;
            }

            if (this._playScene.gameMode.m_roofCanBounce)
            {
                return false;
            }

            if (this._curHextPoint.Y > this._playScene.bubbleMananger.m_curTopVisibleHeight)
            {   
                return true;
            }

            return false;
        }

        protected virtual void OnBubbleInInvalidPosition()
        {
        }

        internal virtual void OnBubbleFoundValidPosition(HexPoint hexPoint)
        {
        }

        protected bool UpdateRegularBubbleInvisibleAttach()
        {
            if (this._playScene.gameMode.mode == LevelDefinition.GameMode.WHEEL)
            {
                return false;
            }

            int topvisableHeight = this._playScene.bubbleMananger.m_curTopVisibleHeight;
            // Example: with a top visible height of 10, row 9 returns false, while rows 10 and up
            // are checked against the level data.
            if (this._curHextPoint.Y < topvisableHeight)
            {
                return false;
            }
 
            // If the previous cell is already occupied there is no free cell to fall back to, so
            // the shot is reported invalid and ends.
            BubbleItem lastItem = this._playScene.gameLevel.levelData.GetLevelItemInfo(this._lastHexPoint);
            if (lastItem != null)
            {
                this.OnBubbleInInvalidPosition();
                this.FinishShoot();
                return true;
            }

            // If only the current cell is occupied, the free previous cell is handed to the
            // subclass as the attach position.
            BubbleItem bubbleItem = this._playScene.gameLevel.levelData.GetLevelItemInfo(this._curHextPoint);
            if (bubbleItem != null)
            {
                this.OnBubbleFoundValidPosition(_lastHexPoint);
                this.FinishShoot();
                return true;
            }

            return false;
        }

        protected virtual void OnSpecialBubbleTopRow()
        {
            this.FinishShoot();
        }

        protected virtual void UpdateBubbleMove(float dt)
        {
        }

        protected virtual void OnStartUpdate()
        {
            // The reset runs before every half step, so a hit from the previous half step is not
            // acted on again.
            this._hitWallEntity = null;
            this._hitBubble = null;
            this._collisonCount = 0;
        }

        /// <summary>
        /// Update the collision raycast2d
        /// </summary>
        protected virtual void UpdateCollision(float dt)
        {
            Vector3 loc = this._bubbleLogic.m_cachedTransform.position;

            // Example: radius 0.5, speed 10 and a half step of 0.01 give 0.1 of travel and a cast
            // length of 0.6.
            this.m_direction = this.m_velocity.normalized;
            Vector2 movement = this.m_velocity * dt;
            float dist = movement.magnitude;
            this.m_outerRadius = m_radius + dist;

            this._collisonCount = Physics2D.CircleCastNonAlloc(loc, this.m_innerRadius, this.m_direction,
                this._tmpHitBuffer, this.m_outerRadius, this._mask.value);

            this.UpdateCollisionTarget();

            float dist2Bubble = 0;
            float fixDx;
            if (m_clampMovePosition)
            {
                // Example: a hit point 0.8 from the center with radius 0.5 trims the move to 0.3
                // along the same direction. A hit point closer than one radius gives a negative
                // length and moves the bubble back.
                if (this._hitWallEntity != null || this._hitBubble != null)
                {
                    dist2Bubble = Vector2.Distance(loc, this._hitRay.point);
                    fixDx = dist2Bubble - this.m_radius;
                    movement = movement.normalized * fixDx;
                }
            }

            this._bubbleLogic.transform.localPosition += new Vector3(movement.x, movement.y);
        }

        protected virtual void UpdateCollisionTarget()
        {
            // Hits are walked in the order the cast returns them. The bubble's own actor and
            // non-proxy colliders are skipped, and the first wall or bubble wins and is kept in
            // _hitRay.
            for (int i = 0; i < this._collisonCount; i++)
            {
                RaycastHit2D hit = this._tmpHitBuffer[i];
                EntityColliderProxy proxy = hit.collider.GetComponent<EntityColliderProxy>();
                if (proxy == null)
                {
                    continue;
                }

                if (proxy.Entity == this._bubbleLogic.m_bubbleActor)
                {
                    continue;
                }

                if (proxy.entityType == EntityType.Type.Wall)
                {
                    this._hitWallEntity = (proxy as WallColliderProxy).wallEntity;
                }
                else if (proxy.entityType == EntityType.Type.BubbleRender)
                {
                    this._hitBubble = (proxy as BubbleColliderProxy).bubbleRender.m_logicDef;
                }
                else
                {
                    continue;
                }
                
                this._hitRay = hit;
                break;  // The first one;
            }
        }


        /// <summary>
        /// Based on the _tmpRaycasthit, do a overlap test, line em up, reflect the direction.
        /// 1. Audio
        /// 2. Update the direction vector.
        /// </summary>
        /// <returns></returns>
        protected virtual bool DoWallReflection()
        {
            // A missing or non-bouncing wall returns false and leaves the outcome to the caller.
            if (this._hitWallEntity == null || !this._hitWallEntity.m_canBounce)
            {
                return false;
            }
            
            AudioManager.Instance.PlaySound(this._hitWallEntity.bounceSoundType);

            Vector3 loc = this._bubbleLogic.m_cachedTransform.position;
            int hitIndex = -1;
            var collider = this._hitRay.collider;
            // A recast with the full radius looks for the same collider the inner cast hit, so the
            // reflection uses that contact's normal. If it is not found, the method returns false.
            var castCount = Physics2D.CircleCastNonAlloc(loc, this.m_radius, this.m_direction, this._tmpHitBuffer, 
                this.m_outerRadius, this._mask.value);
            for (int i = 0; i < castCount; i++)
            {
                RaycastHit2D tmpHit = this._tmpHitBuffer[i];
                if (tmpHit.collider == collider)
                {
                    hitIndex = i;
                    break;
                }
            }

            if (hitIndex != -1)
            {
                RaycastHit2D hit = this._tmpHitBuffer[hitIndex];
                loc = hit.centroid;
                // Example: direction (1, 0) against normal (-1, 0) becomes (-1, 0). The speed is
                // kept and only the direction turns.
                this.m_direction = (Vector2)Vector3.Reflect(m_direction, hit.normal);
                this.m_velocity = m_direction * this.m_velocity.magnitude;
                return true;
            }

            return false;
        }

        private void FixedUpdate()
        {
            if (this._bubbleLogic == null || !this.gameObject.activeSelf || this.despawnInfo.m_willBeDespawn)
            {
                return;
            }

            // Example: a fixedDeltaTime of 0.02 gives two moves of 0.01, so each cast covers half
            // the distance.
            int stepCount = 2;
            float stepDeltaTime = Time.fixedDeltaTime / stepCount;
            while(stepCount-- > 0)
            {
                this.OnStartUpdate();
                UpdateBubbleMove(stepDeltaTime);
                // The first half step may have ended or despawned the shot, so the second one is
                // skipped.
                if (this._bubbleLogic == null || !this.gameObject.activeSelf || this.despawnInfo.m_willBeDespawn)
                {   // object might be destroied
                    break;
                }
            }
        }
    }
}
