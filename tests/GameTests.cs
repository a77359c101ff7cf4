/*
 * Drives the game end to end, from the console menu through rounds and the game-over screen.
 * Program.Play runs one input line: a leading number gives how many frames it plays, an empty line
 * plays one, and key names, Horizontal=, Vertical= and mouse= give the input, as Round builds
 * them. Each test seeds Unity's random before starting so positions repeat, then checks scene
 * changes, maze growth, movement, shooting, damage, scoring or new rounds, reading private fields
 * through Round.Field. A scene load waits for the end of a frame, so loads are followed by
 * Play("").
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    [Fact]
    public void MenuStartsTheMazeAndExitEndsTheProgram()
    {
        var (screen, output) = (new StringWriter(), Console.Out);
        // Exit is read before StartGame, so Main returns with the menu still active and a single
        // line written. Console.Out is restored before the asserts so no later output goes to the
        // StringWriter.
        Console.SetIn(new StringReader("Exit\nStartGame\n"));
        Console.SetOut(screen);
        Program.Main();
        Console.SetOut(output);
        Assert.Single(screen.ToString().Trim().Split('\n'));
        Assert.Equal("MainMenu", Scenes.Active);

        Program.Play("StartGame");
        Assert.Equal("MazeScene", Scenes.Active);
    }

    [Fact]
    public void GameOverButtonsLoadTheMenuOrTheMaze()
    {
        Program.Start();
        // Index 2 in the build order is GameOver. LoadScene only sets the load pending, and the
        // next frame performs it.
        SceneManager.LoadScene(2);
        Program.Play("");
        Assert.Equal("GameOver", Scenes.Active);
        Program.Play("MainMenu");
        Assert.Equal("MainMenu", Scenes.Active);
        SceneManager.LoadScene(2);
        Program.Play("");
        Program.Play("Restart");
        Assert.Equal("MazeScene", Scenes.Active);
    }

    [Fact]
    public void RoundGrowsTheWholeMazeThenPlacesGoalItemAndEnemies()
    {
        UnityEngine.Random.InitState(1);
        Program.Start();
        Program.Play("StartGame");
        Program.Play("");
        var gm = Round.Manager;
        var maze = Round.Field<Maze_Generator>(gm, "mazeInstance");
        // Cell i of the 20 by 20 grid is at (i / 20, i % 20), so i = 390 is cell (19, 10).
        var grid = Enumerable.Range(0, 400).Select(i => maze.GetCell(new IntVector2(i / 20, i % 20))).ToList();
        Assert.Equal(400, grid.Distinct().Count());
        Assert.All(grid, cell => Assert.Equal(4, cell.cellWalls.Length));
        // Before growing, 1599 of the 1600 walls are present. The one gap is the east wall of cell
        // (19, 10).
        Assert.Equal(4 * 400 - 1, grid.Sum(cell => cell.cellWalls.Count(wall => wall != null)));
        Assert.True(grid[19 * 20 + 10].cellWalls[(int)Maze_Directions.East] == null);

        Round.Until(() => gm.Generatingmaze == 3);
        Assert.Equal(400, maze.activeCells.Distinct().Count());
        Assert.All(grid, cell => Assert.Contains(cell, maze.activeCells));
        // After growing, every cell is active and has lost at least one wall, so no cell stays
        // closed.
        Assert.All(grid, cell => Assert.Contains(cell.cellWalls, wall => wall == null));
        Assert.Equal(2, maze.Rooms.Count);
        var goal = GameObject.FindGameObjectWithTag("Goal").transform.position;
        var item = GameObject.FindGameObjectWithTag("Target").transform.position;
        Assert.NotEqual(goal, item);
        Assert.Contains(grid, cell => cell.transform.position == goal);
        Assert.Contains(grid, cell => cell.transform.position == item);
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, enemies.Length);
        // Enemies are expected in spawn point order, each standing on its own point.
        for (int i = 0; i < 3; i++) Assert.True(enemies[i].transform.position == gm.spawnPoints[i].position);
        Assert.Equal("0", Scenes.Score.text);

        var small = UnityEngine.Object.Instantiate(Round.Field<Maze_Generator>(gm, "mazePrefab"));
        small.size = new IntVector2(5, 5);
        small.makeGrid(small.size);
        // Generate is an enumerator. Running it to the end here grows the small maze within this
        // frame instead of over several frames.
        for (var steps = small.Generate(); steps.MoveNext();) { }
        Assert.Equal(25, small.activeCells.Distinct().Count());
        UnityEngine.Random.InitState(14);
        small.GenerateRooms(2);
        Program.Play("");
        // The open east wall again sits in the middle of the last column: (4, 2) for 5 by 5, as
        // (19, 10) for 20 by 20.
        Assert.True(small.GetCell(new IntVector2(4, 2)).cellWalls[(int)Maze_Directions.East] == null);
        Assert.Equal(2, small.Rooms.Count);
        Assert.All(small.Rooms, room => Assert.True(IntVector2.LessThanOrEqualTo(room.coordinates + room.size, small.size)));
        // Ten distinct positions among the room cells, and ten RoomCell objects under this maze,
        // mean the two rooms cover ten cells with no shared position. The parent check leaves out
        // the round's own maze.
        Assert.Equal(10, small.Rooms.SelectMany(room => room.Cells).Select(cell => cell.transform.position).Distinct().Count());
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.GetComponent<RoomCell>() != null && g.GetComponentInParent<Maze_Generator>() == small));
    }

    [Fact]
    public void PlayerMovesFacesTheMouseAndSquishesOnlyInPlay()
    {
        UnityEngine.Random.InitState(2);
        Program.Start();
        Program.Play("StartGame");
        Program.Play("");
        var start = Round.Player.transform.position;
        // Before the round is in play, Horizontal does not move the player.
        Program.Play("50 Horizontal=1");
        Assert.True(Round.Player.transform.position == start);

        Round.Start(2);
        var player = Round.Player;
        Assert.True(Round.Manager.canstart);
        start = player.transform.position;
        Program.Play("50 Horizontal=1");
        // 50 frames of Horizontal=1 move the player 3 units, 0.06 a frame, the stride Round.WalkTo
        // divides by.
        Assert.True(player.transform.position == start + new Vector3(3, 0, 0));
        Program.Play(Round.Aim(player.transform.position + new Vector3(0, 0, 4)));
        Assert.True(player.transform.forward == Vector3.forward);

        Program.Play("LeftShift");
        start = player.transform.position;
        // After the first LeftShift frame, 20 more frames with LeftShift held neither move, turn
        // nor fire, even with Vertical, an aim and Mouse0 given. The collider and gravity stay off
        // until a frame without LeftShift.
        Program.Play("20 LeftShift Vertical=1 Mouse0 " + Round.Aim(player.transform.position + new Vector3(4, 0, 0)));
        Assert.True(player.transform.position == start);
        Assert.True(player.transform.forward == Vector3.forward);
        Assert.False(player.GetComponent<Collider>().enabled);
        Assert.False(player.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(3, player.GetComponent<shoot>().CurAmmo);
        Program.Play("");
        Assert.True(player.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PlayerShootsReloadsAndShowsTheAmmo()
    {
        Round.Start(3);
        var gun = Round.Player.GetComponent<shoot>();
        int Bullets() => GameObject.FindGameObjectsWithTag("Bullet").Length;
        Program.Play("Mouse0");
        Program.Play("Mouse0");
        // Mouse0 on two frames in a row fires once. After 15 frames it fires again.
        Assert.Equal((2, 1), (gun.CurAmmo, Bullets()));
        Program.Play("15");
        Program.Play("Mouse0");
        Assert.Equal((1, 2), (gun.CurAmmo, Bullets()));
        Program.Play("");
        // With 1 of 3 shots left, the first ammo icon shows the full material and the rest show
        // empty, the last with a black light.
        Assert.Equal(new[] { gun.fullBullet, gun.empty, gun.empty }, gun.bullets.Select(b => b.GetComponent<Renderer>().material));
        Assert.Equal(Color.black, gun.bullets[2].GetComponentInChildren<Light>().color);

        Program.Play("R");
        Program.Play("60");
        Assert.Equal(3, gun.CurAmmo);
        Assert.Equal(Color.yellow, gun.bullets[2].GetComponentInChildren<Light>().color);
        Program.Play("150");
        Program.Play("Mouse0");
        Program.Play("Mouse1");
        // 150 frames let the earlier bullets expire, so only these three remain. Mouse1 on the
        // frame after a Mouse0 fires the two remaining shots at once.
        Assert.Equal((0, 3), (gun.CurAmmo, Bullets()));
        Program.Play("Mouse0");
        Program.Play("60");
        // Mouse0 at zero ammo fires nothing, and 60 frames later the gun is full.
        Assert.Equal((3, 3), (gun.CurAmmo, Bullets()));
    }

    [Fact]
    public void BulletsHurtEnemiesUntilTheyDieAndVanishAfterTheirLifetime()
    {
        Round.Start(4);
        var chaser = Round.Enemy<EnemyChase>();
        var health = chaser.GetComponent<KillableEn>();
        Round.Until(() => Vector3.Distance(chaser.transform.position, Round.Player.transform.position) < 1);
        Program.Play("Mouse0 " + Round.Aim(chaser.transform.position));
        Program.Play("5");
        // A bullet that hits is gone within 5 frames and leaves the chaser at health 5. The second
        // hit destroys it, and the destroyed object then compares equal to null.
        Assert.Equal(5, health.curHealth);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Program.Play("15 " + Round.Aim(chaser.transform.position));
        Program.Play("Mouse0 " + Round.Aim(chaser.transform.position));
        Program.Play("5");
        Assert.True(chaser == null);

        Program.Play("15 " + Round.Aim(new Vector3(-30, 0, 0)));
        Program.Play("Mouse0");
        Program.Play("95");
        // A bullet that hits nothing still exists 95 frames after the shot and is gone 10 frames
        // later, so its lifetime ends between those frames.
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Program.Play("10");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void EnemyShotsTakeHeartsUntilTheGameIsOver()
    {
        // hardy: false keeps the player's normal three hearts, so shots can end the game.
        var gm = Round.Start(5, hardy: false);
        var player = Round.Player;
        var health = player.GetComponent<Killable>();
        Round.Until(() => GameObject.FindGameObjectsWithTag("BulletEn").Length > 0);
        var shot = GameObject.FindGameObjectWithTag("BulletEn");
        var way = player.transform.position - shot.transform.position;
        Program.Play("");
        // The enemy shot is expected to fly toward where the player stood, at speed 5, within 0.5.
        Assert.True(Vector3.Distance(shot.GetComponent<Rigidbody>().velocity, way * (5 / Vector3.Distance(way, Vector3.zero))) < 0.5f);
        Round.Until(() => health.curHealth < 3);
        Assert.True(shot == null);
        Program.Play("");
        // One lost heart shows the last of three hearts empty, with a black light.
        Assert.Equal(new[] { health.fullHeart, health.fullHeart, health.emptyHeart }, health.hearts.Select(h => h.GetComponent<Renderer>().material));
        Assert.Equal(Color.black, health.hearts[2].GetComponentInChildren<Light>().color);
        Round.Until(() => Scenes.Active == "GameOver");
        Assert.Equal(0, health.curHealth);
    }

    [Fact]
    public void CarryingTheItemToTheGoalScoresAndGrowsANewRound()
    {
        var gm = Round.Start(6);
        var maze = Round.Field<Maze_Generator>(gm, "mazeInstance");
        var player = Round.Player.GetComponent<Player>();
        var item = GameObject.FindGameObjectWithTag("Target");
        var goal = GameObject.FindGameObjectWithTag("Goal");
        Round.WalkTo(item.transform.position);
        // Picking up the item turns off shrinking, and while carrying it Mouse1 fires nothing.
        Assert.True(player.isCarrying);
        Assert.False(player.canShrink);
        Program.Play("Mouse1");
        Assert.Equal(3, player.GetComponent<shoot>().CurAmmo);

        Round.WalkTo(goal.transform.position);
        Assert.Equal(1, gm.score);
        Program.Play("");
        // By the frame after scoring, the maze, item, goal and enemies are destroyed and the
        // player no longer carries anything. Then a new round grows.
        Assert.True(maze == null && item == null && goal == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.False(player.isCarrying);
        Round.Until(() => gm.Generatingmaze == 3);
        Assert.Equal(400, Round.Field<Maze_Generator>(gm, "mazeInstance").activeCells.Distinct().Count());
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal("1", Scenes.Score.text);
    }

    [Fact]
    public void BackspaceStartsANewRoundAndKeepsTheScore()
    {
        var gm = Round.Start(7);
        var maze = Round.Field<Maze_Generator>(gm, "mazeInstance");
        var goal = GameObject.FindGameObjectWithTag("Goal");
        // The score is set directly. After Backspace the new round shows it unchanged.
        gm.score = 2;
        Program.Play("Backspace");
        Program.Play("");
        Assert.True(maze == null && goal == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Round.Until(() => gm.Generatingmaze == 3);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal("2", Scenes.Score.text);
    }

    [Fact]
    public void SpawnManagerHandsEachEnemyItsSpawnPoint()
    {
        var gm = Round.Start(8);
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Each enemy, in the order the tag search returns them, must hold the very same Transform
        // as the matching entry of spawnPoints.
        for (int i = 0; i < enemies.Length; i++)
            Assert.Same(gm.spawnPoints[i], enemies[i].GetComponent<KillableEn>().spawnPoint);
    }
}
