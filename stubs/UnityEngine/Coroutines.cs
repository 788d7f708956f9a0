// Stand-in for Unity's engine (UnityEngine): coroutines, yield instructions and Invoke, written from the
// game's callers and the team contract.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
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

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double until;
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledNow + time; }
        public float waitTime { get; set; }
        public override bool keepWaiting => Time.unscaledNow < until - 1e-6;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>An operation a coroutine can wait for; the scheduler resumes it once isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; protected set; }
        public virtual float progress { get; protected set; }
    }

    internal static partial class Engine
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at;
            public float repeat;
        }
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || mb._go.asset || !mb._go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour mb, Coroutine co, IEnumerator routine)
        {
            foreach (var c in coroutines)
                if (c.owner == mb && (co == null && routine == null || c == co || (routine != null && c.routine == routine))) c.done = true;
        }

        // Runs the coroutine until its next wait. A yielded IEnumerator (or CustomYieldInstruction) runs nested.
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

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new Invocation { owner = mb, method = m, at = Time.now + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(i => i.owner == mb && (name == null || i.method.Name == name));

        internal static bool IsInvoking(MonoBehaviour mb, string name) =>
            invokes.Exists(i => i.owner == mb && (name == null || i.method.Name == name));

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.at > Time.now + 1e-6) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
        }
    }
}
