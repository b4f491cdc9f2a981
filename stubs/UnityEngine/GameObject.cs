// Stand-in for the Unity engine: GameObject (components, activation, tags, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool active = true;
        internal bool isAsset;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            tr = new Transform();
            Engine.Attach(this, tr);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            if (components != null)
                foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }

        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object reads as inactive here, whereas Unity throws
                // MissingReferenceException on any access to a destroyed GameObject.
                if (destroyed) return false;
                for (var t = tr; !(t is null); t = t.parentTr)
                    if (!t.go.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            // On a destroyed object only the flag is stored here, whereas Unity throws
            // MissingReferenceException.
            if (destroyed) { active = value; return; }
            Engine.ChangeActive(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T r) return r;
            return default;
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        // Self first, then children depth-first in hierarchy order; active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            foreach (var g in Engine.Collect(this))
                if (g.activeInHierarchy)
                    result.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
            return result.ToArray();
        }
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (var t = tr; !(t is null); t = t.parentTr)
            {
                if (!t.go.activeInHierarchy) continue;
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value);
    }
}
