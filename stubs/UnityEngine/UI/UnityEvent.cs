// Stand-in for the Unity engine (UnityEngine.Events): UnityAction and UnityEvent with runtime listeners. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are not serialized, so an Instantiate copy starts with none.
        [NonSerialized] private List<Delegate> m_Calls;

        internal List<Delegate> calls
        {
            get
            {
                if (m_Calls == null)
                {
                    m_Calls = new List<Delegate>();
                }
                return m_Calls;
            }
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent()
        {
        }

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        // Listeners added or removed while invoking take effect from the next Invoke.
        public void Invoke()
        {
            foreach (Delegate call in calls.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }
}
