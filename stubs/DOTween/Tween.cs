// Stand-in for DOTween's Tween (small working replacement, not the real library).
using System;
using UnityEngine;

namespace DG.Tweening
{
    // Created playing, driven by DOTween (or its Sequence): the delay once, then the loops.
    public abstract class Tween
    {
        private bool m_Started;
        private int m_Loop;
        private float m_Clock;
        private bool m_NestedCompleted;

        protected float m_Duration;

        protected Tween()
        {
            DOTween.m_Tweens.Add(this);
        }

        internal object target { get; set; }

        internal float delay { get; set; }

        internal int loops { get; set; } = 1;

        /// <summary>
        /// Only Yoyo is told apart in this stub, and any other value, including the default 0,
        /// plays as a restart, so DOTween's Incremental loops are not reproduced.
        /// </summary>
        internal LoopType loopType { get; set; }

        internal bool isIndependentUpdate { get; set; }

        internal TweenCallback onComplete { get; set; }

        internal Sequence parent { get; set; }

        internal bool isActive { get; private set; } = true;

        internal float nestedSpan { get { return delay + m_Duration * (loops < 0 ? 1 : loops); } }

        internal virtual bool IsTargetDestroyed()
        {
            return target is UnityEngine.Object && (UnityEngine.Object)target == null;
        }

        // A destroyed target ends the tween silently.
        internal void Update(float scaledDelta, float unscaledDelta)
        {
            if (IsTargetDestroyed())
            {
                isActive = false;
                return;
            }
            m_Clock += isIndependentUpdate ? unscaledDelta : scaledDelta;
            if (Goto(m_Clock, loops))
            {
                isActive = false;
                FireOnComplete();
            }
        }

        internal void GotoNested(float time)
        {
            bool complete = Goto(time, loops < 0 ? 1 : loops);
            bool fire = complete && !m_NestedCompleted;
            m_NestedCompleted = complete;
            if (fire)
            {
                FireOnComplete();
            }
        }

        // complete: jump to the end (of this loop if endless) and fire OnComplete.
        internal void DoKill(bool complete)
        {
            if (!isActive || parent != null)
            {
                return;
            }
            isActive = false;
            if (complete && !IsTargetDestroyed())
            {
                int count = loops < 0 ? m_Loop + 1 : loops;
                Goto(delay + m_Duration * count, count);
                FireOnComplete();
            }
        }

        private bool Goto(float clock, int loops)
        {
            if (!m_Started)
            {
                if (clock < delay)
                {
                    return false;
                }
                m_Started = true;
                Startup();
            }
            float local = Math.Max(0f, clock - delay);
            int loop = Math.Max(loops, 1) - 1;
            float position = 0f;
            bool complete = true;
            if (m_Duration > 0f)
            {
                loop = (int)Math.Floor(local / m_Duration);
                position = local - loop * m_Duration;
                complete = loops >= 0 && loop >= loops;
                if (complete)
                {
                    loop = loops - 1;
                    position = m_Duration;
                }
            }
            m_Loop = Math.Min(m_Loop, loop);
            while (m_Loop < loop)
            {
                ApplyAt(m_Loop, m_Duration);
                m_Loop++;
                OnLoopStart();
            }
            ApplyAt(loop, position);
            return complete;
        }

        private void FireOnComplete()
        {
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween: an error in an OnComplete callback: " + e);
            }
        }

        protected float LoopPosition(int loop, float position)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? m_Duration - position : position;
        }

        // Once, when the delay is over.
        protected virtual void Startup()
        {
        }

        protected abstract void ApplyAt(int loop, float position);

        protected virtual void OnLoopStart()
        {
        }
    }
}
