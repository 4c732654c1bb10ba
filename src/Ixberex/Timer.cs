using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Delayed and repeated callbacks. Post2Scale counts scaled time (stops while Time.timeScale
    /// is 0), Post2Really counts unscaled time. A callback gets how many times its timer has fired
    /// (1 the first time). A timer fires at most once a frame. Ids start at 1 and are never reused.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimerItem
        {
            public int id;
            public Action<int> callback;
            public float delay;
            // <= 0 means for ever.
            public int repeat;
            public bool scaled;
            public float elapsed;
            public int tick;
            public bool cancelled;
        }

        private static int s_NextID = 1;

        private readonly List<TimerItem> m_TimerList = new List<TimerItem>();
        private readonly List<TimerItem> m_UpdateList = new List<TimerItem>();

        /// <summary>
        /// Calls callback once, after delay seconds of scaled time.
        /// </summary>
        public int Post2Scale(Action<int> callback, float delay)
        {
            return Post(callback, delay, 1, true);
        }

        /// <summary>
        /// Calls callback every delay seconds of unscaled time, repeat times (-1: until
        /// cancelled).
        /// </summary>
        public int Post2Really(Action<int> callback, float delay, int repeat = 1)
        {
            return Post(callback, delay, repeat == 0 ? 1 : repeat, false);
        }

        public void Cancel(int id)
        {
            for (int i = m_TimerList.Count - 1; i >= 0; --i)
            {
                if (m_TimerList[i].id == id)
                {
                    m_TimerList[i].cancelled = true;
                    m_TimerList.RemoveAt(i);
                    return;
                }
            }
        }

        private int Post(Action<int> callback, float delay, int repeat, bool scaled)
        {
            if (callback == null)
            {
                Log.w("Timer: null callback ignored");
                return -1;
            }

            TimerItem item = new TimerItem();
            item.id = s_NextID++;
            item.callback = callback;
            item.delay = Math.Max(0f, delay);
            item.repeat = repeat;
            item.scaled = scaled;
            m_TimerList.Add(item);
            return item.id;
        }

        private void Update()
        {
            if (m_TimerList.Count == 0)
            {
                return;
            }

            float scaledDelta = Time.deltaTime;
            float realDelta = Time.unscaledDeltaTime;

            // Timers posted by a callback start counting from the next frame.
            m_UpdateList.Clear();
            m_UpdateList.AddRange(m_TimerList);

            for (int i = 0; i < m_UpdateList.Count; ++i)
            {
                TimerItem item = m_UpdateList[i];
                if (item.cancelled)
                {
                    continue;
                }

                item.elapsed += item.scaled ? scaledDelta : realDelta;
                if (item.elapsed < item.delay)
                {
                    continue;
                }

                item.elapsed -= item.delay;
                ++item.tick;

                if (item.repeat > 0 && item.tick >= item.repeat)
                {
                    item.cancelled = true;
                    m_TimerList.Remove(item);
                }

                try
                {
                    item.callback(item.tick);
                }
                catch (Exception e)
                {
                    Log.e("Timer: callback of timer " + item.id + " failed: " + e);
                }
            }

            m_UpdateList.Clear();
        }
    }
}
