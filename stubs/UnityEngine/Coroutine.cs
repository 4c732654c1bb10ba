// Stand-in for UnityEngine's Coroutine (engine stand-in, not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // A running IEnumerator: stepped once per frame after Update; nested IEnumerators run on a stack.
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private Coroutine m_WaitFor;
        private List<Coroutine> m_Waiters;
        private float m_ResumeTime;
        private bool m_WaitingTime;
        private int m_LastStepFrame = -1;
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool isDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            m_Stack.Push(routine);
        }

        // Called by the frame loop: resumes the routine once its wait is over.
        internal void Tick()
        {
            if (isDone || m_LastStepFrame == Time.frameCount)
            {
                return;
            }
            if (m_WaitFor != null)
            {
                if (!m_WaitFor.isDone)
                {
                    return;
                }
                m_WaitFor = null;
            }
            if (m_WaitingTime)
            {
                if (Time.time < m_ResumeTime)
                {
                    return;
                }
                m_WaitingTime = false;
            }
            Step();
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
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    m_ResumeTime = Time.time + wait.m_Seconds;
                    m_WaitingTime = true;
                    return;
                }
                Coroutine other = current as Coroutine;
                if (other != null)
                {
                    if (!other.isDone)
                    {
                        m_WaitFor = other;
                        other.m_Waiters = other.m_Waiters ?? new List<Coroutine>();
                        other.m_Waiters.Add(this);
                        return;
                    }
                    continue;
                }
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                // null or anything else: wait one frame.
                return;
            }
            Stop();
            // Routines waiting for this one go on in the same frame.
            if (m_Waiters != null)
            {
                foreach (Coroutine waiter in m_Waiters)
                {
                    if (!waiter.isDone && waiter.m_WaitFor == this)
                    {
                        waiter.m_WaitFor = null;
                        waiter.Step();
                    }
                }
            }
        }

        internal void Stop()
        {
            if (isDone)
            {
                return;
            }
            isDone = true;
            m_Stack.Clear();
            owner.m_Coroutines.Remove(this);
        }

        // One coroutine pass of a frame; routines started during this pass wait for the next frame.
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
