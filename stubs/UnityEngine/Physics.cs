// Stand-in for Unity's physics and camera: box colliders, ray casts and trigger overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Centre => transform.position + transform.rotation * center;

        /// <summary>Half extents of the world-aligned bounds.</summary>
        internal Vector3 Extents
        {
            get
            {
                Quaternion q = transform.rotation;
                Vector3 a = q * new Vector3(size.x / 2, 0, 0), b = q * new Vector3(0, size.y / 2, 0), c = q * new Vector3(0, 0, size.z / 2);
                return new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
    }

    public static class Physics
    {
        internal static IEnumerable<BoxCollider> Boxes() =>
            Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider>()).Where(b => b.enabled);

        /// <summary>Touching faces do not overlap.</summary>
        internal static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.Centre - b.Centre, e = a.Extents + b.Extents;
            return Math.Abs(d.x) < e.x - 1e-3f && Math.Abs(d.y) < e.y - 1e-3f && Math.Abs(d.z) < e.z - 1e-3f;
        }

        /// <summary>The nearest box in front of the ray; layer 2 (Ignore Raycast) is skipped.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (BoxCollider b in Boxes().Where(b => b.gameObject.layer != 2))
            {
                Quaternion inv = Quaternion.Inverse(b.transform.rotation);
                Vector3 o = inv * (ray.origin - b.Centre), d = inv * ray.direction;
                float near = float.MinValue, far = float.MaxValue;
                int axis = 0;
                float sign = 0;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float e = b.size[i] / 2;
                    if (Math.Abs(d[i]) < 1e-7f) { miss = Math.Abs(o[i]) > e; continue; }
                    float t1 = (-e - o[i]) / d[i], t2 = (e - o[i]) / d[i];
                    if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; sign = d[i] > 0 ? -1 : 1; }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (miss || near > far || near < 0 || near > best) continue;
                best = near;
                Vector3 n = new Vector3(axis == 0 ? sign : 0, axis == 1 ? sign : 0, axis == 2 ? sign : 0);
                hit = new RaycastHit { collider = b, point = ray.origin + ray.direction * near, normal = b.transform.rotation * n };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any camera on an active object with the MainCamera tag qualifies, even a disabled one,
        /// unlike Unity, which takes only an enabled camera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        /// <summary>A 60 degree view: the screen's centre looks straight ahead.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            // The spread is fixed by the constant 0.577, the tangent of 30 degrees, and does not
            // use any field of view set on the camera, as Unity's camera does.
            float half = Screen.height / 2f, f = 0.577f;
            var d = new Vector3((p.x - Screen.width / 2f) / half * f, (p.y - half) / half * f, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }
}
