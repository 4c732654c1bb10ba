// Stand-in for DOTween's DOTween class (small working replacement, not the real library).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    // Keeps the running top-level tweens and advances them once a frame from Engine.onFrame
    // (scaled delta, or unscaled delta for tweens with SetUpdate(true)). A tween created during a frame's
    // tween update first moves in the next frame.
    public static class DOTween
    {
        private static readonly List<Tween> m_Tweens = new List<Tween>();
        private static readonly List<Tween> m_Running = new List<Tween>();

        static DOTween()
        {
            Engine.onFrame += OnFrame;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween tween)
        {
            m_Tweens.Add(tween);
        }

        internal static int KillWhere(Predicate<Tween> match, bool complete)
        {
            int count = 0;
            Tween[] tweens = m_Tweens.ToArray();
            for (int i = 0; i < tweens.Length; ++i)
            {
                Tween tween = tweens[i];
                if (tween.parent == null && tween.isActive && match(tween))
                {
                    tween.DoKill(complete);
                    ++count;
                }
            }

            return count;
        }

        private static void OnFrame(float scaledDelta, float unscaledDelta)
        {
            m_Running.Clear();
            m_Running.AddRange(m_Tweens);
            for (int i = 0; i < m_Running.Count; ++i)
            {
                Tween tween = m_Running[i];
                if (tween.parent == null && tween.isActive)
                {
                    try
                    {
                        tween.Update(scaledDelta, unscaledDelta);
                    }
                    catch (Exception e)
                    {
                        // As the real library's safe mode: a tween that fails is killed, the others go on.
                        tween.DoKill(false);
                        Debug.LogError("DOTween: a tween failed and was killed: " + e);
                    }
                }
            }

            m_Running.Clear();
            m_Tweens.RemoveAll(t => t.parent != null || !t.isActive);
        }
    }
}
