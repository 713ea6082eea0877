// Stand-in for Spine.Event (Spine runtime): src only names the type (Spine.Timeline.Apply), so it has no members.
namespace Spine
{
    public class Event
    {
    }
}
