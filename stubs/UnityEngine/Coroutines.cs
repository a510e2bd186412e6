// Stand-in for the Unity engine: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) => m_seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine. Resumed by the engine's frame (see Engine.RunFrame).</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Routine }

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        internal Wait m_wait;
        internal int m_yieldFrame;
        internal float m_until;
        internal int m_endOfFrame;
        internal Coroutine m_waitRoutine;
        internal readonly List<Coroutine> m_waiters = new List<Coroutine>();
        internal readonly List<Coroutine> m_nested = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal void Stop()
        {
            if (m_done)
            {
                return;
            }
            m_done = true;
            foreach (Coroutine n in m_nested)
            {
                n.Stop();
            }
        }

        /// <summary>Whether the engine should resume it now, in the main pass or (endOfFramePass) the end-of-frame pass.</summary>
        internal bool Ready(bool endOfFramePass)
        {
            if (m_done)
            {
                return false;
            }
            switch (m_wait)
            {
                case Wait.EndOfFrame:
                    return endOfFramePass && m_endOfFrame <= Time.frameCount;
                case Wait.NextFrame:
                    return !endOfFramePass && Time.frameCount > m_yieldFrame;
                case Wait.Seconds:
                    return !endOfFramePass && Time.frameCount > m_yieldFrame && Time.time >= m_until;
                case Wait.Routine:
                    return !endOfFramePass && m_waitRoutine.m_done;
            }
            return false;
        }

        internal void Step()
        {
            while (!m_done)
            {
                bool more;
                try
                {
                    more = m_routine.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    more = false;
                }
                if (m_done)
                {
                    return;
                }
                if (!more)
                {
                    Finish();
                    return;
                }
                object y = m_routine.Current;
                m_yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    m_wait = Wait.Seconds;
                    m_until = Time.time + w.m_seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    m_wait = Wait.EndOfFrame;
                    m_endOfFrame = Time.frameCount + (Engine.s_inEndOfFrame || !Engine.s_inFrame ? 1 : 0);
                    return;
                }
                Coroutine child = y as Coroutine;
                if (y is IEnumerator e2)
                {
                    child = new Coroutine(m_owner, e2);
                    m_nested.Add(child);
                    Engine.s_coroutines.Add(child);
                    child.Step();
                }
                if (!(child is null))
                {
                    if (child.m_done)
                    {
                        continue;
                    }
                    m_wait = Wait.Routine;
                    m_waitRoutine = child;
                    child.m_waiters.Add(this);
                    return;
                }
                // Any other yielded value, an AsyncOperation included, resumes the routine on the
                // next frame here, whereas Unity keeps a routine that yields an AsyncOperation
                // waiting until the operation is done.
                m_wait = Wait.NextFrame;
                return;
            }
        }

        private void Finish()
        {
            m_done = true;
            foreach (Coroutine w in m_waiters.ToArray())
            {
                if (!w.m_done && w.m_wait == Wait.Routine && ReferenceEquals(w.m_waitRoutine, this))
                {
                    w.Step();
                }
            }
            m_waiters.Clear();
        }
    }

    /// <summary>
    /// An operation that completes over frames (scene loads). A scene load reports progress 0, then 0.9 on
    /// the next frame, and completes (progress 1, isDone) on the frame after.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's AsyncOperation also offers a completed event, allowSceneActivation and priority,
        /// none of which exist here.
        /// </summary>
        internal bool m_isDone;
        internal float m_progress;
        internal int m_ticks;
        internal Action m_finish;
        public bool isDone => m_isDone;
        public float progress => m_progress;

        internal static AsyncOperation Done()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_isDone = true;
            op.m_progress = 1f;
            return op;
        }

        /// <summary>Advances the operation by one frame; returns true once it is done.</summary>
        internal bool Tick()
        {
            if (m_isDone)
            {
                return true;
            }
            m_ticks++;
            if (m_ticks == 1)
            {
                m_progress = 0.9f;
                return false;
            }
            Complete();
            return true;
        }

        internal void Complete()
        {
            if (m_isDone)
            {
                return;
            }
            m_finish?.Invoke();
            m_progress = 1f;
            m_isDone = true;
        }
    }
}
