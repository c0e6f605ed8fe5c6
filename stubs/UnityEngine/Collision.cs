// Stand-in for Unity's Collision and ContactPoint (UnityEngine): what OnCollisionEnter/Stay/Exit receive.
namespace UnityEngine
{
    public class Collision
    {
        internal Collision(Collider self, Collider other, Vector3 point, Vector3 normal)
        {
            m_Collider = other;
            Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
            Vector3 v1 = mine != null ? mine.velocity : Vector3.zero, v2 = theirs != null ? theirs.velocity : Vector3.zero;
            relativeVelocity = v2 - v1;
            // There is always exactly one contact here, whereas Unity reports every contact point
            // of the collision.
            contacts = new[] { new ContactPoint(point, normal, other) };
        }

        private readonly Collider m_Collider;

        public GameObject gameObject
        {
            get
            {
                Rigidbody rb = m_Collider.attachedRigidbody;
                return rb != null ? rb.gameObject : m_Collider.gameObject;
            }
        }

        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal, Collider otherCollider)
        {
            this.point = point;
            this.normal = normal;
            this.otherCollider = otherCollider;
        }

        public Vector3 point { get; }
        public Vector3 normal { get; }
        public Collider otherCollider { get; }
    }
}
