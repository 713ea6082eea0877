// Stand-in for UnityEngine.Object (Unity engine): names, ids, destroy, instantiate by copying, Unity's null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId = 1;
        readonly int m_id = s_nextId++;
        string m_name = "";
        internal bool m_destroyed;

        /// <summary>
        /// Reading the name of a destroyed object still works here, unlike Unity, which throws
        /// MissingReferenceException.
        /// </summary>
        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int GetInstanceID() { return m_id; }

        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, Time.time + t);
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

        internal virtual void DestroyNow() { m_destroyed = true; }

        /// <summary>
        /// A child object marks its root as kept here, whereas Unity honours only root objects and
        /// warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.LiveObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, go => go.transform.SetParent(parent, false));
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }

        // Copies the original's GameObject hierarchy: objects, components and the fields Unity would serialize
        // (public or [SerializeField]; every field of the engine's own stand-in types), with references inside
        // the copied hierarchy pointing at the copies. Awake and OnEnable run once the copy is placed.
        static Object Clone(Object original, Action<GameObject> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects and components can be copied here, because any other Object fails
            // this cast, whereas Unity can clone any Object.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            place?.Invoke(copy);
            copy.m_building = false;
            foreach (Transform t in copy.transform.SelfAndDescendants()) t.gameObject.m_building = false;
            copy.ActivationChanged(false);
            return (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.m_building = true;
            go.m_activeSelf = source.m_activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            source.transform.CopyTo(go.transform);
            if (parent != null) go.transform.AttachTo(parent);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform) CopyHierarchy(child.gameObject, go.transform, map);
            return go;
        }

        static readonly string[] s_engineNamespaces = { "UnityEngine", "DG", "TMPro", "Spine", "Fabric" };
        static bool EngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return s_engineNamespaces.Any(n => ns == n || ns.StartsWith(n + "."));
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = EngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Fields of a class type Unity cannot serialize keep what the new object's initialisers gave them.
                    if (!engine && !SerializedType(f.FieldType)) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map));
                }
            }
        }

        static bool SerializedType(Type t)
        {
            if (t.IsArray) return SerializedType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedType(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable || EngineType(t)
                || t.IsInterface || t.IsAbstract || t == typeof(object);
        }

        /// <summary>
        /// Here one [Serializable] instance that is shared stays shared in the copy, and a null one
        /// stays null. Unity's serializer gives each reference its own copy and fills a null field
        /// with a new instance.
        /// </summary>
        static object CloneValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate || type.IsValueType) return value;
            if (map.TryGetValue(value, out object done)) return done;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map));
                return list;
            }
            if (!type.IsSerializable && !EngineType(type)) return value;
            object clone = Activator.CreateInstance(type, true);
            map[value] = clone;
            CopyFields(value, clone, type, map);
            return clone;
        }
    }
}
