// Stand-in for UnityEngine.AndroidJavaClass (Unity engine): a Java class for static calls; see AndroidJavaObject.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, Lookup(className), null)
        {
        }
    }
}
