// Stand-in for UnityEngine.KeyCode (Unity engine): the members used, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        LeftApple = 310,
        Mouse0 = 323
    }
}
