// Stand-in for Unity's physics queries: sphere and axis-aligned box colliders, OverlapSphere,
// Raycast, rays and hits. There is no physics engine: nothing falls or collides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        /// The point of the shape nearest to p; p itself when the shape holds it.
        internal abstract Vector3 Closest(Vector3 p);

        /// How far along the ray it enters the shape, or -1 where it misses.
        internal abstract float Enter(Ray ray);

        internal bool Holds(Vector3 p) { return (Closest(p) - p).sqrMagnitude < 1e-10f; }

        internal static bool Touch(Collider a, Collider b)
        {
            if (a is SphereCollider s) return Vector3.Distance(b.Closest(s.transform.position), s.transform.position) <= s.WorldRadius;
            if (b is SphereCollider) return Touch(b, a);
            BoxCollider x = (BoxCollider)a, y = (BoxCollider)b;
            Vector3 d = x.transform.position - y.transform.position, h = x.HalfSize + y.HalfSize;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }
    }

    /// The radius is scaled by the largest of the object's localScale.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.localScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return d.magnitude <= WorldRadius ? p : transform.position + d.normalized * WorldRadius;
        }

        internal override float Enter(Ray ray)
        {
            Vector3 o = ray.origin - transform.position;
            float b = Vector3.Dot(o, ray.direction), c = o.sqrMagnitude - WorldRadius * WorldRadius;
            float disc = b * b - c;
            if (disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0 ? t : -1;
        }
    }

    /// Axis-aligned: size times the object's localScale, centred on its position.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 HalfSize
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            }
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = transform.position, h = HalfSize;
            return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override float Enter(Ray ray)
        {
            Vector3 c = transform.position, h = HalfSize;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { c.x - h.x, c.y - h.y, c.z - h.z }, max = { c.x + h.x, c.y + h.y, c.z + h.z };
            float enter = 0, exit = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : -1;
        }
    }

    public static class Physics
    {
        /// Every collider in the scene that touches the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = Engine.Live(Engine.colliders);
            found.RemoveAll(c => Vector3.Distance(c.Closest(position), position) > radius);
            return found.ToArray();
        }

        /// The nearest collider that the ray enters; those holding its origin are skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Engine.colliders)
            {
                if (c.destroyed || !c.gameObject.inScene || c.Holds(ray.origin)) continue;
                float t = c.Enter(ray);
                if (t >= 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
