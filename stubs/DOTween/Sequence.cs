// Stand-in for DOTween's Sequence (small working replacement, not the real library).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    // Plays its tweens one after another on its own clock.
    public class Sequence : Tween
    {
        private readonly List<Tween> m_Tweens = new List<Tween>();
        private readonly List<float> m_StartTimes = new List<float>();
        private float m_Position;

        internal Sequence()
        {
        }

        /// <summary>
        /// Tweens are only appended end to end here, each starting where the previous span ends;
        /// nothing places one at a chosen time or alongside another, as DOTween's Insert and Join
        /// do.
        /// </summary>
        internal void AddTween(Tween tween)
        {
            tween.parent = this;
            m_Tweens.Add(tween);
            m_StartTimes.Add(m_Duration);
            m_Duration += tween.nestedSpan;
        }

        internal void AddInterval(float interval)
        {
            m_Duration += Math.Max(0f, interval);
        }

        internal override bool IsTargetDestroyed()
        {
            return base.IsTargetDestroyed() || m_Tweens.Exists(t => t.IsTargetDestroyed());
        }

        protected override void ApplyAt(int loop, float position)
        {
            GotoPosition(LoopPosition(loop, position));
        }

        protected override void OnLoopStart()
        {
            // Restart rewinds the nested tweens, last first.
            if (loopType != LoopType.Yoyo)
            {
                GotoPosition(0f);
            }
        }

        private void GotoPosition(float position)
        {
            float low = Math.Min(m_Position, position);
            float high = Math.Max(m_Position, position);
            bool forward = position >= m_Position;
            m_Position = position;
            for (int n = 0; n < m_Tweens.Count; ++n)
            {
                int i = forward ? n : m_Tweens.Count - 1 - n;
                float start = m_StartTimes[i];
                float end = start + m_Tweens[i].nestedSpan;
                if (start <= high && end >= low)
                {
                    m_Tweens[i].GotoNested(Math.Min(Math.Max(position - start, 0f), end - start));
                }
            }
        }
    }
}
