// Stand-in for DOTween's DOTweenModuleUI (small working replacement, not the real library).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens an Image's color or alpha, or a CanvasGroup's alpha, toward an end value over a
    /// duration.
    /// </summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = endValue;
            return new Tweener(target, duration,
                () => { start = target.color; },
                p => { target.color = Color.LerpUnclamped(start, endValue, p); });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color.a, a =>
            {
                Color color = target.color;
                color.a = a;
                target.color = color;
            }, endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }
    }
}
