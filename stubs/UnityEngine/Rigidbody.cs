// Stand-in for Unity's Rigidbody (UnityEngine): holds its values; forces change velocity plainly, no simulation.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private bool m_Sleeping;
        private Vector3? m_CenterOfMass;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }

        // Unless set, the local centre of the body's colliders' bounds (the body's origin when it has none).
        public Vector3 centerOfMass
        {
            get
            {
                if (m_CenterOfMass.HasValue) return m_CenterOfMass.Value;
                Vector3 sum = Vector3.zero;
                int n = 0;
                foreach (Collider c in GetComponentsInChildren<Collider>())
                {
                    if (!c.enabled || c.isTrigger || c.attachedRigidbody != this) continue;
                    sum += c.bounds.center;
                    n++;
                }
                return n == 0 ? Vector3.zero : transform.InverseTransformPoint(sum / n);
            }
            set => m_CenterOfMass = value;
        }

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }

        private Vector3 Change(Vector3 v, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / m);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / m;
                default: return v;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            velocity += Change(force, mode);
        }

        /// <summary>
        /// Torque here is divided by the mass, not by the inertia tensor as in Unity, so a body's
        /// shape never changes how fast it spins up.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            m_Sleeping = false;
            angularVelocity += Change(torque, mode);
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);

        // The push also turns the body by (point - centre) x force, taking the mass as its inertia.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        // Force falls off linearly to zero at radius, pushing away from the centre (lifted by upwardsModifier).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            // Measures from the body's position and adds no torque, whereas Unity measures from
            // the nearest point on its colliders and can spin the body.
            Vector3 center = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 dir = transform.position - center;
            float dist = dir.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 1e-5f ? dir / dist : Vector3.up) * (explosionForce * scale), mode);
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5,
    }
}
