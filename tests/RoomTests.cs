// Home room: entering, menu cursor, departure, encyclopedia, talks and system menu.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots its own Game in a fresh save folder, sets Game.G fields directly where a state
/// is needed, and then drives the room with key commands.
/// </summary>
public class RoomTests
{
    /// <summary>A new game in that language, with the opening message closed: the room's menu.</summary>
    static Game InRoom(int language = 1)
    {
        var game = new Game();
        game.NewGame(language);
        // The extra submit closes the opening message that NewGame ends on, and the wait lets the
        // room's menu take the caller's first key.
        game.Run("submit", "wait 1");
        return game;
    }

    /// <summary>
    /// GameObject.Find yields null when no active object has that name, so a hidden or missing
    /// label throws here instead of returning empty text.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void FirstVisitPlaysTheOpeningAndLaterReturnsResetTheRun()
    {
        var game = new Game();
        // Language row 2 takes two downs in NewGame, and the menu line checked is that row's
        // wording.
        var log = game.NewGame(2);
        Assert.Contains("fungus: start", log);
        Assert.Contains("music: tomoe", log);
        Assert.Contains("text menuText2: ：出發 / ：圖鑑 / ：對話 / ：系統 / ", log);
        game.Run("submit", "wait 1");
        Assert.Equal((1, ""), (Game.G.story, Game.G.gameState));
        Assert.Equal(1, ES3.Load("story", 0));
        Assert.Equal("100", Text("moneyTCom"));

        // Each value is changed so the reset on return shows: story moves on to 2, while stage,
        // placeNo, item 3 and the first party gal go back to 0 and money goes back to 100.
        Game.G.stage = 6; Game.G.money = 5; Game.G.placeNo = 1; Game.G.Item[3] = 2; Game.G.party[0, 0] = 5;
        Game.G.nextScene = "Room";
        // A return to the room goes through the Loading scene with nextScene set to Room, and wait
        // 2 covers the loading time.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        log = game.Run("wait 2");
        Assert.Contains("fungus: home6", log);
        Assert.Equal((2, 0, 100, 0, 0, 0), (Game.G.story, Game.G.stage, Game.G.money, Game.G.placeNo, Game.G.Item[3], Game.G.party[0, 0]));
    }

    [Fact]
    public void MenuCursorWrapsAndTheHintFollows()
    {
        var game = InRoom();
        // The menu has four rows. Up from row 0 wraps to row 3 at y -52.5, and down from there
        // wraps back to row 0 at y 93.
        var log = game.Run("up");
        Assert.Equal((3, -52.5f), (Game.G.selectKekka, Game.G.CurY));
        Assert.Contains("text hintTCom: Save, language and title.", log);
        game.Run("down");
        Assert.Equal((0, 93f), (Game.G.selectKekka, Game.G.CurY));
    }

    [Fact]
    public void DepartureSelectsCharacterAndPartnerTakesTheBonusAndLoadsTheForest()
    {
        var game = InRoom();
        // Only entries 1 to 25 are marked seen. This run starts with 500 money, while the
        // full-encyclopedia test below gets 1100.
        for (int i = 1; i <= 25; i++) Game.G.zukan[i] = 1;
        var log = game.Run("submit", "submit");
        Assert.Contains("text cardTCom: Character select - 1/2 -", log);
        // Two steps right bring selectKekka back to 0, so the character cards wrap after two. The
        // third right and submit then pick player 1.
        game.Run("right", "right");
        Assert.Equal(0, Game.G.selectKekka);
        log = game.Run("right", "submit", "wait 1", "submit", "wait 1");
        Assert.Contains("fungus: go-3", log);
        Assert.Equal((1, "choice2"), (Game.G.player, Game.G.gameState));
        // Right picks partner 1, which the party shows as gal 7, the same gal OnMap's table {5, 7,
        // 50} gives partner 1.
        log = game.Run("right", "submit");
        Assert.Contains("fungus: go-4", log);
        log = game.Run("submit", "wait 1", "submit", "wait 1");
        Assert.Contains("text winTitle: BONUS", log);
        Assert.Equal("selectSys2", Game.G.gameState);
        game.Run("submit", "wait 2");
        Assert.StartsWith("Forest-", game.Scene);
        Assert.Equal((1, 500, 1, 4), (Game.G.placeNo, Game.G.money, Game.G.Item[0], Game.G.Item[6]));
        Assert.Equal((7, 1, Game.G.galData[7, 0], Game.G.galData[7, 7]), (Game.G.party[0, 0], Game.G.party[0, 1], Game.G.party[0, 3], Game.G.party[0, 7]));
        Assert.NotEqual(Game.G.map[1], Game.G.map[2]);
    }

    [Fact]
    public void PartnerRuleRefusesAndCancelReturnsToTheMenu()
    {
        var game = InRoom();
        // With tomoe set, partner row 2 is refused: left from row 0 wraps to row 2 of three, the
        // buzzer sounds, and the choice stays open.
        Game.G.tomoe = 1;
        game.Run("submit", "submit", "submit", "wait 1", "submit", "wait 1");
        Assert.Equal("choice2", Game.G.gameState);
        var log = game.Run("left", "submit");
        Assert.Equal(2, Game.G.selectKekka);
        Assert.Contains("sound: Booo", log);
        Assert.Equal("choice2", Game.G.gameState);
        game.Run("cancel");
        Assert.Equal(("", 0), (Game.G.gameState, Game.G.selectKekka));
    }

