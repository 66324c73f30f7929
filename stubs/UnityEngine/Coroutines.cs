// Stand-in for the Unity engine (not engine code): coroutines and what they wait on.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Step has no case for this type, so a coroutine yielding it waits as for yield null and
    /// resumes on a later frame after Update; Unity resumes it just after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_scene;
        public bool isDone;
        public float progress;
        public bool allowSceneActivation = true;
        /// <summary>
        /// The frame loop in this stub never reads this and handles pending async loads in the
        /// order they were started, whereas Unity uses priority to order queued async operations.
        /// </summary>
        public int priority;
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset;
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            Child,
            Async,
            Custom
        }

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_root;
        internal string m_methodName;
        internal bool m_done;
        private Wait m_wait;
        private int m_frame;
        private float m_until;
        private object m_waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_root = routine;
            Engine.AddCoroutine(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (m_wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame;
                case Wait.NextFrame:
                    return !endOfFrame && Time.frameCount > m_frame;
                case Wait.Seconds:
                    return !endOfFrame && Time.time >= m_until;
                case Wait.Child:
                    return !endOfFrame && ((Coroutine)m_waitOn).m_done;
                case Wait.Async:
                    return !endOfFrame && ((AsyncOperation)m_waitOn).isDone;
                case Wait.Custom:
                    return !endOfFrame && !((IEnumerator)m_waitOn).MoveNext();
                default:
                    return false;
            }
        }

        internal void Step()
        {
            if (m_done)
            {
                return;
            }
            m_wait = Wait.None;
            bool more;
            try
            {
                more = m_root.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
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
            object current = m_root.Current;
            m_frame = Time.frameCount;
            if (current is WaitForSeconds)
            {
                m_wait = Wait.Seconds;
                m_until = Time.time + ((WaitForSeconds)current).m_seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_wait = Wait.EndOfFrame;
            }
            else if (current is Coroutine)
            {
                Coroutine child = (Coroutine)current;
                m_wait = child.m_done ? Wait.NextFrame : Wait.Child;
                m_waitOn = child;
            }
            else if (current is CustomYieldInstruction)
            {
                m_wait = Wait.Custom;
                m_waitOn = current;
            }
            else if (current is IEnumerator)
            {
                Coroutine child = new Coroutine(m_owner, (IEnumerator)current);
                m_owner.m_coroutines.Add(child);
                m_wait = Wait.Child;
                m_waitOn = child;
                child.Step();
            }
            else if (current is AsyncOperation)
            {
                m_wait = Wait.Async;
                m_waitOn = current;
            }
            else
            {
                m_wait = Wait.NextFrame;
            }
        }

        private void Finish()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
            Engine.RemoveCoroutine(this);
            // Whoever waits on this coroutine goes on at once.
            foreach (Coroutine co in m_owner.m_coroutines.ToArray())
            {
                if (co.m_wait == Wait.Child && co.m_waitOn == this)
                {
                    co.Step();
                }
            }
        }

        internal void Stop()
        {
            if (!m_done)
            {
                m_done = true;
                m_owner.m_coroutines.Remove(this);
                Engine.RemoveCoroutine(this);
            }
        }
    }
}
