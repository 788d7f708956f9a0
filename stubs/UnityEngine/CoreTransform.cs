// Stand-in for Unity's engine (UnityEngine): Transform hierarchy, written from the game's callers.
// Plain: world position = parent's world position + localPosition (no rotation/scale composition).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        internal Transform() { }

        public Transform parent => _parent;
        public void SetParent(Transform p) => SetParent(p, true);
        /// <summary>
        /// This is internal here, while Unity's SetParent(Transform, bool) is public.
        /// </summary>
        internal void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == this || (p != null && p.IsChildOf(this))) { Debug.LogError("SetParent: would make a cycle"); return; }
            Vector3 wp = position; Quaternion wr = rotation;
            if (_parent != null) _parent.children.Remove(this);
            if (p == null) _go.sceneName = _parent != null ? _parent.root._go.sceneName : _go.sceneName;
            _parent = p;
            if (p != null) { p.children.Add(this); Engine.Reparented(_go, p._go); }
            if (worldPositionStays) { position = wp; rotation = wr; }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// root and IsChildOf are internal here; in Unity both are public.
        /// </summary>
        internal Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        internal bool IsChildOf(Transform p) { for (var t = this; t != null; t = t._parent) if (t == p) return true; return false; }

        /// <summary>A direct child by name, or a "a/b" path below this transform.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.position + _localPosition;
            set => _localPosition = _parent == null ? value : value - _parent.position;
        }
        /// <summary>
        /// This is set-only and internal, while Unity's localRotation can be read and set publicly.
        /// </summary>
        internal Quaternion localRotation { set => _localRotation = value; }
        /// <summary>
        /// The setter is internal here; Unity's rotation setter is public.
        /// </summary>
        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            internal set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        /// <summary>
        /// localEulerAngles and eulerAngles are internal here, unlike Unity, where both are public.
        /// </summary>
        internal Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }
        internal Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
