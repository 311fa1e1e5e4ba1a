// Stands in for the native side of the Unity engine that runs scripts: the object registry, the player loop (Start, FixedUpdate, Update,
// coroutines, Invoke, OnAnimatorIK, LateUpdate, end of frame, deferred Destroy), messages called by name, activation (Awake, OnEnable,
// OnDisable, OnDestroy) and the serialization copy done by Instantiate. Driven by Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static int lastId;
        internal static readonly List<GameObject> objects = new List<GameObject>();       // live scene objects, creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // scripts of scene objects, creation order
        internal static readonly List<GameObject> assets = new List<GameObject>();        // prefab roots made by Host.Prefab
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static bool inFrame;

        internal sealed class InvokeEntry { public MonoBehaviour target; public string name; public double due; public float rate; public bool repeat; public int frame; }

        // ---- messages (methods called by name, any visibility, most derived first) ----
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argc)
        {
            if (cache.TryGetValue((type, name, argc), out var found)) return found;
            MethodInfo exact = null, none = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var mi in t.GetMethods(Declared))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == argc && exact == null) exact = mi;
                    if (n == 0 && none == null) none = mi;
                }
            return cache[(type, name, argc)] = exact ?? (argc > 0 ? none : null);
        }

        // Calls the message if the script has it (an IEnumerator result runs as a coroutine). Exceptions propagate unwrapped.
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            args ??= Array.Empty<object>();
            var mi = Find(b.GetType(), name, args.Length);
            if (mi == null) return false;
            // Here an exception thrown by a message leaves this call and also stops the rest of
            // Frame. Unity instead catches an exception from a script callback, logs it and goes
            // on with the other scripts.
            object r = mi.Invoke(b, BindingFlags.DoNotWrapExceptions, null, mi.GetParameters().Length == 0 ? null : args, null);
            if (r is IEnumerator e) b.StartCoroutine(e);
            return true;
        }

        // ---- activation ----
        internal static void AwakeEnable(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed) return;
            if (b is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (b.destroyed || !b.enabledField || b.live || !b.go.activeInHierarchy) return;
            b.live = true;
            b.OnEnableInternal();
            if (b is MonoBehaviour m) Call(m, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            b.OnDisableInternal();
            if (b is MonoBehaviour m) Call(m, "OnDisable");
        }

        // go has just become active in the hierarchy.
        internal static void Activated(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (go.activeInHierarchy) AwakeEnable(c);
            foreach (var child in go.transform.children.ToArray())
                if (child.go.activeSelf && child.go.activeInHierarchy) Activated(child.go);
        }

        // go was active in the hierarchy and no longer is: OnDisable, coroutines stopped.
        internal static void Deactivated(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b) Disable(b);
            foreach (var c in go.components)
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            foreach (var child in go.transform.children.ToArray())
                if (child.go.activeSelf) Deactivated(child.go);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)mb && (which == null || which(co))) { co.done = true; coroutines.Remove(co); }
        }

        // ---- destruction ----
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivated(go);
                SendDestroy(go);
                if (go.destroyed) return;
                var p = go.transform.parentT;
                if (!(p is null)) { p.children.Remove(go.transform); go.transform.parentT = null; }
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.go.name + "'."); return; }
                if (c is Behaviour b) Disable(b);
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.go.components.Remove(c);
                Forget(c);
            }
            else o.destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
            foreach (var child in go.transform.children.ToArray()) SendDestroy(child.go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) Forget(c);
            foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.go);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.target == (object)mb);
            }
        }

        // A scene object parented under a prefab becomes part of that asset (no messages, not found).
        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (var c in go.components)
                if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb, null); invokes.RemoveAll(i => i.target == (object)mb); }
            foreach (var child in go.transform.children) MakeAsset(child.go);
        }

        // ---- queries ----
        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        // ---- Instantiate: copy of the serialized state, references inside the copied hierarchy remapped ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, bool place, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return original.CloneShallow();

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var made = new List<GameObject>();
            void Make(GameObject s)
            {
                var n = new GameObject(s.nameField, false) { tagField = s.tagField, activeSelfField = s.activeSelfField };
                map[s] = n; made.Add(n);
                foreach (var c in s.components)
                {
                    var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.go = n; n.components.Add(nc); map[c] = nc; pairs.Add((c, nc));
                }
                foreach (var child in s.transform.children) Make(child.go);
            }
            Make(src);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);

            var root = (GameObject)map[src];
            root.nameField = src.nameField + "(Clone)";
            var rt = root.transform;
            rt.parentT = null;
            foreach (var g in made)
            {
                objects.Add(g);
                foreach (var c in g.components) if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            Transform st = src.transform;
            if (parent is null || worldStays) { rt.lp = st.position; rt.lr = st.rotation; rt.ls = st.lossyScale; }
            if (!(parent is null))
            {
                if (worldStays) rt.SetParentRaw(parent, true); else { rt.parentT = parent; parent.children.Add(rt); }
                if (parent.go.isAsset) MakeAsset(root);
            }
            if (place) { rt.position = pos; rt.rotation = rot; }
            if (root.activeInHierarchy) Activated(root);
            return (Object)map[original];
        }

        static readonly Assembly standIn = typeof(Object).Assembly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
#pragma warning disable SYSLIB0050 // [NonSerialized] is how the stand-ins mark runtime state that Instantiate must not copy
                    if (f.IsNotSerialized || f.IsLiteral) continue;
