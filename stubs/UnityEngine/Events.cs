// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction; listeners are kept in a list and called in order; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_listeners = new List<Delegate>();

        public void RemoveAllListeners()
        {
            m_listeners.Clear();
        }

        internal void Add(Delegate d)
        {
            if (d != null)
            {
                m_listeners.Add(d);
            }
        }

        internal Delegate[] Snapshot()
        {
            return m_listeners.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }
}
