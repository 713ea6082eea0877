// Stand-in for DG.Tweening.LoopType (DOTween): how a tween with several loops continues after each loop.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }
}
