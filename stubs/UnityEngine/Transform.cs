// Stand-in for the Unity engine: Transform and RectTransform. World position = parent's world
// position + parent's lossy scale x local position; rotation is kept but not applied to positions.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, whereas
    /// Unity's GetChild throws a UnityException.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 lossyScale => parentTr is null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl);

        public Vector3 position
        {
            get => parentTr is null ? localPos : parentTr.position + Vector3.Scale(parentTr.lossyScale, localPos);
            set => localPos = parentTr is null ? value : Divide(value - parentTr.position, parentTr.lossyScale);
        }
        public Quaternion rotation
        {
            get => parentTr is null ? localRot : parentTr.rotation * localRot;
            set => localRot = parentTr is null ? value : Quaternion.Inverse(parentTr.rotation) * value;
        }

        public Transform parent { get => parentTr; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // A direct child by name; "a/b" walks down a path.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.go.name == part) { next = c; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }

        internal bool IsChildOf(Transform other)
        {
            for (var t = this; !(t is null); t = t.parentTr)
                if (ReferenceEquals(t, other)) return true;
            return false;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!(p is null) && p.destroyed) p = null;
            if (ReferenceEquals(p, parentTr) || destroyed) return;
            if (!(p is null) && p.IsChildOf(this)) { Debug.LogError("Cannot make a transform a child of itself or of its own child."); return; }
            if (!(p is null) && p.go.isAsset != go.isAsset) { Debug.LogError("Cannot parent a scene object and an asset to each other."); return; }
            Engine.ChangeActive(go, () =>
            {
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                if (!(parentTr is null)) Engine.RemoveRef(parentTr.children, this);
                parentTr = p;
                p?.children.Add(this);
                if (worldPositionStays)
                {
                    position = wp;
                    rotation = wr;
                    localScl = p is null ? ws : Divide(ws, p.lossyScale);
                }
            });
        }

        public void SetAsLastSibling()
        {
            // A root transform is left where it is in this stub, whereas Unity's SetAsLastSibling
            // also moves a root object to the end of its scene's root order.
            if (parentTr is null) return;
            Engine.RemoveRef(parentTr.children, this);
            parentTr.children.Add(this);
        }

        internal override void CopyFrom(Component source)
        {
            var t = (Transform)source;
            localPos = t.localPos; localRot = t.localRot; localScl = t.localScl;
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        internal static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));
    }

    // Offsets follow the engine's formulas from anchoredPosition (the local x, y), sizeDelta and pivot.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        internal Vector2 pivot = new Vector2(0.5f, 0.5f);
        internal Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                var offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                var offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            if (source is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; }
        }
    }
}
