// Stand-in for UnityEngine.Events' UnityEvent (engine stand-in, not the real engine).
namespace UnityEngine.Events
{
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            AddCall(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in GetCallsSnapshot())
            {
                call();
            }
        }
    }
}
