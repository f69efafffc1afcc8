// A plain stand-in for the Unity engine, not the engine: colliders are boxes, with no gravity and no collisions.
using System;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;
        // The box sits at the transform's position plus the center; rotation and scale are ignored.
        internal abstract Bounds box { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
        internal override Bounds box => new Bounds(transform.position + center, size);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Bounds box => new Bounds(transform.position, new Vector3(2, 2, 2) * radius);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float height = 2, radius = 0.5f;
        internal override Bounds box => new Bounds(transform.position + center, new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius));
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public float mass = 1;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Rigidbody rigidbody;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static Collider[] On(int layerMask) => Engine.Active<Collider>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var d = direction.normalized;
            hitInfo = default;
            foreach (var c in On(layerMask))
            {
                var b = c.box;
                if (b.Contains(origin)) continue;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float t0 = (b.min[i] - origin[i]) / d[i], t1 = (b.max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t0, t1));
                    far = Math.Min(far, Math.Max(t0, t1));
                }
                if (near <= far)
                {
                    maxDistance = near;
                    hitInfo.collider = c;
                }
            }
            for (var t = hitInfo.collider?.transform; t && !hitInfo.rigidbody; t = t.parent)
            {
                hitInfo.rigidbody = t.GetComponent<Rigidbody>();
            }
            return hitInfo.collider;
        }

        /// <summary>
        /// The orientation is ignored, unlike Unity, which turns the box by it.
        /// </summary>
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) =>
            Any(new Bounds(center, halfExtents * 2), layerMask);

        /// <summary>
        /// The sphere is tested as its bounding cube, so it reaches corners a real sphere does not.
        /// </summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Any(new Bounds(position, new Vector3(2, 2, 2) * radius), layerMask);

        /// <summary>
        /// The capsule is tested as the box around both end spheres, which is larger than Unity's
        /// capsule.
        /// </summary>
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            var shape = new Bounds(start, new Vector3(2, 2, 2) * radius);
            shape.Encapsulate(new Bounds(end, shape.size));
            return Any(shape, layerMask);
        }

        static bool Any(Bounds shape, int layerMask) => On(layerMask).Any(c => c.box.Intersects(shape));
    }
}
