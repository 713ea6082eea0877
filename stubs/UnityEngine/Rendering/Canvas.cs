// Stand-in for UnityEngine.Canvas (Unity engine): the root of a UI tree; draws nothing.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
