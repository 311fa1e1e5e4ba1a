// Stands in for UnityEngine.Object (destroyed objects compare equal to null, Instantiate with deep copy of the hierarchy,
// deferred Destroy, Find*) and UnityEngine.ScriptableObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal int id = --Engine.lastId;
        [NonSerialized] internal string nameField = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => nameField;
        internal virtual void SetName(string value) { nameField = value; }
        public override string ToString() => $"{name} ({GetType().FullName})";

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }
        public override int GetHashCode() => id;
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = Dead(x), yn = Dead(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !Dead(exists);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, true, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, false, false, default, default);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, worldPositionStays, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, null, true, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, true, true, position, rotation);
        internal Object CloneShallow() { var o = (Object)MemberwiseClone(); o.id = --Engine.lastId; o.destroyed = false; o.nameField = nameField + "(Clone)"; return o; }

        // Deferred to the end of the frame (or t seconds of game time later), as in Unity.
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            if (obj is GameObject g0 && g0.isAsset || obj is Component c0 && c0.go.isAsset)
            { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            Engine.destroys.Add((obj, Time.timeD + Math.Max(0f, t)));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            if (!(g is null)) g.transform.root.go.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindAll(typeof(T), false).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).Cast<T>().ToArray();
    }

    /// <summary>
    /// Unlike Unity's, this class has no CreateInstance and logs no warning when an instance is
    /// built with new, so plain construction is how instances are made here.
    /// </summary>
    public class ScriptableObject : Object { }
}
