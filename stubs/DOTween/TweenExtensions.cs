// Stand-in for DOTween's TweenExtensions (small working replacement, not the real library).
namespace DG.Tweening
{
    // Control of a created tween. Tweens inside a Sequence are controlled through the sequence.
    public static class TweenExtensions
    {
        // Stops the tween for good; complete = true first jumps to the end and fires OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null)
            {
                t.DoKill(complete);
            }
        }

        // Tweens and sequences are created playing (as in the real library) and this stand-in has no pause,
        // so a Play call finds the tween already running (or over) and leaves it so.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        // Jumps to the end, fires OnComplete and ends the tween.
        public static void Complete(this Tween t)
        {
            if (t != null)
            {
                t.DoComplete();
            }
        }
    }
}
