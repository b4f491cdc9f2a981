// Stand-in for the Unity engine: the host-facing API (not part of Unity). The host registers scene
// builders and resources, loads scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string pendingLevel;
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();

        public static event Action<string> LevelLoaded;
        public static int Frame => Time.frameCount;

        public static void Reset()
        {
            foreach (var g in Engine.objects.Concat(Engine.assetObjects))
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            foreach (var r in resources.Values) if (!(r is null)) r.destroyed = true;
            Engine.objects.Clear();
            Engine.components.Clear();
            Engine.assetObjects.Clear();
            Engine.pendingDestroy.Clear();
            Engine.deferDepth = 0;
            Coroutines.Clear();
            scenes.Clear();
            resources.Clear();
            pendingLevel = null;
            asyncOps.Clear();
            Time.deltaTime = 0;
            Time.timeAcc = 0;
            Time.frameCount = 0;
            Input.Reset();
            Application.loadedLevelName = "";
            PlayerPrefs.Reload();
            Random.InitState(0);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // A GameObject or Component resource makes its whole hierarchy an asset: out of the scene,
        // never updated, found or unloaded; only its clones live in the scene.
        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            var root = asset as GameObject ?? (asset as Component)?.go;
            if (root is null || root.isAsset) return;
            if (!(root.tr.parentTr is null)) { Engine.RemoveRef(root.tr.parentTr.children, root.tr); root.tr.parentTr = null; }
            foreach (var g in Engine.Collect(root))
            {
                g.isAsset = true;
                Engine.RemoveRef(Engine.objects, g);
                foreach (var c in g.components) Engine.RemoveRef(Engine.components, c);
                Coroutines.StopObject(g);
                Engine.assetObjects.Add(g);
            }
        }

        // Same deferral as a scene builder: Awake/OnEnable run after build returns.
        public static void Build(Action build)
        {
            Engine.BeginDefer();
            try { build(); }
            finally { Engine.EndDefer(); }
        }

        public static void LoadScene(string name)
        {
            // Unload: every scene object is destroyed (OnDisable, OnDestroy).
            for (int guard = 0; guard < 8; guard++)
            {
                var roots = Engine.objects.Where(g => !g.destroyed && g.tr.parentTr is null).ToArray();
                if (roots.Length == 0) break;
                // Every scene root is destroyed here, so nothing survives a load the way
                // DontDestroyOnLoad objects do in Unity.
                foreach (var r in roots) Engine.DestroyNow(r);
            }
            Application.loadedLevelName = name;
            if (name != null && scenes.TryGetValue(name, out var build)) Build(build);
            else Debug.Log($"Scene '{name}' couldn't be loaded because it is not registered; the scene is empty.");
            LevelLoaded?.Invoke(name);
        }

        public static void Run(int frames, float deltaTime)
        {
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.timeAcc += deltaTime;
            Time.frameCount++;

            // 1. Start, once, before a component's first update.
            foreach (var c in Engine.components.ToArray())
            {
                if (c.started || !c.awoken || !Engine.ActiveAndEnabled(c)) continue;
                c.started = true;
                Messages.Call(c, Messages.Get(c).Start);
            }
            // 2-3. FixedUpdate, Update.
            RunPhase(m => m.FixedUpdate);
            RunPhase(m => m.Update);
            // 4. Coroutines.
            Coroutines.Tick();
            // 5. Animators.
            foreach (var c in Engine.components.ToArray())
                if (c is Animator a && c.started && Engine.ActiveAndEnabled(c)) a.Advance(deltaTime);
            // 6. LateUpdate.
            RunPhase(m => m.LateUpdate);
            // 7. Pending Destroy calls.
            Engine.FlushDestroy();
            // 8. Pending level load.
            foreach (var op in asyncOps) op.progress = Math.Min(0.9f, op.progress + 0.3f);
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                LoadScene(level);
            }
            else
            {
                var op = asyncOps.FirstOrDefault(o => o.allowSceneActivation && o.progress >= 0.9f);
                if (op != null)
                {
                    asyncOps.Remove(op);
                    op.progress = 1;
                    op.isDone = true;
                    LoadScene(op.level);
                }
            }
            // 9. Per-frame input.
            Input.EndFrame();
        }

        static void RunPhase(Func<Messages, System.Reflection.MethodInfo> select)
        {
            foreach (var c in Engine.components.ToArray())
            {
                if (!c.started || !Engine.ActiveAndEnabled(c)) continue;
                var m = select(Messages.Get(c));
                if (m != null) Messages.Call(c, m);
            }
        }
    }
}
