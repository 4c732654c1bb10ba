// Stand-in for UnityEngine.EventSystems' BaseEventData (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private bool m_Used;

        public BaseEventData()
        {
        }

        // Whether a handler has taken the event.
        public bool used
        {
            get { return m_Used; }
        }

        public void Use()
        {
            m_Used = true;
        }

        public void Reset()
        {
            m_Used = false;
        }
    }
}
