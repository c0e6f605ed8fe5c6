// Stand-in for Simple Waypoint System's splineMove (SWS): walks its transform along a PathManager's waypoints at 'speed' units per second,
// invoking events[i] on arriving at waypoint i, and stops at the last one.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5f;
        public bool moveToPath = false;
        public List<UnityEvent> events = new List<UnityEvent>();

        Transform[] points;
        int target = -1;

        public void SetPath(PathManager newPath)
        {
            target = -1;
            pathContainer = newPath;
            int count = newPath == null ? 0 : newPath.transform.childCount;
            while (events.Count < count) events.Add(new UnityEvent());
            if (events.Count > count) events.RemoveRange(count, events.Count - count);
        }

        public void StartMove()
        {
            if (pathContainer == null) { Debug.LogWarning(name + " has no path to move on"); return; }
            SetPath(pathContainer);
            points = pathContainer.waypoints;
            if (points.Length == 0) return;
            target = 0;
            if (!moveToPath)
            {
                transform.position = points[0].position;
                Arrive();
            }
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        void Update()
        {
            float step = speed * Time.deltaTime;
            while (target >= 0 && step > 0f)
            {
                if (points[target] == null) { target = -1; return; }
                Vector3 to = points[target].position;
                Vector3 from = transform.position;
                float distance = (to - from).magnitude;
                if (distance > step)
                {
                    // Moves in straight lines from waypoint to waypoint, unlike SWS, whose
                    // splineMove follows a curved path through the waypoints.
                    transform.position = from + (to - from) * (step / distance);
                    return;
                }
                transform.position = to;
                step -= distance;
                Arrive();
            }
        }

        void Arrive()
        {
            int reached = target;
            target = reached + 1 < points.Length ? reached + 1 : -1;
            if (reached < events.Count && events[reached] != null) events[reached].Invoke();
        }
    }
}
