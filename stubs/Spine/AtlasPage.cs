// Stand-in for Spine.AtlasPage (Spine runtime): src only names the type (Spine.TextureLoader.Load), so it has no members.
namespace Spine
{
    public class AtlasPage
    {
    }
}
