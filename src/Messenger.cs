using System;
using System.Collections.Generic;

/// <summary>
/// Named events, with no argument or one. Listeners are called in the order they were added.
/// A dispatch works on a copy of the list: listeners added during it wait for the next one, and
/// a listener removed during it is not called any more.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, List<Delegate>> m_listeners = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string eventName, Action handler)
    {
        Add(eventName, handler);
    }

    public static void AddListener<T>(string eventName, Action<T> handler)
    {
        Add(eventName, handler);
    }

    public static void RemoveListener(string eventName, Action handler)
    {
        Remove(eventName, handler);
    }

    public static void RemoveListener<T>(string eventName, Action<T> handler)
    {
        Remove(eventName, handler);
    }

    /// <summary>
    /// Calls the no-argument listeners of the event; nothing happens when it has none.
    /// </summary>
    public static void DispatchEvent(string eventName)
    {
        foreach (Delegate listener in Snapshot(eventName))
        {
            if (!IsListening(eventName, listener))
            {
                continue;
            }
            Action action = listener as Action;
            if (action != null)
            {
                action();
            }
        }
    }

    /// <summary>
    /// Calls the listeners that take a T (or a base of T) with arg; no-argument listeners of the
    /// same event are called too.
    /// </summary>
    public static void DispatchEvent<T>(string eventName, T arg)
    {
        foreach (Delegate listener in Snapshot(eventName))
        {
            if (!IsListening(eventName, listener))
            {
                continue;
            }
            Action<T> withArg = listener as Action<T>;
            if (withArg != null)
            {
                withArg(arg);
                continue;
            }
            Action action = listener as Action;
            if (action != null)
            {
                action();
            }
        }
    }

    private static void Add(string eventName, Delegate handler)
    {
        if (eventName == null || handler == null)
        {
            return;
        }
        List<Delegate> list;
        if (!m_listeners.TryGetValue(eventName, out list))
        {
            list = new List<Delegate>();
            m_listeners[eventName] = list;
        }
        list.Add(handler);
    }

    private static void Remove(string eventName, Delegate handler)
    {
        if (eventName == null || handler == null)
        {
            return;
        }
        List<Delegate> list;
        if (m_listeners.TryGetValue(eventName, out list))
        {
            list.Remove(handler);
            if (list.Count == 0)
            {
                m_listeners.Remove(eventName);
            }
        }
    }

    private static Delegate[] Snapshot(string eventName)
    {
        List<Delegate> list;
        if (eventName == null || !m_listeners.TryGetValue(eventName, out list))
        {
            return new Delegate[0];
        }
        return list.ToArray();
    }

    /// <summary>
    /// False when the listener was removed meanwhile, or belongs to a destroyed object (Unity
    /// null), which is then dropped.
    /// </summary>
    private static bool IsListening(string eventName, Delegate listener)
    {
        List<Delegate> list;
        if (!m_listeners.TryGetValue(eventName, out list) || !list.Contains(listener))
        {
            return false;
        }
        UnityEngine.Object owner = listener.Target as UnityEngine.Object;
        if (!ReferenceEquals(owner, null) && owner == null)
        {
            Remove(eventName, listener);
            return false;
        }
        return true;
    }
}
