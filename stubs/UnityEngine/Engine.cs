// Stand-in for the Unity engine: the scene registry and the object lifecycle (Awake, OnEnable,
// OnDisable, OnDestroy), message lookup by reflection, destruction and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();     // scene objects, creation order
        internal static readonly List<Component> components = new List<Component>();    // scene components, creation order
        internal static readonly List<GameObject> assetObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static int deferDepth;

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        internal static List<GameObject> Collect(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(Transform t) { list.Add(t.go); foreach (var c in t.children) Walk(c); }
            Walk(root.tr);
            return list;
        }

        internal static bool ActiveAndEnabled(Component c) =>
            !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (!go.isAsset) components.Add(c);
        }

        // ---- deferral: while a builder runs, Awake/OnEnable wait until it returns ----
        internal static void BeginDefer() => deferDepth++;
        // At the outermost level, Awake/OnEnable run for the given components (Instantiate's
        // clones), or for every scene component still waiting (a builder).
        internal static void EndDefer(IEnumerable<Component> only = null)
        {
            if (--deferDepth > 0) return;
            deferDepth = 0;
            foreach (var c in (only ?? components).ToArray()) Activate(c);
        }

        internal static Component AddComponent(GameObject go, Type t)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
            {
                Debug.LogError($"AddComponent: '{t}' is not a concrete component type.");
                return null;
            }
            if (go.destroyed) return null;
            if (t == typeof(Transform)) return go.tr;
            if (t == typeof(RectTransform)) return go.tr as RectTransform ?? ReplaceTransform(go);
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in rc.Types)
                    if (go.GetComponent(req) is null) AddComponent(go, req);
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(go, c);
            Serialization.ApplyDefaults(c, 0);
            if (deferDepth == 0) Activate(c);
            return c;
        }

        // The plain Transform is replaced by a RectTransform keeping its place, values and children.
        internal static RectTransform ReplaceTransform(GameObject go)
        {
            var old = go.tr;
            var rt = new RectTransform { go = go };
            rt.CopyFrom(old);
            rt.parentTr = old.parentTr;
            if (!(old.parentTr is null))
            {
                var siblings = old.parentTr.children;
                siblings[siblings.FindIndex(x => ReferenceEquals(x, old))] = rt;
            }
            foreach (var child in old.children) { child.parentTr = rt; rt.children.Add(child); }
            old.children.Clear();
            old.parentTr = null;
            go.components[go.components.FindIndex(x => ReferenceEquals(x, old))] = rt;
            int i = components.FindIndex(x => ReferenceEquals(x, old));
            if (i >= 0) components[i] = rt;
            rt.awoken = old.awoken; rt.started = old.started; rt.enabledState = old.enabledState;
            go.tr = rt;
            old.destroyed = true;
            return rt;
        }

        // ---- lifecycle ----
        internal static void Activate(Component c)
        {
            if (c.destroyed || c.go.isAsset || !c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Messages.Call(c, Messages.Get(c).Awake);
                if (c.destroyed || !c.go.activeInHierarchy) return;
            }
            if (!c.enabledState && (!(c is Behaviour b) || b.enabled))
            {
                c.enabledState = true;
                Messages.Call(c, Messages.Get(c).OnEnable);
            }
        }

        internal static void Deactivate(Component c)
        {
            if (!c.enabledState) return;
            c.enabledState = false;
            Messages.Call(c, Messages.Get(c).OnDisable);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.destroyed || b.go is null || b.go.isAsset) return;
            if (!b.enabled) Deactivate(b);
            else if (deferDepth == 0) Activate(b);
        }

        // Runs a change that may alter activeInHierarchy below root, then sends the messages.
        internal static void ChangeActive(GameObject root, Action change)
        {
            var list = Collect(root);
            var was = list.Select(g => g.activeInHierarchy).ToArray();
            change();
            if (root.isAsset) return;
            for (int i = 0; i < list.Count; i++)
            {
                var g = list[i];
                if (g.destroyed) continue;
                bool now = g.activeInHierarchy;
                if (was[i] && !now)
                {
                    foreach (var c in g.components.ToArray()) Deactivate(c);
                    Coroutines.StopObject(g);
                }
                else if (!was[i] && now && deferDepth == 0)
                {
                    foreach (var c in g.components.ToArray()) Activate(c);
                }
            }
        }

        // ---- destruction ----
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var list = Collect(go);
                var was = list.Select(g => g.activeInHierarchy).ToArray();
                if (!(go.tr.parentTr is null)) { RemoveRef(go.tr.parentTr.children, go.tr); go.tr.parentTr = null; }
                for (int i = 0; i < list.Count; i++)
                    if (was[i] && !list[i].isAsset)
                        foreach (var c in list[i].components.ToArray()) Deactivate(c);
                foreach (var g in list)
                    if (!g.isAsset)
                        foreach (var c in g.components.ToArray())
                            if (c.awoken && !c.destroyed) Messages.Call(c, Messages.Get(c).OnDestroy);
                foreach (var g in list)
                {
                    foreach (var c in g.components) { c.destroyed = true; RemoveRef(components, c); }
                    Coroutines.StopObject(g);
                    g.destroyed = true;
                    RemoveRef(objects, g);
                    RemoveRef(assetObjects, g);
                }
            }
            else if (o is Component c)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                    return;
                }
                Deactivate(c);
                if (c.awoken && !c.go.isAsset) Messages.Call(c, Messages.Get(c).OnDestroy);
                c.destroyed = true;
                RemoveRef(c.go.components, c);
                RemoveRef(components, c);
                if (c is MonoBehaviour mb) Coroutines.StopOwner(mb);
            }
            else o.destroyed = true;
        }

        internal static void FlushDestroy()
        {
            for (int guard = 0; guard < 16 && pendingDestroy.Count > 0; guard++)
            {
                var batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        // Active scene objects of a type (subclasses included), in creation order.
        internal static IEnumerable<Object> FindAll(Type t)
        {
            if (typeof(GameObject).IsAssignableFrom(t))
                return objects.Where(g => g.activeInHierarchy).ToArray();
            // The result keeps creation order; Unity's FindObjectsOfType makes no promise about
            // order.
            return components.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.go.activeInHierarchy).ToArray();
        }

        // ---- SendMessage: components of this object only; a method with one parameter gets the value ----
        static readonly Dictionary<(Type, string), MethodInfo[]> sendCache = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void SendMessage(GameObject g, string method, object value)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            bool received = false;
            foreach (var c in g.components.ToArray())
            {
                if (c.destroyed || !(c is MonoBehaviour)) continue;
                var m = FindReceiver(c.GetType(), method, value);
                if (m == null) continue;
                received = true;
                Messages.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received) Debug.LogError($"SendMessage {method} has no receiver!");
        }

        static MethodInfo FindReceiver(Type type, string name, object value)
        {
            if (!sendCache.TryGetValue((type, name), out var candidates))
            {
                var list = new List<MethodInfo>();
                for (var k = type; k != null && k.Assembly != typeof(Object).Assembly; k = k.BaseType)
                    list.AddRange(k.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        .OrderByDescending(m => m.GetParameters().Length));
                sendCache[(type, name)] = candidates = list.ToArray();
            }
            foreach (var m in candidates)
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) return m;
                var pt = ps[0].ParameterType;
                if (value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value)) return m;
            }
            return null;
        }
    }

    // Message methods found by name on the game's types, any visibility, most derived declaration.
    internal sealed class Messages
    {
        internal MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy;
        static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

        internal static Messages Get(Component c)
        {
            var t = c.GetType();
            if (cache.TryGetValue(t, out var m)) return m;
            m = new Messages
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"),
                Update = Find(t, "Update"), FixedUpdate = Find(t, "FixedUpdate"), LateUpdate = Find(t, "LateUpdate"),
                OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy"),
            };
            cache[t] = m;
            return m;
        }

        static MethodInfo Find(Type t, string name)
        {
            for (var k = t; k != null && k.Assembly != typeof(Object).Assembly; k = k.BaseType)
            {
                var m = k.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
                if (m != null && !m.IsGenericMethodDefinition) return m;
            }
            return null;
        }

        internal static void Call(Component c, MethodInfo m)
        {
            if (m == null) return;
            var result = Invoke(c, m, null);
            // An IEnumerator Start runs as a coroutine.
            if (result is System.Collections.IEnumerator e && m.Name == "Start" && c is MonoBehaviour mb) mb.StartCoroutine(e);
        }

        // Exceptions from game code are logged and the frame goes on, as in the engine.
        internal static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
        }
    }
}
