// Stand-in for DG.Tweening.LoopType (DOTween): how a tween with several loops continues after each loop (the default and the one the game uses).
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Incremental
    }
}
