using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Small UI tweens. loops: -1 for ever, else the number of cycles (each there and back).
    /// Starting an effect again on the same target replaces the running one.
    /// </summary>
    public static class Anim
    {
        private const float BUTTON_EFFECT_SCALE = 1.1f;

        // Where a jumping target rests, so that restarting a jump does not start from mid-air.
        private static readonly Dictionary<Transform, float> m_JumpBaseY = new Dictionary<Transform, float>();

        /// <summary>
        /// Pulses the target's scale from 1 to 1.1 and back.
        /// </summary>
        public static void PlayButtonEffect(Transform target, float duration, int loops)
        {
            if (target == null)
            {
                return;
            }

            target.DOKill();
            target.localScale = Vector3.one;
            target.DOScale(BUTTON_EFFECT_SCALE, duration).SetEase(Ease.InOutQuad).SetLoops(ToYoyoLoops(loops), LoopType.Yoyo);
        }

        /// <summary>
        /// Moves the target up by height and back down.
        /// </summary>
        public static void PlayJumpEffect(Transform target, float height, float duration, int loops)
        {
            if (target == null)
            {
                return;
            }

            target.DOKill();
            float baseY = GetJumpBaseY(target);
            Vector3 position = target.localPosition;
            target.localPosition = new Vector3(position.x, baseY, position.z);
            target.DOLocalMoveY(baseY + height, duration).SetEase(Ease.OutQuad).SetLoops(ToYoyoLoops(loops), LoopType.Yoyo);
        }

        /// <summary>
        /// Fades the target (its CanvasGroup, else its Image) out and in again: a blink that keeps going.
        /// </summary>
        public static void PlayFadeOutEffect(Transform target, float duration)
        {
            if (target == null)
            {
                return;
            }

            CanvasGroup group = target.GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.DOKill();
                group.DOFade(0f, duration).SetLoops(-1, LoopType.Yoyo);
                return;
            }

            Image image = target.GetComponent<Image>();
            if (image != null)
            {
                image.DOKill();
                image.DOFade(0f, duration).SetLoops(-1, LoopType.Yoyo);
                return;
            }

            Log.w("Anim.PlayFadeOutEffect: " + target.name + " has no CanvasGroup or Image to fade");
        }

        /// <summary>
        /// Stops every effect on the target where it stands.
        /// </summary>
        public static void Kill(Transform target)
        {
            if (target == null)
            {
                return;
            }

            target.DOKill();
            CanvasGroup group = target.GetComponent<CanvasGroup>();
            if (group != null)
            {
                group.DOKill();
            }
            Image image = target.GetComponent<Image>();
            if (image != null)
            {
                image.DOKill();
            }
            m_JumpBaseY.Remove(target);
        }

        // A cycle is there and back: two yoyo loops.
        private static int ToYoyoLoops(int loops)
        {
            return loops < 0 ? -1 : loops * 2;
        }

        private static float GetJumpBaseY(Transform target)
        {
            float baseY;
            if (m_JumpBaseY.TryGetValue(target, out baseY))
            {
                return baseY;
            }

            List<Transform> gone = new List<Transform>();
            foreach (Transform key in m_JumpBaseY.Keys)
            {
                if (key == null)
                {
                    gone.Add(key);
                }
            }
            for (int i = 0; i < gone.Count; ++i)
            {
                m_JumpBaseY.Remove(gone[i]);
            }

            baseY = target.localPosition.y;
            m_JumpBaseY.Add(target, baseY);
            return baseY;
        }
    }
}
