// Trainers, bosses, rest house, market, casino and reward cards.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static BattleTests;

/// <summary>
/// Each spot is reached by loading a field with OnMap and setting map[0] to the spot kind before
/// touching it. Battle state is read and written through the static Get, Put and Invoke helpers.
/// </summary>
public class ServiceTests
{
    /// <summary>From a Forest map, the spot of this kind (7 trainer, 3 boss, 4 rest house, 5 market, 6 casino).</summary>
    static Game AtSpot(int kind, int money = 1000, int stage = 1, int placeNo = 1)
    {
        // placeNo 1 opens the Forest map and any other value opens the Cave map. Money is set
        // before the touch so the spot's prices see it.
        var game = new Game().OnMap(stage: stage, placeNo: placeNo, map: placeNo == 1 ? "Forest-2L1" : "Cave-2L1");
        Game.G.map[0] = kind;
        Game.G.money = money;
        game.Run("touch spot", "submit", "wait 1.5");
        return game;
    }

    /// <summary>Wins each round at once: the opponent is left 1 HP and hit with a move the GP pays for.</summary>
    static void WinRounds(Game game)
    {
        // The loop allows at most eight rounds. It stops once the scene name has a dash, meaning
        // play is back on a field map such as Forest-2L1 rather than BossL1.
        for (int round = 0; round < 8 && game.Scene.IndexOf('-') < 0; round++)
        {
            if (Game.G.gameState == "battle")
            {
                // Each round is rigged with the enemy at 1 HP and the own gal at 99 of 99, so one
                // affordable move ends it.
                Put("Ehp", 1);
                Put("galhp", 99); Put("galhpMax", 99);
                Affordable(game);
            }
            game.Run("submit", "wait 6");
        }
    }

    [Fact]
    public void ATrainerSendsOutEveryGalAndTheLastWinEarnsTheAchievement()
    {
        var game = AtSpot(7);
        // Setting Esinka to 1 and clearing column 6 of the second gal gives a starred first gal
        // followed by a plain one.
        Put("Esinka", 1); // as a starred first gal leaves it
        Game.G.galData[Game.G.tekiSyutu[11, 1], 6] = 0;
        var log = game.Run("submit", "wait 3");

        Assert.Contains("text DamageObj(Clone): Miniskirt Emily sent out " + Game.G.galName[1, Game.G.tekiSyutu[11, 0]] + "!", log);
        Assert.Equal((1, 11, "battle"), (Game.G.Tint, Get<int>("trainerId"), Game.G.gameState));
        int held = Get<int>("Ttemochi");
        // The next gal's cards come in before the keys are free again, as at the battle's start.
        Put("Ehp", 1);
        Affordable(game);
        game.Run("submit", "wait 6", "submit", "wait 0.5");
        Assert.Equal((1, 1), (Get<int>("TtemochiNo"), Game.G.keyOk));
        // A starred gal followed by a plain one: the star goes with the first.
        Assert.Equal((0, Game.G.galName[1, Game.G.tekiSyutu[11, 1]]), (Get<int>("Esinka"), Text("EnameCom")));
        game.Run("wait 3");
        Assert.Equal(0, Game.G.keyOk);
        WinRounds(game);
        // The gals sent out are tekiSyutu[11, 0..held], so with held 2 there are three fights,
        // each logging battleEnd once, while the trainer's intro is logged only once.
        Assert.Equal(held + 1, game.Host.Log.Count(l => l.StartsWith("fungus: battleEnd")));
        Assert.Single(game.Host.Log, l => l == "say: Miniskirt Emily appeared!");
        Assert.Contains(game.Host.Log, l => l.StartsWith("text EnameCom: " + Game.G.galName[1, Game.G.tekiSyutu[11, held]]));
        Assert.Equal((1, "Forest-2L1"), (Game.G.AchieveFlg[1], game.Scene));
    }

