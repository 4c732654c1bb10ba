// Stand-in for DOTween's ShortcutExtensions (small working replacement, not the real library).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = !snapping ? v
                : new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)), endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 position = target.localPosition;
                position.y = y;
                target.localPosition = position;
            }, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.rotation, r => target.rotation = r, endValue, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, duration, () => target.localRotation, r => target.localRotation = r, endValue, mode);
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = Vector3.zero;
            return new Tweener(target, duration,
                () => { },
                p =>
                {
                    Vector3 now = byValue * p;
                    target.localPosition = target.localPosition + (now - applied);
                    applied = now;
                });
        }

        // The tweens of the component, its transform or its game object.
        public static int DOKill(this Component target, bool complete = false)
        {
            bool alive = target != null;
            int count = 0;
            foreach (Tween t in DOTween.m_Tweens.ToArray())
            {
                // Besides tweens whose target is this exact component, this stub also kills tweens
                // whose target is its transform or its game object; the DOTween shortcut matches
                // the given target only.
                if (t.parent == null && t.isActive && t.target != null && (ReferenceEquals(t.target, target)
                    || (alive && (ReferenceEquals(t.target, target.transform) || ReferenceEquals(t.target, target.gameObject)))))
                {
                    t.DoKill(complete);
                    ++count;
                }
            }
            return count;
        }

        internal static Tweener To(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => { start = get(); }, p => set(start + (end - start) * p));
        }

        internal static Tweener To(object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float start = 0f;
            return new Tweener(target, duration, () => { start = get(); }, p => set(start + (end - start) * p));
        }

        // As euler angles; Fast turns each axis at most 180 degrees.
        private static Tweener Rotate(Transform target, float duration, Func<Quaternion> get, Action<Quaternion> set,
            Vector3 end, RotateMode mode)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = get().eulerAngles;
                    change = mode == RotateMode.FastBeyond360 ? end - start
                        : new Vector3(ShortAngle(start.x, end.x), ShortAngle(start.y, end.y), ShortAngle(start.z, end.z));
                },
                p => set(Quaternion.Euler(start + change * p)));
        }

        private static float ShortAngle(float start, float end)
        {
            float change = (end - start) % 360f;
            return change > 180f ? change - 360f : (change < -180f ? change + 360f : change);
        }
    }
}
