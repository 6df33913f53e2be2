// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call: physics without contacts (the host sends them with EngineHost).
// Raycast and OverlapSphere test the world bounds of the enabled colliders of active objects; a
// Rigidbody moves by its velocity each fixed step (no gravity).
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        // Does nothing (no contacts are computed here).
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                // As in Unity, a collider that holds the ray's origin is not hit.
                if (!b.Contains(ray.origin) && b.IntersectRay(ray, out float d) && d >= 0f && d <= maxDistance && d < best)
                {
                    best = d;
                    Vector3 p = ray.GetPoint(d);
                    hitInfo = new RaycastHit { point = p, distance = d, collider = c, normal = Normal(b, p) };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray, out RaycastHit _, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out RaycastHit _, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
            => Colliders(layerMask).Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();

        static Collider[] Colliders(int mask) => Life.objects.Where(g => g.Live && (mask & (1 << g.layer)) != 0)
            .SelectMany(g => g.m_components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        // The face of the box that the point lies on.
        static Vector3 Normal(Bounds b, Vector3 p)
        {
            Vector3 l = p - b.center, e = b.extents;
            float x = Math.Abs(l.x / e.x), y = Math.Abs(l.y / e.y), z = Math.Abs(l.z / e.z);
            return x >= y && x >= z ? new Vector3(Math.Sign(l.x), 0f, 0f) : y >= z ? new Vector3(0f, Math.Sign(l.y), 0f) : new Vector3(0f, 0f, Math.Sign(l.z));
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Life.objects.Where(g => g.Live).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
                rb.Step(dt);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;

        public Transform transform => collider?.transform;

        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World axis-aligned box: the transformed center, the size scaled by lossyScale (rotation ignored).
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(LocalCenter), Vector3.Scale(LocalSize, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_parent)
                {
                    Rigidbody rb = t.m_go.GetComponent<Rigidbody>();
                    if (rb != null)
                        return rb;
                }
                return null;
            }
        }

        internal virtual Vector3 LocalCenter => Vector3.zero;

        internal virtual Vector3 LocalSize => Vector3.one;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalSize => Vector3.one * (2f * radius);
    }

    // Move moves the transform by the motion; nothing is ever touched.
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;

        internal override Vector3 LocalCenter => center;

        internal override Vector3 LocalSize => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true; // gravity is stored only: not simulated here
        public RigidbodyConstraints constraints;
        public float mass = 1f, drag, angularDrag = 0.05f;

        // Forces are ignored on a kinematic body, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
                return;
            float dt = Time.fixedDeltaTime;
            // Velocity changes at once in this stub. Unity instead gathers forces and applies them
            // at the next physics step. The mode cases scale the same way: Force by dt/mass,
            // Acceleration by dt, Impulse by 1/mass, and VelocityChange as given.
            velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt
                : mode == ForceMode.Impulse ? force / mass : force;
        }

        /// <summary>
        /// The rotation is set at once here, while Unity applies MoveRotation during the next
        /// physics step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        public void ResetInertiaTensor()
        {
        }

        /// <summary>
        /// Only velocity moves the body in this stub. Drag, angularVelocity, gravity and the
        /// rotation constraints have no effect, unlike Unity, which simulates all of them.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic)
                return;
            Vector3 d = velocity * dt;
            d.x = (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : d.x;
            d.y = (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : d.y;
            d.z = (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : d.z;
            transform.position += d;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    // What a contact message receives (made by EngineHost.Collide and ControllerHit).
    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;

        internal Collision(GameObject self, GameObject other, Vector3 point)
        {
            gameObject = other;
            collider = other.GetComponent<Collider>();
            Collider mine = self.GetComponent<Collider>();
            Rigidbody ro = collider?.attachedRigidbody, rs = mine?.attachedRigidbody;
            relativeVelocity = (ro == null ? Vector3.zero : ro.velocity) - (rs == null ? Vector3.zero : rs.velocity);
            // The normal points from the other object's position to this one's. Unity takes it
            // from the contact between the collider surfaces.
            Vector3 normal = (self.transform.position - other.transform.position).normalized;
            contacts = new[] { new ContactPoint { point = point, normal = normal, thisCollider = mine, otherCollider = collider } };
        }

        public Transform transform => gameObject?.transform;

        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public GameObject gameObject;
        public Vector3 point, normal, moveDirection;

        public Transform transform => gameObject?.transform;
    }
}
