// Stand-in for UnityEngine's physics: no simulation; a ray hits the enabled box colliders of active objects in the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public Vector3 extents
        {
            get { return size * 0.5f; }
        }

        // The world box around the collider: its box scaled and turned with the object
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, e = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(e.x, 0f, 0f), ay = r * new Vector3(0f, e.y, 0f), az = r * new Vector3(0f, 0f, e.z);
                Vector3 world = new Vector3(
                    Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                    Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.TransformPoint(center), world * 2f);
            }
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }

        internal float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        // Nearest first
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                Collect(root, ray, maxDistance, layerMask, hits);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static void Collect(GameObject go, Ray ray, float maxDistance, int layerMask, List<RaycastHit> hits)
        {
            // Only box colliders are tested and Raycast reports the nearest of them, unlike Unity,
            // which casts against every collider type.
            if (!go.activeSelf)
            {
                return;
            }
            if ((layerMask & (1 << go.layer)) != 0)
            {
                foreach (Component c in go.components)
                {
                    BoxCollider box = c as BoxCollider;
                    float distance;
                    // The ray is tested against the collider's axis-aligned world bounds, so a
                    // rotated box is hit where its corners stick out past the turned box, unlike
                    // Unity, which tests the turned box itself.
                    if (box != null && box.enabled && !box.destroyed && Enter(ray, box.bounds, out distance) && distance <= maxDistance)
                    {
                        hits.Add(new RaycastHit { collider = box, distance = distance });
                    }
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, ray, maxDistance, layerMask, hits);
            }
        }

        // Where the ray enters the box (slabs on each axis), if it does ahead of its origin
        static bool Enter(Ray ray, Bounds box, out float distance)
        {
            // With near starting at zero, a ray whose origin lies inside a box hits it at distance
            // zero, unlike Unity, which does not report colliders that contain the ray's origin.
            float near = 0f, far = float.PositiveInfinity;
            Vector3 min = box.center - box.extents, max = box.center + box.extents;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(d[axis]) < 1e-6f)
                {
                    if (o[axis] < lo[axis] || o[axis] > hi[axis])
                    {
                        distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[axis] - o[axis]) / d[axis], t2 = (hi[axis] - o[axis]) / d[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
