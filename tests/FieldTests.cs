// Field maps: entering, walking, the event spot, doors, gate, fall zone, bridge and menus.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class FieldTests
{
    /// <summary>
    /// Found again on each use, so it follows the hero of a reloaded map.
    /// </summary>
    static GameObject Hero => GameObject.Find("hero");
    static string Clip => Hero.GetComponent<Animator>().state;

    [Fact]
    public void EnteringAMapSetsLightBodySpotsCameraAndTheStartTalk()
    {
        var game = new Game();
        game.NewGame(1);
        game.Run("submit", "wait 1");
        // Sets Game.G's state directly before the load, because the scene's build reads these
        // values.
        Game.G.player = 1; Game.G.placeNo = 1; Game.G.stage = 6; Game.G.mapName = "Forest-2L1"; Game.G.gameState = "talk"; Game.G.isWalk = true;
        Game.G.party[0, 0] = 5; Game.G.party[0, 1] = 1;
        // LoadScene only records the name; the scene is built at the end of the frame, so the
        // following wait is needed.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Forest-2L1");
        var log = game.Run("wait 1");
        Assert.Contains("fungus: kaiwa1", log);
        // The first talk raises storyPar[0,0] to 1, sets keyOk to 2 and sets FriendFlg[3].
        Assert.Equal((1, 2, 1), (Game.G.storyPar[0, 0], Game.G.keyOk, Game.G.FriendFlg[3]));
        // Both colours are rounded to bytes so that float error doesn't fail the match.
        Assert.Equal(new Color32(255, 203, 81, 255), (Color32)(object)ToColor32(GameObject.Find("targetLight").GetComponent<Light>().color));
        Assert.True(GameObject.Find("player2").activeSelf);
        Assert.Equal("cha1-1", Clip);
        Assert.Contains(Game.G.map[1], new[] { 0, 1, 2 });
        Assert.Equal("icon" + Game.G.map[2], GameObject.Find("door2").GetComponent<Animator>().state);
        Assert.Same(Hero.transform, GameObject.Find("cmCam").GetComponent<Unity.Cinemachine.CinemachineCamera>().Follow);
        game.Run("submit");
        Assert.Equal("walk", Game.G.gameState);

        Game.G.stage = 10; Game.G.hasi = 0;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Forest-1L1");
        game.Run("wait 1");
        // At stage 10 with no bridge, spot kind 3 is forced, door1 is absent and the spot shows
        // icon3.
        Assert.Equal(3, Game.G.map[0]);
        Assert.False(GameObject.Find("door1") != null);
        Assert.Equal("icon3", GameObject.Find("spot").GetComponent<Animator>().state);

        // Stage 5 of place 6 has a first-visit talk for partners 0 and 1 only; partner 2 walks on.
        game = new Game().OnMap(map: "CLoad-2L1", stage: 5, partner: 2, placeNo: 6);
        (Game.G.LovePar[0, 2], Game.G.hasi, Game.G.gameState) = (31, 0, "walk");
        UnityEngine.SceneManagement.SceneManager.LoadScene("CLoad-2L1");
        game.Run("wait 1");
        // The talk doesn't start, so storyPar[2,11] stays 0.
        Assert.Equal(("walk", 0), (Game.G.gameState, Game.G.storyPar[2, 11]));
    }

    /// <summary>
    /// Each channel is scaled to 0–255 and rounded; for example 0.8 gives 204. Alpha is fixed at
    /// 255.
    /// </summary>
    static Color32 ToColor32(Color c) => new Color32((byte)Mathf.RoundToInt(c.r * 255), (byte)Mathf.RoundToInt(c.g * 255), (byte)Mathf.RoundToInt(c.b * 255), 255);

    [Fact]
    public void WalkingMovesRelativeToTheCameraWithClipsAndStepsAndStopsAtAWall()
    {
        var game = new Game().OnMap();
        var start = Hero.transform.position;
        var log = game.Run("walk 0 1 1");
        // One second of walking "up" moves about 6 units along z. The same second sideways covers
        // only 3.2–3.8 along x.
        Assert.InRange(Hero.transform.position.z - start.z, 5.5f, 6.5f);
        Assert.InRange(log.Count(l => l == "sound: footstep"), 2, 3);
        Assert.Equal("cha2-1", Clip);
        start = Hero.transform.position;
        game.Run("walk -1 0 1");
        Assert.InRange(start.x - Hero.transform.position.x, 3.2f, 3.8f);
        // Scale x is 0.7 when facing left, and a short step right flips it to −0.7.
        Assert.Equal(("cha2-3", 0.7f), (Clip, Hero.transform.localScale.x));
        game.Run("walk 1 0 0.2");
        Assert.Equal(-0.7f, Hero.transform.localScale.x);

        game.Run("touch spot");
        start = Hero.transform.position;
        game.Run("walk 0 1 0.5");
        // Once the spot is touched the hero no longer moves and the talk window stays open.
        Assert.Equal(start.z, Hero.transform.position.z);
        Assert.True(GameObject.Find("talk").activeSelf);
    }

    [Fact]
    public void TheSpotGivesMoneyOrAnItemOrStartsABattle()
    {
        var game = new Game().OnMap();
        Game.G.map[0] = 2; Game.G.Item[9] = 1;
        var log = game.Run("touch spot", "submit");
        int found = Game.G.selectKekka;
        Assert.InRange(found, 10, 39);
        // Spot kind 2 pays twice the amount found, which is 10–39; a find of 25 raises the money
        // from 100 to 150.
        Assert.Equal(100 + found * 2, Game.G.money);
        Assert.Contains($"fungus: box  (message: {found}Puri)", log);
        log = game.Run("submit", "wait 1");
        Assert.Equal("walk", Game.G.gameState);
        Assert.Contains($"text moneyTCom: {100 + found * 2}", log);
        Assert.True(GameObject.Find("bridge1").activeSelf);
        Assert.False(GameObject.Find("spot") != null);
        game.Run("submit", "wait 1");
        // A second submit after the spot is used pays nothing more.
        Assert.Equal(100 + found * 2, Game.G.money);

        game = new Game().OnMap();
        Game.G.map[0] = 1;
        log = game.Run("touch spot", "submit");
        int item = Game.G.selectKekka;
        Assert.Equal(1, Game.G.Item[item]);
        Assert.Contains($"fungus: item  (message: {Game.G.ItemName[1, item]})", log);
        game.Run("submit", "wait 1");
        Assert.Equal("walk", Game.G.gameState);
        // ToArray takes a copy, so the next comparison shows that a second submit adds no item.
        var items = Game.G.Item.ToArray();
        game.Run("submit", "wait 1");
        Assert.Equal(items, Game.G.Item);

        game = new Game().OnMap();
        Game.G.map[0] = 0;
        game.Run("touch spot", "submit", "wait 1");
        Assert.Equal("ForestL1", game.Scene);
        // Spot kind 0 leaves walking off and loads the battle scene.
        Assert.False(Game.G.isWalk);
    }

    [Fact]
    public void DoorsAdvanceTheStageAndLoadTheNextMap()
    {
        var game = new Game().OnMap(stage: 1);
        Game.G.map[2] = 1;
        var log = game.Run("touch door2");
        Assert.Contains("sound: move", log);
        // From stage 1, door2 with map[2] = 1 moves to stage 2 and sets map[0] to 1. The next map
        // is Forest-2 or Forest-3.
        Assert.Equal((2, 1), (Game.G.stage, Game.G.map[0]));
        Assert.Matches("^Forest-[23]L1$", game.Scene);

        game = new Game().OnMap(stage: 8);
        Game.G.map[1] = 3;
        game.Run("touch door1");
        // From stage 8, door1 with map[1] = 3 skips to stage 10 and loads Forest-1L1.
        Assert.Equal((10, "Forest-1L1"), (Game.G.stage, game.Scene));
    }

    [Fact]
    public void StoryGateTalksAndTheFallZoneReloadsTheMap()
    {
        var game = new Game().OnMap(stage: 6, partner: 1);
        Game.G.storyPar[1, 0] = 1;
        var log = game.Run("touch gate");
        Assert.Contains("fungus: kaiwa4-2", log);
        Assert.DoesNotContain("fungus: kaiwa4-4", log);
        Assert.Equal((2, "talkW"), (Game.G.storyPar[0, 1], Game.G.gameState));
        // Leaving the gate first makes the second touch count as a new entry, and it plays the
        // next talk.
        log = game.Run("submit", "wait 1", "leave gate", "touch gate");
        Assert.Contains("fungus: kaiwa4-4", log);
        Assert.Equal((3, "talkW"), (Game.G.storyPar[0, 1], Game.G.gameState));

        game = new Game().OnMap();
        Hero.transform.position = new Vector3(5, 0, 5);
        Game.G.hasi = 2;
        log = game.Run("touch fall");
        Assert.Contains("scene: Forest-2L1", log);
        // The fall zone reloads Forest-2L1 with hero x at 0 and gameKidou at 3. The built bridge
        // stays, and the used spot stays gone.
        Assert.Equal((0f, 3), (Hero.transform.position.x, Game.G.gameKidou));
        Assert.True(GameObject.Find("bridge1").activeSelf);
        Assert.False(GameObject.Find("spot") != null);
    }

    [Fact]
    public void AfterABattleTheBridgeIsBuiltWithStars()
    {
        var game = new Game().OnMap();
        Game.G.hasi = 1;
        // Entering with hasi 1 builds the bridge: hasi becomes 2, bridge2 appears, the gap is
        // removed, stars spawn and the hero is placed.
        var log = game.Run("wait 0.1");
        Assert.Contains("sound: attack", log);
        Assert.Equal(2, Game.G.hasi);
        Assert.True(GameObject.Find("bridge2").activeSelf);
        Assert.False(GameObject.Find("gap") != null);
        Assert.Contains(Engine.Objects, o => o.name == "FXstar(Clone)");
        // The positions are compared as strings, which round away small float differences.
        Assert.Equal(new Vector3(-0.15f, 0.2f, -8.3f).ToString(), Hero.transform.position.ToString());
    }

    [Fact]
    public void FieldMenusShowThePartySwapRowsShowItemsAndSave()
    {
        var game = new Game().OnMap();
        Game.G.party[1, 0] = 9; Game.G.party[1, 1] = 3; Game.G.party[1, 2] = Game.G.party[1, 3] = 20;
        Game.G.party[0, 11] = 1; Game.G.Item[11] = 1;
        var log = game.Run("fire1");
        // The member line shows B as gal 5's base plus 2.
        Assert.Contains(log, l => l.StartsWith("text memtlT: HP：") && l.Contains($"B：{Game.G.galData[5, 1] + 2}　"));
        game.Run("submit", "down", "down", "down");
        Assert.Equal(1, Game.G.selectKekka);
        game.Run("submit");
        // Confirming slot 1 swaps party rows 0 and 1: gal 9 leads and gal 5 moves to slot 1.
        Assert.Equal((9, 5), (Game.G.party[0, 0], Game.G.party[1, 0]));
        game.Run("cancel");
        Assert.Equal("walk", Game.G.gameState);

        Game.G.Item[2] = 2;
        log = game.Run("fire2");
        Assert.Contains(log, l => l.Contains(Game.G.ItemName[1, 2]));
        game.Run("cancel", "fire3");
        log = game.Run("submit");
        Assert.Contains("fungus: save", log);
        // The save writes the swapped party, so slot 0 loads back as gal 9.
        Assert.Equal(9, ES3.Load("party", new int[6, 12])[0, 0]);
        game.Run("submit", "wait 1");
        Assert.Equal("walk", Game.G.gameState);
        Game.G.stage = 3;
        game.Run("touch door1");
        // From stage 3, door1 moves to stage 4 and sets map[1] to 6.
        Assert.Equal((4, 6), (Game.G.stage, Game.G.map[1]));
    }

    [Fact]
    public void SystemMenuHelpReturnsToWalkingAndGivesUpToTheRoom()
    {
        var game = new Game().OnMap();
        var log = game.Run("fire3", "down", "down", "down", "submit", "down", "submit");
        Assert.Contains("fungus: setumei", log);
        game.Run("submit", "cancel");
        Game.G.map[0] = 2;
        // A money spot is used up first, so the next system-menu check runs from walking.
        game.Run("touch spot", "submit", "submit", "wait 1");
        Assert.Equal("walk", Game.G.gameState);
        game.Run("fire3", "down", "down", "down", "submit");
        Assert.Equal("selectSys", Game.G.gameState);
        game.Run("submit");
        Assert.Equal("selectSys2", Game.G.gameState);
        game.Run("submit", "wait 3");
        // Two confirmations go from selectSys to selectSys2, then give up to RoomL1 after 3 s.
        Assert.Equal("RoomL1", game.Scene);
    }
}
