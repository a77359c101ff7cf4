/*
 * Guard that walks to the Goal-tagged object and holds it. In Track it moves to the goal; within
 * one unit it stops the agent and switches to Defend, or it switches to Attack if its forward ray
 * hits the player first. Defend restarts the agent and attacks when the player comes within
 * checkRadius. Attack chases the player beyond minDist, otherwise heads back to the goal, and
 * drops back to Defend when near it. LateUpdate keeps the guard facing the player.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyGuardGoal : MonoBehaviour
{
    enum State{Track, Defend, Attack}
    State curState;
    NavMeshAgent NavAgent;

    [SerializeField] float checkRadius;

    [SerializeField] float minDist;
    GameObject curgoal;
    Transform player;
    // Start is called before the first frame update
    void Start()
    {
        NavAgent = GetComponent<NavMeshAgent>();
        curgoal = GameObject.FindGameObjectWithTag("Goal");
        curState = State.Track;
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        print(curState);
        float Distpl = Vector3.Distance(player.position, transform.position);
        switch(curState) 
        {
            case State.Track:
                float Distg = Vector3.Distance(curgoal.transform.position, transform.position);
                print(Distg);
                if (Distg <= 1.0f)
                {
                    NavAgent.isStopped = true;
                    curState = State.Defend;
                }
                else if(Seenplayer())
                {
                    curState = State.Attack;
                }

                // This runs on every Track frame, including the one that switches state. After the
                // switch to Defend the agent is stopped, so the new destination does not move it.
                NavAgent.SetDestination(curgoal.transform.position);
                break;
            case State.Defend:
                print(Distpl);
                
                if(Distpl <= checkRadius)
                {
                    NavAgent.isStopped = false;
                    curState = State.Attack;
                }
                break;
            case State.Attack:
                if(Distpl > minDist)
                {
                    NavAgent.SetDestination(player.position);
                }
                else if(Distpl <= minDist)
                {
                    NavAgent.SetDestination(curgoal.transform.position);
                }
                // Back to Defend once the agent is within half a unit of the goal in x and z.
                if(StateHandler.nearTarget(NavAgent, curgoal.transform.position))
                {
                    curState = State.Defend;
                }
                break;
            default:
                break;
        }
    }

    private void LateUpdate()
    {
        transform.LookAt(player.position);
    }

    bool Seenplayer()
    {
        RaycastHit hit;
        // Casts along the enemy's facing, with no length limit.
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            if (hit.collider.GetComponent<Player>() != null)
            {
                // A hit replaces the cached player with the struck transform, which later distance
                // checks and LookAt use.
                player = hit.transform;
                return true;
            }
        }
        return false;
    }
}
