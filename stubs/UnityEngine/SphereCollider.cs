// Stand-in for Unity's SphereCollider (UnityEngine): holds center/radius; bounds and ray tests use the world sphere.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal Vector3 WorldCenter => transform.TransformPoint(center);
        internal float WorldRadius => radius * MaxAbs(transform.lossyScale);

        internal override Bounds ComputeBounds()
        {
            float r = WorldRadius;
            return new Bounds(WorldCenter, new Vector3(r, r, r) * 2f);
        }

        internal override bool RaycastShape(Vector3 origin, Vector3 dir, float inflate, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c = WorldCenter;
            float r = WorldRadius + inflate;
            Vector3 oc = origin - c;
            float cc = Vector3.Dot(oc, oc) - r * r;
            if (cc <= 0f) return false;
            float b = Vector3.Dot(oc, dir);
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            distance = t;
            normal = (origin + dir * t - c).normalized;
            return true;
        }
    }
}