    [Fact]
    public void ABossFightEndsInTheNextArea()
    {
        var game = AtSpot(3);
        Assert.Equal("BossL1", game.Scene);
        Assert.Contains("text dateTCom: Raz's Room", game.Host.Log);
        Assert.Equal("say: Regional Manager Raz appeared!", game.Host.Log.Last());
        game.Run("submit", "wait 3");
        // During the fight placeNo is 5 and the trainer is 21. Winning sets achievement 6, boss 1
        // and placeNo 2, and three seconds later the Cave map loads with column 2 of the first gal
        // refilled to column 3.
        Assert.Equal((5, 1, 21), (Game.G.placeNo, Game.G.Tint, Get<int>("trainerId")));
        WinRounds(game);
        Assert.Equal((1, 1, 1, 2), (Game.G.AchieveFlg[6], Game.G.boss[1], Game.G.party[0, 11], Game.G.placeNo));
        game.Run("wait 3");
        Assert.Equal("Cave-2L1", game.Scene);
        Assert.Equal(Game.G.party[0, 3], Game.G.party[0, 2]);
    }

    [Fact]
    public void TheRestHouseRestsOnceTrainsAndLetsGo()
    {
        var game = AtSpot(4);
        Game.G.party[0, 2] = 3;
        Game.G.party[1, 0] = 9; Game.G.party[1, 1] = 2; Game.G.party[1, 2] = Game.G.party[1, 3] = 20;
        var log = game.Run("submit", "submit");
        Assert.Contains("fungus: rest1", log);
        // One rest refills partner gal 5 to its galData HP, and a second rest in the same visit
        // buzzes.
        Assert.Equal(Game.G.galData[5, 0], Game.G.party[0, 2]);
        log = game.Run("submit");
        Assert.Contains("sound: Booo", log);

        game.Run("down", "submit", "wait 1", "submit", "submit");
        // Training costs 50 (1000 to 950), sets column 6 to 1 and raises column 3 by 6.
        Assert.Equal((950, 1, Game.G.galData[5, 0] + 6), (Game.G.money, Game.G.party[0, 6], Game.G.party[0, 3]));
        game.Run("submit", "wait 1", "cancel", "wait 1", "down", "down", "submit", "submit", "wait 1");
        Assert.Equal("hosWakare", Game.G.gameState);
        // The release menu refuses the first gal. One down picks gal 9, which is let go, and its
        // party row is cleared.
        Assert.Contains("sound: Booo", game.Run("submit"));
        log = game.Run("down", "submit", "wait 1");
        Assert.Contains("fungus: wakare2  (message: " + Game.G.galName[1, 9] + " returned to the wild.)", log);
        Assert.Equal(0, Game.G.party[1, 0]);
    }

    [Fact]
    public void TrainingEvolvesIntoTheNextGal()
    {
        var game = AtSpot(4);
        // Gal 1 at level 4, trained with the right-hand choice, becomes gal 2, marks gal 2 seen,
        // costs 50 and takes gal 2's column-7 move.
        Game.G.party[0, 0] = 1; Game.G.party[0, 1] = 4;
        game.Run("down", "submit", "wait 1", "submit", "right");
        var log = game.Run("submit", "wait 1");
        Assert.Equal((2, 1, 950), (Game.G.party[0, 0], Game.G.zukan[2], Game.G.money));
        Assert.Equal(Game.G.galData[2, 7], Game.G.party[0, 7]);
    }

