// Stand-in for UnityEngine.Sprite (Unity engine): a rectangle of a texture with its pivot; only its size in world
// units is held, as bounds.
namespace UnityEngine
{
    public class Sprite : Object
    {
        Sprite()
        {
        }

        // Local box around the pivot, in world units; Unity gives sprites a depth of 0.2.
        public Bounds bounds { get; private set; }

        // pivot is normalized over the rect (0.5, 0.5 = centre).
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
            Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
            sprite.bounds = new Bounds(center, size);
            return sprite;
        }
    }
}
