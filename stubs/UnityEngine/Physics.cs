// Stand-in for the Unity engine: plain physics. Bodies fall and move by their velocity; colliders are
// axis-aligned boxes scaled by the object's world scale (rotation is ignored). Boxes that start to
// overlap get OnTriggerEnter when either is a trigger, else OnCollisionEnter.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        // Pushes away from the centre (lowered by upwardsModifier), falling off to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 away = transform.position - (explosionPosition - new Vector3(0f, upwardsModifier, 0f));
            float distance = away.magnitude;
            if (distance >= explosionRadius) return;
            AddForce(away.normalized * explosionForce * (1f - distance / explosionRadius));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            Vector3 middle = transform.position + Vector3.Scale(s, center);
            Vector3 half = Vector3.Scale(s, size) * 0.5f;
            min = middle - half;
            max = middle + half;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class ControllerColliderHit
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        internal static readonly HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Player.Live<Collider>().Where(c => c.enabled).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Player.Live<Rigidbody>().ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                // Bodies move freely through each other. Overlapping solid boxes are never pushed
                // apart or slowed, unlike in Unity, which resolves the contact.
                body.transform.position += body.velocity * dt;
            }
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two enabled colliders are tested, with or without a Rigidbody. Unity
                    // sends no collision or trigger message when neither side has a Rigidbody.
                    if (Overlap(a, b)) now.Add((a, b));
                }
            }
            // Only enter messages are sent. Unity also sends the Stay and Exit messages.
            foreach (var (a, b) in now.Where(pair => !overlapping.Contains(pair)).ToList())
            {
                if (Gone(a) || Gone(b)) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Player.Send(a.gameObject, "OnTriggerEnter", b);
                    Player.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Player.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Player.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            overlapping.Clear();
            overlapping.UnionWith(now);
        }

        static bool Gone(Collider c)
        {
            return c.doomed || c.destroyed || c.gameObject.doomed || c.gameObject.destroyed;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out Vector3 aMin, out Vector3 aMax);
            b.Bounds(out Vector3 bMin, out Vector3 bMax);
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                var nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }

        // The nearest box the ray enters (slab test).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                float near = 0f, far = float.MaxValue;
                // A ray that starts inside a box hits it at distance 0 here, while Unity's Raycast
                // ignores colliders that contain the origin.
                bool hit = Slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)
                    && Slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)
                    && Slab(ray.origin.z, ray.direction.z, min.z, max.z, ref near, ref far);
                if (hit && near < best)
                {
                    best = near;
                    // The distance is the ray parameter, measured in lengths of the direction.
                    // This Ray keeps its direction unnormalised, whereas Unity's normalises it, so
                    // Unity's distance is always in world units.
                    hitInfo = new RaycastHit { collider = c, distance = near };
                }
            }
            return best < float.MaxValue;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0f) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }
}