    [Fact]
    public void TheMarketSellsDistinctStockAndMovesAndRefusesWhenShort()
    {
        var game = AtSpot(5, money: 1000);
        Assert.Contains("text hintTCom: Rest and recover HP.", game.Host.Log);
        Assert.Contains("text hintTCom: Buy items and moves.", game.Run("down"));
        game.Run("submit", "wait 1");
        var stock = Get<int[]>("ItemLinup");
        // Menu(2) is rerun 100 times on cleared buffers, and each time the last four of wazaTaihi
        // must be distinct.
        for (int roll = 0; roll < 100; roll++)
        {
            Put("wazaTaihi", new int[8]);
            Put("ItemTaihi", new int[8]);
            Put("shopInt", 0);
            Invoke("Menu", 2);
            Assert.Equal(4, Get<int[]>("wazaTaihi").Skip(4).Distinct().Count());
        }
        // Menu(-1) then Menu(2) rebuilds the stock: four distinct items, one of them item 6 or 7.
        Invoke("Menu", -1);
        Invoke("Menu", 2);
        stock = Get<int[]>("ItemLinup");
        Assert.Equal(4, stock.Take(4).Distinct().Count());
        Assert.Contains(stock.Take(4), id => id is 6 or 7);
        int price = Game.G.ItemNedan[stock[0]];
        game.Run("submit");
        Assert.Equal((1000 - price, 1), (Game.G.money, Game.G.Item[stock[0]]));

        for (int i = 0; i < 4; i++) game.Run("right");
        int move = Get<int[]>("ItemLinup")[Game.G.selectKekka];
        game.Run("submit", "submit", "submit", "wait 1");
        // A move costs wazaData[move, 1] times 20, so a value of 3 costs 60. The bought move
        // replaces the first gal's column-7 move.
        Assert.Equal(1000 - price - Game.G.wazaData[move, 1] * 20, Game.G.money);
        Assert.Equal(move, Game.G.party[0, 7]);

        game.Run("submit", "wait 1");
        Game.G.money = 0;
        var log = game.Run("submit");
        Assert.Contains("text moneyTCom2: Not enough money!", log);
        log = game.Run("right", "right", "right", "right", "submit");
        Assert.Contains("text hintTCom: SOLD OUT", log);
        Assert.Equal("sound: Booo", log.Last());
    }

    [Fact]
    public void TheCasinoPaysByTheStopAndSpinsAgainOnTheLuckyStopsWithTheCharm()
    {
        for (int seed = 1; seed <= 8; seed++)
        {
            // Seeds 1 to 8 give different stops. Each run starts at 100 money with item 9, the
            // charm, held.
            var game = new Game(seed: seed).OnMap();
            Game.G.map[0] = 6; Game.G.Item[9] = 1;
            game.Run("touch spot", "submit", "wait 1.5", "submit", "wait 6");
            int won = Game.G.money - 100;
            float angle = Get<float>("targetAngle");
            // The stop angle sets the payout, then doubled: -30 pays 20, 30 pays 30, 90 pays 40,
            // 150 pays 50, 210 pays 60, and any other pays 10. So 90 wins 80 and 270 wins 20.
            Assert.Equal(new[] { -30f, 30f, 90f, 150f, 210f, 270f }.ToList().IndexOf(angle) switch { 0 => 20, 1 => 30, 2 => 40, 3 => 50, 4 => 60, _ => 10 } * 2, won);
            var log = game.Run("submit", "wait 1");
            // Stops at 30, 150 and 270 spin again through casino3, and others end. Log lines are
            // cut at the double space to drop the message part.
            Assert.Contains(angle is 30f or 150f or 270f ? "fungus: casino3" : "fungus: casinoEnd", log.Select(l => l.Split("  ")[0]));
        }
    }

    [Fact]
    public void RewardCardsDealThreeDistinctItemsAndThePackAddsThree()
    {
        var game = new Game().OnMap(stage: 10, placeNo: 2, map: "Cave-1L1");
        Game.G.plKaiwa = 1;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Cave-1L1");
        var log = game.Run("wait 1");
        Assert.Contains("fungus: item2", log);
        game.Run("submit", "wait 1");
        var dealt = Get<int[]>("ItemLinup").Take(3).ToArray();
        Assert.Equal(3, dealt.Distinct().Count());
        Assert.All(dealt, d => Assert.InRange(d, 8, 15));
        // Slot 1 is overwritten with item 15, so one right and submit take it. The asserts then
        // see one item 15 and 3 each of items 0 and 7.
        Get<int[]>("ItemLinup")[1] = 15;
        log = game.Run("right", "submit", "wait 1");
        Assert.Contains("fungus: item2-2", log.Select(l => l.Split("  ")[0]));
        Assert.Equal((1, 3, 3), (Game.G.Item[15], Game.G.Item[0], Game.G.Item[7]));
    }
}
