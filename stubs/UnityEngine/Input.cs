// Stand-in for UnityEngine's Input (engine stand-in, not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    // The keys Device pressed for this frame.
    public class Input
    {
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
        }

        internal static void PressKey(KeyCode key)
        {
            s_KeysDown.Add(key);
        }
    }
}
