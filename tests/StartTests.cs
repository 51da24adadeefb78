// The start: boot, title menu, loading screen, save and load.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootShowsLogoThenTitleWithItsMusicAndLoadsTheSave()
    {
        var game = new Game();
        // Boot fixes a 1280x720 screen at 60 fps and plays the logo. After 3 s the title is up
        // with its music, gameKidou 1 and a 17-slot item array.
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("fungus: logo", game.Host.Log);
        var log = game.Run("wait 3");
        Assert.Equal("1_Title", game.Scene);
        Assert.Contains("music: Title", log);
        Assert.Equal(1, Game.G.gameKidou);
        Assert.Equal(17, Game.G.Item.Length);
    }

    [Fact]
    public void TitleCursorWrapsAtBothEnds()
    {
        var game = new Game();
        game.Run("wait 3", "up");
        // Title rows sit 62 apart from y -75, so row 2 is at -199 and row 3 at -261. Up from row 0
        // wraps to row 3, and down from row 3 returns to row 0.
        Assert.Equal((3, -261f), (Game.G.selectKekka, Game.G.CurY));
        var log = game.Run("down");
        Assert.Equal((0, -75f), (Game.G.selectKekka, Game.G.CurY));
        Assert.Contains("sound: CurMove", log);
        game.Run("down", "down");
        Assert.Equal((2, -199f), (Game.G.selectKekka, Game.G.CurY));
    }

    [Fact]
    public void NewGameChoosesLanguageAndGoesThroughLoadingToTheRoom()
    {
        var game = new Game();
        var log = game.Run("wait 3", "submit");
        Assert.Contains("text winTitle: SETTING", log);
        game.Run("up");
        // The language list has five rows. From row 4, two downs wrap through 0 to row 1.
        Assert.Equal((4, -88f), (Game.G.selectKekka, Game.G.CurY));
        game.Run("down", "down", "submit");
        Assert.Equal("Loading", game.Scene);
        // The room scene name is Room plus Lan: L1 gives RoomL1, L4 gives RoomL4, and an empty Lan
        // gives Room.
        Assert.Equal((1, "L1", 0, 0), (Game.G.Language, Game.G.Lan, Game.G.stage, Game.G.placeNo));
        log = game.Run("wait 2");
        Assert.Equal("RoomL1", game.Scene);
        Assert.Contains("fungus: start", log);
        Assert.True(File.Exists(ES3.FilePath));
    }

    [Fact]
    public void LoadIsRefusedWithoutSaveAndShowsTheSavedGame()
    {
        var game = new Game();
        var log = game.Run("wait 3", "down", "submit");
        Assert.Contains("sound: Booo", log);
        Assert.Equal("", Game.G.gameState);

        game.Run("up");
        game.NewGame(1);
        game.Run("submit", "wait 1");
        Assert.Equal(1, Game.G.story);
        Game.G.placeNo = 1; Game.G.player = 1; Game.G.partner = 0; Game.G.party[0, 1] = 7; Game.G.mapName = "Forest-2L1";
        UnityEngine.GameObject.Find("saveData").SendMessage("SaveStart");

        // keepSave reuses the save folder, so this boot finds the save just written by SaveStart.
        game = new Game(keepSave: true);
        log = game.Run("wait 3", "down", "submit");
        Assert.Contains("text winTitle: LOAD DATA", log);
        // The load summary comes from placeNo 1, player 1, partner 0 and party level 7.
        Assert.Contains("text winText: PLACE : Forest / PLAYER : Pokemi / Partner : Elona Lv.7 /  / 【OK】", log);
        game.Run("submit", "wait 2");
        Assert.Equal("Forest-2L1", game.Scene);

        // A game saved in the room after switching it to Japanese loads the Japanese room.
        Game.G.Language = 0; Game.G.Lan = ""; Game.G.mapName = "RoomL1"; Game.G.placeNo = 0;
        UnityEngine.GameObject.Find("saveData").SendMessage("SaveStart");
        game = new Game(keepSave: true);
        game.Run("wait 3", "down", "submit", "submit", "wait 2");
        Assert.Equal("Room", game.Scene);
    }

    [Fact]
    public void CancelClosesTheWindowAndCreditsHandBackControl()
    {
        var game = new Game();
        game.Run("wait 3", "submit", "down", "cancel");
        Assert.Equal(("", 0, -75f), (Game.G.gameState, Game.G.selectKekka, Game.G.CurY));
        var log = game.Run("down", "down", "submit");
        Assert.Contains("fungus: credit", log);
        // The credits run as a talk. Submit ends it and hands the keys back, and the next row ends
        // the host.
        Assert.Equal("talk", Game.G.gameState);
        game.Run("submit");
        Assert.Equal("", Game.G.gameState);
        game.Run("down", "submit");
        Assert.True(game.Host.Ended);
    }

    [Fact]
    public void LoadingShowsATipSetsStageSavesAndLoadsLater()
    {
        var game = new Game();
        game.NewGame(4);
        Game.G.mapName = "Snow-2L4"; Game.G.placeNo = 3; Game.G.stage = 0; Game.G.money = 321;
        Game.G.nextScene = "Room";
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        var log = game.Run("wait 1");
        // For placeNo 3, Loading sets stage to 3 and shows a tip containing Hangul syllables
        // (U+AC00 to U+D7A3), since language row 4 was chosen.
        Assert.Equal(3, Game.G.stage);
        Assert.Contains(log, l => l.StartsWith("text loadText: ") && l.Any(c => c >= 0xAC00 && c <= 0xD7A3));
        Assert.Equal("Loading", game.Scene);
        game.Run("wait 1");
        Assert.Equal("RoomL4", game.Scene);
        Assert.Equal(321, ES3.Load("money", 0));
    }

    [Fact]
    public void SaveWritesEveryKeyAndLoadReadsThemBackOrDefaults()
    {
        var game = new Game();
        game.Run("wait 3");
        var save = UnityEngine.GameObject.Find("saveData");
        save.SendMessage("LoadR");
        Assert.Equal((0, 0, "", 17, 10), (Game.G.story, Game.G.money, Game.G.Lan, Game.G.Item.Length, Game.G.party.GetLength(0)));

        Game.G.story = 2; Game.G.Lan = "L3"; Game.G.money = 55; Game.G.Item[14] = 3; Game.G.party[5, 11] = 2;
        Game.G.LovePar[1, 2] = 9; Game.G.AchieveFlg[21] = 1; Game.G.nextScene = "Cave";
        save.SendMessage("SaveStart");
        // The arrays are swapped for smaller ones before loading, so each asserted value, such as
        // party[5, 11], must come from the save.
        Game.G.story = 0; Game.G.Lan = ""; Game.G.money = 0; Game.G.Item = new int[17]; Game.G.party = new int[6, 12];
        Game.G.LovePar = new int[3, 3]; Game.G.AchieveFlg = new int[25];
        save.SendMessage("LoadR");
        Assert.Equal((2, "L3", 55, 3, 2), (Game.G.story, Game.G.Lan, Game.G.money, Game.G.Item[14], Game.G.party[5, 11]));
        // nextScene is saved and read back into mapName2, and the save flag becomes 1.
        Assert.Equal((9, 1, "Cave", 1), (Game.G.LovePar[1, 2], Game.G.AchieveFlg[21], Game.G.mapName2, Game.G.save));
    }
}
