// Stand-in for Unity's engine (UnityEngine): the player loop and the host-facing controls (Host), written from
// the game's callers and the team contract; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What a test or the player uses to drive the stand-in engine.</summary>
    public static class Host
    {
        /// <summary>Every exception caught from a script (type: message + stack) and every LogError.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>When true, Debug output is not echoed to the console.</summary>
        public static bool Quiet;
        /// <summary>Set by Quit().</summary>
        static bool quitRequested;
        /// <summary>Called when a scene becomes active (after the old scene's objects are gone, before sceneLoaded);
        /// objects created here belong to the new scene. A host setting: Reset keeps it.</summary>
        public static Action<string> BuildScene;

        /// <summary>Every frame lasts this long (1/60 s).</summary>
        const float dt = 1f / 60f;

        /// <summary>
        /// Each frame advances time by a fixed 1/60 s, unlike Unity, where the frame's deltaTime
        /// follows the real time the frame took.
        /// </summary>
        public static void Frame() => Engine.Frame(dt);

        /// <summary>Frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            for (double done = 0; done < seconds - 1e-6; done += dt) Engine.Frame(dt);
        }

        /// <summary>Frames until cond() holds (checked before each frame); false if maxSeconds passed first.</summary>
        public static bool RunUntil(Func<bool> cond, float maxSeconds)
        {
            for (double done = 0; ; done += dt)
            {
                if (cond()) return true;
                if (done >= maxSeconds - 1e-6) return false;
                Engine.Frame(dt);
            }
        }

        /// <summary>A tap on the object: OnMouseDown to its enabled scripts, then its UI Button's onClick.</summary>
        public static void Click(GameObject go)
        {
            if (go == null || go.asset || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled) Engine.Send(mb, "OnMouseDown");
            try
            {
                var button = go.GetComponent<UI.Button>();
                if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
            }
            catch (Exception e) { Engine.Report(e); }
        }
        public static void Click(Component c) { if (c != null) Click(c.gameObject); }

        /// <summary>Sends OnApplicationQuit to every behaviour (once until the next Reset).</summary>
        public static void Quit()
        {
            if (quitRequested) return;
            quitRequested = true;
            foreach (var mb in Engine.LiveBehaviours()) if (mb.awoken) Engine.Send(mb, "OnApplicationQuit");
        }

        /// <summary>Makes a hierarchy a prefab asset: out of every scene, no messages, survives loads.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            if (go._transform._parent != null) go._transform.SetParent(null, true);
            Engine.SetAsset(go, true);
            return go;
        }
        /// <summary>A new empty prefab asset (components added to it get no Awake).</summary>
        public static GameObject MakePrefab(string name)
        {
            var go = new GameObject(name);
            Engine.SetAsset(go, true);
            return go;
        }

        public static IEnumerable<GameObject> AllObjects
        {
            get { foreach (var g in Engine.Objects.ToArray()) if (!g.destroyed) yield return g; }
        }
        public static GameObject Find(string name) => GameObject.Find(name);

        /// <summary>Changes the active scene's name without destroying anything.</summary>
        public static void SetScene(string name) => Engine.ActiveScene = name;

        /// <summary>Forgets everything: objects (no messages), scene ("Main"), time, logs, coroutines,
        /// pending loads and destroys, opened URLs, recorded ads, tweens, sceneLoaded handlers.
        /// Kept: prefabs, BuildScene, Application.persistentDataPath, Random's state.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            lock (Errors) Errors.Clear();
            quitRequested = false;
            Application.openedUrls.Clear();
            Resources.Reset();
            SceneManager.ClearHandlers();
            Advertisements.Advertisement.Reset();
            Go.Reset();
        }
    }

    /// <summary>The engine's registry and player loop.</summary>
    internal static partial class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();   // live scene objects, creation order
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();     // creation order; compacted lazily
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        internal static string ActiveScene = "Main";
        static string pendingScene;
        static bool inFrame;

        // ---- registry ----
        internal static void Register(GameObject g) { if (!g.asset) Objects.Add(g); }

        internal static void Attached(Component c)
        {
            if (c._go.asset || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c._go.activeInHierarchy) Wake(mb);
        }

        internal static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (var mb in behaviours.ToArray()) if (!mb.destroyed && !mb._go.asset) yield return mb;
        }

        internal static IEnumerable<Object> ActiveObjectsOfType(Type type)
        {
            foreach (var g in Objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                else foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static void Subtree(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (var c in g._transform.children) Subtree(c._go, into);
        }

        internal static void SetAsset(GameObject root, bool asset)
        {
            var all = new List<GameObject>();
            Subtree(root, all);
            foreach (var g in all)
            {
                if (g.asset == asset) continue;
                g.asset = asset;
                if (asset) Objects.Remove(g);
                else
                {
                    Objects.Add(g);
                    foreach (var c in g.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
                }
            }
            if (asset) behaviours.RemoveAll(b => b._go.asset);
            else foreach (var g in all) if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && !mb.awoken) Wake(mb);
        }

        internal static void Reparented(GameObject child, GameObject parent)
        {
            if (parent.asset != child.asset) SetAsset(child, parent.asset);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>An instance method with no parameters, any visibility, on the class or a base below MonoBehaviour.
        /// Static methods (seven game classes have a static Start) are never messages.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        internal static object Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message);
            return m == null ? null : Call(mb, m);
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m)
        {
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return null;
        }

        internal static void Report(Exception e) => Debug.LogException(e);

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb._go.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && !mb._go.asset && mb._go.activeInHierarchy)
                Send(mb, on ? "OnEnable" : "OnDisable");
        }

        internal static void ActivationChanged(GameObject g, bool on)
        {
            foreach (var c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (on) { if (!mb.awoken) Wake(mb); else if (mb.enabled) Send(mb, "OnEnable"); }
                else if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
            }
            foreach (var child in g._transform.children.ToArray()) if (child._go.active) ActivationChanged(child._go, on);
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool hasPos, Vector3 pos, Quaternion rot, bool keepLocal)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?._go;
            if (src == null)
            {
                var copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var gos = new List<GameObject>();
            var root = CloneTree(src, map, gos);
            foreach (var v in map.Values) if (v is Component comp) Repoint(comp, map);

            root.name = src.name + "(Clone)";
            root.sceneName = ActiveScene;
            foreach (var g in gos)
            {
                Objects.Add(g);
                foreach (var c in g.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            var t = root._transform;
            if (hasPos) { t.SetParent(parent, false); t.position = pos; t.rotation = rot; }
            else if (parent != null && keepLocal) t.SetParent(parent, false);
            else { t.localPosition = src._transform.position; t.localRotation = src._transform.rotation; t.SetParent(parent, true); }

            foreach (var g in gos)
                if (!g.asset && !g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) Wake(mb);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> gos)
        {
            var g = (GameObject)src.CloneShallow();
            g.asset = false;
            g.components = new List<Component>();
            map[src] = g;
            gos.Add(g);
            foreach (var comp in src.components)
            {
                if (comp.destroyed) continue;
                var c = (Component)comp.CloneShallow();
                c._go = g;
                g.components.Add(c);
                map[comp] = c;
                if (c is MonoBehaviour mb) mb.awoken = mb.started = false;
                if (c is Transform tr) { g._transform = tr; tr._parent = null; tr.children = new List<Transform>(); }
            }
            foreach (var child in src._transform.children)
            {
                var cg = CloneTree(child._go, map, gos);
                cg._transform._parent = g._transform;
                g._transform.children.Add(cg._transform);
            }
            return g;
        }

        static bool IsCoreType(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
                                          || t == typeof(Transform) || t == typeof(Object);

        // Re-points the copy's fields that lead inside the copied hierarchy; arrays and lists become new copies.
        static void Repoint(Component comp, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = comp.GetType(); t != null && !IsCoreType(t); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (f.FieldType.IsValueType) continue;
                    var v = f.GetValue(comp);
                    if (v == null) continue;
                    var nv = Remap(v, map);
                    if (!ReferenceEquals(nv, v)) f.SetValue(comp, nv);
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out var n) ? n : o;
                case Events.UnityEventBase e:
                    return e.CloneFor(map);
                case Array a:
                    var arr = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) is Object el && map.TryGetValue(el, out var ne)) arr.SetValue(ne, i);
                    return arr;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(v.GetType(), list.Count);
                    foreach (var item in list) copy.Add(item is Object io && map.TryGetValue(io, out var ni) ? ni : item);
                    return copy;
                // Any other reference, such as an instance of a [Serializable] class held in a
                // field, stays shared with the original here, whereas Unity's copy gets its own
                // instance of each serialized one.
                default:
                    return v;
            }
        }

        // ---- Destroy ----
        internal static void RequestDestroy(Object o, float t) => pendingDestroy.Add((o, Time.now + t));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            switch (o)
            {
                case GameObject g:
                    var all = new List<GameObject>();
                    Subtree(g, all);
                    foreach (var x in all)
                        foreach (var c in x.components.ToArray())
                            if (c is MonoBehaviour mb) Farewell(mb);
                    g._transform._parent?.children.Remove(g._transform);
                    foreach (var x in all)
                    {
                        x.destroyed = true;
                        foreach (var c in x.components) c.destroyed = true;
                        Objects.Remove(x);
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
                    break;
                case Component comp:
                    if (comp is MonoBehaviour b) Farewell(b);
                    comp.destroyed = true;
                    comp._go.components.Remove(comp);
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
        }

        static void Farewell(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.awoken || mb._go.asset) return;
            if (mb.enabled && mb._go.activeInHierarchy) Send(mb, "OnDisable");
            Send(mb, "OnDestroy");
        }

        static void FlushDestroys()
        {
            for (int pass = 0; pass < 8 && pendingDestroy.Count > 0; pass++)
            {
                var due = new List<Object>();
                for (int i = pendingDestroy.Count - 1; i >= 0; i--)
                    if (pendingDestroy[i].at <= Time.now + 1e-6) { due.Insert(0, pendingDestroy[i].obj); pendingDestroy.RemoveAt(i); }
                if (due.Count == 0) break;
                foreach (var o in due) DestroyNow(o);
            }
            pendingDestroy.RemoveAll(p => p.obj.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // ---- scenes ----
        internal static void RequestLoad(string name) { pendingScene = name; }

        static void LoadPending()
        {
            var name = pendingScene;
            pendingScene = null;
            foreach (var g in Objects.ToArray())
                if (!g.destroyed && g._transform._parent == null && g.sceneName != SceneManager.DontDestroyScene) DestroyNow(g);
            behaviours.RemoveAll(b => b.destroyed);
            ActiveScene = name;
            try { Host.BuildScene?.Invoke(name); } catch (Exception e) { Report(e); }
            try { SceneManager.RaiseLoaded(name); } catch (Exception e) { Report(e); }
        }

        // ---- the frame ----
        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame was called from inside a frame.");
            inFrame = true;
            try
            {
                // The loop sends Start, Update and LateUpdate only; FixedUpdate, OnGUI and the
                // physics and rendering steps of Unity's player loop never run here.
                Time.Advance(dt);
                // (1) Start, for behaviours not yet started (including ones created by another Start).
                for (int i = 0; i < behaviours.Count; i++)
                {
                    var mb = behaviours[i];
                    if (mb.started || mb.destroyed || !mb.awoken || mb._go.asset || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
                // (2) Update, then LateUpdate, in creation order.
                var snapshot = behaviours.ToArray();
                foreach (var mb in snapshot) if (mb.started && !mb.destroyed && !mb._go.asset && mb.isActiveAndEnabled) Send(mb, "Update");
                // Coroutines resume only after this LateUpdate pass, whereas Unity resumes
                // coroutines waiting on yield return null after Update and before LateUpdate.
                foreach (var mb in snapshot) if (mb.started && !mb.destroyed && !mb._go.asset && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
                // (3) coroutines, (4) tweens, (5) destroys, (6) a pending scene load.
                RunCoroutines();
                try { Go.Tick(Time.deltaTime); } catch (Exception e) { Report(e); }
                FlushDestroys();
                if (pendingScene != null) LoadPending();
            }
            finally { inFrame = false; }
        }

        internal static void Reset()
        {
            foreach (var g in Objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            Objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            ActiveScene = "Main";
            coroutines.Clear();
            inFrame = false;
        }
    }
}
