/*
 * Enemy health. TakeDamage subtracts from curHealth, and the next physics step destroys the object
 * once health is zero or below.
 */
using UnityEngine;

public class KillableEn : MonoBehaviour
{
    public Transform spawnPoint;

    [Header("Different Healths")]
    public int HealthEnemy = 10;

    float RespawnTime = 3.0f;

    int enemyType;

    bool respawning;

    public int curHealth;
    int fullHealth;

    // Start is called before the first frame update
    void Start()
    {
        // The inspector value HealthEnemy sets starting health; 10 takes two hits at the bullet's
        // default damage of 5.
        fullHealth = HealthEnemy;
        curHealth = fullHealth;
        
    }
    private void FixedUpdate()
    {
        if(respawning)
        {
            return;
        }

        if(curHealth <= 0)
        {
            Destroy(gameObject);
        }
    }


    public void TakeDamage(int Damage)
    {
        Debug.Log("taking damage");
        curHealth -= Damage;
    }
}
