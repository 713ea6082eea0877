// Stand-in for Spine.AtlasPage (Spine runtime): one texture page of an atlas, handed to a TextureLoader.
namespace Spine
{
    public class AtlasPage
    {
        public string name;
        public object rendererObject;
        public int width;
        public int height;
    }
}
