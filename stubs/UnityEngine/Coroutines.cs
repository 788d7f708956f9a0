// Stand-in for Unity's engine (UnityEngine): coroutines and yield instructions, written from the
// game's callers and the team contract.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal Coroutine() { }
    }

    /// <summary>Waits in scaled time (frozen while Time.timeScale is 0).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>An operation a coroutine can wait for; the scheduler resumes it once isDone.</summary>
    public abstract class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This is abstract with an internal isDone, while Unity's AsyncOperation is a concrete
        /// class with a public isDone.
        /// </summary>
        internal abstract bool isDone { get; }
    }

    internal static partial class Engine
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || mb._go.asset || !mb._go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine until its next wait. A yielded IEnumerator runs nested.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; break; }
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; break; }
                if (co.done) break;
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.now + w.seconds;
                break;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.now >= co.until - 1e-6;
                case Coroutine other: return other.done;
                case AsyncOperation op:
                    try { return op.isDone; } catch (Exception e) { Report(e); return true; }
                default: return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                var o = co.owner;
                if (o.destroyed || o._go.asset || !o._go.activeInHierarchy) { co.done = true; continue; }
                if (co.frame == Time.frameCount || !Ready(co)) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }
}
