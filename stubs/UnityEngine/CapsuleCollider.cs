// Stand-in for Unity's CapsuleCollider (UnityEngine): holds center/radius/height/direction; bounds follow the transform.
using System;

namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override Bounds ComputeBounds() => CapsuleBounds(this, center, radius, height, direction);

        internal static Bounds CapsuleBounds(Collider c, Vector3 center, float radius, float height, int direction)
        {
            Vector3 s = c.transform.lossyScale;
            float ax = Math.Abs(s[direction]);
            float side = 0f;
            for (int i = 0; i < 3; i++) if (i != direction) side = Math.Max(side, Math.Abs(s[i]));
            float r = radius * side;
            float half = Math.Max(height * 0.5f * ax, r);
            Vector3 axis = c.transform.rotation * AxisOf(direction);
            Vector3 e = new Vector3(Math.Abs(axis.x), Math.Abs(axis.y), Math.Abs(axis.z)) * (half - r) + new Vector3(r, r, r);
            return new Bounds(c.transform.TransformPoint(center), e * 2f);
        }

        internal static Vector3 AxisOf(int direction) =>
            direction == 0 ? new Vector3(1f, 0f, 0f) : direction == 2 ? new Vector3(0f, 0f, 1f) : new Vector3(0f, 1f, 0f);
    }
}
