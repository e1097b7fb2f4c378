// Stand-in for UnityEngine.Application and SystemInfo: a stand-in Android device whose data folder is a setting.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8, Android = 11
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string s_PersistentDataPath;
        static string s_Identifier = "com.rennetra.client";
        /// <summary>
        /// Always Android in this stub; Unity reports the platform the player actually runs on.
        /// </summary>
        static RuntimePlatform s_Platform = RuntimePlatform.Android;
        static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        // ---- non-Unity ----

        /// <summary>Not Unity: set by Application.Quit or EngineLoop.Quit.</summary>
        public static bool HasQuit { get; private set; }

        /// <summary>Not Unity: the last URL given to OpenURL.</summary>
        public static string LastOpenedURL { get; private set; }

        /// <summary>Not Unity: where persistentDataPath points (PlayerPrefs and the device id live there).</summary>
        public static void SetPersistentDataPath(string path)
        {
            s_PersistentDataPath = Path.GetFullPath(path);
            Directory.CreateDirectory(s_PersistentDataPath);
            PlayerPrefs.OnDataPathChanged();
            SystemInfo.OnDataPathChanged();
        }

        internal static void MarkQuit() { HasQuit = true; }

        internal static void ResetState()
        {
            HasQuit = false;
            LastOpenedURL = null;
        }

        // ---- Unity ----

        public static RuntimePlatform platform { get { return s_Platform; } }
        /// <summary>
        /// Always false here, whereas Unity gives true when running inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static NetworkReachability internetReachability { get { return s_Reachability; } }
        public static string identifier { get { return s_Identifier; } }

        /// <summary>Env RENNETRA_DATA_DIR, else "userdata" under the current directory (created on first use).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    string env = Environment.GetEnvironmentVariable("RENNETRA_DATA_DIR");
                    s_PersistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "userdata") : env);
                }
                Directory.CreateDirectory(s_PersistentDataPath);
                return s_PersistentDataPath;
            }
        }

        /// <summary>
        /// Only records and logs the URL; Unity opens it in the device's browser or handler app.
        /// </summary>
        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("[OpenURL] " + url);
        }

        public static void ExternalEval(string script) { Debug.Log("[ExternalEval] " + script); }

        public static void Quit() { Quit(0); }
        /// <summary>
        /// Logs, sets HasQuit and asks EngineLoop to stop instead of ending the process as Unity's
        /// player does.
        /// </summary>
        public static void Quit(int exitCode)
        {
            Debug.Log("[Quit] Application.Quit(" + exitCode + ")");
            HasQuit = true;
            EngineLoop.RequestQuit();
        }
    }

    public static class SystemInfo
    {
        static string s_DeviceId;
        static readonly object s_Lock = new object();

        /// <summary>A random id made once and kept in persistentDataPath/device_id.txt, so it is stable per data folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                lock (s_Lock)
                {
                    if (s_DeviceId != null) return s_DeviceId;
                    string file = Path.Combine(Application.persistentDataPath, "device_id.txt");
                    try
                    {
                        if (File.Exists(file)) s_DeviceId = File.ReadAllText(file).Trim();
                    }
                    catch (IOException) { }
                    if (string.IsNullOrEmpty(s_DeviceId))
                    {
                        s_DeviceId = Guid.NewGuid().ToString("N");
                        try { File.WriteAllText(file, s_DeviceId); } catch (IOException) { }
                    }
                    return s_DeviceId;
                }
            }
        }

        internal static void OnDataPathChanged() { lock (s_Lock) s_DeviceId = null; }

        public static string deviceModel { get { return "Stand-in Phone"; } }
        public static string operatingSystem { get { return "Android OS 10 / API-29 (stand-in)"; } }
    }
}
