/*
 * Enemy that follows the player on the navmesh and now and then breaks off to a random preset
 * retreat point. Each frame a random draw may switch Chase to Retreat while retreatcounter is
 * above zero. In Retreat the agent waits out retreatTime once it is within one unit of the point,
 * then returns to Chase with one fewer retreat left and half the wait. Facing is set separately in
 * LateUpdate, toward the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class EnemyChase : MonoBehaviour
{
    public Transform shotPoint;
    public GameObject bullet;

    enum State { Chase, Retreat}

    State curState;

    NavMeshAgent NavAgent;

    GameObject player;

    [SerializeField] List<Vector3> retreatPoints = new List<Vector3>();
    //Chase fields
    [SerializeField] float minDist;
    float attackTime;

    //Retreath Fields
    [SerializeField] int retreatChanceBound;
    [SerializeField] Vector3 playerOffset;
    [SerializeField] float SetRetreatTime;
    float retreatTime;
    float currentStartRetreat;
    Vector3 retreatPoint;
    [SerializeField] float retreatcounter;
    // Start is called before the first frame update
    void Start()
    {
        NavAgent = GetComponent<NavMeshAgent>();
        // With this off, the agent does not rotate the transform, so facing comes only from the
        // LookAt in LateUpdate.
        NavAgent.updateRotation = false;
        player = GameObject.FindGameObjectWithTag("Player");

        // The wait at a retreat point starts at SetRetreatTime and halves after each retreat: 4 s,
        // then 2 s, then 1 s.
        currentStartRetreat = SetRetreatTime;
        retreatTime = currentStartRetreat;

        curState = State.Chase;
    }

    // Update is called once per frame
    void Update()
    {
        float Distpl = Vector3.Distance(player.transform.position, transform.position);
        // One chance in retreatChanceBound each frame; the retreat point is drawn once and the agent
        // is sent there.
        if (Random.Range(0, retreatChanceBound) == 0 && curState != State.Retreat && retreatcounter > 0)
        {
            curState = State.Retreat;
            // retreatPoints must hold at least one point. The upper bound of Random.Range is
            // exclusive, so every index from 0 to Count-1 can be drawn.
            retreatPoint = retreatPoints[Random.Range(0, retreatPoints.Count)];
            NavAgent.SetDestination(retreatPoint);
        }
        switch(curState) 
        {
            case State.Chase:
                if(Distpl > minDist)
                {
                    NavAgent.SetDestination(player.transform.position + playerOffset);
                }
                else if(Distpl <= minDist)
                {
                    NavAgent.SetDestination(player.transform.position + playerOffset);
                }
                break;
            case State.Retreat:
                // The wait only runs down while the agent is within one unit of the point, so
                // travel time does not count toward it.
                if (Vector3.Distance(transform.position, retreatPoint) <= 1.0f)
                {
                    if(retreatTime <= 0)
                    {
                        curState = State.Chase;
                        retreatcounter -= 1;
                        retreatTime = currentStartRetreat / 2;
                        currentStartRetreat = retreatTime;
                    }
                    else
                    {
                        retreatTime -= Time.deltaTime;
                    }
                    
                }
                break;
            default:
                break;
        }

    }

    private void LateUpdate()
    {
        transform.LookAt(player.transform.position);
    }

    void look()
    {
        Vector3 delta = player.transform.position - transform.position;
        float angle = Mathf.Atan2(delta.z, delta.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, angle, 0);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position, transform.forward);
    }
}
