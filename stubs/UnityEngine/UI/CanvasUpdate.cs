// Stand-in for UnityEngine.UI.CanvasUpdate (Unity engine): the stage of a canvas rebuild that the game checks.
namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        PostLayout = 2
    }
}
