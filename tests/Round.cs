using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game as a player would, through the example's scenes and input lines.
/// </summary>
static class Round
{
    public static Game_Manager Manager => GameObject.FindGameObjectWithTag("GameController").GetComponent<Game_Manager>();
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    /// <summary>
    /// Starts the game from the menu and plays until the round is in play, control on.
    /// </summary>
    public static Game_Manager Start(int seed, bool hardy = true)
    {
        UnityEngine.Random.InitState(seed);
        Program.Start();
        Program.Play("StartGame");
        Until(() => Manager.Generatingmaze == 3);
        Program.Play("");
        if (hardy) Player.GetComponent<Killable>().curHealth = 1000;
        return Manager;
    }

    /// <summary>
    /// Backspace, then plays until the new round is in play.
    /// </summary>
    public static void Next()
    {
        Program.Play("Backspace");
        Program.Play("");
        Until(() => Manager.Generatingmaze == 3);
        Program.Play("");
    }

    public static string State(MonoBehaviour enemy) => Field<object>(enemy, "curState").ToString();

    public static void Until(Func<bool> done, int frames = 3000)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < frames, "not reached in time");
            Program.Play("");
        }
    }

    /// <summary>
    /// Walks straight to the point on the axes, at the player's speed of 3.
    /// </summary>
    public static void WalkTo(Vector3 point)
    {
        var way = point - Player.transform.position;
        float length = Vector3.Distance(point, Player.transform.position);
        Program.Play(string.Format(CultureInfo.InvariantCulture, "{0} Horizontal={1} Vertical={2}", (int)Math.Round(length / 0.06f), way.x / length, way.z / length));
    }

    public static string Aim(Vector3 point) => string.Format(CultureInfo.InvariantCulture, "mouse={0},{1}", point.x, point.z);

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    public static GameObject Enemy<T>() where T : MonoBehaviour
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Single(e => e.GetComponent<T>() != null);
    }
}
