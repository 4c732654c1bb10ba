/*
 * Pooled effect that follows a target's position, multiplied per axis and shifted by an offset. It
 * returns itself to the object pool after a delay. The timer starts on enable and again whenever
 * delayTime is set. Disabling the effect or resetting it from the pool cancels any timer that is
 * pending.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class SkillEffect : MonoBehaviour, ICacheAble
    {
        [SerializeField] private Transform m_Target;
        [SerializeField] private Vector3 m_Offset;
        [SerializeField] private float m_DelayTime = 1;
        private bool m_CacheFlag;
        [SerializeField] private Vector3 m_Axis = new Vector3(1, 1, 1);
        
        /// <summary>
        /// A value of -1 means no timer is pending. Only a positive id is cancelled.
        /// </summary>
        private int m_Timer = -1;

        public float delayTime
        {
            get { return m_DelayTime; }

            set
            {
                m_DelayTime = value;
                StartTimer();
            }
        }

        public Transform target
        {
            get { return m_Target; }

            set
            {
                m_Target = value;
                // Calling LateUpdate here moves the effect onto the new target at once, instead of
                // waiting for the next frame.
                LateUpdate();
            }
        }

        public bool cacheFlag
        {
            get { return m_CacheFlag; }

            set { m_CacheFlag = value; }
        }

        private void LateUpdate()
        {
            if (m_Target == null)
            {
                return;
            }

            Vector3 pos = m_Target.position;
            // For example, a target at (2,3,5) with axis (1,1,0) and offset (0,0,-1) places the
            // effect at (2,3,-1).
            transform.position = new Vector3(pos.x * m_Axis.x, pos.y * m_Axis.y, pos.z * m_Axis.z) + m_Offset;
        }

        private void OnEnable()
        {
            StartTimer();
        }

        private void StartTimer()
        {
            // Cancels any earlier timer first, so that setting delayTime twice leaves only the
            // newest timer running.
            if (m_Timer > 0)
            {
                CancelTimer();
            }

            // With a delay of 0 or less, the effect stays alive until something else recycles it.
            if (m_DelayTime > 0)
            {
                m_Timer = TMonoSingleton<Timer>.S.Post2Scale(OnTimerTick, m_DelayTime);
            }
        }

        private void OnTimerTick(int tick)
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }

        private void OnDisable()
        {
            CancelTimer();
        }

        private void CancelTimer()
        {
            // No timer is cancelled while the application is quitting.
            if (MonoSingleton.isApplicationQuit)
            {
                return;
            }

            if (m_Timer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_Timer);
                m_Timer = -1;
            }
        }

        public void OnCacheReset()
        {
            m_Target = null;
            CancelTimer();
        }
    }
}
