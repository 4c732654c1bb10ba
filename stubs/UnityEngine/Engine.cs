// Engine stand-in's host side: runs frames and quits, as Unity's player loop does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // (scaledDelta, unscaledDelta)
        public static event Action<float, float> onFrame;

        public static void RunFrame(float deltaTime)
        {
            Device.Dispatch();
            Time.Advance(deltaTime);
            List<MonoBehaviour> behaviours = SnapshotBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_Started && behaviour.m_IsOn && behaviour.IsLiveAndActive())
                {
                    behaviour.m_Started = true;
                    Messages.Send(behaviour, LifeMessage.Start, null);
                }
            }
            Send(behaviours, LifeMessage.Update);
            Coroutine.TickAll();
            RaiseOnFrame(Time.deltaTime, Time.unscaledDeltaTime);
            Send(behaviours, LifeMessage.LateUpdate);
        }

        public static void Quit()
        {
            List<MonoBehaviour> behaviours = SnapshotBehaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Messages.Send(behaviour, LifeMessage.OnApplicationFocus, false);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Messages.Send(behaviour, LifeMessage.OnApplicationPause, true);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Messages.Send(behaviour, LifeMessage.OnApplicationQuit, null);
            }
        }

        // Tests only.
        internal static void ResetAll()
        {
            // OnDestroy may create objects again.
            for (int pass = 0; pass < 10 && GameObject.s_Live.Count > 0; pass++)
            {
                foreach (GameObject go in GameObject.s_Live.ToArray())
                {
                    if ((object)go.transform.parent == null)
                    {
                        Object.Destroy(go);
                    }
                }
                foreach (GameObject go in GameObject.s_Live.ToArray())
                {
                    Object.Destroy(go);
                }
            }
            GameObject.s_Live.Clear();
            Coroutine.StopAll();
            Time.Reset();
            Device.Reset();
            Resources.ClearCache();
            PlayerPrefs.DropCache();
        }

        private static List<MonoBehaviour> SnapshotBehaviours()
        {
            return Object.FindLive<MonoBehaviour>().ToList();
        }

        private static void Send(List<MonoBehaviour> behaviours, LifeMessage message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_Started && behaviour.m_IsOn && behaviour.IsLiveAndActive())
                {
                    Messages.Send(behaviour, message, null);
                }
            }
        }

        private static void RaiseOnFrame(float scaledDelta, float unscaledDelta)
        {
            Action<float, float> handlers = onFrame;
            if (handlers == null)
            {
                return;
            }
            foreach (Action<float, float> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(scaledDelta, unscaledDelta);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception in an Engine.onFrame handler: " + e);
                }
            }
        }
    }
}
