// Stand-in for Unity's navigation (UnityEngine.AI): an agent walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped;
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; hasPath = true; }
        }

        // Called each frame by the engine for agents on active objects.
        internal void Move()
        {
            if (enabled && !isStopped && hasPath) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}
