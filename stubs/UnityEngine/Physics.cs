// Stands in for the Unity engine: colliders, rigidbodies, contacts and ray casts over axis-aligned bounds.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2;
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position + center, new Vector3(2 * radius, System.Math.Max(height, 2 * radius), 2 * radius));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Bounds ignore rotation and scale here, unlike the bounds of Unity's colliders.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        internal Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }
    }

    public struct RaycastHit
    {
    }

    public struct LayerMask
    {
        private int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            // Any hit ends the search, not the nearest one, and hitInfo stays empty; Unity fills
            // in the hit's point, normal and distance.
            hitInfo = new RaycastHit();
            foreach (Collider collider in Engine.Components<Collider>())
            {
                Bounds bounds = collider.bounds;
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && !bounds.Contains(origin) && bounds.IntersectRay(origin, direction, maxDistance))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
