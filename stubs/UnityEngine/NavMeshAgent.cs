// Stand-in for Unity's NavMeshAgent (UnityEngine): walks its transform straight toward the destination over the ground plane.
using System;

namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        private bool m_HasPath;
        private Vector3 m_Destination;
        private bool m_Stopped;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        /// <summary>
        /// These two are fixed values because the path is set at once. In Unity, pathPending is
        /// true while a path is still being computed, and pathStatus reports a partial or invalid
        /// path when the destination can't be fully reached.
        /// </summary>
        public bool pathPending => false;
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;

        public Vector3 destination
        {
            get => m_HasPath ? m_Destination : transform.position;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Active("SetDestination")) return false;
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public float remainingDistance
        {
            get
            {
                if (!Active("GetRemainingDistance") || !m_HasPath) return 0f;
                return Flat(m_Destination - transform.position).magnitude;
            }
        }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_HasPath || !isActiveAndEnabled) return Vector3.zero;
                Vector3 to = Flat(m_Destination - transform.position);
                if (to.magnitude <= stoppingDistance || to.magnitude < 1e-5f) return Vector3.zero;
                return to.normalized * speed;
            }
        }

        public void Stop()
        {
            if (Active("Stop")) m_Stopped = true;
        }

        public void Resume()
        {
            if (Active("Resume")) m_Stopped = false;
        }

        // The stand-in world has no obstacles on its navigation mesh: the path is the straight line.
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!Active("CalculatePath")) return false;
            path.Set(new[] { transform.position, targetPosition });
            return true;
        }

        internal override void EngineUpdate()
        {
            if (!m_HasPath || m_Stopped) return;
            Vector3 to = Flat(m_Destination - transform.position);
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-5f) return;
            // The agent moves at full speed from the first frame, and its rotation snaps to the
            // walking direction. Unity's agent speeds up by its acceleration and turns at most by
            // its angular speed.
            float step = Math.Min(speed * Time.deltaTime, dist);
            if (step <= 0f) return;
            Vector3 dir = to / dist;
            // The last step lands on the destination itself, so remainingDistance reads 0 on arrival.
            if (step >= dist - 1e-4f) transform.position = new Vector3(m_Destination.x, transform.position.y, m_Destination.z);
            else transform.position += dir * step;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir);
        }

        private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        private bool Active(string call)
        {
            if (isActiveAndEnabled) return true;
            Debug.LogError("\"" + call + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }
    }

    public class NavMeshPath
    {
        private Vector3[] m_Corners = new Vector3[0];

        public Vector3[] corners => (Vector3[])m_Corners.Clone();

        internal void Set(Vector3[] points) { m_Corners = points; }
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2,
    }
}
