// Stand-in for the Unity engine: box colliders, rigidbodies, the character controller and raycasts. No collision response.
using System;

namespace UnityEngine
{
    // A box of the given size centred on its transform, turned with the world axes.
    public class Collider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position, reach = (size + other.size) * 0.5f;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        // Distance along a unit ray to the box, or -1 when it misses or starts inside.
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            Vector3 low = transform.position - size * 0.5f, high = transform.position + size * 0.5f;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] min = { low.x, low.y, low.z }, max = { high.x, high.y, high.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1;
                    continue;
                }
                float a = (min[i] - o[i]) / d[i], b = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near > 0 && near <= far ? near : -1;
        }
    }

    // The ground is the plane y = 0.
    public class CharacterController : Collider
    {
        public CharacterController() => size = new Vector3(1, 2, 1);

        public bool isGrounded => transform.position.y - size.y / 2 <= 0.001f;

        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            var next = transform.position + motion;
            next.y = Math.Max(next.y, size.y / 2);
            transform.position = next;
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (1 / mass);
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        // The nearest collider on a layer in the mask; triggers count, as they do by default in the engine.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = default;
            var unit = direction * (1 / direction.magnitude);
            float nearest = maxDistance;
            foreach (var c in Host.All<Collider>())
            {
                float d = (layerMask & 1 << c.gameObject.layer) == 0 ? -1 : c.Entry(origin, unit);
                if (d < 0 || d > nearest) continue;
                nearest = d;
                hitInfo.transform = c.transform;
            }
            return hitInfo.transform != null;
        }
    }
}
