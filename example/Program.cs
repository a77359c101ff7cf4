// The host's run: loads scene 0, then plays the input lines from stdin until their end or
// Application.Quit, printing after each line what the screen would show (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Start();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Play(line));
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Application.RunFrame();
    }

    /// <summary>
    /// One line, "[frames] token...": a button's method is called once; keys, axes and the mouse are
    /// held for the frames (one by default), then let go.
    /// </summary>
    public static string Play(string line)
    {
        var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out var count))
        {
            frames = count;
            tokens.RemoveAt(0);
        }
        tokens.ForEach(token => Hold(token, true));
        for (int i = 0; i < frames; i++) Application.RunFrame();
        tokens.ForEach(token => Hold(token, false));
        return Screen();
    }

    static void Hold(string token, bool down)
    {
        var parts = token.Split('=');
        if (parts[0] == "mouse")
        {
            var xz = parts[1].Split(',');
            Input.mousePosition = new Vector3(Number(xz[0]), Number(xz[1]), 0);
        }
        else if (parts.Length == 2) Input.SetAxis(parts[0], down ? Number(parts[1]) : 0);
        else if (Enum.TryParse(token, out KeyCode key)) Input.SetKey(key, down);
        else if (down)
            foreach (var button in Scenes.Buttons.ToList())
                button.GetType().GetMethod(token, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)?.Invoke(button, null);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static string Screen()
    {
        var screen = $"frame {Time.frameCount} {Scenes.Active}";
        var player = GameObject.FindGameObjectWithTag("Player");
        if (player == null) return screen;
        screen += $" | score {Scenes.Score.text} | player {player.transform.position} health {player.GetComponent<Killable>().curHealth}"
            + $" ammo {player.GetComponent<shoot>().CurAmmo} carrying {player.GetComponent<Player>().isCarrying}"
            + $" | goal {Where("Goal")} | item {Where("Target")} | enemies";
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) screen += $" {enemy.name} {enemy.transform.position}";
        return screen;
    }

    static string Where(string tag) => GameObject.FindGameObjectWithTag(tag)?.transform.position.ToString() ?? "-";
}
