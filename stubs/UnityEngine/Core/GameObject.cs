// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, tags, layers, finding, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keep;
        internal bool m_building;
        Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(m_transform);
            Engine.Register(this);
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && !m_building && m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            ActivationChanged(was);
        }

        // Runs Awake/OnEnable or OnDisable down the tree when activeInHierarchy changed.
        internal void ActivationChanged(bool wasActive)
        {
            bool now = activeInHierarchy;
            if (now == wasActive) return;
            foreach (Transform t in transform.SelfAndDescendants().ToList())
            {
                GameObject go = t.gameObject;
                if (go != this && !IsChainActive(go, this)) continue;
                foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) b.Activate();
                    else b.Deactivate();
                }
            }
        }

        static bool IsChainActive(GameObject go, GameObject top)
        {
            for (Transform t = go.transform; t != null && t.gameObject != top; t = t.parent)
                if (!t.gameObject.m_activeSelf) return false;
            return true;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (m_transform is RectTransform) return m_transform;
                var rect = new RectTransform();
                m_transform.CopyTo(rect);
                m_transform.MoveRelationsTo(rect);
                m_components[m_components.IndexOf(m_transform)] = rect;
                rect.m_gameObject = this;
                m_transform = rect;
                return rect;
            }
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour b) b.Activate();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.SelfAndDescendants().Select(t => t.gameObject)
                .Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.m_components.OfType<T>()).ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// A behaviour without the method is skipped silently here, whereas Unity's default
        /// SendMessage logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour>().ToList())
                if (!b.m_destroyed) Engine.Invoke(b, methodName, value == null ? new object[0] : new[] { value });
        }

        /// <summary>
        /// A tag that is not defined finds nothing in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.LiveObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.DestroyNow();
            bool active = activeInHierarchy;
            foreach (Component c in m_components.ToList())
                if (c is MonoBehaviour b) b.Teardown(active);
            transform.AttachTo(null);
            foreach (Component c in m_components) c.m_destroyed = true;
            m_destroyed = true;
            Engine.Unregister(this);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b) b.Teardown(activeInHierarchy);
            m_components.Remove(c);
            c.m_destroyed = true;
        }
    }
}
