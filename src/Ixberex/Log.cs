/*
 * Writes each message to the Unity console at its own level (log, warning or error), prefixed with
 * "[I]", "[W]" or "[E]" so the level shows in the text.
 */
using UnityEngine;

namespace Ixberex
{
    public static class Log
    {
        public static void i(string msg)
        {
            Debug.Log("[I] " + msg);
        }

        public static void w(string msg)
        {
            Debug.LogWarning("[W] " + msg);
        }

        public static void e(string msg)
        {
            Debug.LogError("[E] " + msg);
        }
    }
}
