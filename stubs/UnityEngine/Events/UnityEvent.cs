// Stand-in for UnityEngine.Events' UnityEvent (engine stand-in, not the real engine).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            Delegate[] calls = GetCallsSnapshot();
            for (int i = 0; i < calls.Length; i++)
            {
                ((UnityAction)calls[i])();
            }
        }
    }
}
