// Stand-in for the Unity engine: serialized fields, their defaults on components created at run
// time, and Instantiate's deep copy of a GameObject hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the NotSerialized and Serializable flags are what the engine's serializer reads

namespace UnityEngine
{
    internal static class Serialization
    {
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, bool> serializableCache = new Dictionary<Type, bool>();

        // Public fields not [NonSerialized], and [SerializeField] ones, walking base classes up to
        // the engine's own types. Delegates are never serialized.
        internal static FieldInfo[] Fields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var fields)) return fields;
            var list = new List<FieldInfo>();
            // Readonly fields pass this filter and are copied on Instantiate, whereas Unity never
            // serializes readonly fields, so its clones keep the value the new instance starts
            // with.
            for (var k = t; k != null && k != typeof(object) && k.Assembly != typeof(Object).Assembly; k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fieldCache[t] = list.ToArray();
        }

        // A [Serializable] class of the game (not an engine object, not a system type).
        static bool IsSerializableClass(Type t)
        {
            if (serializableCache.TryGetValue(t, out var ok)) return ok;
            ok = t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                 && !typeof(Delegate).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0
                 && !(t.Namespace ?? "").StartsWith("System") && t.Assembly != typeof(object).Assembly;
            return serializableCache[t] = ok;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Null list, array and [Serializable] class fields become empty instances.
        internal static void ApplyDefaults(object target, int depth)
        {
            foreach (var f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var ft = f.FieldType;
                object v = null;
                if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (IsList(ft)) v = Activator.CreateInstance(ft);
                else if (IsSerializableClass(ft) && depth < MaxDepth) { v = New(ft); ApplyDefaults(v, depth + 1); }
                if (v != null) f.SetValue(target, v);
            }
        }

        internal static Object Instantiate(Object original)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcRoot = original as GameObject ?? (original as Component)?.go;
            // Any other object becomes a memberwise copy that keeps its name and shares reference
            // fields, while Unity's Instantiate copies serialized fields and appends "(Clone)" to
            // the name.
            if (srcRoot is null) return original.ShallowCopy();

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            GameObject root;
            Engine.BeginDefer();
            try
            {
                root = CloneTree(srcRoot, null, map, pairs);
                root.name = srcRoot.name + "(Clone)";
                foreach (var (src, dst) in pairs)
                {
                    dst.CopyFrom(src);
                    foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                }
                // The clone is a root keeping the original's world position.
                root.tr.localPosition = srcRoot.tr.position;
                root.tr.localRotation = srcRoot.tr.rotation;
                root.tr.localScale = srcRoot.tr.localScale;
            }
            finally { Engine.EndDefer(pairs.Select(p => p.dst)); }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { active = src.active, tag = src.tag };
            if (src.tr is RectTransform) Engine.ReplaceTransform(g);
            map[src] = g;
            map[src.tr] = g.tr;
            pairs.Add((src.tr, g.tr));
            if (!(parent is null)) { g.tr.parentTr = parent; parent.children.Add(g.tr); }
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Engine.Attach(g, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.tr.children.ToArray()) CloneTree(child.go, g.tr, map, pairs);
            return g;
        }

        // Engine objects inside the original hierarchy map to their clones; lists, arrays and
        // [Serializable] classes are deep-copied; other values are copied as they are.
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var t = v.GetType();
            // A [Serializable] struct is returned as is, so lists or classes inside it stay shared
            // with the original, while Unity serializes such structs and gives the clone its own
            // copies.
            if (t.IsValueType || v is string) return v;
            if (v is Array a && t.GetArrayRank() == 1)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (IsList(t))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(Copy(e, map, depth + 1));
                return nl;
            }
            if (IsSerializableClass(t))
            {
                if (depth >= MaxDepth) return null;
                var n = New(t);
                foreach (var f in Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
                return n;
            }
            // Other references, such as a Dictionary, stay shared between original and clone,
            // while Unity does not serialize them, so its clone keeps its own initial value.
            return v;
        }
    }
}
