// Stand-in for DG.Tweening.Plugins.Options.PathOptions (DOTween): options of a path tween.
namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
    }
}
