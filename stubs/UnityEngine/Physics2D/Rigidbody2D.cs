// Stand-in for UnityEngine.Rigidbody2D (Unity engine): each physics step a dynamic body moves its transform by
// velocity, gravity, drag and the forces added; a kinematic body moves by its velocity only. No solver.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        private Vector2 m_Velocity;
        private float m_AngularVelocity;
        private float m_Mass = 1f;
        private float m_Drag;
        private float m_AngularDrag = 0.05f;
        private float m_GravityScale = 1f;
        private bool m_IsKinematic;
        private bool m_Simulated = true;
        private bool m_Sleeping;
        private RigidbodyConstraints2D m_Constraints;
        private CollisionDetectionMode2D m_CollisionDetectionMode;
        private Vector2 m_Force;
        private float m_Torque;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; m_Sleeping = false; }
        }

        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; m_Sleeping = false; }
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

        public float angularDrag
        {
            get { return m_AngularDrag; }
            set { m_AngularDrag = Math.Max(value, 0f); }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }

        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public RigidbodyConstraints2D constraints
        {
            get { return m_Constraints; }
            set { m_Constraints = value; }
        }

        public CollisionDetectionMode2D collisionDetectionMode
        {
            get { return m_CollisionDetectionMode; }
            set { m_CollisionDetectionMode = value; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_IsKinematic) return;
            if (mode == ForceMode2D.Impulse) m_Velocity += force / m_Mass;
            else m_Force += force;
            m_Sleeping = false;
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            double a = transform.eulerAngles.z * Math.PI / 180.0;
            float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            AddForce(new Vector2(relativeForce.x * c - relativeForce.y * s, relativeForce.x * s + relativeForce.y * c), mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_IsKinematic) return;
            if (mode == ForceMode2D.Impulse) m_AngularVelocity += torque / Inertia() * (180f / (float)Math.PI);
            else m_Torque += torque;
            m_Sleeping = false;
        }

        public void WakeUp() { m_Sleeping = false; }
        public void Sleep() { m_Sleeping = true; }
        public bool IsSleeping() { return m_Sleeping; }
        public bool IsAwake() { return !m_Sleeping; }

        internal bool IsDynamic { get { return !m_IsKinematic; } }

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
            if (m_Sleeping) return;
            if (!m_IsKinematic)
            {
                m_Velocity += (Physics2D.gravity * m_GravityScale + force / m_Mass) * dt;
                m_Velocity *= 1f / (1f + m_Drag * dt);
                m_AngularVelocity += torque / Inertia() * (180f / (float)Math.PI) * dt;
                m_AngularVelocity *= 1f / (1f + m_AngularDrag * dt);
            }
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0) m_Velocity.x = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0) m_Velocity.y = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0) m_AngularVelocity = 0f;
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
