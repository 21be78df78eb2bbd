// Stand-in for the Unity engine (UnityEngine): the base of every engine object (name, identity, null when destroyed, Instantiate, Destroy). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private int m_InstanceId = ++s_NextInstanceId;
        private string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        // Takes effect at the end of the frame (or t seconds of game time later).
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            EngineHost.QueueDestroy(obj, t);
        }

        // Keeps a root object (and its children) through scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go is null || go.destroyed)
            {
                return;
            }
            if (!(go.transform.parentRef is null))
            {
                Debug.LogWarning("DontDestroyOnLoad: keeps root objects only");
                return;
            }
            go.persistent = true;
        }

        internal Object CloneObjectShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextInstanceId;
            copy.destroyed = false;
            return copy;
        }
    }

    // Instantiate: copies a hierarchy with its components' serialized fields and points references
    // that lie inside the copied hierarchy at the copies.
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original is null || original.destroyed)
            {
                throw new ArgumentException("Instantiate: original is null");
            }
            GameObject sourceGo = original as GameObject;
            if (sourceGo is null && original is Component)
            {
                sourceGo = ((Component)original).gameObject;
            }
            if (sourceGo is null)
            {
                Object plain = original.CloneObjectShallow();
                plain.name = original.name + "(Clone)";
                return plain;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<GameObject>();
            Transform st = sourceGo.transform;
            GameObject root = CopyTree(st, null, map, pairs);
            root.name = sourceGo.name + "(Clone)";
            Transform rt = root.transform;
            if (placed)
            {
                rt.localPos = position;
                rt.localRot = rotation;
            }
            else
            {
                rt.localPos = st.position;
                rt.localRot = st.rotation;
            }

            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from is null || from is Transform)
                {
                    continue;
                }
                Component to = (Component)pair.Value;
                Behaviour fromB = from as Behaviour;
                if (!(fromB is null))
                {
                    ((Behaviour)to).enabledFlag = fromB.enabledFlag;
                }
                CopyFields(from, to, map, 0);
            }

            EngineHost.Created(pairs);
            return map[original];
        }

        private static GameObject CopyTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject sgo = source.gameObject;
            Transform t = source is RectTransform ? new RectTransform() : new Transform();
            GameObject go = new GameObject(sgo.name, t);
            go.tag = sgo.tag;
            go.layer = sgo.layer;
            go.SetActiveFlag(sgo.activeSelf);
            t.localPos = source.localPos;
            t.localRot = source.localRot;
            t.localScl = source.localScl;
            if (source is RectTransform)
            {
                ((RectTransform)t).sizeDelta = ((RectTransform)source).sizeDelta;
            }
            if (!(parent is null))
            {
                t.parentRef = parent;
                parent.children.Add(t);
            }
            map[sgo] = go;
            map[source] = t;
            created.Add(go);
            foreach (Component c in sgo.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.children.ToArray())
            {
                CopyTree(child, t, map, created);
            }
            return go;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object obj = value as Object;
            if (!(obj is null))
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array result = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    result.SetValue(CloneValue(source.GetValue(i), map, depth), i);
                }
                return result;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    result.Add(CloneValue(item, map, depth));
                }
                return result;
            }
            if (depth >= 10)
            {
                return null;
            }
            object instance = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }

        // As Unity's serializer does for a new script: a null serialized string becomes "", an array or List
        // an empty one, and a serializable class a new instance (filled the same way).
        internal static void FillSerializedDefaults(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                if (t == typeof(string))
                {
                    f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsClass && depth < 7 && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    object value = Activator.CreateInstance(t, true);
                    if (!(value is IList))
                    {
                        FillSerializedDefaults(value, depth + 1);
                    }
                    f.SetValue(target, value);
                }
            }
        }

        // Unity's rule: public or [SerializeField], not static/const/readonly/[NonSerialized], of a serializable type.
        // Components stop at the engine's own base classes, whose state is copied apart.
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer)
            {
                return false;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType)
            {
                return true;
            }
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }
    }
}
