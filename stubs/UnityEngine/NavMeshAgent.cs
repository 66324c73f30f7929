// Part of the stand-in for the Unity engine (not engine code): a navigation agent without a
// navigation mesh. Given a destination, it moves its object straight toward it at its speed
// each frame. The game uses the engine version that has it in the UnityEngine namespace.
namespace UnityEngine
{
    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1,
        PathInvalid = 2
    }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 m_destination;
        private bool m_hasPath;

        public float speed { get; set; } = 3.5f;

        public bool updateRotation { get; set; } = true;

        public bool isStopped { get; set; }

        public Vector3 velocity { get; set; }

        public NavMeshPathStatus pathStatus
        {
            // Always reports PathComplete in this stub, while Unity reports a partial or invalid
            // status when the destination cannot be fully reached.
            get { return NavMeshPathStatus.PathComplete; }
        }

        public Vector3 destination
        {
            get { return m_hasPath ? m_destination : transform.position; }
            set { SetDestination(value); }
        }

        public Vector3 nextPosition
        {
            // Always the transform's position here, while in Unity it is the agent's simulated
            // position, which can drift from the transform when position updates are turned off.
            get { return transform.position; }
        }

        public float remainingDistance
        {
            get { return m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        public void Stop()
        {
            isStopped = true;
            velocity = Vector3.zero;
        }

        public void Stop(bool stopUpdates)
        {
            Stop();
        }

        public void Resume()
        {
            isStopped = false;
        }

        private void Update()
        {
            if (!m_hasPath || isStopped)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 offset = m_destination - position;
            float distance = offset.magnitude;
            float step = speed * Time.deltaTime;
            if (distance <= step || distance <= 1e-5f)
            {
                transform.position = m_destination;
                velocity = Vector3.zero;
                return;
            }
            Vector3 dir = offset / distance;
            transform.position = position + dir * step;
            velocity = dir * speed;
            if (updateRotation && (dir.x != 0f || dir.z != 0f))
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.z));
            }
        }
    }
}
