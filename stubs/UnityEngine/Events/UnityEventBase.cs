// Stand-in for UnityEngine.Events' UnityEventBase (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    // The listeners added from code, in the order they were added.
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        public UnityEventBase()
        {
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        // How many listeners are registered.
        internal int listenerCount
        {
            get { return m_Calls.Count; }
        }

        protected void AddCall(Delegate call)
        {
            if (call == null)
            {
                throw new ArgumentNullException("call");
            }

            m_Calls.Add(call);
        }

        // Removes every registration of call.
        protected void RemoveCall(Delegate call)
        {
            if (call == null)
            {
                return;
            }

            m_Calls.RemoveAll(existing => existing.Equals(call));
        }

        // The listeners as they are now, so a listener may add or remove listeners while the event runs.
        protected Delegate[] GetCallsSnapshot()
        {
            return m_Calls.ToArray();
        }
    }
}
