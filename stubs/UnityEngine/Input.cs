// Stand-in for UnityEngine.Input: the mouse, fed by the host or the tests between frames (Input.SetMouse, not Unity).
namespace UnityEngine
{
    public static class Input
    {
        static Vector3 s_MousePosition;
        static bool s_Pressed;
        static bool s_PendingDown, s_PendingUp, s_Down, s_Up;

        /// <summary>Not Unity: puts the mouse pointer at screenPos, pressed or not. Called between frames;
        /// GetMouseButtonDown/Up are true during exactly the next frame after a change.</summary>
        public static void SetMouse(Vector3 screenPos, bool pressed)
        {
            s_MousePosition = screenPos;
            if (pressed != s_Pressed)
            {
                if (pressed) s_PendingDown = true; else s_PendingUp = true;
                s_Pressed = pressed;
            }
        }

        internal static void BeginFrame()
        {
            s_Down = s_PendingDown; s_Up = s_PendingUp;
            s_PendingDown = s_PendingUp = false;
        }

        internal static void ResetState()
        {
            s_MousePosition = Vector3.zero;
            s_Pressed = s_PendingDown = s_PendingUp = s_Down = s_Up = false;
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button) { return button == 0 && s_Pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
    }
}
