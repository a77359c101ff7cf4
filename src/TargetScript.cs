/*
 * Works as a pickup. When a Player enters its trigger, the pickup follows that player's CarryPoint
 * child every frame, marks the player as carrying and blocks shrinking. It destroys itself once
 * the game manager reports Restarting.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour
{
    Game_Manager gm;
    bool carried;
    CarryPoint point;
    SphereCollider col;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<SphereCollider>();
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (carried)
        {
            transform.position = point.transform.position;
        }
        if (gm.Restarting)
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Player pl = other.GetComponent<Player>();
        if (pl != null)
        {
            pl.canShrink = false;
            pl.isCarrying = true;
            point = other.GetComponentInChildren<CarryPoint>();
            carried = true;
            // Disabling the trigger keeps later contacts from reassigning the carry point.
            col.enabled = false;
        }
    }
}
