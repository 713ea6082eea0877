// Stand-in for UnityEngine.Rigidbody2D (Unity engine): each physics step a dynamic body moves its transform by
// velocity, gravity, drag and the forces added, and turns by the torque added; a kinematic body moves by its
// velocity only. No solver, so bodies never fall asleep.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        // Unity's default angular drag.
        private const float AngularDrag = 0.05f;

        private Vector2 m_Velocity;
        private float m_AngularVelocity;
        private float m_Mass = 1f;
        private float m_Drag;
        private Vector2 m_Force;
        private float m_Torque;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Math.Max(value, 0.0001f); }
        }

        public float drag
        {
            get { return m_Drag; }
            set { m_Drag = Math.Max(value, 0f); }
        }

        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public RigidbodyConstraints2D constraints { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) m_Velocity += force / m_Mass;
            else m_Force += force;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            double a = transform.eulerAngles.z * Math.PI / 180.0;
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            AddForce(new Vector2(relativeForce.x * c - relativeForce.y * s, relativeForce.x * s + relativeForce.y * c), mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) m_AngularVelocity += torque / Inertia() * (180f / (float)Math.PI);
            else m_Torque += torque;
        }

        public void WakeUp()
        {
            // Bodies never sleep here, so every body is already awake.
        }

        // Rotational inertia from the body's own collider (solid circle or box of this mass), else the mass itself.
        private float Inertia()
        {
            Vector3 s = transform.lossyScale;
            float inertia = m_Mass;
            Collider2D shape = GetComponent<Collider2D>();
            if (shape is CircleCollider2D circle)
            {
                float r = circle.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                inertia = 0.5f * m_Mass * r * r;
            }
            else if (shape is BoxCollider2D box)
            {
                float w = box.size.x * s.x, h = box.size.y * s.y;
                inertia = m_Mass * (w * w + h * h) / 12f;
            }
            return Math.Max(inertia, 0.0001f);
        }

        // One physics step of dt seconds (called by Physics2D for every simulated body on an active object).
        internal void Step(float dt)
        {
            Vector2 force = m_Force;
            float torque = m_Torque;
            m_Force = Vector2.zero;
            m_Torque = 0f;
            if (!isKinematic)
            {
                m_Velocity += (Physics2D.gravity * gravityScale + force / m_Mass) * dt;
                m_Velocity *= 1f / (1f + m_Drag * dt);
                m_AngularVelocity += torque / Inertia() * (180f / (float)Math.PI) * dt;
                m_AngularVelocity *= 1f / (1f + AngularDrag * dt);
            }
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + m_Velocity.x * dt, p.y + m_Velocity.y * dt, p.z);
            }
            if (m_AngularVelocity != 0f)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + m_AngularVelocity * dt);
            }
        }
    }
}
