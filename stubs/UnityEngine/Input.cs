// Stand-in for UnityEngine's Input (engine stand-in, not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    // Answers what the Device side pressed; a touch is mouse button 0, as in the editor.
    public class Input
    {
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        private static bool s_MouseDown;
        private static bool s_MouseUp;
        private static bool s_MouseHeld;
        private static Vector3 s_MousePosition;

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        // Touches arrive as mouse button 0, so no Touch is ever reported.
        public static int touchCount
        {
            get { return 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? s_MouseDown : s_KeysDown.Contains(key);
        }

        // A pressed key is held for the one frame it is pressed in.
        public static bool GetKey(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? s_MouseHeld : s_KeysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_MouseUp;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && (s_MouseHeld || s_MouseDown);
        }

        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
            s_MouseDown = false;
            s_MouseUp = false;
        }

        internal static void PressKey(KeyCode key)
        {
            s_KeysDown.Add(key);
        }

        internal static void TouchDown(Vector2 screenPosition)
        {
            s_MousePosition = new Vector3(screenPosition.x, screenPosition.y, 0f);
            s_MouseDown = true;
            s_MouseHeld = true;
        }

        internal static void TouchUp(Vector2 screenPosition)
        {
            s_MousePosition = new Vector3(screenPosition.x, screenPosition.y, 0f);
            s_MouseUp = true;
            s_MouseHeld = false;
        }

        internal static void Reset()
        {
            BeginFrame();
            s_MouseHeld = false;
            s_MousePosition = new Vector3(0f, 0f, 0f);
        }
    }
}
