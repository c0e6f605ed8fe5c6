// Stand-in for Unity's CharacterController (UnityEngine): Move shifts the transform, landing on collider tops (or an implicit floor).
using System;

namespace UnityEngine
{
    public class CharacterController : Collider
    {
        private CollisionFlags m_Flags = CollisionFlags.Below;
        private Vector3 m_Velocity;

        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        private const float StepOffset = 0.3f;
        public Vector3 velocity => m_Velocity;
        public bool isGrounded => (m_Flags & CollisionFlags.Below) != 0;

        internal override Bounds ComputeBounds() => CapsuleCollider.CapsuleBounds(this, center, radius, height, 1);

        /// <summary>
        /// Horizontal and upward motion pass through colliders here, and Sides and Above are never
        /// returned, whereas Unity's Move sweeps the capsule and stops against colliders in every
        /// direction.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 flat = new Vector3(motion.x, 0f, motion.z);
            transform.position = start + flat;
            m_Flags = CollisionFlags.None;
            if (motion.y > 0f)
            {
                transform.position += new Vector3(0f, motion.y, 0f);
            }
            else
            {
                // Downward: stop on the highest collider top under the feet; with nothing under, the scene has no floor
                // built and the controller stands where it is.
                Bounds own = bounds;
                float bottom = own.min.y;
                float dy = motion.y;
                float? ground = null;
                foreach (Collider c in Object.FindObjectsOfType<Collider>())
                {
                    if (c == this || c.isTrigger || !c.IsLive || c.gameObject == gameObject || Physics.IsIgnored(this, c)) continue;
                    Bounds b = c.bounds;
                    if (b.max.x < own.min.x || b.min.x > own.max.x || b.max.z < own.min.z || b.min.z > own.max.z) continue;
                    float top = b.max.y;
                    if (top > bottom + StepOffset) continue;
                    if (ground == null || top > ground.Value) ground = top;
                }
                // With no collider underneath, the downward motion is dropped and Below is still
                // set, where Unity would let the controller fall.
                if (ground == null) dy = 0f;
                else if (bottom + dy < ground.Value) dy = ground.Value - bottom;
                if (ground == null || bottom + motion.y <= ground.Value) m_Flags |= CollisionFlags.Below;
                transform.position += new Vector3(0f, dy, 0f);
            }
            float dt = Time.deltaTime;
            m_Velocity = dt > 0f ? (transform.position - start) / dt : Vector3.zero;
            return m_Flags;
        }
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }
}
