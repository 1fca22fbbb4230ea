// Stand-in for Unity's Object.Instantiate (not a Unity API itself): a deep copy of an object and its
// children. Serialized fields (public or [SerializeField]) are copied; references that point inside
// the copied tree are pointed into the copy, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Copies a GameObject tree in two passes: CloneTree makes each object and a blank component of
    /// each live type, recording original-to-copy pairs in one shared map, then the serialized
    /// fields are copied so that references found in the map point into the copy. The copy is
    /// parented and placed before it is woken through Engine.HierarchyChanged.
    /// </summary>
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component comes back itself,
            // uncopied, in this stub; Unity's Instantiate makes a new object from such an asset
            // too.
            if (srcGo == null) return original;

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = Engine.Loading;
            var copy = CloneTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);

            // place it as the engine does, then wake it where it lands
            var t = copy.transform;
            copy.isAsset = true; // asleep while it is placed
            if (parent != null) t.SetParent(parent, worldStays);
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            bool was = copy.activeInHierarchy;
            copy.isAsset = false;
            Engine.HierarchyChanged(copy, was);

            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            var st = src.transform;
            g.transform.m_LocalPosition = st.m_LocalPosition;
            g.transform.m_LocalRotation = st.m_LocalRotation;
            g.transform.m_LocalScale = st.m_LocalScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(nc);
                map[c] = nc;
            }
            foreach (var ch in st.children)
            {
                var cg = CloneTree(ch.go, map);
                cg.transform.parentTransform = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                if (st is RectTransform) CopyObjectFields(st, dt, typeof(RectTransform), map, 0);
                return;
            }
            CopyObjectFields(src, dst, src.GetType(), map, 0);
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var k = type; k != null && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
        }

        static void CopyObjectFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            foreach (var f in SerializedFields(type))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (depth > 8) return null;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (!Serializable(t)) return null;
            var copy = Activator.CreateInstance(t, true);
            CopyObjectFields(v, copy, t, map, depth + 1);
            return copy;
        }
    }
}
