// Stand-in for DOTween's DOTweenModuleUI (small working replacement, not the real library).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    // UI shortcuts: the tween's target is the Image or CanvasGroup itself.
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = endValue;
            return new Tweener(target, duration,
                () => { start = target.color; },
                p => { target.color = Lerp(start, endValue, p); });
        }

        // Fades the image's alpha only; the colour channels stay as they are.
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => { start = target.color.a; },
                p =>
                {
                    Color color = target.color;
                    color.a = start + (endValue - start) * p;
                    target.color = color;
                });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => { start = target.alpha; },
                p => { target.alpha = start + (endValue - start) * p; });
        }

        private static Color Lerp(Color start, Color end, float p)
        {
            return new Color(start.r + (end.r - start.r) * p, start.g + (end.g - start.g) * p,
                start.b + (end.b - start.b) * p, start.a + (end.a - start.a) * p);
        }
    }
}
