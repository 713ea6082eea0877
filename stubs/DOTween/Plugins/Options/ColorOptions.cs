// Stand-in for DG.Tweening.Plugins.Options.ColorOptions (DOTween): options of a Color tween.
namespace DG.Tweening.Plugins.Options
{
    public struct ColorOptions
    {
    }
}
