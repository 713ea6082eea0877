// Stand-in for DG.Tweening.Plugins.Options.QuaternionOptions (DOTween): options of a rotation tween.
namespace DG.Tweening.Plugins.Options
{
    public struct QuaternionOptions
    {
    }
}
