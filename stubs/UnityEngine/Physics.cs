// Stand-in for the engine's physics and cameras: box and capsule colliders, rays cast against their
// shapes, overlaps of their world bounds for triggers, Rigidbody moves and camera rays.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;

        /// <summary>
        /// Only the transform's position and rotation are applied, so the shape ignores the
        /// object's scale, unlike Unity, where a collider grows and shrinks with the scale of its
        /// transform.
        /// </summary>
        protected Vector3 Local(Vector3 p) { return Quaternion.Inverse(transform.rotation) * (p - transform.position) - center; }
        internal abstract bool Contains(Vector3 point);
        // Distance along a unit ray in local space to the shape, with the local normal there.
        protected abstract bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal);
        // Half the size of the shape's local box.
        protected abstract Vector3 Extent { get; }

        internal bool Cast(Ray ray, out float t, out Vector3 normal)
        {
            Quaternion inverse = Quaternion.Inverse(transform.rotation);
            bool hit = Cast(Local(ray.origin), inverse * ray.direction, out t, out normal);
            normal = transform.rotation * normal;
            return hit;
        }

        void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 h = Extent;
            Vector3[] p = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z))
                .Select(e => transform.position + transform.rotation * (center + e)).ToArray();
            min = new Vector3(p.Min(v => v.x), p.Min(v => v.y), p.Min(v => v.z));
            max = new Vector3(p.Max(v => v.x), p.Max(v => v.y), p.Max(v => v.z));
        }

        /// <summary>
        /// Trigger contact here compares the world-axis boxes around the two shapes, so a rotated
        /// box or the corner region beside a capsule counts as touching, unlike Unity, which tests
        /// the shapes themselves.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 a0, a1, b0, b1;
            Bounds(out a0, out a1);
            other.Bounds(out b0, out b1);
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override bool Contains(Vector3 point)
        {
            Vector3 p = Local(point);
            return Math.Abs(p.x) <= size.x / 2 && Math.Abs(p.y) <= size.y / 2 && Math.Abs(p.z) <= size.z / 2;
        }

        protected override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            normal = Vector3.zero;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h) return false;
                    continue;
                }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
                if (near > far) return false;
            }
            if (near < 0) return false;
            t = near;
            float sign = d[axis] > 0 ? -1f : 1f;
            normal = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
            return true;
        }

        protected override Vector3 Extent { get { return size / 2; } }
    }

    // A capsule along its local y axis.
    public class CapsuleCollider : Collider
    {
        /// <summary>
        /// The capsule always lies along local y here; Unity also has a direction setting that
        /// picks the axis.
        /// </summary>
        public float height = 2f, radius = 0.5f;

        float Half { get { return Math.Max(0f, height / 2 - radius); } }

        internal override bool Contains(Vector3 point)
        {
            Vector3 p = Local(point);
            p.y -= Math.Max(-Half, Math.Min(Half, p.y));
            return p.magnitude <= radius;
        }

        protected override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            t = float.PositiveInfinity;
            normal = Vector3.zero;
            float a = d.x * d.x + d.z * d.z, b = 2 * (o.x * d.x + o.z * d.z), c = o.x * o.x + o.z * o.z - radius * radius;
            float disc = b * b - 4 * a * c;
            if (a > 1e-9f && disc >= 0)
            {
                float s = (-b - (float)Math.Sqrt(disc)) / (2 * a);
                Vector3 p = o + d * s;
                if (s >= 0 && Math.Abs(p.y) <= Half)
                {
                    t = s;
                    normal = new Vector3(p.x, 0, p.z) / radius;
                }
            }
            foreach (float end in new[] { -Half, Half })
            {
                Vector3 oc = o - new Vector3(0, end, 0);
                float bb = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - radius * radius, dd = bb * bb - cc;
                if (dd < 0) continue;
                float s = -bb - (float)Math.Sqrt(dd);
                if (s >= 0 && s < t)
                {
                    t = s;
                    normal = (oc + d * s) / radius;
                }
            }
            return !float.IsPositiveInfinity(t);
        }

        protected override Vector3 Extent { get { return new Vector3(radius, Half + radius, radius); } }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } }

        /// <summary>
        /// The transform moves at once in this stub, unlike Unity, which applies MovePosition
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position)
        {
            if (constraints != RigidbodyConstraints.FreezeAll) transform.position = position;
        }
    }

    public struct Ray
    {
        Vector3 unit;
        public Vector3 origin;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            unit = direction.normalized;
        }

        public Vector3 direction { get { return unit; } set { unit = value.normalized; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        // The nearest active collider along the ray within maxDistance; one whose shape holds the
        // origin is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (Collider c in Engine.Colliders())
            {
                float t;
                Vector3 normal;
                if (c.Contains(ray.origin) || !c.Cast(ray, out t, out normal) || t > best) continue;
                best = t;
                hit = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, collider = c };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hit, maxDistance);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The enabled camera of an active object tagged MainCamera.
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        // A point at depth z in front of the camera, from a viewport point (0 to 1 across).
        Vector3 View(float vx, float vy, float z)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0), aspect = (float)Screen.width / Screen.height;
            return new Vector3((vx * 2 - 1) * tan * aspect * z, (vy * 2 - 1) * tan * z, z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * View(position.x, position.y, 1));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * View(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }
}
