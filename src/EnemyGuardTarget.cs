/*
 * Guard that walks to the Target-tagged object and holds it, with the same Track, Defend and
 * Attack flow as the goal guard. It stops and defends within one unit of the target, and attacks
 * when its forward ray or checkRadius finds the player. It chases beyond minDist, otherwise
 * returns to the target, and defends again once near it. LateUpdate turns it toward the player.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyGuardTarget : MonoBehaviour
{
    [SerializeField] float checkRadius;

    [SerializeField] float minDist;

    enum State{Track, Defend, Attack}
    State curState;
    NavMeshAgent NavAgent;
    GameObject curTarget;
    Transform player;
    // Start is called before the first frame update
    void Start()
    {
        NavAgent = GetComponent<NavMeshAgent>();
        curTarget = GameObject.FindGameObjectWithTag("Target");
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
            case State.Defend:
                print(Distpl);
                
                if(Distpl <= checkRadius)
                {
                    // The agent was stopped on reaching the target in Track, so it must be
                    // released before Attack can move it.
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
                    NavAgent.SetDestination(curTarget.transform.position);
                }
                // Back to Defend once the agent is within half a unit of the target in x and z.
                if(StateHandler.nearTarget(NavAgent, curTarget.transform.position))
                {
                    curState = State.Defend;
                }
                break;
            case State.Track:
                float Distg = Vector3.Distance(curTarget.transform.position, transform.position);
                if (Distg <= 1.0f)
                {
                    NavAgent.isStopped = true;
                    curState = State.Defend;
                }
                else if(Seenplayer())
                {
                    curState = State.Attack;
                }
                // This check runs after the branches above and can override their choice. When the
                // target stands exactly at the player's position, Attack is chosen and no
                // destination is set that frame. Otherwise the agent keeps heading for the target,
                // even on the frame it switches to Defend or Attack.
                if(curTarget.transform.position == player.position)
                {
                    curState = State.Attack;
                }
                else
                {
                    NavAgent.SetDestination(curTarget.transform.position);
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
        // Ray goes along the enemy's facing with unlimited range.
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            if (hit.collider.GetComponent<Player>() != null)
            {
                player = hit.transform;
                return true;
            }
        }
        return false;
    }
}
