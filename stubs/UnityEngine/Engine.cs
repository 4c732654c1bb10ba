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

        /// <summary>
        /// Runs no FixedUpdate or physics step, unlike Unity's player loop.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Device.Dispatch();
            Time.Advance(deltaTime);
            List<MonoBehaviour> behaviours = Object.FindLive<MonoBehaviour>().ToList();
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
            List<MonoBehaviour> behaviours = Object.FindLive<MonoBehaviour>().ToList();
            behaviours.ForEach(b => Messages.Send(b, LifeMessage.OnApplicationFocus, false));
            behaviours.ForEach(b => Messages.Send(b, LifeMessage.OnApplicationPause, true));
            // Nothing is disabled or destroyed afterwards, whereas Unity follows OnApplicationQuit
            // with OnDisable and OnDestroy.
            behaviours.ForEach(b => Messages.Send(b, LifeMessage.OnApplicationQuit, null));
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
            foreach (Action<float, float> handler in onFrame?.GetInvocationList() ?? new Delegate[0])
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
