// Stand-in for UnityEngine's WaitForSecondsRealtime (engine stand-in, not the real engine).
using System.Collections;

namespace UnityEngine
{
    // Unscaled time; run as a nested routine.
    public class WaitForSecondsRealtime : IEnumerator
    {
        private readonly float m_Seconds;
        private float m_WaitUntilTime = -1f;

        public WaitForSecondsRealtime(float time)
        {
            m_Seconds = time;
        }

        public object Current { get { return null; } }

        /// <summary>
        /// Unlike Unity, where this class is a CustomYieldInstruction, here it implements
        /// IEnumerator directly.
        /// </summary>
        public bool MoveNext()
        {
            if (m_WaitUntilTime < 0f)
            {
                m_WaitUntilTime = Time.realtimeSinceStartup + m_Seconds;
            }
            if (Time.realtimeSinceStartup < m_WaitUntilTime)
            {
                return true;
            }
            m_WaitUntilTime = -1f;
            return false;
        }

        public void Reset()
        {
            m_WaitUntilTime = -1f;
        }
    }
}
