// Stand-in for Simple Waypoint System's PathManager (SWS): a path whose waypoints are its child transforms, in order.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints
        {
            get
            {
                Transform[] points = new Transform[transform.childCount];
                for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i);
                return points;
            }
        }
    }
}
