// Stand-in for Unity's engine (UnityEngine.Events): UnityAction delegates and UnityEvent, written from the
// game's callers and the team contract.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal List<Delegate> listeners = new List<Delegate>();

        private protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        private protected Delegate[] Snapshot() => listeners.ToArray();

        // For Instantiate: the copy gets its own listener list; listeners aimed at an object of the copied
        // hierarchy are aimed at its copy (as a prefab's wired button calls the instance's script).
        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var c = (UnityEventBase)MemberwiseClone();
            c.listeners = new List<Delegate>(listeners.Count);
            foreach (var d in listeners)
                c.listeners.Add(d.Target is Object t && map.TryGetValue(t, out var n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
            return c;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        internal void Invoke() { foreach (UnityAction a in Snapshot()) a(); }
    }
}
