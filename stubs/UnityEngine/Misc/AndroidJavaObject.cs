// Stand-in for UnityEngine.AndroidJavaObject (Unity engine): the JNI bridge, routed to C# replacements of the Java
// classes (stubs/Android). Routing (not Unity API): AndroidJavaObject.Register(javaClassName, replacementType), e.g.
// from a [ModuleInitializer], maps a Java class name to a C# type; then
// - new AndroidJavaObject(className, args) calls the replacement type's public constructor that fits the arguments;
// - Call / Call<T> call the public instance method of the same name (and fitting arguments) on that instance;
// - CallStatic / CallStatic<T> call the public static method of that name on the replacement type of the object's
//   class; GetStatic<T> reads its public static field of that name;
// - arguments: an AndroidJavaObject is passed as the C# object it wraps (or as itself if the parameter wants an
//   AndroidJavaObject), an AndroidJavaProxy as itself (the replacement calls back through proxy.Invoke), numbers
//   are converted to the parameter's numeric type, anything else as it is;
// - results: Call<AndroidJavaObject> wraps the returned C# object (null stays null) under the Java name its type is
//   registered with (else the C# type name), so calls on it go to that object; other T are converted;
//   "toString" falls back to the object's ToString();
// - an unknown class or method logs one line and gives default(T). Registrations outlive Engine.ResetWorld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private static readonly Dictionary<string, Type> s_classes = new Dictionary<string, Type>();
        private static readonly Dictionary<Type, string> s_javaNames = new Dictionary<Type, string>();

        private readonly string m_className;
        private readonly Type m_type;
        private readonly object m_instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            m_type = Lookup(className);
            if (m_type == null)
            {
                Unknown("new");
                return;
            }
            args ??= new object[0];
            foreach (ConstructorInfo ctor in m_type.GetConstructors())
            {
                object[] fitted = Fit(ctor.GetParameters(), args);
                if (fitted != null)
                {
                    m_instance = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, fitted, null);
                    return;
                }
            }
            Missing("new", args);
        }

        internal AndroidJavaObject(string className, Type type, object instance)
        {
            m_className = className;
            m_type = type;
            m_instance = instance;
        }

        public static void Register(string javaClassName, Type replacement)
        {
            s_classes[javaClassName] = replacement;
            s_javaNames.TryAdd(replacement, javaClassName);
        }

        internal static Type Lookup(string javaClassName)
        {
            return javaClassName != null && s_classes.TryGetValue(javaClassName, out Type type) ? type : null;
        }

        public void Call(string methodName, params object[] args)
        {
            Dispatch(methodName, args, false, out _);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Dispatch(methodName, args, false, out object result) ? ConvertTo<ReturnType>(result) : default;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Dispatch(methodName, args, true, out _);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Dispatch(methodName, args, true, out object result) ? ConvertTo<ReturnType>(result) : default;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (m_type == null)
            {
                Unknown(fieldName);
                return default;
            }
            FieldInfo field = m_type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                return ConvertTo<FieldType>(field.GetValue(null));
            }
            Debug.Log("AndroidJavaObject: " + m_className + " has no static field " + fieldName + "; default used");
            return default;
        }

        private bool Dispatch(string methodName, object[] args, bool isStatic, out object result)
        {
            result = null;
            args ??= new object[0];
            if (m_type == null)
            {
                Unknown(methodName);
                return false;
            }
            object target = isStatic ? null : m_instance;
            if (target != null || isStatic)
            {
                BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
                foreach (MethodInfo method in m_type.GetMethods(flags))
                {
                    object[] fitted = method.Name == methodName ? Fit(method.GetParameters(), args) : null;
                    if (fitted != null)
                    {
                        result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, fitted, null);
                        return true;
                    }
                }
                if (target != null && methodName == "toString" && args.Length == 0)
                {
                    result = target.ToString();
                    return true;
                }
            }
            Missing(methodName, args);
            return false;
        }

        private void Unknown(string member)
        {
            Debug.Log("AndroidJavaObject: unknown Java class " + m_className + "; " + member + " ignored");
        }

        private void Missing(string methodName, object[] args)
        {
            Debug.Log("AndroidJavaObject: " + m_className + " has no method " + methodName + " for " + args.Length + " argument(s); ignored");
        }

        internal static AndroidJavaObject Wrap(object value)
        {
            if (value == null || value is AndroidJavaObject)
            {
                return (AndroidJavaObject)value;
            }
            Type type = value.GetType();
            return new AndroidJavaObject(s_javaNames.TryGetValue(type, out string name) ? name : type.FullName, type, value);
        }

        internal static T ConvertTo<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)Wrap(value);
            }
            if (value is AndroidJavaObject wrapped && !(value is T))
            {
                value = wrapped.m_instance;
            }
            if (value == null)
            {
                return default;
            }
            if (value is T t)
            {
                return t;
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)value.ToString();
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        // The arguments converted for the parameters, or null when they do not fit.
        internal static object[] Fit(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return null;
            }
            object[] fitted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type p = parameters[i].ParameterType;
                object a = args[i];
                if (a is AndroidJavaObject j && j.m_instance != null && p.IsInstanceOfType(j.m_instance))
                {
                    fitted[i] = j.m_instance;
                }
                else if (a == null ? !p.IsValueType : p.IsInstanceOfType(a))
                {
                    fitted[i] = a;
                }
                else if (p == typeof(AndroidJavaObject))
                {
                    fitted[i] = Wrap(a);
                }
                else if (p.IsPrimitive && a.GetType().IsPrimitive && p != typeof(bool) && !(a is bool))
                {
                    fitted[i] = Convert.ChangeType(a, p, CultureInfo.InvariantCulture);
                }
                else
                {
                    return null;
                }
            }
            return fitted;
        }
    }
}
