// Part of the stand-in for the Unity engine (not engine code): colliders hold a box and the
// Physics queries test rays, swept spheres and spheres against the boxes of the live, enabled
// colliders. There is no physics solver: nothing moves or collides by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // A unit box at the object's position, scaled by its world scale.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

    }

    public class Collision
    {
        public Collider collider { get; set; }

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

    }

    public struct RaycastHit
    {
        internal Collider m_collider;

        public Collider collider
        {
            get { return m_collider; }
        }

        public Transform transform
        {
            get { return m_collider == null ? null : m_collider.transform; }
        }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Nearest(Sweep(ray, 0f, maxDistance, layerMask, false), out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Nearest(Sweep(ray, radius, maxDistance, layerMask, false), out hitInfo);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Sweep(ray, radius, maxDistance, layerMask, true).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                if (c.bounds.SqrDistance(position) <= radius * radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        private static IEnumerable<Collider> LiveColliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0)
                {
                    yield return c;
                }
            }
        }

        // Sweeps a sphere of the radius (0 for a ray) along the ray against each collider's box
        // grown by the radius. Colliders the sweep starts in are skipped, or, for the "All"
        // casts, reported at distance 0 with a zero point and the normal against the sweep.
        private static List<RaycastHit> Sweep(Ray ray, float radius, float maxDistance, int layerMask, bool keepStartOverlaps)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders(layerMask))
            {
                Bounds box = c.bounds;
                Bounds grown = box;
                grown.Expand(radius * 2f);
                RaycastHit hit = new RaycastHit();
                hit.m_collider = c;
                if (grown.Contains(ray.origin))
                {
                    if (keepStartOverlaps)
                    {
                        hit.normal = -ray.direction;
                        hits.Add(hit);
                    }
                    continue;
                }
                float distance;
                if (!grown.IntersectRay(ray, out distance) || distance > maxDistance)
                {
                    continue;
                }
                Vector3 centre = ray.GetPoint(distance);
                hit.distance = distance;
                hit.normal = FaceNormal(grown, centre);
                hit.point = box.ClosestPoint(centre);
                hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static bool Nearest(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        // The outward normal of the box face nearest to a point on its surface.
        private static Vector3 FaceNormal(Bounds box, Vector3 p)
        {
            Vector3 lo = box.min;
            Vector3 hi = box.max;
            float[] gaps = { p.x - lo.x, hi.x - p.x, p.y - lo.y, hi.y - p.y, p.z - lo.z, hi.z - p.z };
            Vector3[] normals = { Vector3.left, Vector3.right, Vector3.down, Vector3.up, Vector3.back, Vector3.forward };
            int best = 0;
            for (int i = 1; i < gaps.Length; i++)
            {
                if (Math.Abs(gaps[i]) < Math.Abs(gaps[best]))
                {
                    best = i;
                }
            }
            return normals[best];
        }
    }
}
