/*
 * Runs a round as a small state machine in Generatingmaze, advanced once per Update. Any value
 * other than 2, 3 or 4 builds a new maze and disables player control, then moves to 4. State 4
 * waits for maze generation to finish, then moves to 2. State 2 adds rooms, bakes the navmesh and
 * spawns the goal, target and enemies, then moves to 3. State 3 is play, and it ends in a reset
 * back to 5. GoalScript raises score and Restarting here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Game_Manager : MonoBehaviour
{
    GameObject SpawnedPlayer;

    [SerializeField] Text TextScore;

    [SerializeField] NavMeshSurface surface;
    [SerializeField] Maze_Generator mazePrefab;
    Maze_Generator mazeInstance;

    [SerializeField] GameObject GoalPrefab;
    [SerializeField] GameObject TargetPrefab;
    [SerializeField] int TargetCell;
    public int score;

    [Header("Spawn manegment")]
    [SerializeField] List<MazeCell> cells;
    [SerializeField] Transform playerSpawnPoint;
    public List<Transform> spawnPoints;
    [SerializeField] GameObject[] enemies;

    public bool canstart;

    [SerializeField] int RoomNum;
    [SerializeField] int MaxEnemySpawned;

    [SerializeField] GameObject Target;
    [SerializeField] int TargetNum;

    public int Generatingmaze = 5;
    public bool Restarting;

    public static Game_Manager ManagerInstance;
    // Start is called before the first frame update
    #region Mono Functions
    void Awake()
    {
        // These are set in Awake so they are in place before any Start runs. A Player-tagged
        // object must already exist in the scene.
        ManagerInstance = this;
        SpawnedPlayer = GameObject.FindGameObjectWithTag("Player");
    }
    void Start()
    {
        Generatingmaze = 5;
    }

    // Update is called once per frame
    void Update()
    {
        TextScore.text = score.ToString();
        if (Generatingmaze == 3)
        {
            // Player and shoot stay disabled from BeginGame until canstart is set during play.
            if (canstart)
            {
                SpawnedPlayer.GetComponent<Player>().enabled = true;
                SpawnedPlayer.GetComponent<shoot>().enabled = true;
            }
            if (Input.GetKeyDown(KeyCode.Backspace) || Restarting)
            {
                ResetGame();
                // The flag is raised after ResetGame so it stays up until the next BeginGame
                // clears it. This gives objects that poll it, such as the goal, a chance to react.
                Restarting = true;
                return;
            }
            
        }
        else if(Generatingmaze == 2)
        {
            cells = mazeInstance.activeCells;

            mazeInstance.GenerateRooms(RoomNum);

            // The navmesh is built only after all maze walls and rooms exist, before agents are
            // spawned on it.
            surface.BuildNavMesh();

            SpawnGoal();

            SpawnEnemies();

            Generatingmaze = 3;
        }
        else if(Generatingmaze == 4)
        {
            // Each call makes a new Generate() enumerator and steps it once, apart from the
            // coroutine started in BeginGame. When that step returns false, generation counts as
            // done.
            if (!mazeInstance.Generate().MoveNext())
            {
                print("no next step");
                Generatingmaze = 2;
                StopAllCoroutines();
            }
                
        }
        else
        {
            BeginGame();
        }
    }
    #endregion Mono Functions
    #region Maze Functions
    private void BeginGame()
    {
        mazeInstance = Instantiate(mazePrefab);

        SpawnedPlayer.GetComponent<Player>().enabled = false;

        SpawnedPlayer.GetComponent<shoot>().enabled = false;

        Generatingmaze = 4;
        Restarting = false;

        mazeInstance.makeGrid(mazeInstance.size);

        StartCoroutine(mazeInstance.Generate());
    }
    void ResetGame()
    {
        StopAllCoroutines();
        Generatingmaze = 5;
        Destroy(mazeInstance.gameObject);
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Enemy");

        for (var i = 0; i < gameObjects.Length; i++)
        {
            Destroy(gameObjects[i]);
        }

    }
    #endregion Maze Functions

    private void SpawnEnemies()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            // spawnPoints needs at least as many entries as enemies; enemy i appears at point i.
            Instantiate(enemies[i], spawnPoints[i].position, spawnPoints[i].rotation);
        }
    }

    private void SpawnGoal()
    {
        TargetCell = Random.Range(0, cells.Count);
        Instantiate(GoalPrefab, cells[TargetCell].transform.position, cells[TargetCell].transform.rotation);

        int itemCell;
        do
        {
            // Needs at least two cells; with a single cell this loop can never pick a different
            // one.
            itemCell = Random.Range(0, cells.Count);
        } while (itemCell == TargetCell);

        Instantiate(TargetPrefab, cells[itemCell].transform.position, cells[itemCell].transform.rotation);
    }
}
