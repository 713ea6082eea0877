// Stand-in for UnityEngine.RigidbodyConstraints2D (Unity engine): axes a Rigidbody2D may not move or turn on.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }
}
