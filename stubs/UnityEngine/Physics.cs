// Stand-in for Unity's 3D physics as the game uses it: rigidbodies moved by velocity, forces and
// MovePosition, and trigger enter/exit messages between overlapping sphere, box and capsule
// colliders (rotation is not taken into account).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        private Vector3 pendingVelocityChange;
        private Vector3? pendingPosition;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }

        // Forces take effect at the next physics step, as in the engine.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: pendingVelocityChange += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: pendingVelocityChange += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: pendingVelocityChange += force / mass; break;
                default: pendingVelocityChange += force; break;
            }
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

        public float maxAngularVelocity { get; set; } = 7;

        // Torque about the object's own axes, turning a unit inertia; the spin is capped at
        // maxAngularVelocity radians per second, as in the engine.
        public void AddRelativeTorque(float x, float y, float z)
        {
            // The torque is added along world axes, unlike Unity, which turns a relative torque by
            // the body's rotation first. The change also takes effect at once instead of at the
            // next physics step.
            var w = angularVelocity + new Vector3(x, y, z) * Time.fixedDeltaTime / mass;
            angularVelocity = w.magnitude > maxAngularVelocity ? w * (maxAngularVelocity / w.magnitude) : w;
        }

        public void MovePosition(Vector3 position) { pendingPosition = position; }

        /// <summary>
        /// Only velocity, gravity and constraints move the body. Drag is not applied, and colliders
        /// that are not triggers pass through each other, unlike Unity, which pushes them apart.
        /// </summary>
        internal void Step(float dt)
        {
            if (pendingPosition.HasValue)
            {
                transform.position = pendingPosition.Value;
                pendingPosition = null;
            }
            if (isKinematic)
            {
                pendingVelocityChange = Vector3.zero;
                return;
            }
            var v = velocity + pendingVelocityChange;
            pendingVelocityChange = Vector3.zero;
            if (useGravity) v += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            velocity = v;
            // Angular velocity is cleared only when all three rotation axes are frozen, unlike
            // Unity, which freezes each flagged axis on its own.
            if ((constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation) angularVelocity = Vector3.zero;
            if (v != Vector3.zero) transform.position += v * dt;
            if (angularVelocity != Vector3.zero) transform.eulerAngles += angularVelocity * Mathf.Rad2Deg * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // World axis-aligned box around the collider.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal Vector3 WorldCenter(Vector3 center) { return transform.position + Vector3.Scale(transform.lossyScale, center); }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                var s = Abs(transform.lossyScale);
                return radius * Math.Max(s.x, Math.Max(s.y, s.z));
            }
        }

        public override Bounds bounds { get { return new Bounds(WorldCenter(center), Vector3.one * (2 * WorldRadius)); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return new Bounds(WorldCenter(center), Vector3.Scale(Abs(transform.lossyScale), size)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public int direction { get; set; } = 1;

        public override Bounds bounds
        {
            get
            {
                var size = Vector3.one * (2 * radius);
                size[direction] = Math.Max(height, 2 * radius);
                return new Bounds(WorldCenter(center), Vector3.Scale(Abs(transform.lossyScale), size));
            }
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Collider2D : Component { }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // No 2D colliders are simulated.
        public static RaycastHit2D GetRayIntersection(Ray ray) { return new RaycastHit2D(); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        // A ray along z (the cameras look down z) hits the nearest collider whose box holds it in x and y.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray's direction is never read, unlike Unity, which casts along it. The hit point
            // lies at the collider's centre depth, not on its surface.
            hit = new RaycastHit();
            var best = float.MaxValue;
            foreach (var c in EngineLoop.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled))
            {
                var b = c.bounds;
                var p = new Vector3(ray.origin.x, ray.origin.y, b.center.z);
                if (!b.Contains(p) || b.center.z < ray.origin.z || b.center.z >= best) continue;
                best = b.center.z;
                hit.point = p;
                hit.collider = c;
            }
            return hit.collider != null;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in EngineLoop.FindObjectsOfType(typeof(Rigidbody)))
            {
                rb.Step(dt);
            }

            var colliders = EngineLoop.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(Live).ToList();
            var boxes = colliders.Select(c => c.bounds).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                for (var j = i + 1; j < colliders.Count; j++)
                {
                    if (BoxesOverlap(boxes[i], boxes[j]) && Interacts(colliders[i], colliders[j]) && Overlap(colliders[i], colliders[j]))
                    {
                        touching.Add(Key(colliders[i], colliders[j]));
                    }
                }
            }
            // A contact whose collider was switched off, deactivated or destroyed ends without a message.
            foreach (var pair in contacts.ToList())
            {
                if (touching.Contains(pair)) continue;
                contacts.Remove(pair);
                if (Live(pair.Item1) && Live(pair.Item2) && Interacts(pair.Item1, pair.Item2))
                {
                    Send(pair.Item1, pair.Item2, "OnTriggerExit");
                }
            }
            // OnTriggerStay is never sent, unlike Unity, which sends it on every step while two
            // triggers overlap.
            foreach (var pair in touching.Where(p => !contacts.Contains(p)).ToList())
            {
                contacts.Add(pair);
                Send(pair.Item1, pair.Item2, "OnTriggerEnter");
            }
        }

        private static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        private static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        private static bool Interacts(Collider a, Collider b)
        {
            // A pair of non-trigger colliders gets no messages here, unlike Unity, which sends
            // OnCollisionEnter and OnCollisionExit for them.
            if (!a.isTrigger && !b.isTrigger) return false;
            var ra = a.attachedRigidbody;
            var rb = b.attachedRigidbody;
            if (ra == null && rb == null) return false;
            if (ra != null && rb != null && ra == rb) return false;
            return (ra == null || ra.detectCollisions) && (rb == null || rb.detectCollisions);
        }

        private static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                var r = sa.WorldRadius + sb.WorldRadius;
                return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
            }
            if (sa != null) return SphereBox(sa, b.bounds);
            if (sb != null) return SphereBox(sb, a.bounds);
            // Capsules are tested as their boxes, unlike Unity's exact capsule shape, so capsule
            // corners can report an overlap that Unity would not.
            return BoxesOverlap(a.bounds, b.bounds);
        }

        private static bool BoxesOverlap(Bounds x, Bounds y)
        {
            for (var k = 0; k < 3; k++)
            {
                if (x.max[k] < y.min[k] || y.max[k] < x.min[k]) return false;
            }
            return true;
        }

        private static bool SphereBox(SphereCollider s, Bounds box)
        {
            var c = s.bounds.center;
            var closest = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y), Mathf.Clamp(c.z, box.min.z, box.max.z));
            return (closest - c).sqrMagnitude <= s.WorldRadius * s.WorldRadius;
        }

        // Each side hears of the other on its collider's object and, where that differs, on its rigidbody's.
        private static void Send(Collider a, Collider b, string message)
        {
            SendTo(a, b, message);
            SendTo(b, a, message);
        }

        private static void SendTo(Collider self, Collider other, string message)
        {
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (var go in targets)
            {
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                {
                    if (mb.awoken && go.activeInHierarchy) EngineLoop.Send(mb, message, other);
                }
            }
        }

        internal static void Clear() { contacts.Clear(); }
    }
}
