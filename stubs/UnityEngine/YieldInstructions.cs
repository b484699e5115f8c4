// Stand-in for UnityEngine's yield instructions and Coroutine: what a coroutine waits on, and the running coroutine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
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

        public void Reset()
        {
        }
    }

    /// <summary>
    /// This stub has only isDone, while Unity's AsyncOperation also reports progress and raises a
    /// completed event.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; protected set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unity's Coroutine is an opaque handle with no members of its own, and the engine steps the
    /// routine; this stub steps the routine itself through Ready and Advance.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        float until;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Stop()
        {
            done = true;
            return true;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || frame == Time.frameCount && !(waitingOn is WaitForEndOfFrame))
            {
                return false;
            }
            if (waitingOn is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (waitingOn is WaitForSeconds)
            {
                return Time.time >= until;
            }
            if (waitingOn is Coroutine)
            {
                return ((Coroutine)waitingOn).done;
            }
            if (waitingOn is AsyncOperation)
            {
                return ((AsyncOperation)waitingOn).isDone;
            }
            return true;
        }

        internal void Advance()
        {
            frame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                waitingOn = top.Current;
                if (waitingOn is IEnumerator)
                {
                    stack.Push((IEnumerator)waitingOn);
                    continue;
                }
                if (waitingOn is WaitForSeconds)
                {
                    until = Time.time + ((WaitForSeconds)waitingOn).seconds;
                }
                return;
            }
        }
    }
}
