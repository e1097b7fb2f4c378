// Stand-in for UnityEngine.Camera and Screen: a 1280x720 landscape screen and the camera's projection maths (screen/viewport/world points); nothing is drawn.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280x720 in this stub. Unity reports the real window or display size, which can
        /// change while the player runs.
        /// </summary>
        static int s_Width = 1280, s_Height = 720;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
    }

    public sealed class Camera : Behaviour
    {
        float m_Aspect = -1f;
        static bool s_StandInWarned;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
            set { m_Aspect = value; }
        }

        /// <summary>The enabled camera tagged MainCamera (else the first enabled camera). A scene with no camera
        /// gets a blank "Main Camera" (perspective, at (0, 0, -10)), standing in for the scene's.</summary>
        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera, or null if there is
                // none. Falling back to an untagged camera or creating a new one happens only in
                // this stub.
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

        void HalfExtents(float z, out float w, out float h)
        {
            if (orthographic) h = orthographicSize;
            else h = z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            w = h * aspect;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float w, h;
            HalfExtents(position.z, out w, out h);
            var local = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0 ? (position.x - r.x) / r.width : 0f, r.height != 0 ? (position.y - r.y) / r.height : 0f, position.z);
        }
    }
}
