// Stand-in for Unity's serializer as Instantiate uses it: copies a hierarchy with its components' serialized fields
// (public or [SerializeField]); references inside the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    internal static class Cloner {
        /// <summary>While true, new objects are not yet part of the running scene (no roots, no messages).</summary>
        internal static bool building;

        internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(Events.UnityEvent) || t.IsSubclassOf(typeof(Events.UnityEvent))) return true;
            // Only structs in the UnityEngine namespace count here, and the line below rejects
            // every class that is not a UnityEngine.Object, UnityEvent, array or List. Unity also
            // serializes a script's own [Serializable] structs and classes, but this stub copies
            // none of those fields and leaves them at their defaults.
            if (t.IsValueType) return t.Namespace == "UnityEngine";
            if (t.IsArray) return Serializable(t.GetElementType());
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
        }

        /// <summary>As Unity's serializer gives them, unset string, list and array fields are "" and empty.</summary>
        internal static void FillDefaults(Component c) {
            foreach (var f in SerializedFields(c.GetType())) {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType || f.FieldType.IsSubclassOf(typeof(Events.UnityEvent)) || f.FieldType == typeof(Events.UnityEvent))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>Copies the given roots together; the map takes each original object and component to its copy.</summary>
        internal static Dictionary<Object, Object> Clone(IEnumerable<GameObject> sources) {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            bool was = building;
            building = true;
            try {
                foreach (var s in sources) Copy(s, null, map, pairs);
                foreach (var (from, to) in pairs)
                    foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
            } finally { building = was; }
            foreach (var s in sources) { var c = (GameObject)map[s]; c.transform.Detach(); if (!c.isAsset && !building) Engine.roots.Add(c); }
            return map;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
            var go = new GameObject(src.name, false);
            go.layer = src.layer;
            go.m_IsActive = src.activeSelf;
            map[src] = go;
            foreach (var c in src.components) {
                if (c.destroyed) continue;
                Component copy = c is Transform && !(c is RectTransform) ? go.transform : go.AddComponent(c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            if (parent != null) go.transform.SetParentInternal(parent);
            foreach (Transform child in src.transform) Copy(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            switch (value) {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Events.UnityEvent e: return e.CloneWith(x => (Object)Remap(x, map));
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                default: return value;
            }
        }
    }
}
