// Stand-in for UnityEngine's Behaviour (engine stand-in, not the real engine).
namespace UnityEngine
{
    /// <summary>
    /// Changing enabled resyncs life-cycle messages only for MonoBehaviours on live objects.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if ((object)behaviour != null && (object)m_GameObject != null && m_GameObject.m_Live)
                {
                    behaviour.SyncState();
                }
            }
        }
    }
}
