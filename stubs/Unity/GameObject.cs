// Stands in for UnityEngine.GameObject: components, tag, activation (SetActive with Awake/OnEnable/OnDisable), Find by name/tag,
// component searches (interfaces and base classes match; inactive objects skipped unless asked).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, isAsset, dontDestroy;
        internal string tagField = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            nameField = name;
            var t = new Transform { go = this };
            components.Add(t);
            Engine.objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool _) { nameField = name; }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => !isAsset && !destroyed && ActiveChain;
        // active by activeSelf along the parent chain (what the component searches look at; true for prefab contents too)
        internal bool ActiveChain => activeSelfField && (transform.parentT is null || transform.parentT.go.ActiveChain);
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws a UnityException when the tag
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag { get => tagField; set => tagField = value; }
        public bool CompareTag(string tag) => tagField == tag;

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activated(this);
            else if (was && !now) Engine.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // A destroyed object throws InvalidOperationException in this stub, where Unity throws
            // MissingReferenceException with this message.
            if (destroyed) throw new InvalidOperationException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent: " + type + " is not a concrete Component type");
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) is null) AddComponent(req);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return type.IsInstanceOfType(transform) ? transform : null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (!isAsset)
            {
                if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
                if (activeInHierarchy) Engine.AwakeEnable(c);
            }
            return c;
        }

        void ReplaceTransform(Transform nt)
        {
            var old = transform;
            nt.go = this; nt.lp = old.lp; nt.lr = old.lr; nt.ls = old.ls; nt.parentT = old.parentT;
            nt.children.AddRange(old.children);
            foreach (var ch in nt.children) ch.parentT = nt;
            if (!(old.parentT is null)) old.parentT.children[old.parentT.children.IndexOf(old)] = nt;
            components[0] = nt;
            old.destroyed = true;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => Down<T>(this, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Down<T>(this, includeInactive).ToArray();
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => Up<T>(includeInactive).FirstOrDefault();

        static IEnumerable<T> Down<T>(GameObject g, bool inc)
        {
            if (!inc && !g.ActiveChain) yield break;
            foreach (var c in g.components.ToArray()) if (c is T t) yield return t;
            foreach (var ch in g.transform.children.ToArray())
                foreach (var t in Down<T>(ch.go, inc)) yield return t;
        }
        IEnumerable<T> Up<T>(bool inc)
        {
            for (var t = transform; !(t is null); t = t.parentT)
                if (inc || t.go.ActiveChain)
                    foreach (var c in t.go.components.ToArray()) if (c is T x) yield return x;
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var g in Engine.objects)
            {
                if (!g.activeInHierarchy || g.nameField != parts[parts.Length - 1]) continue;
                var t = g.transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    if (parts[i] == "" && i == 0) { ok = t.parentT is null; break; }
                    t = t.parentT; ok = !(t is null) && t.go.nameField == parts[i];
                }
                if (ok) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives null in this stub (FindWithTag included), while Unity
        /// throws a UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tagField == tag);
    }
}
