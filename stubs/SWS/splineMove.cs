// Stand-in for Simple Waypoint System's splineMove: a plain stand-in with only the members the
// project calls. It walks the waypoints in straight lines at a constant speed.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 2f;

        private int index = -1; // waypoint being approached; -1 until StartMove

        public void StartMove()
        {
            index = 0;
        }

        void Update()
        {
            if (index < 0 || index >= waypoints.Length)
            {
                return;
            }
            // Read every frame, since callers move the waypoints.
            Vector3 target = waypoints[index].position;
            float step = speed * Time.deltaTime;
            if (Vector3.Distance(transform.position, target) <= step)
            {
                index++;
            }
            transform.position = Vector3.MoveTowards(transform.position, target, step);
        }
    }
}
