// Stand-in for UnityEngine.Input: mouse, one touch and keys, fed by the host or the tests between frames (Input.SetMouse / Input.SetKey, not Unity).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float pressure { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Delete = 127, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262,
        Keypad7 = 263, Keypad8 = 264, Keypad9 = 265, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289,
        F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static Vector3 s_MousePosition;
        static Vector3 s_LastFramePosition;
        static Vector3 s_FrameDelta;
        static bool s_Pressed;
        static bool s_PendingDown, s_PendingUp, s_Down, s_Up;
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_PendingKeyDown = new HashSet<KeyCode>(), s_PendingKeyUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeyDown = new HashSet<KeyCode>(), s_KeyUp = new HashSet<KeyCode>();

        /// <summary>Not Unity: puts the pointer (mouse and touch 0) at screenPos, pressed or not. Called between frames;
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

        /// <summary>Not Unity: presses or releases a key between frames (GetKeyDown/Up true during the next frame).</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_Keys.Add(key)) s_PendingKeyDown.Add(key);
            else if (!pressed && s_Keys.Remove(key)) s_PendingKeyUp.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down = s_PendingDown; s_Up = s_PendingUp;
            s_PendingDown = s_PendingUp = false;
            s_KeyDown.Clear(); s_KeyDown.UnionWith(s_PendingKeyDown); s_PendingKeyDown.Clear();
            s_KeyUp.Clear(); s_KeyUp.UnionWith(s_PendingKeyUp); s_PendingKeyUp.Clear();
            s_FrameDelta = s_MousePosition - s_LastFramePosition;
            s_LastFramePosition = s_MousePosition;
        }

        internal static void ResetState()
        {
            s_MousePosition = s_LastFramePosition = s_FrameDelta = Vector3.zero;
            s_Pressed = s_PendingDown = s_PendingUp = s_Down = s_Up = false;
            s_Keys.Clear(); s_PendingKeyDown.Clear(); s_PendingKeyUp.Clear(); s_KeyDown.Clear(); s_KeyUp.Clear();
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static bool mousePresent { get { return true; } }
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool anyKey { get { return s_Pressed || s_Keys.Count > 0; } }
        public static bool anyKeyDown { get { return s_Down || s_KeyDown.Count > 0; } }
        public static string inputString { get { return ""; } }
        public static Vector3 acceleration { get { return new Vector3(0, 0, -1); } }
        public static bool imeIsSelected { get { return false; } }
        public static string compositionString { get { return ""; } }

        public static bool GetMouseButton(int button) { return button == 0 && s_Pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

        /// <summary>One touch while the pointer is pressed, and in the frame it is released (phase Ended).</summary>
        public static int touchCount { get { return s_Pressed || s_Up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            TouchPhase phase = s_Down ? TouchPhase.Began : s_Up ? TouchPhase.Ended : s_FrameDelta.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch
            {
                fingerId = 0, position = s_MousePosition, rawPosition = s_MousePosition, deltaPosition = s_FrameDelta,
                deltaTime = Time.deltaTime, tapCount = 1, phase = phase, pressure = 1f
            };
        }

        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key) || (key == KeyCode.Mouse0 && s_Pressed); }
        public static bool GetKeyDown(KeyCode key) { return s_KeyDown.Contains(key) || (key == KeyCode.Mouse0 && s_Down); }
        public static bool GetKeyUp(KeyCode key) { return s_KeyUp.Contains(key) || (key == KeyCode.Mouse0 && s_Up); }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && s_Pressed; }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && s_Down; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && s_Up; }
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return s_FrameDelta.x * 0.1f;
            if (axisName == "Mouse Y") return s_FrameDelta.y * 0.1f;
            return 0f;
        }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static void ResetInputAxes() { }
    }
}
