/*
 * Enemy shooter. While a ray from shotPoint along its facing, capped at attackRange, first hits
 * the player, it spawns bullet at shotPoint with its own rotation each time the cooldown runs out.
 */
using UnityEngine;

public class Shooting : MonoBehaviour
{
    [SerializeField] int damage;
    [SerializeField] float attackRange;
    [SerializeField] float startAttackTime;

    GameObject player;

    float attackTime;

    public Transform shotPoint;
    public GameObject bullet;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (Check())
        {
            if (attackTime <= 0)
            {
                print("attack");

                Instantiate(bullet, shotPoint.position, transform.rotation);

                attackTime = startAttackTime;
            }
            else
            {
                attackTime -= Time.deltaTime;
            }
        }
    }

    bool Check()
    {
        // This runs on every Check, and Update also subtracts in its else branch. So with the
        // player in sight the cooldown drops twice per frame, and a startAttackTime of 1 gives a
        // shot about every half second.
        attackTime -= Time.deltaTime;

        RaycastHit hit;
        if (Physics.Raycast(shotPoint.position, transform.forward, out hit, attackRange))
        {
            if (hit.collider.GetComponent<Player>() != null)
            {
                return true;
            }
        }

        return false;
    }
}
