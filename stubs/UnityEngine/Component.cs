// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enabledState;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name
        {
            get => go is null ? base.name : go.name;
            set { if (go is null) base.name = value; else go.name = value; }
        }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        // Engine components copy their own state here when instantiated.
        internal virtual void CopyFrom(Component source) { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        internal override void CopyFrom(Component source) => isEnabled = ((Behaviour)source).isEnabled;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Unity's StartCoroutine also has an overload that takes a method name; this stub accepts
        /// only an IEnumerator.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(routine);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);
        public void StopAllCoroutines() => Coroutines.StopOwner(this);
    }
}
