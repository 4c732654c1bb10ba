// Stand-in for UnityEngine's Coroutine (engine stand-in, not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Stepped once a frame after Update; nested IEnumerators run on a stack.
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private float m_ResumeTime;
        private int m_LastStepFrame = -1;
        internal readonly MonoBehaviour owner;
        internal bool isDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            m_Stack.Push(routine);
        }

        internal void Tick()
        {
            if (!isDone && m_LastStepFrame != Time.frameCount && Time.time >= m_ResumeTime)
            {
                Step();
            }
        }

        internal void Step()
        {
            m_LastStepFrame = Time.frameCount;
            while (!isDone && m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Exception in coroutine of " + owner.GetType().FullName + ": " + e);
                    Stop();
                    return;
                }
                if (isDone)
                {
                    return;
                }
                if (!more)
                {
                    m_Stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds)
                {
                    m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
                    return;
                }
                IEnumerator nested = current as IEnumerator;
                // Any other yielded value resumes next frame, including a yielded Coroutine, which
                // Unity would instead wait on until it finishes.
                if (nested == null)
                {
                    return;
                }
                m_Stack.Push(nested);
            }
            Stop();
        }

        internal void Stop()
        {
            if (!isDone)
            {
                isDone = true;
                m_Stack.Clear();
                owner.m_Coroutines.Remove(this);
            }
        }

        internal static void TickAll()
        {
            foreach (Coroutine coroutine in s_Running.ToArray())
            {
                coroutine.Tick();
            }
            s_Running.RemoveAll(c => c.isDone);
        }

        internal static void StopAll()
        {
            foreach (Coroutine coroutine in s_Running.ToArray())
            {
                coroutine.Stop();
            }
            s_Running.Clear();
        }
    }
}
