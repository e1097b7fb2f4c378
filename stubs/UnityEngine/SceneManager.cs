// Stand-in for UnityEngine.SceneManagement: scenes are built by code the host registers per scene name (scene files are not written).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is defined in this stub, so every load replaces the current scene; Unity's
    /// LoadSceneMode also has Additive, which loads a scene alongside those already open.
    /// </summary>
    public enum LoadSceneMode { Single = 0 }

    public struct Scene : IEquatable<Scene>
    {
        internal string m_Name;
        internal int m_Handle;

        public string name { get { return m_Name ?? ""; } }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public bool Equals(Scene other) { return other.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static Scene s_Active;
        static int s_NextHandle;
        static string s_Pending;
        static LoadSceneMode s_PendingMode;

        /// <summary>Not Unity: the code that builds a scene's root objects, run when LoadScene(name) takes effect.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            s_Builders[name] = build;
        }

        public static Scene GetActiveScene() { return s_Active; }

        /// <summary>Takes effect at the start of the next EngineLoop.Tick.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
        }

        static void Queue(string sceneName, LoadSceneMode mode)
        {
            s_Pending = sceneName ?? "";
            s_PendingMode = mode;
        }

        /// <summary>Runs from EngineLoop.Tick: destroys the roots not kept by DontDestroyOnLoad and builds the new scene.</summary>
        internal static void ProcessPendingLoad()
        {
            if (s_Pending == null) return;
            string name = s_Pending;
            LoadSceneMode mode = s_PendingMode;
            s_Pending = null;

            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in new List<GameObject>(EngineLoop.SceneRoots()))
                    if (!root.m_DontDestroyOnLoad && !root.m_Destroyed) EngineLoop.DestroyNow(root);
                s_Active = new Scene { m_Name = name, m_Handle = ++s_NextHandle };
            }
            Action build;
            if (s_Builders.TryGetValue(name, out build))
            {
                if (build != null) Invoke(build);
            }
            else
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            }
        }

        static void Invoke(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void ResetState()
        {
            s_Pending = null;
            s_Active = default(Scene);
        }
    }
}
