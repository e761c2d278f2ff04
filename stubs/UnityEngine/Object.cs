// Stand-in for the Unity engine (UnityEngine): Object with Unity's null, GameObject, Component, Behaviour, MonoBehaviour; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null and is false.</summary>
    public class Object
    {
        private static int s_nextId;
        private readonly int m_id = ++s_nextId;
        private string m_name = "";
        internal bool m_destroyed;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.m_destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Unity's Object.Equals applies the same destroyed-is-null rule as the == operator, so
            // a destroyed object equals null there; this override uses plain reference equality,
            // so destroyed.Equals(null) is false here.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null);
        }

        /// <summary>Destroyed at the end of the frame (OnDisable, then OnDestroy).</summary>
        public static void Destroy(Object obj)
        {
            Lifecycle.QueueDestroy(obj, 0f);
        }

        public static void DestroyImmediate(Object obj)
        {
            Lifecycle.DestroyNow(obj, true);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // allowDestroyingAssets is ignored and the object is destroyed either way; Unity
            // refuses to destroy an asset unless this flag is true.
            Lifecycle.DestroyNow(obj, true);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (!IsNull(go))
            {
                // The flag is set on the root of the hierarchy even when the target is a child
                // object; Unity only honours DontDestroyOnLoad for root objects or components on
                // them and logs a warning otherwise.
                go.transform.root.gameObject.m_dontDestroy = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_dormant;
        internal bool m_dontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = false;
            if (components != null)
            {
                foreach (Type t in components)
                {
                    rect |= t == typeof(RectTransform);
                }
            }
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Lifecycle.Register(this);
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (!typeof(Transform).IsAssignableFrom(t))
                    {
                        AddComponent(t);
                    }
                }
            }
        }

        /// <summary>An internal constructor that gives the object a transform of the given kind (used by Instantiate).</summary>
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Lifecycle.Register(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        /// <summary>Active itself and all its parents (and a live scene object, not a dormant prefab).</summary>
        public bool activeInHierarchy
        {
            get { return !m_dormant && !m_destroyed && ActiveChain; }
        }

        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_transform; (object)t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this returns quietly, whereas in Unity touching a destroyed
            // GameObject throws a MissingReferenceException.
            if (m_activeSelf == value || m_destroyed)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_activeSelf = value;
            bool after = activeInHierarchy;
            if (!before && after)
            {
                Lifecycle.Activate(this);
            }
            else if (before && !after)
            {
                Lifecycle.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return m_transform;
            }
            if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type))
            {
                EnsureRectTransform();
                if (type == typeof(RectTransform))
                {
                    return m_transform;
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy)
            {
                Lifecycle.ActivateBehaviour((MonoBehaviour)c);
            }
            return c;
        }

        /// <summary>Replaces a plain Transform by a RectTransform, keeping its place in the hierarchy.</summary>
        internal RectTransform EnsureRectTransform()
        {
            RectTransform rt = m_transform as RectTransform;
            if ((object)rt != null)
            {
                return rt;
            }
            Transform old = m_transform;
            rt = new RectTransform();
            rt.m_gameObject = this;
            rt.m_localPosition = old.m_localPosition;
            rt.m_localScale = old.m_localScale;
            rt.m_localEuler = old.m_localEuler;
            rt.m_parent = old.m_parent;
            if ((object)old.m_parent != null)
            {
                int i = old.m_parent.m_children.IndexOf(old);
                old.m_parent.m_children[i] = rt;
            }
            rt.m_children.AddRange(old.m_children);
            foreach (Transform child in rt.m_children)
            {
                child.m_parent = rt;
            }
            old.m_children.Clear();
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            return rt;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || ActiveChain)
            {
                CollectInChildren(m_transform, includeInactive, list);
            }
            return list.ToArray();
        }

        private static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.m_gameObject.m_activeSelf)
            {
                return;
            }
            foreach (Component c in t.m_gameObject.m_components)
            {
                if (c is T)
                {
                    list.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.m_children)
            {
                CollectInChildren(child, includeInactive, list);
            }
        }

        /// <summary>An active object by name, or by path with '/' (a leading '/' means from a root).</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Lifecycle.LiveSnapshot())
            {
                if (go.activeInHierarchy && Lifecycle.MatchesPath(go, name))
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.m_transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null && !m_destroyed && m_gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Lifecycle.ActivateBehaviour(mb);
                    }
                    else
                    {
                        Lifecycle.DisableBehaviour(mb);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !m_destroyed && m_gameObject.activeInHierarchy; }
        }
    }

    /// <summary>Scripts. Messages (Awake, OnEnable, Start, Update, ...) are found by name on the most derived class.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Finish(routine);
        }

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
