// Stand-in of the Unity engine (not the real Unity): Object with Unity's null semantics, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool __destroyed;
        [NonSerialized] private string __name;

        public virtual string name { get { return __name; } set { __name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.__destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && __destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays);
        }

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Runtime.destroyQueue.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { Runtime.DestroyNow(obj); }
        /// <summary>
        /// This stub's empty body does nothing, unlike Unity, which keeps the target's root object
        /// alive when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal Object __Copy() { return (Object)MemberwiseClone(); }
    }

    /// <summary>Copies a GameObject hierarchy with its components; serialized fields are re-pointed into the copy.</summary>
    static class Cloner
    {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // A non-GameObject, non-Component object is copied here by a shallow
                // MemberwiseClone, whereas Unity's Instantiate copies the object through its
                // serialized data.
                Object o = original.__Copy();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(go, map);
            copy.name = go.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform))
                    CopyFields(c, kv.Value, typeof(Component), map, 0);
            Vector3 world = go.transform.position;
            copy.__asset = false;
            copy.transform.SetParent(parent, false);
            // Only the world position is restored here, whereas Unity with worldPositionStays also
            // keeps the world rotation and scale.
            if (worldPositionStays) copy.transform.position = world;
            Runtime.Register(copy);
            if (copy.activeInHierarchy) Runtime.Activate(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
            dst.__activeSelf = src.__activeSelf;
            dst.__placeholder = src.__placeholder;
            dst.transform.__CopyFrom(src.transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.__components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.__gameObject = dst;
                dst.__components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.__children)
                CloneTree(ch.gameObject, map).transform.__Attach(dst.transform);
            return dst;
        }

        /// <summary>Serialized fields as Unity sees them: public or [SerializeField], not [NonSerialized]/readonly/static.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type t, Type stop)
        {
            for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(ALL))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        yield return f;
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in SerializedFields(src.GetType(), stop))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is UnityEventBase e) return e.__Clone(map);
            if (depth > 10) return null;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (v is IList l)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(CopyValue(x, map, depth + 1));
                return n;
            }
            object c = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, c, typeof(object), map, depth + 1);
            return c;
        }
    }
}
