// Stand-in for DOTween's Tween (small working replacement, not the real library).
using System;
using UnityEngine;

namespace DG.Tweening
{
    // Base of Tweener and Sequence. A tween is created playing and is driven by DOTween from Engine.onFrame
    // (or by its Sequence when appended to one). Its clock runs through the delay once, then through its loops.
    public abstract class Tween
    {
        private object m_Target;
        private float m_Delay;
        private int m_Loops = 1;
        private LoopType m_LoopType = LoopType.Restart;
        private bool m_IsIndependentUpdate;
        private TweenCallback m_OnComplete;
        private Sequence m_Parent;
        private bool m_IsActive = true;
        private bool m_Started;
        private int m_Loop;
        private float m_Clock;
        private bool m_NestedCompleted;

        protected float m_Duration;

        protected Tween()
        {
            DOTween.Add(this);
        }

        internal object target
        {
            get { return m_Target; }
            set { m_Target = value; }
        }

        internal float delay
        {
            get { return m_Delay; }
            set { m_Delay = value; }
        }

        internal int loops
        {
            get { return m_Loops; }
            set { m_Loops = value; }
        }

        internal LoopType loopType
        {
            get { return m_LoopType; }
            set { m_LoopType = value; }
        }

        internal bool isIndependentUpdate
        {
            get { return m_IsIndependentUpdate; }
            set { m_IsIndependentUpdate = value; }
        }

        internal TweenCallback onComplete
        {
            get { return m_OnComplete; }
            set { m_OnComplete = value; }
        }

        internal Sequence parent
        {
            get { return m_Parent; }
            set { m_Parent = value; }
        }

        internal bool isActive
        {
            get { return m_IsActive; }
        }

        // Delay plus all loops, as a Sequence lays the tween out (infinite loops count as one there).
        internal float nestedSpan
        {
            get { return m_Delay + m_Duration * (m_Loops < 0 ? 1 : m_Loops); }
        }

        // True when the target (or, for a Sequence, a nested tween's target) is a destroyed engine object.
        internal virtual bool IsTargetDestroyed()
        {
            UnityEngine.Object obj = m_Target as UnityEngine.Object;
            return !ReferenceEquals(obj, null) && obj == null;
        }

        // One frame of a top-level tween: a destroyed target ends it silently; past its last loop it completes.
        internal void Update(float scaledDelta, float unscaledDelta)
        {
            if (!m_IsActive)
            {
                return;
            }

            if (IsTargetDestroyed())
            {
                m_IsActive = false;
                return;
            }

            m_Clock += m_IsIndependentUpdate ? unscaledDelta : scaledDelta;
            if (Goto(m_Clock, m_Loops))
            {
                m_IsActive = false;
                FireOnComplete();
            }
        }

        // Driven by the parent Sequence: time is the position inside the sequence's span for this tween.
        internal void GotoNested(float time)
        {
            bool complete = Goto(time, m_Loops < 0 ? 1 : m_Loops);
            if (complete && !m_NestedCompleted)
            {
                m_NestedCompleted = true;
                FireOnComplete();
            }
            else if (!complete)
            {
                m_NestedCompleted = false;
            }
        }

        internal void DoKill(bool complete)
        {
            if (!m_IsActive || m_Parent != null)
            {
                return;
            }

            if (complete)
            {
                DoComplete();
                return;
            }

            m_IsActive = false;
        }

        // Jumps to the end (the end of the current loop for infinite loops), then fires OnComplete and ends the tween.
        internal void DoComplete()
        {
            if (!m_IsActive || m_Parent != null)
            {
                return;
            }

            m_IsActive = false;
            if (IsTargetDestroyed())
            {
                return;
            }

            int loops = m_Loops < 0 ? m_Loop + 1 : m_Loops;
            Goto(m_Delay + m_Duration * loops, loops);
            FireOnComplete();
        }

        // Moves the tween to the given clock (delay included). Returns true when the clock is past the last loop.
        private bool Goto(float clock, int loops)
        {
            if (!m_Started && clock < m_Delay)
            {
                return false;
            }

            if (!m_Started)
            {
                m_Started = true;
                Startup();
            }

            float local = Math.Max(0f, clock - m_Delay);
            int loop;
            float position;
            bool complete = false;
            if (m_Duration <= 0f)
            {
                loop = Math.Max(loops, 1) - 1;
                position = 0f;
                complete = true;
            }
            else
            {
                loop = (int)Math.Floor(local / m_Duration);
                position = local - loop * m_Duration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    position = m_Duration;
                    complete = true;
                }
            }

            if (loop < m_Loop)
            {
                m_Loop = loop;
            }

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
            if (m_OnComplete == null)
            {
                return;
            }

            try
            {
                m_OnComplete();
            }
            catch (Exception e)
            {
                Debug.LogError("DOTween: an error in an OnComplete callback: " + e);
            }
        }

        // Maps the linear position inside a loop to the position to show (Yoyo runs odd loops backwards).
        protected float LoopPosition(int loop, float position)
        {
            if (m_LoopType == LoopType.Yoyo && loop % 2 == 1)
            {
                return m_Duration - position;
            }

            return position;
        }

        // Called once, when the delay is over: a Tweener reads its start value here.
        protected abstract void Startup();

        // Shows the tween at the given loop and position inside that loop (0..duration).
        protected abstract void ApplyAt(int loop, float position);

        // Called when a new loop begins.
        protected abstract void OnLoopStart();
    }
}
