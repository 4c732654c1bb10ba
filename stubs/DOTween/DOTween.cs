// Stand-in for DOTween's DOTween class (small working replacement, not the real library).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // Advances the top-level tweens once a frame; a failing tween is killed.
    public static class DOTween
    {
        internal static readonly List<Tween> m_Tweens = new List<Tween>();

        static DOTween()
        {
            Engine.onFrame += OnFrame;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        private static void OnFrame(float scaledDelta, float unscaledDelta)
        {
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (tween.parent == null && tween.isActive)
                {
                    try
                    {
                        tween.Update(scaledDelta, unscaledDelta);
                    }
                    catch (Exception e)
                    {
                        tween.DoKill(false);
                        Debug.LogError("DOTween: a tween failed and was killed: " + e);
                    }
                }
            }
            m_Tweens.RemoveAll(t => t.parent != null || !t.isActive);
        }
    }
}
