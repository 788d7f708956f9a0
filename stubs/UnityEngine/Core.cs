// Stand-in for Unity's engine (UnityEngine): object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), written from the game's callers; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int instanceId = ++nextId;
        internal bool destroyed;
        string _name = "";

        /// <summary>
        /// The setter is internal here, while in Unity any script can set name.
        /// </summary>
        public virtual string name { get => _name; internal set => _name = value ?? ""; }

        internal Object CloneShallow()
        {
            var c = (Object)MemberwiseClone();
            c.instanceId = ++nextId;
            c.destroyed = false;
            return c;
        }

        // Unity's "fake null": a destroyed object compares equal to null.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is null ? destroyed : ReferenceEquals(this, other);
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, false, default, default, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Instantiate(original, null, true, position, rotation, false);

        /// <summary>Destroys at the end of the current frame (or after t scaled seconds).</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        /// <summary>
        /// This overload with a delay is private here; in Unity Destroy(obj, t) is public.
        /// </summary>
        static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.RequestDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            var root = go.transform.root.gameObject;
            // An object below a root moves its whole root to the persistent scene here, whereas
            // Unity's DontDestroyOnLoad works only on root objects and warns for others.
            if (!root.asset) root.sceneName = SceneManagement.SceneManager.DontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        static Object FindObjectOfType(Type type)
        {
            foreach (var o in Engine.ActiveObjectsOfType(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in Engine.ActiveObjectsOfType(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool active = true;
        internal bool asset;          // a prefab kept by the host: not in any scene, no messages
        internal string sceneName;    // meaningful on roots

        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            sceneName = Engine.ActiveScene;
            _transform = new Transform();
            _transform._go = this;
            components.Add(_transform);
            Engine.Register(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        /// <summary>
        /// Internal in this stub; Unity exposes activeInHierarchy publicly.
        /// </summary>
        internal bool activeInHierarchy => active && (_transform._parent == null || _transform._parent._go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!asset && was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            components.Add(c);
            Engine.Attached(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        internal T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        internal T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in _transform.children)
            {
                var r = child._go.GetComponentInChildren<T>(includeInactive);
                if (r != null) return r;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            into.AddRange(g.GetComponents<T>());
            foreach (var child in g._transform.children) Collect(child._go, includeInactive, into);
        }

        /// <summary>The first active GameObject with that name (or a "root/child" path).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                var path = name.TrimStart('/');
                int cut = path.IndexOf('/');
                string first = cut < 0 ? path : path.Substring(0, cut), rest = cut < 0 ? null : path.Substring(cut + 1);
                foreach (var g in Engine.Objects)
                    if (g._transform._parent == null && g.name == first && g.activeInHierarchy)
                    {
                        var t = rest == null ? g._transform : g._transform.Find(rest);
                        if (t != null && t._go.activeInHierarchy) return t._go;
                    }
                return null;
            }
            foreach (var g in Engine.Objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Engine.Objects) if (g.tag == tag && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        public override string name { get => _go != null ? _go.name : base.name; internal set { if (_go != null) _go.name = value; else base.name = value; } }
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that is not defined is
        /// set.
        /// </summary>
        public string tag { get => _go.tag; set => _go.tag = value; }
        /// <summary>
        /// Internal here and with no check that the tag exists; Unity's CompareTag is public.
        /// </summary>
        internal bool CompareTag(string t) => _go.tag == t;

        public T GetComponent<T>() => _go.GetComponent<T>();
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public virtual bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Engine.EnabledChanged(this, value); }
        }
        /// <summary>
        /// Internal in this stub; in Unity isActiveAndEnabled is public.
        /// </summary>
        internal bool isActiveAndEnabled => enabled && _go != null && _go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }
}
