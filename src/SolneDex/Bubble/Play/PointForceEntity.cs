/*
 * Applies a timed push that spreads out from a point. It is disabled on spawn. ApplyForce enables
 * it and starts a timer. Each FixedUpdate while enabled, it gathers colliders on the mask within
 * the radius and pushes every bubble render among them away from the center, weakening with the
 * square of distance. SetAngleClamp can restrict the push to a cone. When the timer ends, the
 * entity despawns, raises m_onForceFinish and clears the buffer slots it used.
 */
namespace SolneDex.Bubble.Play
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class PointForceEntity : EntityBase
    {
        [SerializeField]
        private float _radius;
        /// <summary>
        /// The overlap buffer is created once in Awake with 60 slots; colliders beyond that are not
        /// seen.
        /// </summary>
        private Collider2D[] _bufferCollider;
        [SerializeField]
        private float _forceMagnitude;
        private Transform cachedTransform;
        public LayerMask m_mask;
        [SerializeField]
        private LayerMask _maskAttached;
        [SerializeField]
        private LayerMask _maskHanged;
        /// <summary>
        /// Largest overlap count since spawn, so only that many slots need clearing at the end.
        /// </summary>
        private int _maxBufferUsed;
        private bool _hasAngleClamp;
        private Vector2 _angleClampNormal;
        /// <summary>
        /// These bounds apply to a dot product, so with a unit normal they are cosines. Example:
        /// min 0.5 and max 1 keep bubbles within 60 degrees of the normal.
        /// </summary>
        private float _angleClampDotMin;
        private float _angleClampDotMax;

        public event Action m_onForceFinish;

        protected override void Awake()
        {
            base.Awake();
            if (this._bufferCollider == null)
            {
                this._bufferCollider = new Collider2D[60];
            }
            this.cachedTransform = base.transform;
        }

        public void ApplyForce(float forceMagnitude, float time)
        {
            this._forceMagnitude = forceMagnitude;
            // Enabling the component is what lets Unity call FixedUpdate.
            base.enabled = true;
            // The timer is the entity's only coroutine: an earlier one stops and the new time counts.
            base.StopAllCoroutines();
            base.StartCoroutine(this._Timer(time));
        }

        private void ApplyForceToCollider(Collider2D[] colliders, int count)
        {
            Vector2 center = this.cachedTransform.position;
            for (int i = 0; i < count; i++)
            {
                Collider2D collider = colliders[i];
                EntityColliderProxy proxy = collider.GetComponent<EntityColliderProxy>();
                if (proxy == null)
                {
                    continue;
                }

                BubbleRender entity = proxy.Entity as BubbleRender;
                if (entity == null)
                {
                    continue;
                }

                // Distance and direction use the bubble's logic entity position, not the
                // collider's.
                Vector2 position = entity.m_logicDef.m_cachedTransform.position;
                Vector2 direction = (position - center).normalized;
                // With a clamp, the dot value both filters bubbles and scales their force, so
                // bubbles near the cone's edge are pushed less.
                float angleFactor = 1f;
                if (this._hasAngleClamp)
                {
                    angleFactor = Vector2.Dot(direction, this._angleClampNormal);
                    if (angleFactor < this._angleClampDotMin || angleFactor > this._angleClampDotMax)
                    {
                        continue;
                    }
                }
                float distance = Vector2.Distance(position, center);
                float sqrDistance = distance * distance;
                // Squared distances below 1 are raised to 1. Example: magnitude 10 gives 2.5 at
                // distance 2 but 10, not 40, at distance 0.5.
                sqrDistance = Mathf.Clamp(sqrDistance, 1f, float.MaxValue);
                Vector2 force = ((direction * this._forceMagnitude) / sqrDistance) * angleFactor;
                // Bubbles with a rigidbody get a physics force. The others add it to their
                // anchor's accumulated force.
                if (entity.m_logicDef.m_rigidBody2d != null)
                {
                    entity.m_logicDef.m_rigidBody2d.AddForce(force);
                }
                else
                {
                    entity.m_bubbleAnchor.m_force += force;
                }
            }
        }

        private void FixedUpdate()
        {
            int count = Physics2D.OverlapCircleNonAlloc(this.cachedTransform.position, this._radius, this._bufferCollider, this.m_mask.value);
            if (count != 0)
            {
                this._maxBufferUsed = Mathf.Max(this._maxBufferUsed, count);
                this.ApplyForceToCollider(this._bufferCollider, count);
            }
        }

        public override void OnSpawn()
        {
            base.OnSpawn();
            base.enabled = false;
            this._hasAngleClamp = false;
            this._maxBufferUsed = 0;
            // Each spawn resets the mask to the attached and hanged layers together.
            this.m_mask = this._maskAttached.value | this._maskHanged.value;
        }

        public void SetAngleClamp(Vector2 normal, float min, float max)
        {
            this._angleClampNormal = normal;
            this._angleClampDotMin = min;
            this._angleClampDotMax = max;
            this._hasAngleClamp = true;
        }

        public void SetRadius(float r)
        {
            this._radius = r;
        }

        private IEnumerator _Timer(float delay)
        {
            yield return new WaitForSeconds(delay);
            // The entity despawns before the finish callback runs.
            this.Despawn(0f, 0f);
            if (this.m_onForceFinish != null)
            {
                this.m_onForceFinish();
            }
            // Stale collider references are dropped, but only in the slots actually used.
            Array.Clear(this._bufferCollider, 0, this._maxBufferUsed);
        }

        public override EntityType.Type entityType
        {
            get
            {
                return EntityType.Type.PointForce;
            }
        }

        public LayerMask m_maskAttached
        {
            get
            {
                return this._maskAttached;
            }
        }

        public LayerMask m_maskHanged
        {
            get
            {
                return this._maskHanged;
            }
        }
    }
}