#pragma warning restore SYSLIB0050
                    if (t.Assembly != standIn && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Assembly == standIn || t.IsDefined(typeof(SerializableAttribute), false);
            return !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && (t.Assembly == standIn || t.IsDefined(typeof(SerializableAttribute), false));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            var t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            if (map.TryGetValue(v, out var done)) return done;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Remap(x, map));
                return nl;
            }
            // Here a null field of a serializable plain class stays null in the copy, and an
            // object referenced twice inside the copied state becomes one shared copy through map.
            // Unity's serializer (without SerializeReference) writes such objects inline, so it
            // gives each reference its own copy and fills a null field with a new instance.
            if (t.Assembly == standIn || t.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = t.GetConstructor(Declared, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // ---- coroutines ----
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void Step(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch { co.done = true; coroutines.Remove(co); throw; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    coroutines.Remove(co);
                    foreach (var w in co.waiters.ToArray()) if (!w.done && w.kind == Coroutine.Wait.Child) Step(w);
                    return;
                }
                object y = top.Current;
                co.frame = Time.frames;
                co.kind = Coroutine.Wait.NextFrame;
                switch (y)
                {
                    case WaitForSeconds s: co.kind = Coroutine.Wait.Seconds; co.until = Time.timeD + s.seconds; return;
                    case WaitForEndOfFrame _: co.kind = Coroutine.Wait.EndOfFrame; return;
                    case Coroutine c:
                        if (c.done) continue;
                        co.kind = Coroutine.Wait.Child; c.waiters.Add(co); return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        co.kind = Coroutine.Wait.Async; co.op = op; return;
                    case IEnumerator e: co.stack.Push(e); continue;
                    default: return;
                }
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.kind)
            {
                case Coroutine.Wait.NextFrame: return co.frame < Time.frames;
                case Coroutine.Wait.Seconds: return co.frame < Time.frames && Time.timeD >= co.until - 1e-6;
                case Coroutine.Wait.Async: return co.op.isDone;
                default: return false;
            }
        }

        // ---- the frame ----
        internal static void Frame(float dt)
        {
            if (inFrame) throw new InvalidOperationException("Host.Frame called from inside a frame");
            inFrame = true;
            try
            {
                SceneManagement.SceneManager.ProcessPending();
                Time.Advance(dt);
                SceneManagement.SceneManager.AdvanceAsync();

                foreach (var b in behaviours.ToArray())
                    if (!b.destroyed && !b.started && b.awoken && b.live) { b.started = true; Call(b, "Start"); }

                // Here FixedUpdate runs exactly once per frame whatever dt is, and no physics step
                // follows it. Unity runs FixedUpdate on its fixed timestep, so zero, one or
                // several times per frame, and steps physics after each run.
                Each("FixedUpdate");
                Each("Update");

                WWW.WaitInFlight();
                foreach (var co in coroutines.ToArray())
                    if (!co.done && Ready(co)) Step(co);

                var due = invokes.Where(i => i.frame < Time.frames && i.due <= Time.timeD + 1e-6).OrderBy(i => i.due).ToList();
                foreach (var i in due)
                {
                    if (!invokes.Contains(i)) continue;
                    if (i.repeat) { i.due += i.rate; i.frame = Time.frames; } else invokes.Remove(i);
                    var mi = Find(i.target.GetType(), i.name, 0);
                    if (mi != null && mi.GetParameters().Length == 0) mi.Invoke(i.target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    else Debug.LogError($"Trying to Invoke method: {i.target.GetType().Name}.{i.name} couldn't be called.");
                }

                // Here OnAnimatorIK goes once per frame, with layer 0, to every started script
                // that declares it and has a live Animator on its object. Unity calls it during
                // the animation update only for layers with IK Pass enabled, once per such layer,
                // with that layer's index.
                foreach (var b in behaviours.ToArray())
                    if (!b.destroyed && b.started && b.live && Find(b.GetType(), "OnAnimatorIK", 1) != null)
                    {
                        var an = b.go.GetComponent<Animator>();
                        if (!(an is null) && an.live) Call(b, "OnAnimatorIK", 0);
                    }

                Each("LateUpdate");

                foreach (var co in coroutines.ToArray())
                    if (!co.done && co.kind == Coroutine.Wait.EndOfFrame) Step(co);

                // Deferred destroys run here after the end-of-frame coroutines, so those
                // coroutines still see objects destroyed earlier in the frame. Unity removes such
                // objects after the update loop and before rendering, which comes ahead of
                // WaitForEndOfFrame.
                foreach (var d in destroys.ToArray())
                    if (d.due <= Time.timeD + 1e-6) { destroys.Remove(d); DestroyNow(d.obj); }

                SceneManagement.SceneManager.ProcessPending();
            }
            finally
            {
                Input.EndFrame();
                inFrame = false;
            }
        }

        static void Each(string message)
        {
            // Here scripts get each message in the order they were created. Unity sets no order
            // between scripts unless a script execution order is configured, so an order seen here
            // need not hold there.
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.started && b.live) Call(b, message);
        }

        internal static void Reset()
        {
            void Kill(GameObject g) { g.destroyed = true; foreach (var c in g.components) { c.destroyed = true; if (c is Transform t) foreach (var ch in t.children) Kill(ch.go); } }
            foreach (var g in objects) Kill(g);
            foreach (var g in assets) Kill(g);
            foreach (var co in coroutines) co.done = true;
            objects.Clear(); behaviours.Clear(); assets.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            inFrame = false;
        }
    }
}
