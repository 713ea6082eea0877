// Stand-in for Spine.Skeleton (Spine runtime): src only names the type (Spine.Timeline.Apply), so it has no bones or members.
namespace Spine
{
    public class Skeleton
    {
    }
}
