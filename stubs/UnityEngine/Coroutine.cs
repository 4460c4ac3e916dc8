// Stand-in for UnityEngine (the Unity engine): a running coroutine, stepped once a frame by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Yields understood: null (next frame), WaitForSeconds (scaled time), a Coroutine (until it
    /// ends) and any IEnumerator, which runs to its end first; CustomYieldInstruction and WWW are
    /// such IEnumerators.
    /// </summary>
    public sealed class Coroutine
    {
        #region Internal Members

        internal static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
            m_stack.Push(routine);
        }

        /// <summary>Runs the routine until its next yield that waits.</summary>
        internal void Resume()
        {
            m_lastFrame = Time.frameCount;
            m_waitFor = null;
            m_resumeAt = 0;
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (m_done)
                {
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_waitFor = yielded as Coroutine;
                if (yielded is WaitForSeconds wait)
                {
                    m_resumeAt = Time.s_time + wait.m_seconds;
                }
                return;
            }
            m_done = true;
        }

        /// <summary>One frame's step of every coroutine that is due, started before this step.</summary>
        internal static void StepAll()
        {
            foreach (Coroutine coroutine in s_running.ToArray())
            {
                if (!coroutine.m_done && coroutine.m_lastFrame != Time.frameCount && Time.s_time >= coroutine.m_resumeAt - 1e-6
                    && (coroutine.m_waitFor == null || coroutine.m_waitFor.m_done))
                {
                    coroutine.Resume();
                }
            }
            s_running.RemoveAll(c => c.m_done);
        }

        #endregion

        #region Private Members

        private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        private Coroutine m_waitFor;
        private double m_resumeAt;
        private int m_lastFrame;

        #endregion
    }
}
