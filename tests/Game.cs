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

public static class GameExtensions
{
    /// <summary>A new game in English placed on a field map with the partner's gal, as a saved run
    /// would be; the start-of-map talk is closed.</summary>
    public static Game OnMap(this Game game, string map = "Forest-2L1", int stage = 1, int player = 0, int partner = 0, int placeNo = 1)
    {
        game.NewGame(1);
        game.Run("submit", "wait 1");
        var g = Game.G;
        (g.player, g.partner, g.placeNo, g.stage, g.mapName, g.gameKidou, g.isWalk) = (player, partner, placeNo, stage, map, 2, true);
        int id = new[] { 5, 7, 50 }[partner];
        g.party[0, 0] = id; g.party[0, 1] = 1; g.party[0, 2] = g.party[0, 3] = g.galData[id, 0]; g.party[0, 5] = 2;
        for (int c = 7; c <= 10; c++) g.party[0, c] = g.galData[id, c];
        g.gameState = "talk"; // keeps the room's menu from resetting the run before the map loads
        UnityEngine.SceneManagement.SceneManager.LoadScene(map);
        game.Run("wait 1", "submit", "wait 1");
        return game;
    }
}
