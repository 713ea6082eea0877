// Stand-in for UnityEngine.Camera (Unity engine): an orthographic projection over the whole screen and the
// screen/world conversions; renders nothing. The game's cameras are orthographic, so perspective is not modelled.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // Half the height of the view in world units.
        public float orthographicSize { get; set; } = 5f;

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

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        // Width over height of the screen.
        public float aspect
        {
            get { return (float)pixelWidth / pixelHeight; }
        }

        // Pixels from the bottom-left corner; z is the distance in front of the camera, along its forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / pixelWidth * 2f - 1f) * orthographicSize * aspect;
            float y = (position.y / pixelHeight * 2f - 1f) * orthographicSize;
            Transform t = transform;
            return t.position + t.right * x + t.up * y + t.forward * position.z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            return new Vector3(
                (Vector3.Dot(d, t.right) / (orthographicSize * aspect) + 1f) * 0.5f * pixelWidth,
                (Vector3.Dot(d, t.up) / orthographicSize + 1f) * 0.5f * pixelHeight,
                Vector3.Dot(d, t.forward));
        }
    }
}
