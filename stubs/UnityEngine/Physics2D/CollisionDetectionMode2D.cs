// Stand-in for UnityEngine.CollisionDetectionMode2D (Unity engine): kept as data; there is no continuous solver.
namespace UnityEngine
{
    public enum CollisionDetectionMode2D
    {
        None = 0
    }
}
