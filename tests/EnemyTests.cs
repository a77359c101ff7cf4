/*
 * Plays whole rounds through Round and Program.Play to check the chaser's and the two guards'
 * state changes and the player's hearts, reading each enemy's private curState and other fields by
 * reflection. Each test seeds Unity's random first, so the maze and enemy placement repeat. The
 * guard tests share helpers that put the player at (0, 0, -16) and then bring it into a guard's
 * radius or in front of it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void ChaserRetreatsToAPointWaitsAndChasesAgainWithHalfTheWait()
    {
        Round.Start(9);
        var chaser = Round.Enemy<EnemyChase>().GetComponent<EnemyChase>();
        Round.Until(() => Round.State(chaser) == "Retreat");
        var point = Round.Field<Vector3>(chaser, "retreatPoint");
        Assert.Contains(point, Round.Field<List<Vector3>>(chaser, "retreatPoints"));
        Round.Until(() => Vector3.Distance(chaser.transform.position, point) <= 1);
        int arrived = Time.frameCount;
        Round.Until(() => Round.State(chaser) == "Chase");
        // About 100 frames of waiting at the retreat point, with a margin of a few frames for when
        // Until checks, after which retreatTime is expected to be halved to 1.
        Assert.InRange(Time.frameCount - arrived, 99, 102);
        Assert.Equal(2f, Round.Field<float>(chaser, "retreatcounter"));
        Assert.Equal(1f, Round.Field<float>(chaser, "retreatTime"));

        var player = Round.Player.transform.position;
        // The chaser is expected to stop exactly 0.7 units east of where the player stood and face
        // west, toward it. A new retreat starting first also ends the wait and passes the check
        // below.
        Round.Until(() => chaser.transform.position == player + new Vector3(0.7f, 0, 0) || Round.State(chaser) == "Retreat");
        Assert.True(chaser.transform.forward == new Vector3(-1, 0, 0) || Round.State(chaser) == "Retreat");
    }

    [Fact]
    public void GoalGuardDefendsTheGoalAttacksThePlayerNearOrInSightAndFallsBackWhenClose()
    {
        var guard = DefendsAndAttacksThePlayerNear<EnemyGuardGoal>(10, "Goal");
        var goal = GameObject.FindGameObjectWithTag("Goal").transform.position;
        Round.Until(() => Vector3.Distance(guard.transform.position, Round.Player.transform.position) <= 1.5f);
        float fromGoal = Vector3.Distance(guard.transform.position, goal);
        Program.Play("");
        Assert.True(Vector3.Distance(guard.transform.position, goal) < fromGoal);

        AttacksThePlayerInSight<EnemyGuardGoal>();
    }

    [Fact]
    public void ItemGuardDefendsTheItemAndAttacksThePlayerNearInSightOrCarryingIt()
    {
        DefendsAndAttacksThePlayerNear<EnemyGuardTarget>(11, "Target");
        AttacksThePlayerInSight<EnemyGuardTarget>();

        var guard = NewRoundWithThePlayerOutside<EnemyGuardTarget>();
        Round.Player.transform.position = GameObject.FindGameObjectWithTag("Target").transform.position;
        // The guard's forward ray is checked not to meet the player, so the Attack after one frame
        // comes from carrying the item the player was just placed on.
        Assert.False(Physics.Raycast(guard.transform.position, guard.transform.forward, out var hit) && hit.transform == Round.Player.transform);
        Program.Play("");
        Assert.True(Round.Player.GetComponent<Player>().isCarrying);
        Assert.Equal("Attack", Round.State(guard));
    }

    /// <summary>
    /// With the player outside the maze, where no guard sees it, the guard goes to what it guards,
    /// stops and defends it, and attacks once the player comes within its radius.
    /// </summary>
    static T DefendsAndAttacksThePlayerNear<T>(int seed, string guarded) where T : MonoBehaviour
    {
        Round.Start(seed);
        Round.Player.transform.position = new Vector3(0, 0, -16);
        var guard = Round.Enemy<T>().GetComponent<T>();
        Round.Until(() => Round.State(guard) == "Defend");
        Assert.True(Vector3.Distance(guard.transform.position, GameObject.FindGameObjectWithTag(guarded).transform.position) <= 1);
        Assert.True(guard.GetComponent<NavMeshAgent>().isStopped);

        var way = guard.transform.position - Round.Player.transform.position;
        // way's length is the guard's distance from the player, so the walk ends 3.5 units from
        // the guard on the player's side. For example, with the guard 20 units off, the player
        // walks 16.5 units.
        Round.WalkTo(guard.transform.position - way * (3.5f / Vector3.Distance(way, Vector3.zero)));
        Assert.Equal("Attack", Round.State(guard));
        Assert.False(guard.GetComponent<NavMeshAgent>().isStopped);
        return guard;
    }

    static void AttacksThePlayerInSight<T>() where T : MonoBehaviour
    {
        var guard = NewRoundWithThePlayerOutside<T>();
        // Puts the player straight ahead of the guard, 0.45 units along its forward.
        Round.Player.transform.position = guard.transform.position + guard.transform.forward * 0.45f;
        Program.Play("");
        Assert.Equal("Attack", Round.State(guard));
    }

    static T NewRoundWithThePlayerOutside<T>() where T : MonoBehaviour
    {
        // Moved before Next so the new round starts with the player already away. Right after the
        // round is in play, each guard is expected in Track.
        Round.Player.transform.position = new Vector3(0, 0, -16);
        Round.Next();
        var guard = Round.Enemy<T>().GetComponent<T>();
        Assert.Equal("Track", Round.State(guard));
        return guard;
    }

    [Fact]
    public void HeartsTurnAboutTheirForwardAxisBySpeedEachFrame()
    {
        Program.Start();
        Program.Play("StartGame");
        Program.Play("");
        var heart = Round.Player.GetComponent<Killable>().hearts[0].transform;
        var before = heart.rotation;
        Program.Play("10");
        // Ten frames turn the heart 20 degrees about its own z axis, which is 2 degrees a frame.
        // Comparing where each rotation sends the up vector, and that forward is unchanged, checks
        // the axis and angle whichever sign the quaternion has.
        Assert.True(heart.rotation * new Vector3(0, 1, 0) == before * Quaternion.Euler(0, 0, 20) * new Vector3(0, 1, 0));
        Assert.True(heart.forward == before * Vector3.forward);
    }
}
