// Stand-in for UnityEngine's MonoBehaviour (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Coroutines are kept in Host.coroutines. StartCoroutine runs one up to its first yield,
    /// MoveNext unwinds nested IEnumerators on a stack, and an exception is logged and ends the
    /// coroutine. Ready(phase) decides when a coroutine resumes.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host.coroutines.Add(c);
            c.MoveNext();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Host.coroutines)
                if (c.owner == this && c.routine == routine)
                    c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Host.coroutines)
                if (c.owner == this)
                    c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool Ready(int phase)
        {
            if (done)
                return false;
            switch (wait)
            {
                case WaitForEndOfFrame _:
                    return phase == 2;
                case WaitForSeconds _:
                    return phase == 1 && Time.now >= resumeAt - 1e-6;
                case Coroutine other:
                    return phase == 1 && other.done;
                default:
                    return phase == 1 && Time.frameCount > frame;
            }
        }

        internal void MoveNext()
        {
            while (!done)
            {
                if (stack.Count == 0 || !owner)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = y;
                frame = Time.frameCount;
                if (y is WaitForSeconds w)
                    resumeAt = Time.now + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
