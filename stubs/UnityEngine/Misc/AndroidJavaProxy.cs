// Stand-in for UnityEngine.AndroidJavaProxy (Unity engine): a C# implementation of a Java interface; the Java side
// (a replacement in stubs/Android) calls Invoke, which by default calls the method of that name on the proxy,
// public or not, whose parameters fit (objects passed for AndroidJavaObject parameters are wrapped).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        // The Java interface is known to the replacement that calls back, so its name is not needed here.
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args ??= new object[0];
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = GetType(); type != null && type != typeof(AndroidJavaProxy); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(flags))
                {
                    object[] fitted = method.Name == methodName ? AndroidJavaObject.Fit(method.GetParameters(), args) : null;
                    if (fitted != null)
                    {
                        return AndroidJavaObject.Wrap(method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, fitted, null));
                    }
                }
            }
            Debug.Log("AndroidJavaProxy: " + GetType().Name + " has no method " + methodName + " for " + args.Length + " argument(s); ignored");
            return null;
        }
    }
}
