// Stands in for Unity's physics, navigation and terrain (UnityEngine: Physics, Collider, SphereCollider,
// Rigidbody, ConstantForce, Collision, Ray, RaycastHit, ForceMode, NavMesh, NavMeshAgent,
// NavMeshPath, Terrain, TerrainData), as plainly as lets detection, placement and hits run: each enabled
// collider of an active object is a sphere (SphereCollider's centre and radius, any other collider a
// sphere round its bounds), a Terrain is the plane at its height; rays, sphere casts and overlaps test
// those, and OnTriggerEnter/OnTriggerExit are sent when spheres start or stop overlapping a trigger.
// Nothing falls or collides; a NavMeshAgent walks straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Collider : Component
    {
        private bool m_enabled = true;
        private bool m_isTrigger;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_isTrigger; }
            set { m_isTrigger = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.m_parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if ((object)r != null)
                        return r;
                }
                return null;
            }
        }

        // A unit box round the object, scaled with it.
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        internal virtual Vector3 SphereCenter { get { return bounds.center; } }

        internal virtual float SphereRadius
        {
            get
            {
                Vector3 e = bounds.extents;
                return Math.Max(e.x, Math.Max(e.y, e.z));
            }
        }
    }

    public class SphereCollider : Collider
    {
        private Vector3 m_center;
        private float m_radius = 0.5f;

        public Vector3 center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public float radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        internal override Vector3 SphereCenter { get { return transform.TransformPoint(m_center); } }

        internal override float SphereRadius
        {
            get
            {
                Vector3 s = Abs(transform.lossyScale);
                return m_radius * Math.Max(s.x, Math.Max(s.y, s.z));
            }
        }

        public override Bounds bounds
        {
            get { return new Bounds(SphereCenter, Vector3.one * (SphereRadius * 2f)); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }

        /// <summary>
        /// Unlike Unity, this stub applies no force, and the body's velocity stays as it was.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
        public Vector3 relativeForce { get; set; }
    }

    public class Collision
    {
    }

    public struct Ray
    {
        private Vector3 m_origin;
        private Vector3 m_direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_origin = origin;
            m_direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_origin; }
            set { m_origin = value; }
        }

        public Vector3 direction
        {
            get { return m_direction; }
            set { m_direction = value.normalized; }
        }
    }

    public struct RaycastHit
    {
        internal Vector3 m_point;
        internal Vector3 m_normal;
        internal float m_distance;
        internal Collider m_collider;

        public Vector3 point { get { return m_point; } }
        public Vector3 normal { get { return m_normal; } }
        public float distance { get { return m_distance; } }
        public Collider collider { get { return m_collider; } }
        public Transform transform { get { return (object)m_collider == null ? null : m_collider.transform; } }
    }

    public static class Physics
    {
        private sealed class PairEq : IEqualityComparer<KeyValuePair<Collider, Collider>>
        {
            public bool Equals(KeyValuePair<Collider, Collider> a, KeyValuePair<Collider, Collider> b)
            {
                return ReferenceEquals(a.Key, b.Key) && ReferenceEquals(a.Value, b.Value);
            }

            public int GetHashCode(KeyValuePair<Collider, Collider> p)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Key) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p.Value);
            }
        }

        private static readonly PairEq s_pairEq = new PairEq();
        private static readonly HashSet<KeyValuePair<Collider, Collider>> s_ignored = new HashSet<KeyValuePair<Collider, Collider>>(s_pairEq);
        private static HashSet<KeyValuePair<Collider, Collider>> s_touching = new HashSet<KeyValuePair<Collider, Collider>>(s_pairEq);

        internal static void Reset()
        {
            s_ignored.Clear();
            s_touching.Clear();
        }

        // The enabled colliders of active objects on the layers of the mask (those of a Terrain's object excluded).
        private static List<Collider> Colliders(int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in EngineHost.s_objects.ToArray())
            {
                if (go.m_destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy || (object)go.GetComponent<Terrain>() != null)
                    continue;
                foreach (Component c in go.m_components)
                    if (c is Collider && ((Collider)c).enabled && !c.m_destroyed)
                        list.Add((Collider)c);
            }
            return list;
        }

        private static List<Terrain> Terrains(int layerMask)
        {
            List<Terrain> list = new List<Terrain>();
            foreach (GameObject go in EngineHost.s_objects.ToArray())
            {
                if (go.m_destroyed || (layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
                    continue;
                Terrain t = go.GetComponent<Terrain>();
                if ((object)t != null && t.enabled)
                    list.Add(t);
            }
            return list;
        }

        // Casts a sphere of that radius (0 for a ray) and returns the nearest hit within maxDistance.
        private static bool Cast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 o = ray.origin, d = ray.direction;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 center = c.SphereCenter;
                float r = c.SphereRadius + radius;
                Vector3 oc = o - center;
                float b = Vector3.Dot(oc, d);
                float cc = oc.sqrMagnitude - r * r;
                if (cc < 0f)
                    continue;
                float disc = b * b - cc;
                if (disc < 0f)
                    continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0f || t > best)
                    continue;
                best = t;
                found = true;
                Vector3 centerAtHit = o + d * t;
                Vector3 n = (centerAtHit - center).normalized;
                hitInfo.m_point = centerAtHit - n * radius;
                hitInfo.m_normal = n;
                hitInfo.m_distance = t;
                hitInfo.m_collider = c;
            }
            foreach (Terrain terrain in Terrains(layerMask))
            {
                float h = terrain.transform.position.y + radius;
                if (Math.Abs(d.y) < 1e-6f || (o.y - h) * d.y >= 0f)
                    continue;
                float t = (h - o.y) / d.y;
                if (t < 0f || t > best)
                    continue;
                best = t;
                found = true;
                hitInfo.m_point = o + d * t - Vector3.up * radius;
                hitInfo.m_normal = Vector3.up;
                hitInfo.m_distance = t;
                hitInfo.m_collider = terrain.gameObject.GetComponent<Collider>();
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(ray, 0f, out hitInfo, distance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            return Cast(new Ray(origin, direction), 0f, out hitInfo, distance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, float distance, int layerMask)
        {
            RaycastHit hit;
            return Cast(ray, radius, out hit, distance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
            {
                float r = c.SphereRadius + radius;
                if ((c.SphereCenter - position).sqrMagnitude <= r * r)
                    list.Add(c);
            }
            return list.ToArray();
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            s_ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
            s_ignored.Add(new KeyValuePair<Collider, Collider>(collider2, collider1));
        }

        // After each fixed step: OnTriggerEnter/OnTriggerExit to both objects when a pair of spheres, one
        // of them a trigger, starts or stops overlapping. A pair that ends because a collider went away
        // or was disabled gets no exit, as in Unity.
        internal static void StepTriggers()
        {
            List<Collider> all = Colliders(-1);
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>(s_pairEq);
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((!a.isTrigger && !b.isTrigger) || (object)a.gameObject == (object)b.gameObject)
                        continue;
                    KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
                    if (s_ignored.Contains(pair))
                        continue;
                    float r = a.SphereRadius + b.SphereRadius;
                    if ((a.SphereCenter - b.SphereCenter).sqrMagnitude <= r * r)
                        now.Add(pair);
                }
            HashSet<KeyValuePair<Collider, Collider>> before = s_touching;
            s_touching = now;
            foreach (KeyValuePair<Collider, Collider> p in now)
                if (!before.Contains(p) && !before.Contains(new KeyValuePair<Collider, Collider>(p.Value, p.Key)))
                    Send("OnTriggerEnter", p.Key, p.Value);
            HashSet<Collider> live = new HashSet<Collider>(all);
            foreach (KeyValuePair<Collider, Collider> p in before)
                if (!now.Contains(p) && live.Contains(p.Key) && live.Contains(p.Value))
                    Send("OnTriggerExit", p.Key, p.Value);
        }

        private static void Send(string message, Collider a, Collider b)
        {
            if (a == null || b == null)
                return;
            a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
            if (a == null || b == null)
                return;
            b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
        }
    }

    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    public class NavMeshPath
    {
        internal Vector3[] m_corners = new Vector3[0];
        internal NavMeshPathStatus m_status = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners { get { return m_corners; } }
        public NavMeshPathStatus status { get { return m_status; } }
    }

    // The whole ground is walkable: a path is the straight line.
    public static class NavMesh
    {
        private static readonly List<string> s_layers = new List<string> { "Default", "Not Walkable", "Jump" };

        /// <summary>
        /// Unlike Unity, this stub always returns true with a complete two-corner path and ignores
        /// passableMask. Unity returns false and an invalid path when the points are not connected
        /// on the NavMesh.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
        {
            path.m_corners = new Vector3[] { sourcePosition, targetPosition };
            path.m_status = NavMeshPathStatus.PathComplete;
            return true;
        }

        /// <summary>
        /// An unknown name is added and given the next index, so the result is never -1. Unity
        /// returns -1 for a name it does not know.
        /// </summary>
        public static int GetNavMeshLayerFromName(string layerName)
        {
            int i = s_layers.IndexOf(layerName);
            if (i < 0)
            {
                s_layers.Add(layerName);
                i = s_layers.Count - 1;
            }
            return i;
        }
    }

    // Moves its object straight towards its destination along the ground at its speed each frame, facing the way it goes.
    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_destination;
        private bool m_hasDestination;
        private bool m_stopped;

        public float speed { get; set; }
        public float acceleration { get; set; }
        public float angularSpeed { get; set; }
        public float stoppingDistance { get; set; }
        public int walkableMask { get; set; }
        /// <summary>
        /// Always false here because paths are ready at once. In Unity, paths are computed over
        /// time, so this can be true for a while after the destination is set.
        /// </summary>
        public bool pathPending { get { return false; } }

        public NavMeshAgent()
        {
            speed = 3.5f;
            acceleration = 8f;
            angularSpeed = 120f;
            walkableMask = -1;
        }

        public Vector3 destination
        {
            get { return m_hasDestination ? m_destination : transform.position; }
            set
            {
                m_destination = new Vector3(value.x, GroundY(value), value.z);
                m_hasDestination = true;
            }
        }

        // The ground's height under a point: the active terrain's, else the agent's own height.
        private float GroundY(Vector3 point)
        {
            Terrain terrain = Terrain.activeTerrain;
            return (object)terrain == null ? transform.position.y : terrain.transform.position.y + terrain.SampleHeight(point);
        }

        public float remainingDistance
        {
            get { return m_hasDestination ? Vector3.Distance(transform.position, m_destination) : 0f; }
        }

        public Vector3 steeringTarget { get { return destination; } }

        public void Stop() { m_stopped = true; }

        public void Resume() { m_stopped = false; }

        internal void Step(float dt)
        {
            if (!enabled || m_stopped || !m_hasDestination)
                return;
            // it goes along the ground, as an agent keeps to its NavMesh
            Vector3 pos = transform.position;
            Vector3 to = m_destination - pos;
            to.y = 0f;
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f)
                return;
            // The last step ends a hair inside the stopping distance: ending on it exactly, rounding could
            // leave the agent just outside, where it would stand for good, never arrived.
            float step = Math.Min(speed * dt, dist - stoppingDistance * 0.99f);
            // the ground is flat, so the destination's height is the ground's under each step
            Vector3 next = pos + to * (step / dist);
            transform.position = new Vector3(next.x, m_destination.y, next.z);
            transform.rotation = Quaternion.LookRotation(to);
        }
    }

    public class TerrainData : Object
    {
        private Vector3 m_size = new Vector3(1000f, 600f, 1000f);

        public Vector3 size { get { return m_size; } }

        // Flat ground.
        public Vector3 GetInterpolatedNormal(float x, float y) { return Vector3.up; }
    }

    // Flat ground at the height of its object.
    public class Terrain : Behaviour
    {
        private TerrainData m_terrainData = new TerrainData();

        public static Terrain activeTerrain
        {
            get
            {
                foreach (GameObject go in EngineHost.s_objects.ToArray())
                    if (go.activeInHierarchy)
                    {
                        Terrain t = go.GetComponent<Terrain>();
                        if ((object)t != null)
                            return t;
                    }
                return null;
            }
        }

        public TerrainData terrainData { get { return m_terrainData; } }

        // Heights are relative to the terrain's own position: flat ground is 0 everywhere.
        public float SampleHeight(Vector3 worldPosition) { return 0f; }
    }
}
