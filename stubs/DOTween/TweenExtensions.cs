// Stand-in for DOTween's TweenExtensions (small working replacement, not the real library).
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.DoKill(false);
            }
        }

        // Tweens are created playing and never paused.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
