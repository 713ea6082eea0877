// Stand-in for DG.Tweening.PathMode (DOTween): the path's orientation mode (only the mode the game uses).
namespace DG.Tweening
{
    public enum PathMode
    {
        Full3D
    }
}
