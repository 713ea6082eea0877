// Stand-in for DG.Tweening.Ease (DOTween): the eases the game uses, plus OutQuad (DOTween's default for tweeners).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        OutQuad,
        OutCubic,
        OutQuart
    }
}
