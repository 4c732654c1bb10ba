// Stand-in for UnityEngine's MonoBehaviour (engine stand-in, not the real engine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SyncState keeps messages in step with the object: when inactive or dying, coroutines stop
    /// and OnDisable follows if it was on; when live, Awake comes once, then OnEnable or OnDisable
    /// as enabled changes; OnDestroy needs Awake first.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_IsOn;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        internal bool IsLiveAndActive()
        {
            return (object)m_GameObject != null && m_GameObject.m_Live && !m_Destroyed && !m_Destroying
                && !m_GameObject.m_Destroying && m_GameObject.activeInHierarchy;
        }

        internal void SyncState()
        {
            if (!IsLiveAndActive())
            {
                StopAllCoroutines();
                if (m_IsOn)
                {
                    m_IsOn = false;
                    Messages.Send(this, LifeMessage.OnDisable, null);
                }
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                Messages.Send(this, LifeMessage.Awake, null);
            }
            bool shouldBeOn = m_Enabled && IsLiveAndActive();
            if (shouldBeOn && !m_IsOn)
            {
                m_IsOn = true;
                Messages.Send(this, LifeMessage.OnEnable, null);
            }
            else if (!shouldBeOn && m_IsOn)
            {
                m_IsOn = false;
                Messages.Send(this, LifeMessage.OnDisable, null);
            }
        }

        internal void SendDestroy()
        {
            StopAllCoroutines();
            if (m_Awoken)
            {
                m_Awoken = false;
                Messages.Send(this, LifeMessage.OnDestroy, null);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null.");
                return null;
            }
            if (!IsLiveAndActive())
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            m_Coroutines.Add(coroutine);
            Coroutine.s_Running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines.ToArray())
            {
                coroutine.Stop();
            }
        }
    }
}
