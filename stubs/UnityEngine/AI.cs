// Stands in for the Unity engine's navigation (NavMeshAgent, NavMeshSurface): a plain replacement,
// not Unity's code. There is no navmesh: an agent walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped, updateRotation = true;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (isStopped || !(destination is Vector3 target)) return;
            float distance = Vector3.Distance(target, transform.position), step = speed * Time.deltaTime;
            transform.position = distance <= step ? target : transform.position + (target - transform.position) * (step / distance);
        }
    }

    public class NavMeshSurface : Behaviour
    {
        public void BuildNavMesh()
        {
        }
    }
}
