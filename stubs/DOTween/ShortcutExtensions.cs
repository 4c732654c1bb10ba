// Stand-in for DOTween's ShortcutExtensions (small working replacement, not the real library).
using System;
using UnityEngine;

namespace DG.Tweening
{
    // Transform shortcuts. Each tween has the transform as its target and reads its start value when it starts.
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => { start = target.localPosition; },
                p => { target.localPosition = Snap(Lerp(start, endValue, p), snapping); });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = 0f;
            return new Tweener(target, duration,
                () => { start = target.localPosition.y; },
                p =>
                {
                    Vector3 position = target.localPosition;
                    position.y = Snap(start + (endValue - start) * p, snapping);
                    target.localPosition = position;
                });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration,
                () => { start = target.localScale; },
                p => { target.localScale = Lerp(start, endValue, p); });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        // World rotation, interpolated as euler angles and applied with Quaternion.Euler.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.rotation.eulerAngles;
                    change = RotationChange(start, endValue, mode);
                },
                p => { target.rotation = Quaternion.Euler(start + change * p); });
        }

        // Local rotation, interpolated as euler angles and applied with Quaternion.Euler.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            return new Tweener(target, duration,
                () =>
                {
                    start = target.localRotation.eulerAngles;
                    change = RotationChange(start, endValue, mode);
                },
                p => { target.localRotation = Quaternion.Euler(start + change * p); });
        }

        // Adds byValue to the local position bit by bit, so other tweens and code may move the transform meanwhile.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return new Tweener(target, duration,
                () => { applied = Vector3.zero; },
                p =>
                {
                    Vector3 now = Snap(byValue * p, snapping);
                    target.localPosition = target.localPosition + (now - applied);
                    applied = now;
                });
        }

        // Kills the running tweens whose target is this component, its transform or its game object; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            if (ReferenceEquals(target, null))
            {
                return 0;
            }

            object transform = null;
            object gameObject = null;
            if (target != null)
            {
                transform = target.transform;
                gameObject = target.gameObject;
            }

            return DOTween.KillWhere(t => ReferenceEquals(t.target, target)
                || (transform != null && ReferenceEquals(t.target, transform))
                || (gameObject != null && ReferenceEquals(t.target, gameObject)), complete);
        }

        // Fast: each axis takes the short way (at most 180 degrees) to the end angle taken modulo 360.
        // FastBeyond360: the whole difference. WorldAxisAdd / LocalAxisAdd: endValue is added to the start angles.
        private static Vector3 RotationChange(Vector3 start, Vector3 endValue, RotateMode mode)
        {
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                return endValue;
            }

            if (mode == RotateMode.FastBeyond360)
            {
                return endValue - start;
            }

            return new Vector3(ShortAngle(start.x, endValue.x), ShortAngle(start.y, endValue.y), ShortAngle(start.z, endValue.z));
        }

        private static float ShortAngle(float start, float end)
        {
            float change = (end - start) % 360f;
            if (change > 180f)
            {
                change -= 360f;
            }
            else if (change < -180f)
            {
                change += 360f;
            }

            return change;
        }

        private static Vector3 Lerp(Vector3 start, Vector3 end, float p)
        {
            return start + (end - start) * p;
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            if (!snapping)
            {
                return value;
            }

            return new Vector3(Snap(value.x, true), Snap(value.y, true), Snap(value.z, true));
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
