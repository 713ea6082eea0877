// Stand-in for UnityEngine.Texture (Unity engine): an image's size in pixels; no pixels are held.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public int width { get; protected set; }
        public int height { get; protected set; }
    }
}
