// Stand-in for Unity's 2D physics: no dynamics; colliders whose world bounds overlap get trigger or
// collision enter/stay/exit messages each frame; OverlapPoint; Rigidbody2D keeps its state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public bool simulated = true;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal abstract Vector2[] LocalPoints();
        internal Rect WorldBounds()
        {
            Vector2[] world = LocalPoints().Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
            float minX = world.Min(p => p.x), minY = world.Min(p => p.y);
            return new Rect(minX, minY, world.Max(p => p.x) - minX, world.Max(p => p.y) - minY);
        }
        public virtual bool OverlapPoint(Vector2 point)
        {
            Vector2[] local = LocalPoints();
            Vector2 p = transform.InverseTransformPoint(point);
            return local.Length > 2 && p.x >= local.Min(q => q.x) && p.x <= local.Max(q => q.x) && p.y >= local.Min(q => q.y) && p.y <= local.Max(q => q.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2[] LocalPoints() => new[] {
            offset - size / 2, offset + new Vector2(size.x, -size.y) / 2, offset + size / 2, offset + new Vector2(-size.x, size.y) / 2 };
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] LocalPoints() => new[] {
            offset - Vector2.one * radius, offset + new Vector2(radius, -radius), offset + Vector2.one * radius, offset + new Vector2(-radius, radius) };
        public override bool OverlapPoint(Vector2 point) => ((Vector2)transform.InverseTransformPoint(point) - offset).magnitude <= radius;
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public int pointCount => points.Length;
        internal override Vector2[] LocalPoints() => points.Select(p => p + offset).ToArray();
        public override bool OverlapPoint(Vector2 point) => false;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.GetComponentInParent<Rigidbody2D>();
    }

    public static class Physics2D
    {
        static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        /// <summary>Sends enter, stay and exit for each pair of overlapping colliders on different objects.</summary>
        internal static void Contacts(ref HashSet<(Collider2D, Collider2D)> previous)
        {
            List<Collider2D> colliders = Colliders();
            var bounds = colliders.ToDictionary(c => c, c => c.WorldBounds());
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rect a = bounds[colliders[i]], b = bounds[colliders[j]];
                    // Contact is decided by axis-aligned world bounds alone and needs no
                    // Rigidbody2D on either side, while Unity tests the real shapes and sends
                    // these messages only when at least one collider has a Rigidbody2D.
                    if (colliders[i].gameObject != colliders[j].gameObject && a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax)
                        now.Add((colliders[i], colliders[j]));
                }
            foreach (var pair in now) Notify(pair, previous.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in previous) if (!now.Contains(pair)) Notify(pair, "Exit");
            previous = now;
        }

        static void Notify((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self || !other) continue;
                object arg = trigger ? (object)other : new Collision2D { collider = other, otherCollider = self };
                Engine.SendToObject(self.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }
    }
}
