// Stand-in for DG.Tweening.RotateMode (DOTween): Fast takes the shortest way to the end angles.
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast
    }
}
