// Stand-in for UnityEngine's physics: colliders keep their box; there is no physics world, so rays hit nothing.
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

        public Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), size); }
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
        public Collider collider { get; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }
    }
}
