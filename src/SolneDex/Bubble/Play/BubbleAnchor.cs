/*
 * Pulls a bubble's logic transform toward a target point with a soft spring constraint solved on
 * velocity, plus an external force and drag. Tick sets up the constraint and runs one solve pass.
 * It then adds force, applies drag, and moves the transform. The anchor sleeps after 0.5 s of
 * near-zero speed, and setting the target, velocity or force wakes it. Reset must run before Tick,
 * because it caches the parent transform that the target is relative to.
 */
using SolneDex.Bubble.Play;
using UnityEngine;

namespace SolneDex.Bubble.Play
{
    public class BubbleAnchor : MonoBehaviour
    {
        private BubbleRender _bubbleRender;
        private Vector2 _targetPosition;
        /// <summary>
        /// The target is in the local space of the cached bubbles root and is converted to world
        /// space in CurTargetPosition.
        /// </summary>
        public Vector2 m_targetPosition
        {
            set
            {
                _targetPosition = value;
                _isSleep = false;
            }
            get
            {
                return _targetPosition;
            }
        }

        public Vector2 m_velocity
        {
            set
            {
                _velocity = value;
                _isSleep = false;
            }
            get
            {
                return _velocity;

            }
        }

        public Vector2 m_force
        {
            set
            {
                _force = value;
                _isSleep = false;
            }
            get
            {
                return _force;
            }
        }


        public bool m_enableAnchor { get; set; }

        private Transform _cachedParentTr;
        private float _sleepTime;
        public float maxForce;
        public float frequencyHz;
        public float dampingRatio;
        private float gamma;
        private float beta;
        private Vector2 C;
        private Vector2 impulse;
        private float invMass = 1;
        Matrix2x2 massMat = new Matrix2x2();

        public Vector2 _velocity;
        private Vector2 _force;
        public bool _isSleep;


        private void Awake()
        {
            m_enableAnchor = true;
            _bubbleRender = GetComponent<BubbleRender>();
        }

        private Vector2 CurTargetPosition()
        {
            return _cachedParentTr.TransformPoint(_targetPosition);
        }

        internal void Reset()
        {
            _isSleep = true;
            _force = Vector2.zero;
            _velocity = Vector2.zero;
            impulse = Vector2.zero;
            _cachedParentTr = GamePlayScene.Instance.levelTransform.bubblesObjectTr;
        }

        /// <summary>
        /// Turns frequencyHz and dampingRatio into a soft constraint: omega = 2πf, d = 2·m·ζ·omega,
        /// k = m·omega², gamma = 1/(dt·(d + dt·k)), beta = dt·k·gamma. For example, f 1, ζ 1, dt
        /// 0.02 and m 1 give omega ≈ 6.283, d ≈ 12.566 and k ≈ 39.48, so gamma ≈ 3.74 and beta ≈
        /// 2.96.
        /// </summary>
        public void InitVelocityConstraints(ref Vector2 position, ref Vector2 velocity, float dt)
        {
            Vector2 x = position;
            Vector2 v = velocity;

            float mass = 1.0f / invMass;


            var omega = 2.0f * Mathf.PI * frequencyHz;

            var d = 2.0f * mass * dampingRatio * omega;

            var k = mass * (omega * omega);

            gamma = dt * (d + dt * k);

            // When frequency and damping are both zero, gamma stays 0 instead of dividing by zero.
            // beta then becomes 0, so the position error adds no bias.
            gamma = (gamma != 0) ? 1 / gamma : 0;

            beta = dt * k * gamma;

            // The diagonal matrix with equal entries inverts to 1/(invMass + gamma) on both axes.
            massMat.ex.x = invMass + gamma;
            massMat.ex.y = 0.0f;
            massMat.ey.x = massMat.ex.y;
            massMat.ey.y = invMass + gamma;
            massMat = massMat.GetInverse();

            C = (x - CurTargetPosition());
            C = C * (beta);
            // Warm start: the impulse accumulated in earlier ticks is applied to the velocity
            // again before solving.
            v = v + (invMass) * impulse;
            velocity = v;
        }

        public void SolveVelocityConstraints(ref Vector2 velocity, float dt)
        {
            Vector2 v = velocity;
            Vector2 v0 = v;

            Vector2 Cdot = v0;
            // Finds the impulse that cancels the current velocity, the biased position error and
            // the softness term together.
            Vector2 impulse = massMat.Mul(-(Cdot + C + gamma * this.impulse));

            Vector2 oldImpulse = this.impulse;
            this.impulse = this.impulse + impulse;
            // Limits the accumulated impulse to a length of dt·maxForce, for example 1 for
            // maxForce 50 at dt 0.02. Only the change from the previous total is applied to the
            // velocity.
            float maxImpulse = dt * maxForce;
            if (this.impulse.sqrMagnitude > maxImpulse * maxImpulse)
            {
                this.impulse = this.impulse * maxImpulse / this.impulse.magnitude;
            }
            impulse = this.impulse - oldImpulse;

            v = v + invMass * impulse;

            velocity = v;

        }

        public void Tick(float dt)
        {
            if (_isSleep)
            {
                return;
            }

            if (m_enableAnchor)
            {
                // Position comes from the logic entity's transform, and the move below changes
                // that same transform.
                Vector2 position = _bubbleRender.m_logicDef.m_cachedTransform.position;
                InitVelocityConstraints(ref position, ref _velocity, dt);
                for (int i = 0; i < 1; ++i)
                {
                    SolveVelocityConstraints(ref _velocity, dt);
                }
            }

            _velocity = _velocity + dt * m_force;
            // Drag divides velocity by 1 + 0.1·dt each tick, which is about 0.2% at dt 0.02.
            _velocity = _velocity * (1 / (1 + dt * 0.1f));

            // A speed below 0.01 (0.0001 squared) counts toward sleep and skips the move.
            if (_velocity.sqrMagnitude < 0.0001f)
            {
                _sleepTime += dt;
            }
            else
            {
                _sleepTime = 0;
                _bubbleRender.m_logicDef.m_cachedTransform.position += (Vector3)(_velocity * dt);
            }

            if (_sleepTime >= 0.5f)
            {
                _isSleep = true;
            }

            // Force is used up each tick, so it must be set again every frame to keep pushing.
            _force = Vector2.zero;
        }
    }
}
