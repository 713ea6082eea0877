// Stand-in for UnityEngine.Camera (Unity engine): projection data and the screen/world conversions; renders nothing.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] bool m_Orthographic;
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] float m_FieldOfView = 60f;
        [NonSerialized] float m_Aspect;
        [NonSerialized] bool m_AspectSet;

        // The first enabled camera on an active object tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        // Half the height of the view in world units, when orthographic.
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // Vertical field of view in degrees, when perspective.
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        // The camera draws to the whole screen.
        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        // Width over height: from the screen until set, and again after ResetAspect.
        public float aspect
        {
            get { return m_AspectSet ? m_Aspect : (float)pixelWidth / pixelHeight; }
            set
            {
                m_Aspect = value;
                m_AspectSet = true;
            }
        }

        public void ResetAspect()
        {
            m_AspectSet = false;
        }

        // z is the distance in front of the camera, along its forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float x = (position.x / pixelWidth * 2f - 1f) * halfHeight * aspect;
            float y = (position.y / pixelHeight * 2f - 1f) * halfHeight;
            Transform t = transform;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
        }

        // Pixels from the bottom-left corner; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float x = Dot(d, t.right);
            float y = Dot(d, t.up);
            float z = Dot(d, t.forward);
            float halfHeight = HalfHeightAt(z);
            return new Vector3(
                (x / (halfHeight * aspect) + 1f) * 0.5f * pixelWidth,
                (y / halfHeight + 1f) * 0.5f * pixelHeight,
                z);
        }

        float HalfHeightAt(float distance)
        {
            return m_Orthographic ? m_OrthographicSize : distance * MathF.Tan(m_FieldOfView * 0.5f * MathF.PI / 180f);
        }

        static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
    }
}