    [Fact]
    public void EncyclopediaTurnsGalPagesShowsPeopleAndAchievementsAndBacksOut()
    {
        var game = InRoom();
        // Only gal 15 is marked seen. After turning to page 2 of 4 and stepping down once, memT
        // holds its name from galName row 1, the row NewGame(1) picks.
        Game.G.zukan[15] = 1;
        var log = game.Run("down", "submit");
        Assert.Contains("fungus: albumT1", log);
        log = game.Run("submit", "wait 1");
        Assert.Equal("selectZukan", Game.G.gameState);
        log = game.Run("submit");
        Assert.Contains("text pageT: 1/4", log);
        log = game.Run("right");
        Assert.Contains("text pageT: 2/4", log);
        game.Run("down");
        Assert.Equal(Game.G.galName[1, 15], Text("memT"));
        game.Run("cancel");
        Assert.Equal(0, Game.G.selectKekka);

        // Setting FriendFlg 12 to 3 makes person 12 show. From the first entry, eleven downs reach
        // it and its card sprite Fcard12.
        Game.G.FriendFlg[12] = 3;
        game.Run("down", "submit");
        for (int i = 1; i < 12; i++) game.Run("down");
        Assert.Equal("Fcard12", GameObject.Find("memCard").GetComponent<Image>().sprite.name);
        Assert.Equal("Met on the road.", Text("memtlT"));
        game.Run("cancel");

        Game.G.AchieveFlg[14] = 1;
        game.Run("down", "down", "submit");
        Assert.Equal(new string(' ', 1) + "Achievement 14", Text("memsetuT2").Split('\n')[0]);
        Assert.DoesNotContain("  ", Text("memsetuT"));
        game.Run("up");
        // Up from the first achievement wraps to cell 23 at (60, -82). Nine more ups reach 14, one
        // cell each, and submit plays its album talk only the first time.
        Assert.Equal((23, 60f, -82f), (Game.G.selectKekka, Game.G.CurX, Game.G.CurY));
        log = game.Run("up", "up", "up", "up", "up", "up", "up", "up", "up", "submit");
        Assert.Equal(14, Game.G.selectKekka);
        Assert.Contains("fungus: album14", log);
        log = game.Run("submit");
        Assert.DoesNotContain("fungus: album14", log);
        game.Run("cancel", "cancel");
        Assert.Equal("", Game.G.gameState);
    }

    [Fact]
    public void TalkWithTamakiAtFullEncyclopediaEarnsTheAchievement()
    {
        var game = InRoom();
        // With all 50 gals seen, the talk picked two downs into the talk list quotes 100% and sets
        // achievement 22.
        for (int i = 1; i <= 50; i++) Game.G.zukan[i] = 1;
        game.Run("down", "down", "submit", "submit", "down", "down");
        var log = game.Run("submit");
        Assert.Contains(log, l => l.StartsWith("fungus: talk3-1") && l.Contains("100%"));
        Assert.Equal(1, Game.G.AchieveFlg[22]);
        log = game.Run("submit", "cancel");
        Assert.Contains(log, l => l.StartsWith("fungus: talkEnd"));
        Assert.Equal("", Game.G.gameState);
    }

    [Fact]
    public void FullEncyclopediaGivesTheFullDepartureBonus()
    {
        var game = InRoom();
        for (int i = 1; i <= 50; i++) Game.G.zukan[i] = 1;
        game.Run("submit", "submit", "submit", "wait 1", "submit", "wait 1", "submit");
        var log = game.Run("submit", "wait 1", "submit", "wait 1");
        Assert.Contains(log, l => l.StartsWith("text winText: All items +5"));
        // In the bonus list, two downs then two ups end at y -15, and one more up reaches row 2 at
        // y -73.
        game.Run("down", "down", "up", "up");
        Assert.Equal(-15f, Game.G.CurY);
        game.Run("up");
        Assert.Equal((2, -73f), (Game.G.selectKekka, Game.G.CurY));
        game.Run("down", "submit", "wait 2");
        Assert.Equal((1100, 5, 1), (Game.G.money, Game.G.Item[7], Game.G.party[0, 11]));
    }

    [Fact]
    public void SystemSavesChangesLanguageAndGoesBackToTheTitle()
    {
        var game = InRoom();
        var log = game.Run("up", "submit", "submit");
        Assert.Contains(log, l => l.StartsWith("fungus: save"));
        log = game.Run("submit", "up", "submit", "down", "submit");
        Assert.Contains("text winTitle: SETTING", log);
        // Up from row 0 of the language list wraps to row 4 at y -88, the Korean row, so the room
        // reloads as RoomL4 with Lan L4.
        game.Run("up");
        Assert.Equal((4, -88f), (Game.G.selectKekka, Game.G.CurY));
        log = game.Run("submit", "wait 1");
        Assert.Equal(("RoomL4", "L4"), (game.Scene, Game.G.Lan));
        Assert.Contains("text menuText2: ：출발 / ：도감 / ：대화 / ：시스템 / ", log);
        // Two downs in the System list reach the return-to-title entry, and the title loads with
        // the new language already saved.
        game.Run("up", "submit", "down", "down", "submit");
        Assert.Equal("backTitle", Game.G.gameState);
        game.Run("submit", "wait 1");
        Assert.Equal("Title", game.Scene);
        Assert.Equal("L4", ES3.Load("Lan", ""));
    }
}
