// Stand-in for the Unity engine: UnityEngine.Object (identity, destroyed == null, Instantiate,
// Destroy, Find) and the serialization attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value ?? ""; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object other)
        {
            if (other is null) return destroyed;
            return other is Object o && this == o;
        }
        public override int GetHashCode() => id;
        public override string ToString() => destroyed ? "null" : $"{name} ({GetType().FullName})";

        internal Object ShallowCopy()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++nextId;
            return o;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Serialization.Instantiate(original);

        // Destroy takes effect at the end of the frame; DestroyImmediate at once.
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (!Engine.pendingDestroy.Any(o => ReferenceEquals(o, obj))) Engine.pendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T)).Cast<T>().ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
            : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
        internal IEnumerable<Type> Types => new[] { m_Type0, m_Type1, m_Type2 }.Where(t => t != null);
    }
}
