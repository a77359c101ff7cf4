/*
 * Checks maze and agent rules against a static engine: integer vector maths, direction vectors and
 * their opposites, cell edge bookkeeping, the near-target test, pooled spawning and random
 * pathfinding targets. Tests that build GameObjects call Program.Start first. The pool and
 * pathfinder tests advance Application.RunFrame so that component setup and per-frame updates run
 * before the asserts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void IntVector2AddsDividesAndComparesBothAxes()
    {
        var sum = new IntVector2(1, -2) + new IntVector2(3, 5);
        // Each axis uses integer division, so 7/2 gives 3 and -7/2 gives -3.
        var half = new IntVector2(7, -7) / 2;
        Assert.Equal((4, 3), (sum.x, sum.z));
        Assert.Equal((3, -3), (half.x, half.z));
        // Equal vectors pass. (3,2) fails even though its z is smaller, and (2,4) fails on z
        // alone, so both axes must be less or equal.
        Assert.True(IntVector2.LessThanOrEqualTo(new IntVector2(2, 3), new IntVector2(2, 3)));
        Assert.False(IntVector2.LessThanOrEqualTo(new IntVector2(3, 2), new IntVector2(2, 3)));
        Assert.False(IntVector2.LessThanOrEqualTo(new IntVector2(2, 4), new IntVector2(2, 3)));
    }

    [Fact]
    public void DirectionsGiveTheirVectorsAndOpposites()
    {
        // The index order matches the enum values North, East, South, West. Each opposite is two
        // steps ahead, mod 4.
        var vectors = new[] { (0, 1), (1, 0), (0, -1), (-1, 0) };
        for (int i = 0; i < Maze_Direction.Count; i++)
        {
            var direction = (Maze_Directions)i;
            Assert.Equal(vectors[i], (direction.ToIntVector2().x, direction.ToIntVector2().z));
            Assert.Equal(vectors[(i + 2) % 4], (direction.GetOpposite().ToIntVector2().x, direction.GetOpposite().ToIntVector2().z));
        }
    }

    [Fact]
    public void CellEdgesAreSetAndRemovedAndOnlySetOnesArePicked()
    {
        Program.Start();
        var cell = new GameObject("Cell").AddComponent<MazeCell>();
        for (int i = 0; i < Maze_Direction.Count; i++)
            new GameObject("Wall").AddComponent<MazeWall>().Initialize(cell, null, (Maze_Directions)i);
        // One wall in each of the four directions makes the cell fully initialized.
        Assert.True(cell.IsFullyInitialized);

        cell.RemoveEdge(Maze_Directions.North);
        cell.RemoveEdge(Maze_Directions.West);
        Assert.False(cell.IsFullyInitialized);
        Assert.Null(cell.GetEdge(Maze_Directions.North));
        // Over 100 draws only the two remaining edges, East and South, may come up. Sorting by
        // enum value puts East (1) before South (2).
        var picked = Enumerable.Range(0, 100).Select(_ => cell.RandominitializedDirection).Distinct().OrderBy(d => d);
        Assert.Equal(new[] { Maze_Directions.East, Maze_Directions.South }, picked);
    }

    [Fact]
    public void NearTargetIsTheUnitSquareAroundItAtAnyHeight()
    {
        Program.Start();
        var agent = new GameObject("Agent").AddComponent<NavMeshAgent>();
        agent.transform.position = new Vector3(1.5f, 9, 2);
        // The agent's height of 9 is ignored. An x offset of 0.5 still counts as near, but an
        // offset of 0.6 on x or on z does not.
        Assert.True(StateHandler.nearTarget(agent, new Vector3(1, 0, 2.5f)));
        Assert.False(StateHandler.nearTarget(agent, new Vector3(0.9f, 0, 2)));
        Assert.False(StateHandler.nearTarget(agent, new Vector3(1.5f, 9, 2.6f)));
    }

    [Fact]
    public void PoolHandsOutItsObjectsInTurnPlacedAndTurned()
    {
        Program.Start();
        var pool = new GameObject("Pool").AddComponent<ObjectPool>();
        pool.pools = new List<ObjectPool.Pool> { new ObjectPool.Pool { name = "ball", prefab = new GameObject("Ball").MarkAsPrefab(), size = 2 } };
        // One frame lets the pool create its objects before anything spawns.
        Application.RunFrame();

        var first = ObjectPool.Instance.SpawnFromPool("ball", new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0));
        Assert.True(first.activeSelf);
        Assert.True(first.transform.position == new Vector3(1, 2, 3));
        // A yaw of 90 degrees turns forward from +z to +x.
        Assert.True(first.transform.forward == new Vector3(1, 0, 0));
        var second = ObjectPool.Instance.SpawnFromPool("ball", Vector3.zero, Quaternion.identity);
        Assert.NotSame(first, second);
        // With size 2, the third spawn comes back to the first object.
        Assert.Same(first, ObjectPool.Instance.SpawnFromPool("ball", Vector3.zero, Quaternion.identity));
        Assert.Null(ObjectPool.Instance.SpawnFromPool("none", Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void PathfinderWalksToRandomPointsWithinItsBounds()
    {
        Program.Start();
        var walker = new GameObject("Walker");
        walker.AddComponent<NavMeshAgent>();
        var finder = walker.AddComponent<TestPathfinder>();
        finder.bounds = new IntVector2(6, 4);
        walker.transform.position = new Vector3(2, 0, 1);
        var targets = new HashSet<Vector3>();
        for (int frame = 0; frame < 2000; frame++)
        {
            Application.RunFrame();
            targets.Add(finder.TargetPos);
            // Bounds (6,4) keep targets from -6/2 to 6/2-1 on x, which is -3..2, and from -2 to 1
            // on z.
            Assert.InRange(finder.TargetPos.x, -3, 2);
            Assert.InRange(finder.TargetPos.z, -2, 1);
        }
        // More than three distinct targets over 2000 frames shows that the target keeps changing.
        Assert.True(targets.Count > 3);
    }
}
