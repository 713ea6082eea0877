// Stand-in for DG.Tweening.Plugins.Options.VectorOptions (DOTween): options of a Vector3 tween.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        internal int axis;
    }
}
