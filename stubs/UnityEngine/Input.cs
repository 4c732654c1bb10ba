// Stand-in for UnityEngine's Input (engine stand-in, not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    // What Device pressed this frame; a touch is Mouse0.
    public class Input
    {
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        private static bool s_MouseDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Mouse0 ? s_MouseDown : s_KeysDown.Contains(key);
        }

        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
            s_MouseDown = false;
        }

        internal static void PressKey(KeyCode key)
        {
            s_KeysDown.Add(key);
        }

        internal static void TouchDown()
        {
            s_MouseDown = true;
        }
    }
}
