// Stand-in for UnityEngine.SceneManagement: scenes are built by code the host registers per scene name (scene files are not written).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal string m_Name;
        internal int m_BuildIndex;
        internal int m_Handle;

        public string name { get { return m_Name ?? ""; } }
        public int buildIndex { get { return m_BuildIndex; } }
        public int handle { get { return m_Handle; } }
        public string path { get { return string.IsNullOrEmpty(m_Name) ? "" : "Assets/Scenes/" + m_Name + ".unity"; } }
        public bool isLoaded { get { return m_Handle != 0; } }
        public bool IsValid() { return m_Handle != 0; }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public bool isDirty { get { return false; } }

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            if (m_Handle == SceneManager.s_Active.m_Handle && m_Handle != 0)
                foreach (var go in EngineLoop.SceneRoots()) list.Add(go);
            return list.ToArray();
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
        public override bool Equals(object other) { return other is Scene s && s.m_Handle == m_Handle; }
        public bool Equals(Scene other) { return other.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        static readonly List<string> s_Names = new List<string>();
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        internal static Scene s_Active;
        static int s_NextHandle;
        static string s_Pending;
        static LoadSceneMode s_PendingMode;
        static AsyncOperation s_PendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Not Unity: the code that builds a scene's root objects, run when LoadScene(name) takes effect.
        /// The registration order gives the build index.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (name == null) throw new ArgumentNullException(nameof(name));
            if (!s_Builders.ContainsKey(name)) s_Names.Add(name);
            s_Builders[name] = build;
        }

        internal static bool IsRegistered(string name) { return name != null && s_Builders.ContainsKey(name); }

        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return s_Names.Count; } }

        public static Scene GetActiveScene() { return s_Active; }
        public static bool SetActiveScene(Scene scene) { return scene == s_Active; }
        public static Scene GetSceneAt(int index) { return s_Active; }
        public static Scene GetSceneByName(string name) { return s_Active.name == name ? s_Active : default(Scene); }
        public static Scene GetSceneByBuildIndex(int buildIndex) { return s_Active.buildIndex == buildIndex ? s_Active : default(Scene); }

        /// <summary>Takes effect at the start of the next EngineLoop.Tick.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
        }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Names.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Queue(s_Names[sceneBuildIndex], mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
            s_PendingOp = new AsyncOperation();
            s_PendingOp.SetProgress(0.9f);
            return s_PendingOp;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Names.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            return LoadSceneAsync(s_Names[sceneBuildIndex], mode);
        }

        static void Queue(string sceneName, LoadSceneMode mode)
        {
            if (s_PendingOp != null && !s_PendingOp.isDone) s_PendingOp.Complete();
            s_PendingOp = null;
            s_Pending = sceneName ?? "";
            s_PendingMode = mode;
        }

        /// <summary>Runs from EngineLoop.Tick: destroys the roots not kept by DontDestroyOnLoad and builds the new scene.</summary>
        internal static void ProcessPendingLoad()
        {
            if (s_Pending == null) return;
            if (s_PendingOp != null && !s_PendingOp.allowSceneActivation) return;
            string name = s_Pending;
            LoadSceneMode mode = s_PendingMode;
            AsyncOperation op = s_PendingOp;
            s_Pending = null;
            s_PendingOp = null;

            Scene old = s_Active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in new List<GameObject>(EngineLoop.SceneRoots()))
                    if (!root.m_DontDestroyOnLoad && !root.m_Destroyed) EngineLoop.DestroyNow(root);
                if (old.IsValid() && sceneUnloaded != null) Invoke(() => sceneUnloaded(old));
                s_Active = new Scene { m_Name = name, m_BuildIndex = s_Names.IndexOf(name), m_Handle = ++s_NextHandle };
                Time.OnLevelLoaded();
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
            if (mode == LoadSceneMode.Single && activeSceneChanged != null) Invoke(() => activeSceneChanged(old, s_Active));
            if (sceneLoaded != null)
            {
                Scene loaded = mode == LoadSceneMode.Single ? s_Active : new Scene { m_Name = name, m_BuildIndex = s_Names.IndexOf(name), m_Handle = ++s_NextHandle };
                Invoke(() => sceneLoaded(loaded, mode));
            }
            if (op != null) op.Complete();
        }

        static void Invoke(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene) { }

        internal static void ResetState()
        {
            s_Pending = null;
            s_PendingOp = null;
            s_Active = default(Scene);
        }
    }
}
