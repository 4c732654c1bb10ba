// Stand-in for DOTween's TweenSettingsExtensions (small working replacement, not the real library).
namespace DG.Tweening
{
    // Settings are read when the tween runs, so they may be chained in any order right after creation.
    public static class TweenSettingsExtensions
    {
        // Ease.Unset keeps the default ease (OutQuad). A Sequence has no ease of its own: its tweens keep theirs.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            Tweener tweener = t as Tweener;
            if (tweener != null)
            {
                tweener.ease = ease;
            }

            return t;
        }

        // Waits this long (once, not per loop) before the tween starts and reads its start value.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null)
            {
                t.delay = delay < 0f ? 0f : delay;
            }

            return t;
        }

        // loops: how many times it plays (-1 for ever), restarting each time.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null)
            {
                t.loops = NormalizeLoops(loops);
            }

            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loops = NormalizeLoops(loops);
                t.loopType = loopType;
            }

            return t;
        }

        // isIndependentUpdate: true runs on unscaled time (it goes on while Time.timeScale is 0).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.isIndependentUpdate = isIndependentUpdate;
            }

            return t;
        }

        // Called once, after the last loop (not when the tween is killed without completing).
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }

            return t;
        }

        // Adds the tween at the end of the sequence; from now on the sequence drives it.
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null)
            {
                s.AddTween(t);
            }

            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
            {
                s.AddInterval(interval);
            }

            return s;
        }

        private static int NormalizeLoops(int loops)
        {
            if (loops < 0)
            {
                return -1;
            }

            return loops == 0 ? 1 : loops;
        }
    }
}
