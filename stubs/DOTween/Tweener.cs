// Stand-in for DOTween's Tweener (small working replacement, not the real library).
using System;

namespace DG.Tweening
{
    // A tween of one value. The shortcut that creates it hands over two actions: one that reads the start value
    // (run once, when the delay is over) and one that shows the value at an eased progress (0 = start, 1 = end;
    // beyond 1 for OutBack and for later loops of an Incremental tween).
    public class Tweener : Tween
    {
        private readonly Action m_ReadStart;
        private readonly Action<float> m_Apply;
        private Ease m_Ease = Ease.Unset;

        internal Tweener(object target, float duration, Action readStart, Action<float> apply)
        {
            this.target = target;
            m_Duration = duration;
            m_ReadStart = readStart;
            m_Apply = apply;
        }

        internal Ease ease
        {
            get { return m_Ease; }
            set { m_Ease = value; }
        }

        protected override void Startup()
        {
            m_ReadStart();
        }

        protected override void ApplyAt(int loop, float position)
        {
            float linear = m_Duration <= 0f ? 1f : LoopPosition(loop, position) / m_Duration;
            float progress = Evaluate(m_Ease, linear);
            if (loopType == LoopType.Incremental)
            {
                progress += loop;
            }

            m_Apply(progress);
        }

        protected override void OnLoopStart()
        {
            // Restart needs nothing: the next ApplyAt shows the loop's start again from the stored start value.
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }

            if (t >= 1f)
            {
                return 1f;
            }

            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    if (t < 0.5f)
                    {
                        return 2f * t * t;
                    }

                    return 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                {
                    float u = t - 1f;
                    return u * u * u + 1f;
                }
                case Ease.InOutCubic:
                    if (t < 0.5f)
                    {
                        return 4f * t * t * t;
                    }
                    else
                    {
                        float u = 2f * t - 2f;
                        return 0.5f * u * u * u + 1f;
                    }
                case Ease.OutBack:
                {
                    const float overshoot = 1.70158f;
                    float u = t - 1f;
                    return u * u * ((overshoot + 1f) * u + overshoot) + 1f;
                }
                default:
                    // Ease.Unset and Ease.OutQuad: the real library's default ease is OutQuad.
                    return -t * (t - 2f);
            }
        }
    }
}
