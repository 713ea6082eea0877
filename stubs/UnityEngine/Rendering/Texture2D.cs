// Stand-in for UnityEngine.Texture2D (Unity engine): a 2D texture of a given size; no pixels are held.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
