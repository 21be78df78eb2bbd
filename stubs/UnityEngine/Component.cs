// Stand-in for the Unity engine (UnityEngine): Component, the base of everything attached to a GameObject. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Component, this stub has no tag property and no SendMessage or
    /// SendMessageUpwards, so a script can test a tag only through CompareTag and can send a
    /// message only through BroadcastMessage.
    /// </summary>
    public class Component : Object
    {
        internal GameObject gameObjectRef;

        public GameObject gameObject
        {
            get { return gameObjectRef; }
        }

        public Transform transform
        {
            get { return gameObjectRef is null ? null : gameObjectRef.transform; }
        }

        internal override string GetName()
        {
            return gameObjectRef is null ? base.GetName() : gameObjectRef.name;
        }

        internal override void SetName(string value)
        {
            if (gameObjectRef is null)
            {
                base.SetName(value);
            }
            else
            {
                gameObjectRef.name = value;
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObjectRef.tag == tag;
        }

        public Component GetComponent(Type type)
        {
            return gameObjectRef.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return gameObjectRef.GetComponent<T>();
        }

        // Depth first from this object, on active objects only.
        public T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(transform, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(transform, list, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parentRef)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        private static bool Collect<T>(Transform t, List<T> list, bool firstOnly)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in t.gameObject.components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in t.children)
            {
                if (Collect(child, list, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        // Calls the method on every MonoBehaviour of this object and its active children.
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            var objects = new List<GameObject>();
            Collect(transform, objects);
            foreach (GameObject go in objects)
            {
                received |= Messages.Send(go, methodName, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage: nothing takes " + methodName);
            }
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, list);
            }
        }
    }
}
