// Stand-in for UnityEngine.Events' UnityEvent<T0> (engine stand-in, not the real engine).
namespace UnityEngine.Events
{
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddCall(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in GetCallsSnapshot())
            {
                call(arg0);
            }
        }
    }
}
