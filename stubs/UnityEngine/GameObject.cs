// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, tags, layers, messages by name). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live scene object (not prefabs/assets, not destroyed), in creation order.
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        private Transform m_Transform;
        private bool m_ActiveSelf = true;
        internal bool isAsset;
        internal bool deferred;
        internal bool persistent;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Transform())
        {
            EngineHost.Created(new List<GameObject> { this });
        }

        // For Instantiate: no messages until EngineHost.Created is called for it.
        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            deferred = true;
            m_Transform = transform;
            Attach(transform);
            all.Add(this);
        }

        /// <summary>
        /// Any string is kept; Unity rejects a tag that is not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is kept; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; !(t is null); t = t.parentRef)
                {
                    if (!t.gameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Obsolete Unity API: reads activeInHierarchy, writes SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        // Scene object that may get messages now (not an asset, not destroyed, not in a build in progress).
        internal bool IsLive
        {
            get { return !isAsset && !destroyed && !deferred; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy)
            {
                EngineHost.ActiveChanged(this);
            }
        }

        internal void SetActiveFlag(bool value)
        {
            m_ActiveSelf = value;
        }

        internal void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
        }

        /// <summary>
        /// The whole name must match; Unity also accepts a path with '/' to walk down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in all)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: not a component type: " + componentType);
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                    return m_Transform;
                }
                return componentType.IsInstanceOfType(m_Transform) ? m_Transform : null;
            }
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.requiredType != null && GetComponent(r.requiredType) == null)
                {
                    AddComponent(r.requiredType);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.FillSerializedDefaults(c, 0);
            Attach(c);
            EngineHost.ComponentAdded(this, c);
            return c;
        }

        // AddComponent<RectTransform>(): the new transform takes the old one's place, parent, children and local values.
        private void ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            t.localPos = old.localPos;
            t.localRot = old.localRot;
            t.localScl = old.localScl;
            t.parentRef = old.parentRef;
            if (!(old.parentRef is null))
            {
                int i = old.parentRef.children.IndexOf(old);
                old.parentRef.children[i] = t;
            }
            foreach (Transform child in old.children)
            {
                child.parentRef = t;
                t.children.Add(child);
            }
            old.children.Clear();
            old.parentRef = null;
            old.destroyed = true;
            t.gameObjectRef = this;
            components[components.IndexOf(old)] = t;
            m_Transform = t;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage: nothing takes " + methodName);
            }
        }

        internal override void SetName(string value)
        {
            base.SetName(value ?? "");
        }
    }

    // Methods called by name (SendMessage/BroadcastMessage): any access level, no parameter or one.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !m.IsAbstract)
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            s_Methods[(type, name)] = found;
            return found;
        }

        // The most derived method without parameters, or null.
        internal static MethodInfo FindNoArgs(Type type, string name)
        {
            foreach (MethodInfo m in Find(type, name))
            {
                if (m.GetParameters().Length == 0)
                {
                    return m;
                }
            }
            return null;
        }

        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is null || mb.destroyed)
                {
                    continue;
                }
                // With a value: a method taking it, else one without parameters; with null the other way round.
                MethodInfo one = null;
                MethodInfo none = null;
                foreach (MethodInfo m in Find(mb.GetType(), methodName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                    {
                        none = none ?? m;
                    }
                    else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
                    {
                        one = one ?? m;
                    }
                }
                MethodInfo method = value != null ? one ?? none : none ?? one;
                object[] args = method != null && method.GetParameters().Length == 1 ? new object[] { value } : null;
                if (method != null)
                {
                    received = true;
                    EngineHost.Call(mb, method, args);
                }
            }
            return received;
        }
    }
}
