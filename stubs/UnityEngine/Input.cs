// Stand-in for the Unity engine: Input (mouse and touches set by the host), Touch and TouchPhase.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// The host drives it: SetMouse(position, held) sets the mouse (button 0); the button's down/up edges
    /// are computed at the start of each frame from the held state of the previous frame. SetTouches sets
    /// the touches seen by the next frame only (they are cleared at that frame's end). The device last used
    /// decides mousePresent: true after SetMouse, false after touches (a touch screen has no mouse).
    /// </summary>
    public class Input
    {
        private static Vector3 s_mousePosition;
        private static bool s_pendingHeld;
        private static bool s_held;
        private static bool s_down;
        private static bool s_up;
        private static Touch[] s_touches = new Touch[0];
        private static int s_touchesSetAt;
        private static KeyCode s_keyDown;
        private static int s_keyDownAt;
        public static bool mousePresent { get; private set; } = true;
        public static Vector3 mousePosition => s_mousePosition;

        /// <summary>Host-only: the mouse position (screen pixels) and whether button 0 is held.</summary>
        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mousePresent = true;
            s_mousePosition = position;
            s_pendingHeld = buttonHeld;
        }

        /// <summary>Host-only: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_touches = touches is null ? new Touch[0] : (Touch[])touches.Clone();
            s_touchesSetAt = Time.frameCount;
            if (s_touches.Length > 0)
            {
                mousePresent = false;
            }
        }

        public static bool GetMouseButton(int button) => button == 0 && s_held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_up;
        public static int touchCount => s_touches.Length;
        public static Touch GetTouch(int index) => s_touches[index];
        public static bool GetKeyDown(KeyCode key) => key == s_keyDown && s_keyDownAt == Time.frameCount;

        /// <summary>Host-only: the key pressed in the next frame.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            s_keyDown = key;
            s_keyDownAt = Time.frameCount + 1;
        }

        internal static void BeginFrame()
        {
            s_down = s_pendingHeld && !s_held;
            s_up = !s_pendingHeld && s_held;
            s_held = s_pendingHeld;
        }

        internal static void EndFrame()
        {
            if (s_touchesSetAt < Time.frameCount)
            {
                s_touches = new Touch[0];
            }
        }

        internal static void Reset()
        {
            s_mousePosition = Vector3.zero;
            s_pendingHeld = false;
            s_held = false;
            s_down = false;
            s_up = false;
            s_touches = new Touch[0];
            s_touchesSetAt = 0;
            s_keyDownAt = 0;
            mousePresent = true;
        }
    }
}
