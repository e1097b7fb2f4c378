// Stand-in for UnityEngine.Application and SystemInfo: a stand-in Android device whose data folder is a setting.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
        WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8,
        Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17,
        Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
        Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
        Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41,
        Unknown = 42, Hungarian = 18
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public enum ApplicationInstallMode { Unknown = 0, Store = 1, DeveloperBuild = 2, Adhoc = 3, Enterprise = 4, Editor = 5 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static string s_PersistentDataPath;
        static string s_Version = "1.0.0";
        static string s_Identifier = "com.rennetra.client";
        static RuntimePlatform s_Platform = RuntimePlatform.Android;
        static NetworkReachability s_Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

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

        /// <summary>Not Unity: sets Application.version.</summary>
        public static void SetVersion(string version) { s_Version = version ?? ""; }
        /// <summary>Not Unity: sets Application.identifier.</summary>
        public static void SetIdentifier(string identifier) { s_Identifier = identifier ?? ""; }
        /// <summary>Not Unity: sets Application.platform (Android by default).</summary>
        public static void SetPlatform(RuntimePlatform platform) { s_Platform = platform; }
        /// <summary>Not Unity: sets Application.internetReachability.</summary>
        public static void SetInternetReachability(NetworkReachability reachability) { s_Reachability = reachability; }

        internal static void MarkQuit() { HasQuit = true; }

        internal static void ResetState()
        {
            HasQuit = false;
            LastOpenedURL = null;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            var threaded = logMessageReceivedThreaded;
            var main = logMessageReceived;
            try
            {
                if (threaded != null) threaded(condition, stackTrace, type);
            }
            catch (Exception) { }
            if (main == null) return;
            if (!EngineLoop.OnMainThread)
            {
                EngineLoop.Post(() => { try { main(condition, stackTrace, type); } catch (Exception) { } });
                return;
            }
            try { main(condition, stackTrace, type); }
            catch (Exception) { }
        }

        // ---- Unity ----

        public static RuntimePlatform platform { get { return s_Platform; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool isBatchMode { get { return false; } }
        public static bool isMobilePlatform
        {
            get { return s_Platform == RuntimePlatform.Android || s_Platform == RuntimePlatform.IPhonePlayer; }
        }
        public static bool isConsolePlatform { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }
        public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Store; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return s_Reachability; } }
        public static string version { get { return s_Version; } }
        public static string identifier { get { return s_Identifier; } }
        public static string bundleIdentifier { get { return s_Identifier; } }
        public static string productName { get { return "RENNETRA"; } }
        public static string companyName { get { return ""; } }
        public static string unityVersion { get { return "2018.4.36f1"; } }
        public static string absoluteURL { get { return ""; } }
        public static string cloudProjectId { get { return ""; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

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

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        public static void OpenURL(string url)
        {
            LastOpenedURL = url;
            Debug.Log("[OpenURL] " + url);
        }

        public static void ExternalEval(string script) { Debug.Log("[ExternalEval] " + script); }
        public static void ExternalCall(string functionName, params object[] args)
        {
            Debug.Log("[ExternalCall] " + functionName + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        public static void Quit() { Quit(0); }
        public static void Quit(int exitCode)
        {
            Debug.Log("[Quit] Application.Quit(" + exitCode + ")");
            HasQuit = true;
            EngineLoop.RequestQuit();
        }

        public static bool CanStreamedLevelBeLoaded(string levelName) { return SceneManagement.SceneManager.IsRegistered(levelName); }
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }

    public static class SystemInfo
    {
        static string s_DeviceId;
        static readonly object s_Lock = new object();

        public const string unsupportedIdentifier = "n/a";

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
        public static string deviceName { get { return "stand-in"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return "Android OS 10 / API-29 (stand-in)"; } }
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Other; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return "stand-in CPU"; } }
        public static int processorFrequency { get { return 2000; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "stand-in GPU"; } }
        public static string graphicsDeviceVendor { get { return "stand-in"; } }
        public static string graphicsDeviceVersion { get { return "OpenGL ES 3.0 (stand-in)"; } }
        public static int maxTextureSize { get { return 4096; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static float batteryLevel { get { return 1f; } }
    }
}
