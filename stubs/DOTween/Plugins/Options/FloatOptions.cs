// Stand-in for DG.Tweening.Plugins.Options.FloatOptions (DOTween): options of a float tween.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
