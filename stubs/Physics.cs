// Stand-in for the game engine's physics, written for this project from what its scripts call.
// It is not the engine: spheres and axis-aligned boxes around their transforms, nearest-hit rays,
// rigidbodies moved by their velocities, and enter messages for pairs that start to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>Moves the body to target, except along the axes its constraints freeze.</summary>
        public void MovePosition(Vector3 target) => transform.position = Frozen(target - transform.position, 2) + transform.position;

        /// <summary>A force (on a body of mass 1) changes the velocity by force times the frame's time.</summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        public void AddTorque(float x, float y, float z) => angularVelocity += new Vector3(x, y, z) * Time.deltaTime;

        /// <summary>The vector with the components on axes frozen by the flags from firstFlag on (2: position, 16: rotation) zeroed.</summary>
        Vector3 Frozen(Vector3 v, int firstFlag)
        {
            int c = (int)constraints;
            return new Vector3((c & firstFlag) != 0 ? 0 : v.x, (c & firstFlag * 2) != 0 ? 0 : v.y, (c & firstFlag * 4) != 0 ? 0 : v.z);
        }

        /// <summary>
        /// Only the velocities move the body here: no gravity, drag or mass is applied, while Unity
        /// pulls bodies down by default through useGravity.
        /// </summary>
        internal void Move(float dt)
        {
            transform.position += Frozen(velocity, 2) * dt;
            Vector3 w = Frozen(angularVelocity, 16);
            if (w.sqrMagnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody is Rigidbody rb && rb) return rb;
                return null;
            }
        }
        internal Vector3 WorldCenter => transform.position + transform.rotation * center;
        /// <summary>Half the size of the box the collider fills, or null for a sphere.</summary>
        internal virtual Vector3? HalfExtents => null;
        internal virtual float Radius => 0.5f;
        internal bool Usable => this && enabled && gameObject.activeInHierarchy;
    }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3? HalfExtents => size / 2;
    }
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        /// <summary>
        /// A capsule is treated as the box that bounds it, so its rounded ends count as solid for
        /// rays and overlaps, unlike Unity.
        /// </summary>
        internal override Vector3? HalfExtents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
    }

    /// <summary>
    /// Only the other collider is recorded here; the contacts and relativeVelocity that Unity fills
    /// in are absent.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public class Terrain : Component
    {
        public static Terrain activeTerrain => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Terrain>()).FirstOrDefault();
        /// <summary>A flat terrain: the height at any point is the terrain's own height.</summary>
        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _, Mathf.Infinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(origin, direction, out hit, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);
        /// <summary>The nearest usable collider along the ray within maxDistance; one the ray starts inside is passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float best = maxDistance;
            foreach (var c in AllColliders())
                if (Intersect(c, origin, d, out float t, out Vector3 n) && t <= best)
                {
                    best = t;
                    hit = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c };
                }
            return hit.collider != null;
        }

        static IEnumerable<Collider> AllColliders() =>
            Engine.objects.ToList().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Usable).ToList();

        static bool Intersect(Collider c, Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            t = 0; normal = Vector3.zero;
            Vector3 center = c.WorldCenter;
            // Boxes are tested axis-aligned and no shape scales with its transform, while Unity
            // rotates and scales colliders with their objects.
            if (c.HalfExtents is Vector3 h)
            {
                Vector3 min = center - h, max = center + h;
                if (o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z) return false;
                float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return false; continue; }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tNear) { tNear = t1; axis = i; }
                    tFar = Math.Min(tFar, t2);
                    if (tNear > tFar) return false;
                }
                if (tNear < 0) return false;
                t = tNear;
                float sign = -Math.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
                normal = axis == 0 ? new Vector3(sign, 0, 0) : axis == 1 ? new Vector3(0, sign, 0) : new Vector3(0, 0, sign);
                return true;
            }
            float r = c.Radius;
            Vector3 oc = o - center;
            if (oc.sqrMagnitude < r * r) return false;
            float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
            if (disc < 0) return false;
            t = -b - (float)Math.Sqrt(disc);
            if (t < 0) return false;
            normal = (o + d * t - center).normalized;
            return true;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca = a.WorldCenter, cb = b.WorldCenter;
            if (a.HalfExtents is Vector3 ha && b.HalfExtents is Vector3 hb)
                return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y && Math.Abs(ca.z - cb.z) < ha.z + hb.z;
            if (a.HalfExtents == null && b.HalfExtents == null) return (ca - cb).magnitude < a.Radius + b.Radius;
            Collider sphere = a.HalfExtents == null ? a : b, box = sphere == a ? b : a;
            Vector3 s = sphere.WorldCenter, bc = box.WorldCenter, h = box.HalfExtents.Value;
            Vector3 closest = new Vector3(Mathf.Clamp(s.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(s.y, bc.y - h.y, bc.y + h.y), Mathf.Clamp(s.z, bc.z - h.z, bc.z + h.z));
            return (closest - s).magnitude < sphere.Radius;
        }

        /// <summary>Moves the bodies, then sends enter messages for pairs that started to overlap this frame.</summary>
        internal static void Step()
        {
            foreach (var rb in Engine.objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                rb.Move(Time.deltaTime);
            var all = AllColliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if ((ra == null && rbb == null) || ra == rbb || ignored.Contains((a, b)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    // Only enter messages are sent; the Stay and Exit messages that Unity also
                    // sends never arrive.
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) { Notify(a, "OnTriggerEnter", b); Notify(b, "OnTriggerEnter", a); }
                    else
                    {
                        Notify(a, "OnCollisionEnter", new Collision { collider = b });
                        Notify(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            touching = now;
        }

        static void Notify(Collider target, string message, object arg)
        {
            if (!target) return;
            Engine.Send(target.gameObject, message, arg);
            GameObject body = target.attachedRigidbody?.gameObject;
            if (body != null && body != target.gameObject) Engine.Send(body, message, arg);
        }

        internal static void Reset() { ignored.Clear(); touching.Clear(); }
    }
}
