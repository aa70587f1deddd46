// Stand-in for Unity's UnityEngine.Object, its attributes and ScriptableObject: written from the game's callers.
// Destroyed objects compare equal to null as in Unity; Instantiate copies serialised fields (Serializer below).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        static int nextId;
        readonly int id = ++nextId;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// A null original fails here with a NullReferenceException from the cast to Component in
        /// Clone, where Unity's Instantiate throws an ArgumentException.
        /// </summary>
        public static Object Instantiate(Object original) { return Serializer.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Serializer.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Serializer.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Serializer.Clone(original, position, rotation); }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// Any object in a hierarchy marks its whole root to survive loading here, whereas Unity
        /// keeps only root objects and only warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    /// <summary>Unity's copy of an object: the hierarchy, its components and their serialised fields.</summary>
    static class Serializer
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // Unity deep-copies a ScriptableObject. This stub shares its lists and other reference
            // fields with the original, and the copy keeps the original's id, so both have the
            // same hash code.
            if (original is ScriptableObject || original is AudioClip) return original.ShallowCopy();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.suspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { Engine.suspend--; }
            Engine.WakeTree(copy);
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform t = go.transform, s = source.transform;
            if (parent != null) t.SetParentRaw(parent);
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (parent == null) { t.position = s.position; t.rotation = s.rotation; }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component n = go.AddComponent(c.GetType());
                if (c is Behaviour) ((Behaviour)n).enabledField = ((Behaviour)c).enabledField;
                map[c] = n;
            }
            foreach (Transform child in s) CopyTree(child.gameObject, t, map);
            return go;
        }

        static IEnumerable<FieldInfo> Serialised(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialised(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object) { Object m; return map.TryGetValue((Object)value, out m) ? m : value; }
            if (depth > 8) return value;
            if (value is Array)
            {
                var a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in (IList)value) list.Add(Copy(o, map, depth + 1));
                return list;
            }
            if (value.GetType().IsSerializable)
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(n, Copy(f.GetValue(value), map, depth + 1));
                return n;
            }
            return value;
        }
    }
}
