// Stand-in for UnityEngine.RigidbodyConstraints2D (Unity engine): the member used (no axis frozen).
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0
    }
}
