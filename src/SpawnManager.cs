using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject[] SpawnedEnemies;
    private Game_Manager gm;
    // Start is called before the first frame update
    private void Start()
    {
        gm = GetComponentInParent<Game_Manager>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (gm.Generatingmaze == 3)
        {
            SpawnedEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        }
        for (int i = 0; i < SpawnedEnemies.Length; i++)
        {
            SpawnedEnemies[i].GetComponent<KillableEn>().spawnPoint = gm.spawnPoints[i];
        }
    }
}
