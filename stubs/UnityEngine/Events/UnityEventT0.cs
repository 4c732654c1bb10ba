// Stand-in for UnityEngine.Events' UnityEvent<T0> (engine stand-in, not the real engine).
using System;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            Delegate[] calls = GetCallsSnapshot();
            for (int i = 0; i < calls.Length; i++)
            {
                ((UnityAction<T0>)calls[i])(arg0);
            }
        }
    }
}
