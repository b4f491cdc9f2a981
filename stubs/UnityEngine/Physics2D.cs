// Stand-in for the Unity engine: 2D colliders with world bounds and a point query for rays. There
// is no simulation.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        // Zero-size at the position; BoxCollider2D gives its box.
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }

        // (position + offset x scale, size x lossy scale) while active and enabled.
        public override Bounds bounds
        {
            get
            {
                var p = transform.position;
                if (destroyed || !enabled || !go.activeInHierarchy) return new Bounds(p, Vector3.zero);
                var s = transform.lossyScale;
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z),
                                  new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }

        internal override void CopyFrom(Component source)
        {
            base.CopyFrom(source);
            var b = (BoxCollider2D)source;
            size = b.size; offset = b.offset;
        }
    }

    public sealed class Rigidbody2D : Component { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // Every active, enabled collider whose bounds contain the ray origin's x, y; nearest z first.
        public static RaycastHit2D[] GetRayIntersectionAll(Ray ray)
        {
            var o = ray.origin;
            return Engine.components.OfType<Collider2D>()
                .Where(c => Engine.ActiveAndEnabled(c))
                .Select(c => (c, b: c.bounds))
                .Where(x => o.x >= x.b.min.x && o.x <= x.b.max.x && o.y >= x.b.min.y && o.y <= x.b.max.y)
                .OrderBy(x => x.c.transform.position.z)
                .Select(x => new RaycastHit2D { collider = x.c })
                .ToArray();
        }
    }
}
