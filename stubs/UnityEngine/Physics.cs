// Stand-in for the Unity engine: 2D boxes, the point raycast and linecast, 3D boxes' bounds.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        // In the object's axes, scaled by its world scale and turned with its rotation.
        public Vector2 size = new Vector2(1, 1);

        Vector2 Centre => transform.position;

        Vector2 Axis(Vector3 v)
        {
            Vector2 a = transform.rotation * v;
            return a / Vector2.Distance(a, Vector2.zero);
        }

        Vector2 Half => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        Vector2 Local(Vector2 p) => new Vector2(Dot(p - Centre, Axis(new Vector3(1, 0))), Dot(p - Centre, Axis(Vector3.up)));

        internal bool Contains(Vector2 p)
        {
            Vector2 l = Local(p), h = Half;
            return Math.Abs(l.x) <= h.x && Math.Abs(l.y) <= h.y;
        }

        // Where the line from a to b first meets the box, from 0 to 1, or -1 when it misses.
        internal float Entry(Vector2 a, Vector2 b)
        {
            Vector2 la = Local(a), d = Local(b) - la, h = Half;
            float enter = 0, leave = 1;
            foreach ((float start, float delta, float half) in new[] { (la.x, d.x, h.x), (la.y, d.y, h.y) })
            {
                if (Math.Abs(delta) < 1e-9f)
                {
                    if (Math.Abs(start) > half) return -1;
                    continue;
                }
                float t1 = (-half - start) / delta, t2 = (half - start) / delta;
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : -1;
        }

        // Separating axes of two turned boxes.
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 d = other.Centre - Centre;
            foreach (Vector2 n in new[] { Axis(new Vector3(1, 0)), Axis(Vector3.up), other.Axis(new Vector3(1, 0)), other.Axis(Vector3.up) })
                if (Math.Abs(Dot(d, n)) > Reach(n) + other.Reach(n)) return false;
            return true;
        }

        float Reach(Vector2 n) => Half.x * Math.Abs(Dot(Axis(new Vector3(1, 0)), n)) + Half.y * Math.Abs(Dot(Axis(Vector3.up), n));
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics2D
    {
        // Layer 2 is Ignore Raycast; triggers are hit.
        static System.Collections.Generic.IEnumerable<BoxCollider2D> Hittable() =>
            Player.components.OfType<BoxCollider2D>().Where(c => Player.Running(c) && c.gameObject.layer != 2);

        // With a zero direction: the first collider, in creation order, that contains the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = Hittable().FirstOrDefault(c => c.Contains(origin)) };

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) =>
            new RaycastHit2D { collider = Hittable().Select(c => (c, t: c.Entry(start, end))).Where(h => h.t >= 0).OrderBy(h => h.t).Select(h => h.c).FirstOrDefault() };
    }

    public class Collider : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }
}
