/*
 * Goal zone of a round. When a carrying player enters the trigger, it scores a point, clears the
 * carried state, sets canShrink and raises the manager's Restarting flag. While that flag is up
 * this goal destroys itself, so the next maze gets a fresh one.
 */
using UnityEngine;

public class GoalScript : MonoBehaviour
{
    BoxCollider bxcol;
    Game_Manager gm;

    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GameController").GetComponent<Game_Manager>();
        
        bxcol = GetComponent<BoxCollider>();

    }

    // Update is called once per frame
    void Update()
    {
        if(gm.Restarting)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            if (player.isCarrying)
            {
                player.canShrink = true;
                player.isCarrying = false;
                gm.score++;
                gm.Restarting = true;
                
            }

        }
    }
}
