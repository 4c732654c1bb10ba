// Stand-in for DOTween's Sequence (small working replacement, not the real library).
using System.Collections.Generic;

namespace DG.Tweening
{
    // Plays its appended tweens one after another on its own clock; AppendInterval leaves a wait.
    // Appended tweens are driven only by the sequence. Its delay is waited once, before the first loop.
    public class Sequence : Tween
    {
        private readonly List<Tween> m_Tweens = new List<Tween>();
        private readonly List<float> m_StartTimes = new List<float>();
        private float m_Position;

        internal Sequence()
        {
        }

        internal void AddTween(Tween tween)
        {
            if (tween == null || !tween.isActive || tween.parent != null || tween == this)
            {
                return;
            }

            tween.parent = this;
            m_Tweens.Add(tween);
            m_StartTimes.Add(m_Duration);
            m_Duration += tween.nestedSpan;
        }

        internal void AddInterval(float interval)
        {
            if (interval > 0f)
            {
                m_Duration += interval;
            }
        }

        internal override bool IsTargetDestroyed()
        {
            if (base.IsTargetDestroyed())
            {
                return true;
            }

            for (int i = 0; i < m_Tweens.Count; ++i)
            {
                if (m_Tweens[i].IsTargetDestroyed())
                {
                    return true;
                }
            }

            return false;
        }

        protected override void Startup()
        {
            // Nested tweens read their start values when the sequence reaches them.
            m_Position = 0f;
        }

        protected override void ApplyAt(int loop, float position)
        {
            GotoPosition(LoopPosition(loop, position));
        }

        protected override void OnLoopStart()
        {
            // Yoyo and the other loop types go on from where the last loop ended; Restart rewinds the nested tweens
            // (last first), so each one starts again from its start value.
            if (loopType != LoopType.Yoyo)
            {
                GotoPosition(0f);
            }
        }

        // Moves from the last position to the new one, updating in order every nested tween whose span
        // the move touches (forwards first to last, backwards last to first).
        private void GotoPosition(float position)
        {
            float from = m_Position;
            m_Position = position;
            if (position >= from)
            {
                for (int i = 0; i < m_Tweens.Count; ++i)
                {
                    MoveNested(i, from, position);
                }
            }
            else
            {
                for (int i = m_Tweens.Count - 1; i >= 0; --i)
                {
                    MoveNested(i, position, from);
                }
            }
        }

        private void MoveNested(int index, float low, float high)
        {
            Tween tween = m_Tweens[index];
            float start = m_StartTimes[index];
            float end = start + tween.nestedSpan;
            if (start > high || end < low)
            {
                return;
            }

            float time = m_Position - start;
            if (time < 0f)
            {
                time = 0f;
            }
            else if (time > end - start)
            {
                time = end - start;
            }

            tween.GotoNested(time);
        }
    }
}
