// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, the base of scripts (coroutines, Invoke). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableCalled;
        internal bool started;
        private MessageTable m_Table;

        internal MessageTable table
        {
            get { return m_Table ?? (m_Table = MessageTable.For(GetType())); }
        }

        // Runs to the first yield right away.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Messages.FindNoArgs(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("StartCoroutine: no method " + methodName);
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, null);
            }
            catch (Exception e)
            {
                EngineHost.ReportException(e);
                return null;
            }
            return StartCoroutine(routine, methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("StartCoroutine: " + name + " is inactive");
                return null;
            }
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Coroutines.running.ToArray())
            {
                if (ReferenceEquals(c.owner, this) && ReferenceEquals(c.routine, routine))
                {
                    Coroutines.Stop(c);
                }
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Coroutines.running.ToArray())
            {
                if (ReferenceEquals(c.owner, this) && c.methodName == methodName)
                {
                    Coroutines.Stop(c);
                }
            }
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        // Calls the method (no parameters, any access) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            EngineHost.AddInvoke(this, methodName, time);
        }
    }

    // The engine messages a script type declares, looked up once per type.
    internal sealed class MessageTable
    {
        private static readonly Dictionary<Type, MessageTable> s_Tables = new Dictionary<Type, MessageTable>();

        internal MethodInfo Awake;
        internal MethodInfo OnEnable;
        internal MethodInfo OnDisable;
        internal MethodInfo Start;
        internal MethodInfo FixedUpdate;
        internal MethodInfo Update;
        internal MethodInfo LateUpdate;
        internal MethodInfo OnGUI;
        internal MethodInfo OnDestroy;

        internal static MessageTable For(Type type)
        {
            MessageTable t;
            if (!s_Tables.TryGetValue(type, out t))
            {
                t = new MessageTable();
                t.Awake = Messages.FindNoArgs(type, "Awake");
                t.OnEnable = Messages.FindNoArgs(type, "OnEnable");
                t.OnDisable = Messages.FindNoArgs(type, "OnDisable");
                t.Start = Messages.FindNoArgs(type, "Start");
                t.FixedUpdate = Messages.FindNoArgs(type, "FixedUpdate");
                t.Update = Messages.FindNoArgs(type, "Update");
                t.LateUpdate = Messages.FindNoArgs(type, "LateUpdate");
                t.OnGUI = Messages.FindNoArgs(type, "OnGUI");
                t.OnDestroy = Messages.FindNoArgs(type, "OnDestroy");
                s_Tables[type] = t;
            }
            return t;
        }
    }
}
