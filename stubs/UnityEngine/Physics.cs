// Stand-in for the Unity engine (UnityEngine): box/sphere colliders, raycasts and trigger messages (no forces are simulated). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Ray, whose origin, direction and GetPoint are public, the constructor and all
    /// members here except ToString are internal.
    /// </summary>
    public struct Ray
    {
        internal Vector3 origin;
        internal Vector3 direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        internal Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }

        public override string ToString()
        {
            return "Origin: " + origin + ", Dir: " + direction;
        }
    }

    /// <summary>
    /// Only collider is public in this stub. Point and distance are internal and there is no
    /// normal, whereas Unity's RaycastHit exposes all of them.
    /// </summary>
    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 point;
        internal float distance;

        public Collider collider { get { return m_Collider; } }
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        // Set by the scene builder.
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        internal bool IsLive
        {
            get { return this != null && m_Enabled && gameObject.activeInHierarchy; }
        }

        // Distance along the ray to where it enters the collider; false when it misses or starts inside.
        internal virtual bool RaycastShape(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }

        // World-space axis-aligned box around the collider.
        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override bool RaycastShape(Ray ray, out float distance)
        {
            distance = 0f;
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            if (scale.x == 0f || scale.y == 0f || scale.z == 0f)
            {
                return false;
            }
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = Physics.Divide(inv * (ray.origin - t.position), scale);
            Vector3 d = Physics.Divide(inv * ray.direction, scale);
            Vector3 min = Vector3.Min(m_Center - m_Size * 0.5f, m_Center + m_Size * 0.5f);
            Vector3 max = Vector3.Max(m_Center - m_Size * 0.5f, m_Center + m_Size * 0.5f);
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i];
                float t2 = (max[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter > exit || enter < 0f)
            {
                return false;
            }
            distance = enter;
            return true;
        }

        internal override Bounds WorldBounds()
        {
            Transform t = transform;
            Vector3 h = m_Size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(m_Center - h), Vector3.zero);
            for (int i = 1; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z);
                b.Encapsulate(t.TransformPoint(m_Center + corner));
            }
            return b;
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center = Vector3.zero;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal Vector3 WorldCenter { get { return transform.TransformPoint(m_Center); } }

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool RaycastShape(Ray ray, out float distance)
        {
            distance = 0f;
            float r = WorldRadius;
            Vector3 oc = ray.origin - WorldCenter;
            float c = Vector3.Dot(oc, oc) - r * r;
            if (c <= 0f)
            {
                return false;
            }
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - c;
            if (b > 0f || disc < 0f)
            {
                return false;
            }
            distance = -b - (float)Math.Sqrt(disc);
            return true;
        }

        internal override Bounds WorldBounds()
        {
            float r = WorldRadius;
            return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f);
        }
    }

    /// <summary>
    /// Velocity, angular velocity, gravity and collision mode are only stored here, and nothing
    /// ever moves the body. Unity integrates them each physics step and resolves non-trigger
    /// contacts.
    /// </summary>
    public class Rigidbody : Component
    {
        [SerializeField] bool m_IsKinematic;
        [SerializeField] bool m_UseGravity = true;
        [SerializeField] CollisionDetectionMode m_CollisionDetectionMode = CollisionDetectionMode.Discrete;
        Vector3 m_Velocity;
        Vector3 m_AngularVelocity;

        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
        public CollisionDetectionMode collisionDetectionMode { get { return m_CollisionDetectionMode; } set { m_CollisionDetectionMode = value; } }
    }

    public static class Physics
    {
        // Every layer but 2 (Ignore Raycast).
        internal const int DefaultRaycastLayers = ~(1 << 2);

        // Trigger pairs overlapping at the last step.
        static HashSet<Pair> contacts = new HashSet<Pair>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float distance;
                if (c.RaycastShape(ray, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo.m_Collider = c;
                    hitInfo.distance = distance;
                    hitInfo.point = ray.GetPoint(distance);
                }
            }
            return found;
        }

        // Called by the frame loop after each FixedUpdate pass.
        internal static void Step()
        {
            // Only trigger enter and exit messages come out of this step. Unlike Unity, it sends
            // no OnTriggerStay and no OnCollisionEnter, Stay or Exit messages.
            List<Collider> colliders = LiveColliders();
            HashSet<Pair> now = new HashSet<Pair>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb)))
                    {
                        continue;
                    }
                    if (Overlap(a, b))
                    {
                        now.Add(new Pair(a, b));
                    }
                }
            }

            List<Pair> exits = new List<Pair>();
            foreach (Pair p in contacts)
            {
                if (!now.Contains(p) && p.a.IsLive && p.b.IsLive)
                {
                    exits.Add(p);
                }
            }
            List<Pair> enters = new List<Pair>();
            foreach (Pair p in now)
            {
                if (!contacts.Contains(p))
                {
                    enters.Add(p);
                }
            }
            contacts = now;

            foreach (Pair p in exits)
            {
                Send(p.a, p.b, "OnTriggerExit");
                Send(p.b, p.a, "OnTriggerExit");
            }
            foreach (Pair p in enters)
            {
                Send(p.a, p.b, "OnTriggerEnter");
                Send(p.b, p.a, "OnTriggerEnter");
            }
        }

        internal static void ResetState()
        {
            contacts.Clear();
        }

        static void Send(Collider self, Collider other, string message)
        {
            if (self == null)
            {
                return;
            }
            self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
            {
                rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
            if (sa != null && sb != null)
            {
                float r = sa.WorldRadius + sb.WorldRadius;
                return (sa.WorldCenter - sb.WorldCenter).sqrMagnitude <= r * r;
            }
            if (sa != null || sb != null)
            {
                SphereCollider s = sa ?? sb;
                // The box side is tested by its world axis-aligned bounds, so a rotated box counts
                // as the larger box around it. Unity tests against the box's true orientation.
                Bounds box = (sa != null ? b : a).WorldBounds();
                Vector3 c = s.WorldCenter;
                float r = s.WorldRadius;
                return (box.ClosestPoint(c) - c).sqrMagnitude <= r * r;
            }
            // Two non-sphere colliders also overlap by their world axis-aligned bounds. This can
            // report a touch between rotated boxes that Unity's exact oriented-box test would not.
            return a.WorldBounds().Intersects(b.WorldBounds());
        }

        // Enabled colliders on active scene objects.
        static List<Collider> LiveColliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go == null || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled)
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }

        // A world point in the local space of t (position, rotation and lossy scale).
        internal static Vector3 WorldToLocal(Transform t, Vector3 point)
        {
            return Divide(Quaternion.Inverse(t.rotation) * (point - t.position), t.lossyScale);
        }

        // An unordered pair of colliders, compared by reference.
        struct Pair : IEquatable<Pair>
        {
            internal readonly Collider a;
            internal readonly Collider b;

            internal Pair(Collider a, Collider b)
            {
                this.a = a;
                this.b = b;
            }

            public bool Equals(Pair other)
            {
                return (ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b))
                    || (ReferenceEquals(a, other.b) && ReferenceEquals(b, other.a));
            }

            public override bool Equals(object obj)
            {
                return obj is Pair p && Equals(p);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }
    }
}
