using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Int-keyed events. Keys may be any enum or int; they are converted with Convert.ToInt32, so
    /// two enums with the same value share a key.
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private readonly Dictionary<int, List<OnEvent>> m_ListenerMap = new Dictionary<int, List<OnEvent>>();

        public EventSystem()
        {
        }

        /// <summary>
        /// A handler registered twice for the same key is kept once.
        /// </summary>
        public void Register<T>(T key, OnEvent fun)
        {
            if (fun == null)
            {
                return;
            }

            int id = Convert.ToInt32(key);
            List<OnEvent> listeners;
            if (!m_ListenerMap.TryGetValue(id, out listeners))
            {
                listeners = new List<OnEvent>();
                m_ListenerMap.Add(id, listeners);
            }

            if (!listeners.Contains(fun))
            {
                listeners.Add(fun);
            }
        }

        public void UnRegister<T>(T key, OnEvent fun)
        {
            if (fun == null)
            {
                return;
            }

            List<OnEvent> listeners;
            if (m_ListenerMap.TryGetValue(Convert.ToInt32(key), out listeners))
            {
                listeners.Remove(fun);
            }
        }

        /// <summary>
        /// Calls the handlers registered at the time of sending, in registration order. Handlers
        /// added or removed by a handler take effect from the next Send.
        /// </summary>
        public void Send<T>(T key, params object[] param)
        {
            int id = Convert.ToInt32(key);
            List<OnEvent> listeners;
            if (!m_ListenerMap.TryGetValue(id, out listeners) || listeners.Count == 0)
            {
                return;
            }

            OnEvent[] snapshot = listeners.ToArray();
            for (int i = 0; i < snapshot.Length; ++i)
            {
                snapshot[i](id, param);
            }
        }
    }
}
