// Stand-in for the Unity engine: UnityEngine.NavMeshAgent (straight-line walking, no navmesh), headless.
using System;

namespace UnityEngine
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float height = 2;
        public float acceleration = 8;
        [NonSerialized] private Vector3 _destination;
        [NonSerialized] private bool _moving;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            _destination = target;
            _moving = true;
            return true;
        }

        public void Stop() => _moving = false;

        internal override void EnabledChanged() => _moving &= enabled;

        internal override void EngineUpdate()
        {
            var to = _destination - transform.position;
            var remaining = to.magnitude;
            var step = Mathf.Min(speed * Time.deltaTime, remaining);
            if (!_moving || remaining <= stoppingDistance || step <= 0)
            {
                return;
            }
            // Straight line, full speed, instant turn; unlike Unity, acceleration, radius and
            // height go unused and no navmesh path or angular speed applies.
            transform.position += to / remaining * step;
            if (to.x != 0 || to.z != 0)
            {
                transform.rotation = Quaternion.Euler(0, Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg, 0);
            }
        }
    }
}
