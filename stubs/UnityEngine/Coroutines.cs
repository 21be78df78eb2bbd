// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait on. Nothing is drawn or heard.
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
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame()
        {
        }
    }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this stub has no allowSceneActivation, priority or completed
    /// event, and isDone and progress can be set only from inside this assembly.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            None,
            Frame,
            Seconds,
            Condition,
            EndOfFrame,
            Coroutine
        }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal Wait wait;
        internal int resumeFrame;
        internal float resumeTime;
        internal Func<bool> condition;
        internal List<Coroutine> waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }
    }

    // Runs the coroutines of all scripts, in the order they were started.
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            for (int i = running.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(running[i].owner, owner))
                {
                    running[i].finished = true;
                    running.RemoveAt(i);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Coroutine c in running)
            {
                c.finished = true;
            }
            running.Clear();
        }

        // After Update: coroutines waiting on a frame, seconds, an operation or a download.
        internal static void RunFrame()
        {
            int frame = Time.frameCount;
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished || frame < c.resumeFrame)
                {
                    continue;
                }
                if (c.wait == Coroutine.Wait.Frame
                    || (c.wait == Coroutine.Wait.Seconds && Time.time >= c.resumeTime)
                    || (c.wait == Coroutine.Wait.Condition && c.condition()))
                {
                    Advance(c);
                }
            }
        }

        internal static void RunEndOfFrame()
        {
            int frame = Time.frameCount;
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.finished && c.wait == Coroutine.Wait.EndOfFrame && frame >= c.resumeFrame)
                {
                    Advance(c);
                }
            }
        }

        private static void Advance(Coroutine c)
        {
            c.wait = Coroutine.Wait.None;
            while (true)
            {
                if (c.finished)
                {
                    return;
                }
                if (c.owner.destroyed)
                {
                    Stop(c);
                    return;
                }
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                    Finish(c);
                    return;
                }
                if (c.finished)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator)
                {
                    c.stack.Push((IEnumerator)yielded);
                    continue;
                }
                SetWait(c, yielded);
                return;
            }
        }

        private static void SetWait(Coroutine c, object yielded)
        {
            int next = Time.frameCount + 1;
            c.resumeFrame = next;
            if (yielded is WaitForSeconds)
            {
                c.wait = Coroutine.Wait.Seconds;
                c.resumeTime = Time.time + ((WaitForSeconds)yielded).seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                c.wait = Coroutine.Wait.EndOfFrame;
                c.resumeFrame = EngineHost.EndOfFramePassed ? next : Time.frameCount;
            }
            else if (yielded is Coroutine && !((Coroutine)yielded).finished)
            {
                Coroutine other = (Coroutine)yielded;
                c.wait = Coroutine.Wait.Coroutine;
                if (other.waiters == null)
                {
                    other.waiters = new List<Coroutine>();
                }
                other.waiters.Add(c);
            }
            else if (yielded is AsyncOperation)
            {
                AsyncOperation op = (AsyncOperation)yielded;
                c.wait = Coroutine.Wait.Condition;
                c.condition = () => op.isDone;
            }
            else if (yielded is WWW)
            {
                WWW www = (WWW)yielded;
                c.wait = Coroutine.Wait.Condition;
                c.condition = () => www.isDone;
            }
            else
            {
                c.wait = Coroutine.Wait.Frame;
            }
        }

        // A coroutine waiting on this one goes on at once.
        private static void Finish(Coroutine c)
        {
            Stop(c);
            if (c.waiters == null)
            {
                return;
            }
            foreach (Coroutine w in c.waiters)
            {
                if (!w.finished && w.wait == Coroutine.Wait.Coroutine)
                {
                    Advance(w);
                }
            }
        }
    }
}
