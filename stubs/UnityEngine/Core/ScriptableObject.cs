// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data object outside the scene, made by CreateInstance.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }
}
