// Stand-in for Unity's Collider (UnityEngine): base of the colliders, world bounds and plain ray tests, no simulation.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get; set; }
        public Bounds bounds => ComputeBounds();

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool IsLive => this && m_Enabled && gameObject.activeInHierarchy;

        // World-space axis-aligned bounds of the shape; plain colliders without a shape use the unit box.
        internal virtual Bounds ComputeBounds() => BoxBounds(Vector3.zero, Vector3.one);

        internal Bounds BoxBounds(Vector3 localCenter, Vector3 localSize)
        {
            Vector3 e = localSize * 0.5f;
            Bounds b = new Bounds(transform.TransformPoint(localCenter), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                b.Encapsulate(transform.TransformPoint(localCenter + corner));
            }
            return b;
        }

        internal static float MaxAbs(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));

        // Ray (unit direction) against the shape grown by `inflate`; a ray that starts inside is not a hit, as in Unity.
        internal virtual bool RaycastShape(Vector3 origin, Vector3 dir, float inflate, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            if (inflate > 0f) b.Expand(inflate * 2f);
            return RayBox(origin, dir, b.min, b.max, out distance, out normal);
        }

        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; s = 1f; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f) return false;
            distance = tMin;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            normal = n;
            return true;
        }
    }
}
