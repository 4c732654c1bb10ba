// Stand-in for UnityEngine.Events' UnityEventBase (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Calls = new List<Delegate>();

        protected void AddCall(Delegate call)
        {
            if (call == null)
            {
                throw new ArgumentNullException("call");
            }
            m_Calls.Add(call);
        }

        protected Delegate[] GetCallsSnapshot()
        {
            return m_Calls.ToArray();
        }
    }
}
