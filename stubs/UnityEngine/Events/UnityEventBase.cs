// Stand-in for UnityEngine.Events' UnityEventBase (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Invoke walks a copy, so listeners added during a call wait.
    /// </summary>
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            m_Calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }

        protected Delegate[] GetCallsSnapshot()
        {
            return m_Calls.ToArray();
        }
    }
}
