// Stand-in for UnityEngine.KeyCode (Unity engine): the members used, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        LeftCommand = 310,
        LeftApple = 310,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
