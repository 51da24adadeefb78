// Test helper: boots the game through play/'s host in a fresh save folder and runs commands.
using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly Host Host;
    public static string SaveDir;

    /// <summary>Boots with an empty save folder (or keeps the last one) and a fixed seed.</summary>
    public Game(bool keepSave = false, int seed = 1)
    {
        if (!keepSave || SaveDir == null)
        {
            SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveDir);
            Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        }
        Host = Host.Boot(seed);
    }

    public static GManager G => GManager.instance;

    /// <summary>Runs commands, one a line; returns the lines they logged.</summary>
    public string[] Run(params string[] commands)
    {
        int from = Host.Log.Count;
        foreach (var c in commands) Host.Run(c);
        return Host.Log.Skip(from).ToArray();
    }

    public string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>From the title: a new game in the language row given (0 Japanese .. 4 Korean), into the room.</summary>
    public string[] NewGame(int language = 1)
    {
        var cmds = new[] { "wait 3", "submit" }.Concat(Enumerable.Repeat("down", language)).Concat(new[] { "submit", "wait 3" });
        return Run(cmds.ToArray());
    }
}
