// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes built by builders that the host registered; a load takes effect at the start of the next frame; not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only name and buildIndex exist on this Scene; Unity's Scene also has members such as path,
    /// isLoaded and IsValid().
    /// </summary>
    public struct Scene
    {
        private readonly string m_name;
        private readonly int m_buildIndex;

        internal Scene(string name, int buildIndex)
        {
            m_name = name;
            m_buildIndex = buildIndex;
        }

        public string name
        {
            get { return m_name; }
        }

        public int buildIndex
        {
            get { return m_buildIndex; }
        }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        /// <summary>
        /// No LoadScene overload in this stub takes a LoadSceneMode, so Additive is never used and
        /// every load replaces the scene, unlike Unity, whose LoadScene(name, mode) can also load
        /// additively.
        /// </summary>
        Additive = 1
    }

    /// <summary>
    /// LoadScene takes effect at the start of the next frame: every object that is not DontDestroyOnLoad is destroyed,
    /// "[scene] NAME" is printed and the scene's builder runs; Awake/OnEnable of what it made come after it returns.
    /// </summary>
    public static class SceneManager
    {
        private sealed class Entry
        {
            public string name;
            public int buildIndex;
            public Action build;
        }

        private static readonly List<Entry> s_scenes = new List<Entry>();
        private static Entry s_pending;
        private static AsyncOperation s_pendingOp;
        private static Scene s_active = new Scene(null, -1);

        internal static void Register(string name, int buildIndex, Action build)
        {
            s_scenes.RemoveAll(e => e.name == name || e.buildIndex == buildIndex);
            s_scenes.Add(new Entry { name = name, buildIndex = buildIndex, build = build });
        }

        internal static void ResetState()
        {
            s_pending = null;
            s_pendingOp = null;
            s_active = new Scene(null, -1);
        }

        public static Scene GetActiveScene()
        {
            return s_active;
        }

        private static Entry Lookup(string name, int index)
        {
            Entry e = s_scenes.Find(x => name != null ? x.name == name : x.buildIndex == index);
            if (e == null)
            {
                Debug.LogError(name != null
                    ? "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"
                    : "Cannot load scene: Invalid scene with build index " + index);
            }
            return e;
        }

        public static void LoadScene(string sceneName)
        {
            Request(Lookup(sceneName, -1));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Request(Lookup(null, sceneBuildIndex));
        }

        private static AsyncOperation Request(Entry e)
        {
            if (e == null)
            {
                return null;
            }
            if (s_pendingOp != null)
            {
                s_pendingOp.m_done = true;
            }
            s_pending = e;
            s_pendingOp = new AsyncOperation(false);
            return s_pendingOp;
        }

        /// <summary>Called by Host.Frame at its start.</summary>
        internal static void ApplyPending()
        {
            Entry e = s_pending;
            AsyncOperation op = s_pendingOp;
            if (e == null)
            {
                return;
            }
            s_pending = null;
            s_pendingOp = null;
            foreach (GameObject go in Lifecycle.LiveSnapshot())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroy)
                {
                    Lifecycle.DestroyNow(go, true);
                }
            }
            s_active = new Scene(e.name, e.buildIndex);
            Console.WriteLine("[scene] " + e.name);
            int first = Lifecycle.s_live.Count;
            Lifecycle.s_building++;
            try
            {
                e.build();
            }
            finally
            {
                Lifecycle.s_building--;
            }
            List<GameObject> made = Lifecycle.s_live.GetRange(first, Lifecycle.s_live.Count - first);
            HashSet<GameObject> set = new HashSet<GameObject>(made);
            foreach (GameObject go in made)
            {
                Transform p = go.transform.m_parent;
                if (!go.m_destroyed && ((object)p == null || !set.Contains(p.m_gameObject)))
                {
                    Lifecycle.Activate(go);
                }
            }
            op.m_done = true;
        }
    }
}
