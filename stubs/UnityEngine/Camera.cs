// Stand-in for UnityEngine.Camera and Screen: a 1280x720 landscape screen and the camera's projection maths (screen/viewport/world points); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static float dpi { get { return 160f; } }
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Rect safeArea { get { return new Rect(0, 0, s_Width, s_Height); } }
        public static Resolution currentResolution { get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; } }
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }
        public static bool showCursor { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width > 0) s_Width = width;
            if (height > 0) s_Height = height;
            fullScreen = fullscreen;
        }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }
        public static void SetResolution(int width, int height, FullScreenMode mode) { SetResolution(width, height, mode != FullScreenMode.Windowed); }
    }

    public sealed class Camera : Behaviour
    {
        float m_Aspect = -1f;
        static bool s_StandInWarned;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }
        public int scaledPixelWidth { get { return pixelWidth; } }
        public int scaledPixelHeight { get { return pixelHeight; } }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
            set { m_Aspect = value; }
        }
        public void ResetAspect() { m_Aspect = -1f; }

        /// <summary>The enabled camera tagged MainCamera (else the first enabled camera). A scene with no camera
        /// gets a blank "Main Camera" (perspective, at (0, 0, -10)), standing in for the scene's.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var o in EngineLoop.EnumerateSceneObjects(typeof(Camera), false))
                {
                    var c = (Camera)o;
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera")) return c;
                    if (first == null) first = c;
                }
                if (first != null) return first;
                if (!s_StandInWarned)
                {
                    s_StandInWarned = true;
                    Debug.LogWarning("Camera.main: the scene has no camera; a blank 'Main Camera' stands in.");
                }
                var go = GameObject.CreateBlank("Main Camera", null, 0);
                go.tag = "MainCamera";
                go.transform.position = new Vector3(0, 0, -10);
                return go.AddComponent<Camera>();
            }
        }

        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var o in EngineLoop.EnumerateSceneObjects(typeof(Camera), false))
                    if (((Camera)o).enabled) list.Add((Camera)o);
                return list.ToArray();
            }
        }
        public static int allCamerasCount { get { return allCameras.Length; } }

        void HalfExtents(float z, out float w, out float h)
        {
            if (orthographic) h = orthographicSize;
            else h = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            w = h * aspect;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w, h;
            HalfExtents(local.z, out w, out h);
            if (w == 0f || h == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2f * w) + 0.5f, local.y / (2f * h) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float w, h;
            HalfExtents(position.z, out w, out h);
            var local = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0 ? (position.x - r.x) / r.width : 0f, r.height != 0 ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

        public void Render() { }
    }
}
