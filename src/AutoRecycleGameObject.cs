/*
 * Returns its game object to the pool a set delay after it is enabled, using a scaled-time timer
 * from the Timer singleton; setting delayTime restarts the countdown and disabling cancels it.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class AutoRecycleGameObject : MonoBehaviour
	{
		[SerializeField]
		private float m_DelayTime = 1f;

		private int m_Timer = -1;

		public float delayTime
		{
			get
			{
				return m_DelayTime;
			}
			set
			{
				m_DelayTime = value;
				StartTimer();
			}
		}

		private void OnEnable()
		{
			StartTimer();
		}

		private void StartTimer()
		{
			if (m_Timer > 0)
			{
				CancelTimer();
			}
			m_Timer = TMonoSingleton<Timer>.S.Post2Scale(OnTimerTick, m_DelayTime);
		}

		private void OnTimerTick(int tick)
		{
			CancelTimer();
			TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
		}

		private void OnDisable()
		{
			CancelTimer();
		}

		private void CancelTimer()
		{
			// The Timer is only called while isApplicationQuit is false and a timer is pending;
			// resetting m_Timer to -1 makes repeated cancels do nothing.
			if (!MonoSingleton.isApplicationQuit && m_Timer > 0)
			{
				TMonoSingleton<Timer>.S.Cancel(m_Timer);
				m_Timer = -1;
			}
		}
	}
}
