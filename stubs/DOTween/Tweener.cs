// Stand-in for DOTween's Tweener (small working replacement, not the real library).
using System;

namespace DG.Tweening
{
    // readStart runs when the delay is over; apply shows an eased progress (0 = start, 1 = end).
    public class Tweener : Tween
    {
        private readonly Action m_ReadStart;
        private readonly Action<float> m_Apply;

        internal Tweener(object target, float duration, Action readStart, Action<float> apply)
        {
            this.target = target;
            m_Duration = duration;
            m_ReadStart = readStart;
            m_Apply = apply;
        }

        internal Ease ease { get; set; }

        protected override void Startup()
        {
            m_ReadStart();
        }

        protected override void ApplyAt(int loop, float position)
        {
            m_Apply(Evaluate(ease, m_Duration <= 0f ? 1f : LoopPosition(loop, position) / m_Duration));
        }

        private static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f || t >= 1f)
            {
                return t <= 0f ? 0f : 1f;
            }
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InOutCubic:
                    float u = 2f * t - 2f;
                    return t < 0.5f ? 4f * t * t * t : 0.5f * u * u * u + 1f;
                default:
                    // No ease set: the real library's default, OutQuad.
                    return -t * (t - 2f);
            }
        }
    }
}
