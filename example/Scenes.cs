// The host's part: makes what Unity's three scenes would hold, in build order, with plain
// placeholders for the art.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The loaded scene's name, its score text and the behaviours that its buttons call.
    /// </summary>
    public static string Active;
    public static Text Score;
    public static readonly List<MonoBehaviour> Buttons = new List<MonoBehaviour>();

    public static void Register()
    {
        // Listed in build order, so index 2 is GameOver, as the tests load it with LoadScene(2).
        SceneManager.Register(("MainMenu", () => Menu<MainMenu>("MainMenu")), ("MazeScene", MazeScene),
            ("GameOver", () => Menu<GameOverScript>("GameOver")));
    }

    /// <summary>
    /// A menu scene holds one object named after the scene, carrying its one behaviour, which is
    /// also the only target for button calls.
    /// </summary>
    static void Menu<T>(string scene) where T : MonoBehaviour, new()
    {
        Active = scene;
        Buttons.Clear();
        Buttons.Add(new GameObject(Active).AddComponent<T>());
    }

    static void MazeScene()
    {
        Active = "MazeScene";
        // The maze scene adds nothing to Buttons, so no button call reaches a behaviour left from
        // a menu.
        Buttons.Clear();
        // The ammo markers and the hearts share these two materials, and the tests compare
        // renderer materials against these very instances.
        Material full = new Material { name = "full" }, empty = new Material { name = "empty" };
        // One enemy shot prefab serves all three enemies: 3 s lifetime, 1 damage, force 5.
        var enemyBullet = Shot<BulletEn>("BulletEn", 3f, 1, 5f);

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(-9.5f, 0, 0.5f);
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        player.AddComponent<Player>().With(("speed", 3f), ("offset", 90f));
        // Capacity 3 matches the three Ammo markers. Each value's type must match its field, so 3
        // for an int and 1f for a float.
        player.AddComponent<shoot>().With(("MagammoCapacity", 3), ("RelodeTime", 1f), ("StartTimeShootDelay", 0.25f),
            ("bulletprefab", Shot<Bullet>("Bullet", 2f, 5, 10f)), ("ShotPoint", Child(player, "ShotPoint", new Vector3(0, 0, 0.3f)).transform),
            ("bullets", Markers("Ammo", marker => { })), ("fullBullet", full), ("empty", empty));
        player.AddComponent<Killable>().With(("fullHeart", full), ("emptyHeart", empty),
            ("hearts", Markers("Heart", heart => heart.AddComponent<HeartScript>().With(("transformSpeed", 2f), ("maxtransform", 1f)))));
        Child(player, "CarryPoint", Vector3.zero).AddComponent<CarryPoint>();

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 20, 0);
        camera.AddComponent<Camera>();
        Score = new GameObject("Score").AddComponent<Text>();

        var cell = Prefab("Cell");
        cell.AddComponent<MazeCell>();
        Child(cell, "Floor", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(1, 0, 1);
        var wall = Prefab("Wall");
        wall.AddComponent<MazeWall>();
        Child(wall, "Box", new Vector3(0, 0, 0.5f)).AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
        var room = Prefab("SupplyRoom");
        // Five RoomCells for a 2 by 2 room, at the four corners and the centre, so two rooms give
        // the ten distinct positions the tests count.
        var cells = new[] { (0f, 0f), (1f, 0f), (0f, 1f), (1f, 1f), (0.5f, 0.5f) };
        room.AddComponent<Room>().With(("size", new IntVector2(2, 2)),
            ("Cells", cells.Select(c => Child(room, "RoomCell", new Vector3(c.Item1, 0, c.Item2)).AddComponent<RoomCell>()).ToArray()));
        // A 20 by 20 grid, 400 cells; RoomNum below asks for two SupplyRooms.
        var maze = Prefab("Maze").AddComponent<Maze_Generator>().With(("size", new IntVector2(20, 20)), ("generationStepDelay", 0f),
            ("LoopChance", 10), ("LoopChanceMod", 3), ("cellPrefab", cell.GetComponent<MazeCell>()), ("wallPrefab", new[] { wall.GetComponent<MazeWall>() }),
            ("passagePrefab", Prefab("Passage").AddComponent<MazePassege>()), ("SupplyRoom", room.GetComponent<Room>()));

        var goal = Prefab("Goal", "Goal");
        goal.AddComponent<BoxCollider>().isTrigger = true;
        goal.AddComponent<GoalScript>();
        var item = Prefab("Item", "Target");
        item.AddComponent<SphereCollider>().With(("isTrigger", true), ("radius", 0.3f));
        item.AddComponent<TargetScript>();
        // The order matters: the i-th enemy goes with the i-th spawn point, which the tests check.
        var enemies = new[]
        {
            Enemy("Chaser", enemyBullet, 4f).AddComponent<EnemyChase>().With(("retreatChanceBound", 200), ("retreatcounter", 3f), ("SetRetreatTime", 2f),
                ("playerOffset", new Vector3(0.7f, 0, 0)), ("retreatPoints", new List<Vector3> { new Vector3(-9.5f, 0, 9.5f), new Vector3(9.5f, 0, -0.5f) })).gameObject,
            Enemy("GoalGuard", enemyBullet, 2f).AddComponent<EnemyGuardGoal>().With(("checkRadius", 4f), ("minDist", 1.5f)).gameObject,
            Enemy("ItemGuard", enemyBullet, 2f).AddComponent<EnemyGuardTarget>().With(("checkRadius", 4f), ("minDist", 1.5f)).gameObject,
        };
        var spawnPoints = new[] { new Vector3(9.5f, 0, 9.5f), new Vector3(9.5f, 0, -9.5f), new Vector3(-9.5f, 0, -9.5f) }
            .Select(point => new GameObject("SpawnPoint") { transform = { position = point } }.transform).ToList();

        var controller = new GameObject("GameController") { tag = "GameController" };
        controller.AddComponent<Game_Manager>().With(("TextScore", Score), ("surface", controller.AddComponent<NavMeshSurface>()),
            ("mazePrefab", maze), ("GoalPrefab", goal), ("TargetPrefab", item), ("spawnPoints", spawnPoints),
            ("enemies", enemies), ("RoomNum", 2));
        Child(controller, "SpawnManager", Vector3.zero).AddComponent<SpawnManager>();
        // Copies the player's start position as it stands now, so the player must be placed first.
        var start = Child(controller, "StartChecker", player.transform.position);
        start.AddComponent<startChecker>().boxcol = start.AddComponent<BoxCollider>().With(("isTrigger", true));
    }

    static GameObject Prefab(string name, string tag = "Untagged") => new GameObject(name) { tag = tag }.MarkAsPrefab();

    /// <summary>
    /// The parent is set before localPosition because setting the parent keeps the world position;
    /// the other order would treat the offset as a world position.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// Three markers, each with a Renderer and a child Light.
    /// </summary>
    static GameObject[] Markers(string name, Action<GameObject> add)
    {
        // Three, matching the ammo capacity and the player's hearts; add runs last so it finds the
        // Renderer and the Light in place.
        return Enumerable.Range(0, 3).Select(i =>
        {
            var marker = new GameObject(name + i);
            marker.AddComponent<Renderer>();
            Child(marker, "Light", Vector3.zero).AddComponent<Light>();
            add(marker);
            return marker;
        }).ToArray();
    }

    /// <summary>
    /// Tagged with its own name, so the tests find player shots by "Bullet" and enemy shots by
    /// "BulletEn".
    /// </summary>
    static GameObject Shot<T>(string name, float lifetime, int damage, float force) where T : MonoBehaviour, new()
    {
        var shot = Prefab(name, name);
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<SphereCollider>().radius = 0.05f;
        shot.AddComponent<T>().With(("lifetime", lifetime), ("damage", damage), ("force", force));
        return shot;
    }

    static GameObject Enemy(string name, GameObject shot, float speed)
    {
        // Every enemy takes the "Enemy" tag the tests count.
        var enemy = Prefab(name, "Enemy");
        enemy.AddComponent<NavMeshAgent>().speed = speed;
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        enemy.AddComponent<KillableEn>();
        enemy.AddComponent<Shooting>().With(("shotPoint", Child(enemy, "ShotPoint", new Vector3(0, 0, 0.3f)).transform), ("bullet", shot),
            ("attackRange", 6f), ("startAttackTime", 1f), ("damage", 1));
        return enemy;
    }

    /// <summary>
    /// Sets the component's fields as the scene's saved values would: only public and
    /// [SerializeField] ones take a value.
    /// </summary>
    static T With<T>(this T component, params (string field, object value)[] fields) where T : Component
    {
        foreach (var (field, value) in fields)
        {
            // Looked up on the static type T, so a private field declared in a base class is not
            // found. The name must exist, or info is null.
            var info = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A private field without [SerializeField] is skipped without notice. SetValue throws
            // if the value's type does not fit the field.
            if (info.IsPublic || info.IsDefined(typeof(SerializeField))) info.SetValue(component, value);
        }
        return component;
    }
}
