// Stand-in for the Unity engine (UnityEngine): the frame loop, script messages, coroutines, Invoke, Time, yield instructions and the Host that plays the player's part; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Object registry, activation messages and destruction.</summary>
    internal static class Lifecycle
    {
        internal static readonly List<GameObject> s_live = new List<GameObject>();
        internal static int s_building;
        internal static int s_prefabBuilding;
        private static readonly List<KeyValuePair<Object, double>> s_pendingDestroy = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        internal static void Register(GameObject go)
        {
            if (s_prefabBuilding > 0)
            {
                go.m_dormant = true;
                return;
            }
            s_live.Add(go);
        }

        internal static List<GameObject> LiveSnapshot()
        {
            return new List<GameObject>(s_live);
        }

        internal static void MakeDormant(Transform t)
        {
            if (!t.m_gameObject.m_dormant)
            {
                t.m_gameObject.m_dormant = true;
                s_live.Remove(t.m_gameObject);
            }
            foreach (Transform c in t.m_children)
            {
                MakeDormant(c);
            }
        }

        internal static bool MatchesPath(GameObject go, string path)
        {
            if (path.IndexOf('/') < 0)
            {
                return go.name == path;
            }
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if ((object)t == null || t.name != parts[i])
                {
                    return false;
                }
                t = t.m_parent;
            }
            return !rooted || (object)t == null;
        }

        // ---- messages ----

        /// <summary>The most derived declaration of a parameterless method with that name, private or not.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "|" + name;
            MethodInfo m;
            if (s_methods.TryGetValue(key, out m))
            {
                return m;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition)
                    {
                        m = mi;
                        break;
                    }
                }
                if (m != null)
                {
                    break;
                }
            }
            s_methods[key] = m;
            return m;
        }

        internal static object Call(object target, MethodInfo m)
        {
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            return m == null ? null : Call(mb, m);
        }

        internal static bool Deferred(GameObject go)
        {
            return s_building > 0 || go.m_dormant || go.m_destroyed;
        }

        /// <summary>Awake (once) and OnEnable for every behaviour of an active tree.</summary>
        internal static void Activate(GameObject go)
        {
            if (Deferred(go) || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    ActivateBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (ReferenceEquals(child.m_parent, go.transform))
                {
                    Activate(child.m_gameObject);
                }
            }
        }

        internal static void ActivateBehaviour(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (Deferred(go) || mb.m_destroyed || !go.activeInHierarchy)
            {
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed && go.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                Send(mb, "OnEnable");
            }
        }

        internal static void DisableBehaviour(MonoBehaviour mb)
        {
            if (mb.m_onEnabled)
            {
                mb.m_onEnabled = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>OnDisable for the enabled behaviours of a tree that went inactive; their coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            if (go.m_dormant)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    Coroutines.StopAll(mb);
                    DisableBehaviour(mb);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.m_gameObject.m_activeSelf)
                {
                    Deactivate(child.m_gameObject);
                }
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            s_pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
        }

        internal static void ProcessDestroys()
        {
            List<KeyValuePair<Object, double>> due = new List<KeyValuePair<Object, double>>();
            for (int i = 0; i < s_pendingDestroy.Count; i++)
            {
                if (s_pendingDestroy[i].Value <= Time.s_time + 1e-6)
                {
                    due.Add(s_pendingDestroy[i]);
                    s_pendingDestroy.RemoveAt(i--);
                }
            }
            foreach (KeyValuePair<Object, double> p in due)
            {
                DestroyNow(p.Key, true);
            }
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                if ((object)go.transform.m_parent != null)
                {
                    go.transform.m_parent.m_children.Remove(go.transform);
                    go.transform.m_parent = null;
                }
                DestroyTree(go, messages);
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                if (c is Transform)
                {
                    // A Transform given to Destroy is silently ignored in this stub, while Unity
                    // logs an error saying the Transform component cannot be destroyed.
                    return;
                }
                DestroyComponent(c, messages);
                c.m_gameObject.m_components.Remove(c);
                return;
            }
            obj.m_destroyed = true;
        }

        private static void DestroyTree(GameObject go, bool messages)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                DestroyComponent(c, messages);
            }
            go.m_destroyed = true;
            s_live.Remove(go);
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.m_gameObject, messages);
            }
        }

        private static void DestroyComponent(Component c, bool messages)
        {
            if (c.m_destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                if (messages)
                {
                    DisableBehaviour(mb);
                    if (mb.m_awoken)
                    {
                        Send(mb, "OnDestroy");
                    }
                }
            }
            c.m_destroyed = true;
        }

        /// <summary>Every object at once, without messages (Host.Reset).</summary>
        internal static void Clear()
        {
            foreach (GameObject go in LiveSnapshot())
            {
                if ((object)go.transform.m_parent == null)
                {
                    DestroyTree(go, false);
                }
            }
            s_live.Clear();
            s_pendingDestroy.Clear();
            s_building = 0;
            s_prefabBuilding = 0;
        }

        // ---- per-frame passes ----

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveSnapshot())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && mb.m_enabled && mb.m_awoken)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.m_started && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    IEnumerator e = Send(mb, "Start") as IEnumerator;
                    if (e != null && mb.isActiveAndEnabled)
                    {
                        mb.StartCoroutine(e);
                    }
                }
            }
        }

        internal static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_started && mb.isActiveAndEnabled)
                {
                    Send(mb, message);
                }
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal double m_waitUntil;
        internal bool m_done;
        internal int m_lastFrame = -1;

        internal Coroutine()
        {
        }
    }

    /// <summary>Runs coroutines: null, WaitForSeconds (scaled), WaitForEndOfFrame, nested IEnumerator, Coroutine, CustomYieldInstruction, AsyncOperation; anything else waits a frame.</summary>
    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_destroyed || !owner.m_gameObject.activeInHierarchy)
            {
                // Unity reports a coroutine started on an inactive game object as an error; this
                // stub only logs a warning.
                Debug.LogWarning("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_stack.Push(routine);
            s_running.Add(co);
            Step(co, false);
            return co;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner))
                {
                    Finish(c);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in s_running)
            {
                c.m_done = true;
            }
            s_running.Clear();
        }

        internal static void Finish(Coroutine c)
        {
            c.m_done = true;
            c.m_stack.Clear();
            s_running.Remove(c);
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_wait;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (w == null)
            {
                return true;
            }
            if (w is WaitForSeconds)
            {
                return Time.s_time + 1e-6 >= c.m_waitUntil;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).m_done;
            }
            if (w is CustomYieldInstruction)
            {
                return !((CustomYieldInstruction)w).keepWaiting;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return true;
        }

        /// <summary>Each coroutine runs at most once a frame in each pass.</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (c.m_done || c.m_lastFrame == Time.s_frameCount * 2 + (endOfFrame ? 1 : 0))
                {
                    continue;
                }
                if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (Ready(c, endOfFrame))
                {
                    Step(c, endOfFrame);
                }
            }
        }

        private static void Step(Coroutine c, bool endOfFrame)
        {
            c.m_lastFrame = Time.s_frameCount * 2 + (endOfFrame ? 1 : 0);
            c.m_wait = null;
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Finish(c);
                    Debug.LogException(e);
                    return;
                }
                if (c.m_done)
                {
                    return;
                }
                if (!moved)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0)
                    {
                        Finish(c);
                        foreach (Coroutine w in s_running.ToArray())
                        {
                            if (!w.m_done && ReferenceEquals(w.m_wait, c))
                            {
                                Step(w, endOfFrame);
                            }
                        }
                    }
                    continue;
                }
                object y = top.Current;
                if (y is CustomYieldInstruction)
                {
                    if (!((CustomYieldInstruction)y).keepWaiting)
                    {
                        continue;
                    }
                    c.m_wait = y;
                    return;
                }
                if (y is IEnumerator)
                {
                    c.m_stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                {
                    c.m_waitUntil = Time.s_time + ((WaitForSeconds)y).m_seconds;
                }
                c.m_wait = y;
                return;
            }
        }
    }

    internal static class Invokes
    {
        private sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        private static readonly List<Entry> s_entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string method, float delay)
        {
            s_entries.Add(new Entry { owner = owner, method = method, due = Time.s_time + Math.Max(0f, delay) });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            s_entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        internal static void Clear()
        {
            s_entries.Clear();
        }

        internal static void Tick()
        {
            foreach (Entry e in s_entries.ToArray())
            {
                if (!s_entries.Contains(e) || Time.s_time + 1e-6 < e.due)
                {
                    continue;
                }
                s_entries.Remove(e);
                if (e.owner.m_destroyed)
                {
                    continue;
                }
                MethodInfo m = Lifecycle.FindMethod(e.owner.GetType(), e.method);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Lifecycle.Call(e.owner, m);
            }
        }
    }

    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        internal static int s_frameCount;
        private static float s_timeScale = 1f;

        /// <summary>
        /// deltaTime here is always the fixed FrameTime times timeScale (1/30 × 2 ≈ 0.0667 s at
        /// timeScale 2). Unity measures the real length of each frame instead.
        /// </summary>
        public static float deltaTime { get { return Host.FrameTime * s_timeScale; } }
        public static int frameCount { get { return s_frameCount; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = Math.Max(0f, value); }
        }

        internal static void Advance()
        {
            s_time += deltaTime;
            s_unscaledTime += Host.FrameTime;
            s_frameCount++;
        }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_frameCount = 0;
            s_timeScale = 1f;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A yield instruction that waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>Plays the Unity player's part: frames, scenes, taps and drags. Deterministic, fixed 1/30 s frames.</summary>
    public static class Host
    {
        public const float FrameTime = 1f / 30;

        internal static event Action<float> FrameTick;
        internal static event Action Resetting;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            SceneManager.Register(name, buildIndex, build);
        }

        /// <summary>One frame: pending scene load, Start, Update, coroutines, Invoke, LateUpdate, FrameTick, end-of-frame coroutines, destroys; then time advances.</summary>
        public static void Frame()
        {
            SceneManager.ApplyPending();
            Lifecycle.RunStarts();
            // This stub never sends FixedUpdate, which Unity calls on its own fixed timestep. Only
            // Start, Update and LateUpdate messages are sent each frame.
            Lifecycle.RunMessage("Update");
            Coroutines.Tick(false);
            Invokes.Tick();
            Lifecycle.RunMessage("LateUpdate");
            Action<float> tick = FrameTick;
            if (tick != null)
            {
                tick(Time.deltaTime);
            }
            Coroutines.Tick(true);
            Lifecycle.ProcessDestroys();
            Time.Advance();
        }

        /// <summary>ceil(seconds / FrameTime) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>An active object by path ('/' as GameObject.Find) or else the most recently created active object of that name.</summary>
        public static GameObject Find(string nameOrPath)
        {
            return Find<Component>(nameOrPath);
        }

        /// <summary>As Find, preferring the most recent object of that name that has a T (a drop zone's collider).</summary>
        public static GameObject Find<T>(string nameOrPath) where T : Component
        {
            if (nameOrPath.IndexOf('/') >= 0)
            {
                return GameObject.Find(nameOrPath);
            }
            GameObject found = null;
            List<GameObject> all = Lifecycle.s_live;
            for (int i = all.Count - 1; i >= 0; i--)
            {
                if (all[i].name == nameOrPath && all[i].activeInHierarchy)
                {
                    if ((object)all[i].GetComponent<T>() != null)
                    {
                        return all[i];
                    }
                    found = found ?? all[i];
                }
            }
            return found;
        }

        public static Vector3 WorldToScreen(Vector3 world)
        {
            Camera cam = Camera.main;
            return (object)cam == null ? world : cam.WorldToScreenPoint(world);
        }

        /// <summary>
        /// Only go itself and its CanvasGroup parents are checked. No raycast is made against other
        /// objects, so an object that would cover go and take the pointer in Unity does not block a
        /// tap or drag here.
        /// </summary>
        private static bool Hit(GameObject go)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
            {
                return false;
            }
            UI.Graphic g = go.GetComponent<UI.Graphic>();
            if ((object)g != null && (!g.raycastTarget || !g.enabled))
            {
                return false;
            }
            for (Transform t = go.transform; (object)t != null; t = t.m_parent)
            {
                CanvasGroup cg = t.m_gameObject.GetComponent<CanvasGroup>();
                if ((object)cg != null && cg.enabled && !cg.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            List<T> handlers = new List<T>();
            foreach (Component c in go.m_components)
            {
                Behaviour b = c as Behaviour;
                if (c is T && ((object)b == null || b.isActiveAndEnabled))
                {
                    handlers.Add(c as T);
                }
            }
            return handlers;
        }

        /// <summary>The nearest object from go up with an active and enabled handler of type T.</summary>
        private static GameObject HandlerObject<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; (object)t != null; t = t.m_parent)
            {
                if (Handlers<T>(t.m_gameObject).Count > 0)
                {
                    return t.m_gameObject;
                }
            }
            return null;
        }

        /// <summary>Calls the handlers of type T on the nearest object from go up that has one; returns that object.</summary>
        private static GameObject Send<T>(GameObject go, PointerEventData ev, Action<T, PointerEventData> call) where T : class
        {
            if (Object.IsNull(go))
            {
                return null;
            }
            GameObject target = HandlerObject<T>(go);
            if ((object)target != null)
            {
                foreach (T h in Handlers<T>(target))
                {
                    Behaviour b = h as Behaviour;
                    if ((object)b == null || b.isActiveAndEnabled)
                    {
                        try
                        {
                            call(h, ev);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
            }
            return target;
        }

        /// <summary>Pointer down, up and click at go's position, each bubbling up to the nearest handler; false if go is not hit.</summary>
        public static bool Tap(GameObject go)
        {
            if (!Hit(go))
            {
                return false;
            }
            Vector3 screen = WorldToScreen(go.transform.position);
            Input.s_mousePosition = screen;
            PointerEventData ev = new PointerEventData(null);
            ev.position = screen;
            ev.pressPosition = screen;
            Send<IPointerDownHandler>(go, ev, (h, e) => h.OnPointerDown(e));
            Send<IPointerUpHandler>(go, ev, (h, e) => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, ev, (h, e) => h.OnPointerClick(e));
            return true;
        }

        /// <summary>Pointer down, begin-drag, 10 drag steps (a frame each) from go's world position to worldTo, hold frames, pointer up, end-drag.</summary>
        public static bool Drag(GameObject go, Vector3 worldTo, float holdSeconds = 0)
        {
            if (!Hit(go))
            {
                return false;
            }
            Vector3 start = go.transform.position;
            Vector2 screen = WorldToScreen(start);
            Input.s_mousePosition = screen;
            PointerEventData ev = new PointerEventData(null);
            ev.position = screen;
            ev.pressPosition = screen;
            Send<IPointerDownHandler>(go, ev, (h, e) => h.OnPointerDown(e));
            GameObject dragTarget = HandlerObject<IDragHandler>(go) ?? HandlerObject<IBeginDragHandler>(go) ?? go;
            ev.dragging = true;
            // OnBeginDrag is sent immediately after pointer down. Unity's EventSystem first waits
            // for the pointer to move past its drag threshold.
            Send<IBeginDragHandler>(dragTarget, ev, (h, e) => h.OnBeginDrag(e));
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = WorldToScreen(Vector3.LerpUnclamped(start, worldTo, i / (float)steps));
                ev.delta = p - ev.position;
                ev.position = p;
                Input.s_mousePosition = p;
                Send<IDragHandler>(dragTarget, ev, (h, e) => h.OnDrag(e));
                Frame();
            }
            ev.delta = Vector2.zero;
            Run(holdSeconds);
            ev.dragging = false;
            // Release sends only pointer up and end-drag. Unity's input module also sends OnDrop
            // to the object under the pointer before OnEndDrag, and this stub never sends OnDrop.
            Send<IPointerUpHandler>(go, ev, (h, e) => h.OnPointerUp(e));
            Send<IEndDragHandler>(dragTarget, ev, (h, e) => h.OnEndDrag(e));
            return true;
        }

        /// <summary>Saves PlayerPrefs (to the file named by env PLAYERPREFS).</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        /// <summary>For tests: every object goes at once (no messages), PlayerPrefs are cleared in memory, time and timeScale reset, tweens and singletons cleared.</summary>
        public static void Reset()
        {
            Coroutines.Clear();
            Invokes.Clear();
            Lifecycle.Clear();
            SceneManager.ResetState();
            Resources.ResetCache();
            PlayerPrefs.ResetMemory();
            Time.Reset();
            Random.ResetSeed();
            Input.s_mousePosition = Vector3.zero;
            Action r = Resetting;
            if (r != null)
            {
                r();
            }
        }
    }
}
