/*
 * Wanders an agent at speed 1 between random whole-number points inside bounds, centred on the
 * origin. It picks a new point each time it gets within half a unit of the current one.
 */
using UnityEngine;
using UnityEngine.AI;

public class TestPathfinder : MonoBehaviour
{
    NavMeshAgent agent;
    public Camera cam;

    public Vector3 TargetPos = new Vector3(0, 0.25f, 0);
    public IntVector2 bounds;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(TargetPos);
    }

    // Update is called once per frame
    void Update()
    {
        patrol();
    }

    void patrol()
    {
        agent.speed = 1f;
        if (StateHandler.nearTarget(agent, TargetPos))
        {
            // TargetPos keeps its y, 0.25 by default, since only x and z are redrawn.
            TargetPos.x = Random.Range(-(bounds.x / 2), (bounds.x / 2));
            TargetPos.z = Random.Range(-(bounds.z / 2), (bounds.z / 2));
            agent.SetDestination(TargetPos);
        }
    }
}
