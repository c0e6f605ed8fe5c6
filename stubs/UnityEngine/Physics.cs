// Stand-in for Unity's Physics (UnityEngine): plain queries against collider bounds and trigger/collision messages, no simulation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        private static readonly HashSet<(int, int)> s_IgnoredLayers = new HashSet<(int, int)>();
        private static readonly HashSet<Pair> s_IgnoredPairs = new HashSet<Pair>();
        private static Dictionary<Pair, bool> s_Touching = new Dictionary<Pair, bool>();

        public static Vector3 gravity { get; set; } = DefaultGravity;

        // ---- queries ----

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(ray.origin, ray.direction, 0f, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // The test uses the collider's axis-aligned bounds, so a sphere near the corner of
                // a rotated box or of a sphere collider can count as overlapping. Unity tests
                // against the collider's own shape.
                if (c.bounds.SqrDistance(position) <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => CastAll(origin, direction, 0f, maxDistance, layerMask).ToArray();

        private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = CastAll(origin, direction, radius, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        // Hits along the ray (nearest first) of enabled colliders on active objects in layerMask; colliders that hold
        // the start point (or overlap the start sphere) are not hit, as in Unity.
        private static List<RaycastHit> CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            float len = direction.magnitude;
            if (len < 1e-8f) return hits;
            Vector3 dir = direction / len;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!c.RaycastShape(origin, dir, radius, out float d, out Vector3 n) || d > maxDistance) continue;
                Vector3 centre = origin + dir * d;
                Vector3 point = radius > 0f ? c.bounds.ClosestPoint(centre) : centre;
                hits.Add(new RaycastHit(c, point, n, d));
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        // ---- ignore lists ----

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) throw new NullReferenceException("IgnoreCollision needs two colliders");
            var key = Key(collider1, collider2);
            if (ignore) s_IgnoredPairs.Add(key); else s_IgnoredPairs.Remove(key);
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31) throw new ArgumentException("layer numbers must be between 0 and 31");
            var key = layer1 <= layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) s_IgnoredLayers.Add(key); else s_IgnoredLayers.Remove(key);
        }

        internal static bool IsIgnored(Collider a, Collider b)
        {
            int la = a.gameObject.layer, lb = b.gameObject.layer;
            return s_IgnoredLayers.Contains(la <= lb ? (la, lb) : (lb, la)) || s_IgnoredPairs.Contains(Key(a, b));
        }

        private static Pair Key(Collider a, Collider b) => new Pair(a, b);

        // Unordered pair of colliders compared by reference (destroyed ones included).
        private readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider Item1, Item2;
            public Pair(Collider a, Collider b) { Item1 = a; Item2 = b; }
            public bool Equals(Pair o) =>
                (ReferenceEquals(Item1, o.Item1) && ReferenceEquals(Item2, o.Item2)) ||
                (ReferenceEquals(Item1, o.Item2) && ReferenceEquals(Item2, o.Item1));
            public override bool Equals(object obj) => obj is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(Item1) ^ RuntimeHelpers.GetHashCode(Item2);
        }

        // ---- per-frame contacts (called by the PlayerLoop after FixedUpdate) ----

        internal static void Step()
        {
            List<Collider> live = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.IsLive) live.Add(c);
            Bounds[] bounds = new Bounds[live.Count];
            for (int i = 0; i < live.Count; i++) bounds[i] = live[i].bounds;

            var now = new Dictionary<Pair, bool>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !bounds[i].Intersects(bounds[j])) continue;
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra != null && ra == rb) continue;
                    if (IsIgnored(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // As in Unity: triggers need a rigidbody (kinematic too) or a CharacterController on one side,
                    // collisions a non-kinematic rigidbody; bodies linked by a joint do not collide.
                    if (trigger && ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (!trigger && ((!Dynamic(ra) && !Dynamic(rb)) || Jointed(ra, rb))) continue;
                    now[Key(a, b)] = trigger;
                }
            }

            var previous = s_Touching;
            s_Touching = now;
            foreach (var pair in previous)
            {
                if (now.ContainsKey(pair.Key)) continue;
                Collider a = pair.Key.Item1, b = pair.Key.Item2;
                // Unity sends no exit when one side was destroyed, disabled or deactivated.
                if (!a.IsLive || !b.IsLive) continue;
                Dispatch(a, b, pair.Value, pair.Value ? "OnTriggerExit" : "OnCollisionExit");
            }
            foreach (var pair in now)
            {
                bool stay = previous.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value;
                string name = (pair.Value ? "OnTrigger" : "OnCollision") + (stay ? "Stay" : "Enter");
                Dispatch(pair.Key.Item1, pair.Key.Item2, pair.Value, name);
            }
        }

        private static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;

        private static bool Jointed(Rigidbody a, Rigidbody b)
        {
            if (a == null || b == null) return false;
            foreach (Joint j in a.GetComponents<Joint>()) if (j.connectedBody == b) return true;
            foreach (Joint j in b.GetComponents<Joint>()) if (j.connectedBody == a) return true;
            return false;
        }

        private static void Dispatch(Collider a, Collider b, bool trigger, string message)
        {
            if (trigger)
            {
                SendTo(a, b, message);
                SendTo(b, a, message);
                return;
            }
            Bounds ba = a.bounds, bb = b.bounds;
            Vector3 lo = Vector3.Max(ba.min, bb.min), hi = Vector3.Min(ba.max, bb.max);
            // Each collision reports one contact: the centre of the box where the two bounds
            // overlap. Unity reports the actual contact points between the two shapes.
            Vector3 point = (lo + hi) * 0.5f;
            Vector3 normal = ContactNormal(ba, bb);
            SendTo(a, new Collision(a, b, point, normal), message);
            SendTo(b, new Collision(b, a, point, -normal), message);
        }

        // Along the axis of least overlap, pointing from b toward a.
        private static Vector3 ContactNormal(Bounds a, Bounds b)
        {
            Vector3 overlap = Vector3.Min(a.max, b.max) - Vector3.Max(a.min, b.min);
            int axis = 0;
            for (int i = 1; i < 3; i++) if (overlap[i] < overlap[axis]) axis = i;
            Vector3 n = Vector3.zero;
            n[axis] = a.center[axis] >= b.center[axis] ? 1f : -1f;
            return n;
        }

        // To the collider's object and, when different, to its rigidbody's object.
        private static void SendTo(Collider self, object arg, string message)
        {
            if (!self) return;
            GameObject go = self.gameObject;
            Rigidbody rb = self.attachedRigidbody;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != go && self) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        internal static void ResetState()
        {
            s_Touching = new Dictionary<Pair, bool>();
            s_IgnoredPairs.Clear();
            s_IgnoredLayers.Clear();
            gravity = DefaultGravity;
        }
    }
}
