// Engine stand-in's device side (touch screen, keys, vibrator) that the example and the tests press.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Device
    {
        private enum InputKind
        {
            TouchDown,
            TouchUp,
            Key,
        }

        private static readonly List<(InputKind kind, Vector2 position, KeyCode key)> s_Queue =
            new List<(InputKind kind, Vector2 position, KeyCode key)>();

        public static event Action<Vector2> onTouchDown;
        public static event Action<Vector2> onTouchUp;

        public static int vibrateCount { get; internal set; }

        public static void TouchDown(Vector2 screenPos)
        {
            s_Queue.Add((InputKind.TouchDown, screenPos, KeyCode.None));
        }

        public static void TouchUp(Vector2 screenPos)
        {
            s_Queue.Add((InputKind.TouchUp, screenPos, KeyCode.None));
        }

        public static void PressKey(KeyCode key)
        {
            s_Queue.Add((InputKind.Key, new Vector2(0f, 0f), key));
        }

        // Start of a frame: the queued input becomes this frame's.
        internal static void Dispatch()
        {
            Input.BeginFrame();
            var queued = s_Queue.ToArray();
            s_Queue.Clear();
            foreach (var item in queued)
            {
                switch (item.kind)
                {
                    case InputKind.TouchDown:
                        Input.TouchDown();
                        Raise(onTouchDown, item.position);
                        break;
                    case InputKind.TouchUp:
                        Raise(onTouchUp, item.position);
                        break;
                    default:
                        Input.PressKey(item.key);
                        break;
                }
            }
        }

        private static void Raise(Action<Vector2> handlers, Vector2 position)
        {
            if (handlers == null)
            {
                return;
            }
            foreach (Action<Vector2> handler in handlers.GetInvocationList())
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
