// Engine stand-in's device side (touch screen, keys, vibrator) that the example and the tests press.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Touches and keys are queued until Dispatch starts a frame, which clears old keys and runs
    /// the queue in order; a throwing touch handler is logged and later handlers still run.
    /// </summary>
    public static class Device
    {
        private static readonly List<Action> s_Queue = new List<Action>();

        public static event Action<Vector2> onTouchDown;
        public static event Action<Vector2> onTouchUp;

        public static int vibrateCount { get; internal set; }

        public static void TouchDown(Vector2 screenPos)
        {
            s_Queue.Add(() => Raise(onTouchDown, screenPos));
        }

        public static void TouchUp(Vector2 screenPos)
        {
            s_Queue.Add(() => Raise(onTouchUp, screenPos));
        }

        public static void PressKey(KeyCode key)
        {
            s_Queue.Add(() => Input.PressKey(key));
        }

        // Start of a frame: the queued input becomes this frame's.
        internal static void Dispatch()
        {
            Input.BeginFrame();
            Action[] queued = s_Queue.ToArray();
            s_Queue.Clear();
            foreach (Action item in queued)
            {
                item();
            }
        }

        private static void Raise(Action<Vector2> handlers, Vector2 position)
        {
            foreach (Action<Vector2> handler in handlers?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(position);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception in a touch handler: " + e);
                }
            }
        }

        internal static void Reset()
        {
            s_Queue.Clear();
            Input.BeginFrame();
            vibrateCount = 0;
        }
    }
}
