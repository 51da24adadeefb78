// Wild battles: start, moves, pass, switch, items, win, loss, and the rules they rest on.
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>From a Forest map with a wild spot, into the battle with the keys given back.</summary>
    public static Game InBattle(int seed = 1)
    {
        var game = new Game(seed: seed).OnMap();
        Game.G.map[0] = 0;
        game.Run("touch spot", "submit", "wait 1.5", "submit", "wait 4");
        return game;
    }

    /// <summary>
    /// Looked up again on every use by the object named "cursor", so it works only while a battle
    /// scene is loaded, and after a scene change it picks up the new controller.
    /// </summary>
    public static BattleCtrl Ctrl => GameObject.Find("cursor").GetComponent<BattleCtrl>();
    /// <summary>
    /// NonPublic lets the helpers reach BattleCtrl's private fields and methods. Instance excludes
    /// statics, so a static or misspelled name makes GetField return null and the next call throw.
    /// </summary>
    static readonly BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    /// <summary>
    /// The cast unboxes the field's value, so T must be the field's exact type; for example
    /// Get&lt;float&gt;("bairitu") works only if bairitu is a float.
    /// </summary>
    public static T Get<T>(string field) => (T)typeof(BattleCtrl).GetField(field, Any).GetValue(Ctrl);
    /// <summary>
    /// The boxed value must match the field's type: Put("gp", 0) fits an int field, and an array
    /// such as new int[10] replaces the array the controller holds.
    /// </summary>
    public static void Put(string field, object value) => typeof(BattleCtrl).GetField(field, Any).SetValue(Ctrl, value);
    /// <summary>
    /// The method is looked up by name alone, and arguments are boxed in order; for coroutines the
    /// return value is the IEnumerator that Drain then steps through.
    /// </summary>
    public static object Invoke(string method, params object[] args) => typeof(BattleCtrl).GetMethod(method, Any).Invoke(Ctrl, args);
    /// <summary>Runs one of BattleCtrl's coroutines to its end at once (waits skipped).</summary>
    public static void Drain(string method, params object[] args)
    {
        // The stack mirrors nested coroutines: when an iterator yields another IEnumerator, the
        // inner one runs to its end before the outer resumes. Any other yielded value, such as a
        // wait, is stepped past at once, so no game time passes.
        var stack = new System.Collections.Generic.Stack<IEnumerator>();
        stack.Push((IEnumerator)Invoke(method, args));
        // A finished iterator is popped, and the next pass calls MoveNext on its parent, which
        // continues after its own yield.
        while (stack.Count > 0)
            if (!stack.Peek().MoveNext()) stack.Pop();
            else if (stack.Peek().Current is IEnumerator inner) stack.Push(inner);
    }
    /// <summary>Moves the card cursor to a move that the current GP pays for.</summary>
    public static void Affordable(Game game)
    {
        while (Game.G.wazaData[Get<int[]>("waza")[Game.G.selectKekka], 1] > Get<int>("gp")) game.Run("right");
    }

    /// <summary>
    /// Throws if no object has that name, because Find returns nothing and GetComponent is then
    /// called on null.
    /// </summary>
    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void AWildBattleStartsFromTheSpotWithItsPanelsAndMusic()
    {
        var game = new Game().OnMap();
        Game.G.map[0] = 0;
        // After only the 1.5-second wait the battle scene is loaded and the enemy is already
        // chosen, but the opening has not run yet.
        var log = game.Run("touch spot", "submit", "wait 1.5");
        Assert.Equal("ForestL1", game.Scene);
        Assert.Contains("fungus: battle", log);
        int enemy = Get<int>("EgalID");
        // The enemy is drawn from the first five entries of tekiSyutu row 1, the row these forest
        // battles use.
        Assert.Contains(enemy, Enumerable.Range(0, 5).Select(c => Game.G.tekiSyutu[1, c]));
        // Enemy HP is its base (galData column 0) plus 5 per level above 1; a base of 20 at level
        // 3 gives 20 + 2×5 = 30.
        Assert.Equal(Game.G.galData[enemy, 0] + (Get<int>("EgalLv") - 1) * 5, Get<int>("Ehp"));
        log = game.Run("submit", "wait 4");
        Assert.Contains("text EnameCom: " + Game.G.galName[1, enemy], log);
        // party column 7 holds the partner's first move id, and waza[id, 1] is that move's name.
        Assert.Contains("text BCtitle: " + Game.G.waza[Game.G.party[0, 7], 1], log);
        Assert.Contains("music: battle1", log);
        Assert.Equal(("battle", 0), (Game.G.gameState, Game.G.keyOk));
        // Exactly one of the three skies is active; all three or none fails.
        Assert.Single(new[] { "sky1", "sky2", "sky3" }, n => GameObject.Find("BG").transform.Find(n).gameObject.activeSelf);
        Assert.True(GameObject.Find("BG").transform.Find("yuka1").gameObject.activeSelf);
    }

    [Fact]
    public void AMoveCostsGpIsRefusedWhenShortAndTheTurnRuns()
    {
        var game = InBattle();
        var g = Game.G;
        // Picks the first of the four move slots (party columns 7–10) whose GP cost, wazaData
        // column 1, is above 1. That move is refused while GP is 1.
        int costly = Enumerable.Range(0, 4).First(i => g.wazaData[g.party[0, 7 + i], 1] > 1);
        for (int i = 0; i < costly; i++) game.Run("right");
        var log = game.Run("submit");
        Assert.Contains("sound: Booo", log);
        Assert.Equal("battle", g.gameState);

        while (g.wazaData[g.party[0, 7 + g.selectKekka], 1] > 1) game.Run("right");
        int cost = g.wazaData[g.party[0, 7 + g.selectKekka], 1];
        int ehp = Get<int>("Ehp");
        // gal 5 is the fighting partner in these battles, so its attack text is logged.
        log = game.Run("submit", "wait 5");
        Assert.Contains(log, l => l.StartsWith("text DamageObj(Clone): " + g.galName[1, 5]));
        Assert.True(Get<int>("Ehp") < ehp || log.Any(l => l.Contains("MISS")));
        // Checked only while the battle goes on, since the hit may end it. Starting from GP 1, a
        // cost of 1 gives min(1−1+2, 2) = 2, and a cost of 0 gives min(3, 2) = 2.
        if (g.gameState == "battle") Assert.Equal(System.Math.Min(1 - cost + 2, 2), Get<int>("gp"));
    }

    [Fact]
    public void PassSwitchAndItemsUseTheirRules()
    {
        var game = InBattle();
        var g = Game.G;
        // "cancel" passes the turn: only the partner spaces out, not the enemy.
        var log = game.Run("cancel", "wait 5");
        Assert.Contains("text DamageObj(Clone): " + g.galName[1, 5] + " is spacing out.", log);
        Assert.DoesNotContain(log, l => l.Contains(g.galName[1, Get<int>("EgalID")] + " is spacing out."));
        // A confused gal that passes hits itself instead.
        Get<int[]>("izyo")[3] = 1;
        log = game.Run("cancel", "wait 5");
        Assert.Contains(log, l => l.StartsWith("text DamageObj(Clone): " + g.galName[1, 5] + " attacked themself!"));
        Assert.DoesNotContain("text DamageObj(Clone): " + g.galName[1, 5] + " is spacing out.", log);
        Get<int[]>("izyo")[3] = 0;

        // Puts gal 9 in slot 1 at level 2 with 20 of 20 HP, with its moves taken from galData
        // columns 7–10.
        g.party[1, 0] = 9; g.party[1, 1] = 2; g.party[1, 2] = g.party[1, 3] = 20;
        for (int c = 7; c <= 10; c++) g.party[1, c] = g.galData[9, c];
        // Switching costs GP: with 0 the switch is refused with Booo, and with 1 the same
        // selection goes through.
        Put("gp", 0);
        log = game.Run("fire1", "down", "submit");
        Assert.Contains("sound: Booo", log);
        Put("gp", 1);
        game.Run("submit", "wait 4");
        Assert.Equal((9, 1), (Get<int>("galID"), Get<int>("selectMember")));

        // One item 1 and 1 HP, so the +50 heal shows and the count drops from 1 to 0.
        g.Item[1] = 1;
        Put("galhp", 1);
        game.Run("fire2");
        log = game.Run("submit", "wait 4");
        Assert.Contains(log, l => l.Contains("HP+50"));
        Assert.Equal(0, g.Item[1]);
    }

    [Fact]
    public void AWinPaysExpAndMoneyAndReturnsToTheMapWithTheBridge()
    {
        var game = InBattle();
        var g = Game.G;
        int enemy = Get<int>("EgalID"), lv = Get<int>("EgalLv");
        g.galData[enemy, 4] = 26;
        // Ehp 1 lets the next hit win the battle.
        Put("Ehp", 1);
        g.party[0, 4] = 1;
        int money = g.money;
        Affordable(game);
        game.Run("submit", "wait 5");
        Assert.Equal("win", g.gameState);
        // Money rises by five per enemy level; a level-3 enemy pays 15, which is also the second
        // line of the result text.
        Assert.Equal(money + lv * 5, g.money);
        Assert.Equal("1\n" + lv * 5 + "\n\n\n", Text("ResultTCom"));
        Assert.Equal(2f, GameObject.Find("slExp").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Contains("fungus: battleEndL", game.Host.Log);
        var log = game.Run("submit", "wait 1");
        // The next submit redraws the result text with " / " separators and the level-up mark.
        Assert.Contains("text ResultTCom: 1 / " + lv * 5 + " /  / Level UP!!", log);
        Assert.Contains("say: " + g.galName[1, 5] + " leveled up! HP +3!", log);
        game.Run("submit", "wait 3");
        // Level goes from 1 to 2 (party column 1), and HP, column 3, becomes base HP + 3, matching
        // the "HP +3" line.
        Assert.Equal((2, g.galData[5, 0] + 3), (g.party[0, 1], g.party[0, 3]));
        Assert.Equal("Forest-2L1", game.Scene);
        // The win sets hasi to 2, and back on the map bridge1 is shown.
        Assert.Equal((2, 1), (g.hasi, g.LovePar[0, 0]));
        Assert.True(GameObject.Find("bridge1").activeSelf);
    }

    [Fact]
    public void ACharmedWildGalJoinsTheParty()
    {
        var game = InBattle();
        var g = Game.G;
        int enemy = Get<int>("EgalID");
        g.Item[7] = 1;
        game.Run("fire2");
        // ItemLinup maps each cursor slot to an item id. The cursor moves right up to eight times
        // until it rests on item 7.
        for (int i = 0; i < 8 && Get<int[]>("ItemLinup")[g.selectKekka] != 7; i++) game.Run("right");
        var log = game.Run("submit", "wait 4");
        Assert.Contains("text DamageObj(Clone): " + g.galName[1, enemy] + " is lovestruck!", log);
        Put("Ehp", 1);
        Affordable(game);
        game.Run("submit", "wait 5");
        log = game.Run("submit", "wait 1");
        Assert.Contains(log, l => l.StartsWith("say: ") && l.EndsWith(g.galName[1, enemy] + " became your friend."));
        // The logs are joined so the party-screen title is found in either run.
        log = log.Concat(game.Run("submit", "wait 3")).ToArray();
        Assert.Contains("text Gtitle: " + g.galName[1, enemy], log);
        // The charmed enemy fills party slot 1 and its zukan entry is set to 1.
        Assert.Equal(("Forest-2L1", enemy), (game.Scene, g.party[1, 0]));
        Assert.Equal(1, g.zukan[enemy]);
    }

    [Fact]
    public void ALossWithNoGalLeftGoesHomeAndSetsTheAchievement()
    {
        var game = InBattle();
        var g = Game.G;
        // With 1 HP left and 999 enemy HP, each pass lets the enemy strike. The loop stops once
        // the state leaves "battle" or after six tries.
        Put("galhp", 1);
        Put("Ehp", 999);
        for (int i = 0; i < 6 && g.gameState == "battle"; i++) game.Run("cancel", "wait 5");
        Assert.Contains(game.Host.Log, l => l.StartsWith("fungus: battleLose"));
        game.Run("submit", "wait 4");
        Assert.Equal((1, "RoomL1"), (g.AchieveFlg[23], game.Scene));
    }

    [Fact]
    public void DamageTextsRisePauseStackFadeAndGo()
    {
        var game = InBattle();
        Invoke("ViewDamage", "first");
        game.Run("wait 0.5");
        // ViewDamage spawns a "DamageObj(Clone)"; Last takes the newest one.
        var first = Engine.Objects.Last(o => o.name == "DamageObj(Clone)");
        float y = first.transform.localPosition.y;
        Assert.InRange(y, 3.2f, 3.6f);
        Invoke("ViewDamage", "second");
        game.Run("wait 0.05");
        // A second text pushes the first up by 0.4 within 0.05 s.
        Assert.Equal(y + 0.4f, first.transform.localPosition.y, 3);
        game.Run("wait 0.4");
        Assert.InRange(first.GetComponent<TextMesh>().color.a, 0.01f, 0.99f);
        game.Run("wait 0.3");
        // Unity's overloaded == reports a destroyed object as null, so this checks that the text
        // is gone about 1.25 s after it appeared.
        Assert.True(first == null);

        Rig();
        Drain("galDamage", 1);
        var number = Engine.Objects.Last(o => o.name == "DamageObj2(Clone)");
        game.Run("wait 0.3");
        // The damage number from the rigged hit grows to a scale of 1.4–1.5 after 0.3 s and is
        // destroyed within the next second.
        Assert.InRange(number.transform.localScale.x, 1.4f, 1.5f);
        game.Run("wait 1");
        Assert.True(number == null);
    }

    [Fact]
    public void TheElementChartDoublesAndHalvesAlongItsLoop()
    {
        InBattle();
        // bairituK returns nothing useful; it writes the factor to the bairitu field, which F then
        // reads.
        float F(int atk, int def) { Invoke("bairituK", atk, def); return Get<float>("bairitu"); }
        // As attacker→defender, the doubling pairs form two cycles, 0→4→1→0 and 5→2→3→6→7→5. Each
        // halving pair below is one of these reversed, and an element against itself gives 1.
        Assert.Equal(new[] { 2f, 2f, 2f, 2f, 2f, 2f, 2f, 2f }, new[] { (1, 0), (4, 1), (5, 2), (2, 3), (0, 4), (7, 5), (3, 6), (6, 7) }.Select(p => F(p.Item1, p.Item2)));
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f }, new[] { (4, 0), (0, 1), (3, 2), (6, 3), (1, 4), (2, 5), (7, 6), (5, 7) }.Select(p => F(p.Item1, p.Item2)));
        Assert.Equal(1f, F(0, 0));
    }

    /// <summary>Player gal 5 with a sure-hit ability, attacking enemy gal 9 with move 0 set to power 2.</summary>
    static void Rig()
    {
        var g = Game.G;
        // Column 1 is the attacker's B, 6. Column 2 is the defender's W, 9. Column 4 holds the
        // abilities: 27 for gal 5 and 4 for gal 9.
        g.galData[5, 1] = 6; g.galData[5, 2] = 1; g.galData[5, 4] = 27; g.galData[5, 11] = 0;
        g.galData[9, 2] = 9; g.galData[9, 4] = 4; g.galData[9, 11] = 0;
        // Column 6 is the power, 2; the other columns are fixed so the hit is the same on each
        // run.
        int[] move = { 0, 0, 100, 15, 0, 0, 2, 0, 0, 0, 0, 0 };
        for (int c = 0; c < 12; c++) g.wazaData[0, c] = move[c];
        Put("galID", 5); Put("EgalID", 9); Put("selectMember", 0); Put("sinka", 0);
        // Fresh arrays clear every ailment and stage on both sides.
        Put("izyo", new int[10]); Put("Eizyo", new int[10]);
        Put("waza", new[] { 0, 0, 0, 0 });
        Put("Ehp", 100); Put("EhpMax", 100);
        g.party[0, 11] = 0; g.selectKekka = 0;
    }

    [Fact]
    public void DamageUsesTheDefendersDefenceAndStage()
    {
        InBattle();
        Rig();
        // Only the defender's stage counts. The attacker's −6 is set to show that it is ignored.
        Get<int[]>("Eizyo")[6] = 4;
        Get<int[]>("izyo")[6] = -6;
        Drain("galDamage", 1);
        // (B 6 + field 2) x power 2 - (enemy W 9 + its stage 4 + field 2) / 2
        Assert.Equal(100 - (8 * 2 - 15 / 2), Get<int>("Ehp"));

        Rig();
        Game.G.wazaData[0, 0] = 1;
        Drain("galDamage", 1);
        // Rig clears the enemy stage, so the defence term is 11/2 = 5 and the hit is 16 − 5 = 11.
        // With move type 1, a type factor of 2 doubles that to 22, leaving 78.
        Assert.Equal(100 - (8 * 2 - 11 / 2) * 2, Get<int>("Ehp"));
    }

    [Fact]
    public void AMultiHitMoveShowsAsManyHitsAsItLands()
    {
        var counts = new System.Collections.Generic.List<int>();
        for (int seed = 1; seed <= 12; seed++)
        {
            var game = InBattle(seed);
            Rig();
            // Move id 12 takes move 0's rigged stats, so only its id differs from the rigged move.
            for (int c = 0; c < 12; c++) Game.G.wazaData[12, c] = Game.G.wazaData[0, c];
            Put("waza", new[] { 12, 12, 12, 12 });
            // Number objects left from the battle opening are counted first and subtracted.
            int before = Engine.Objects.Count(o => o.name == "DamageObj2(Clone)");
            Drain("galDamage", 1);
            int hits = Engine.Objects.Count(o => o.name == "DamageObj2(Clone)") - before;
            game.Run("wait 0.1");
            Assert.EndsWith(hits + " hits!", game.Host.Log.Last(l => l.Contains(" hits!")));
            counts.Add(hits);
        }
        // Across the twelve seeds, at least one attack lands a single hit, so the message is also
        // checked for "1 hits!".
        Assert.Contains(1, counts);
    }

    [Fact]
    public void PoisonTicksTakeNoTypeFactorAndAfterTheEnemyFallsStopAtOne()
    {
        InBattle();
        Rig();
        Put("galhpMax", 40); Put("galhp", 40);
        // izyo[1] = 2 is the poison state. The move in use gets type 1, which must not change the
        // tick.
        Get<int[]>("izyo")[1] = 2;
        Put("useWaza", 1);
        Game.G.wazaData[1, 0] = 1;
        Drain("poisonDam");
        // A tick takes an eighth of the 40 max HP, 5, with no type factor applied.
        Assert.Equal(35, Get<int>("galhp"));
        Put("Ehp", 0);
        Drain("poisonDam");
        Assert.Equal(30, Get<int>("galhp"));
        Put("galhp", 3);
        Drain("poisonDam");
        // With the enemy down, a tick from 3 HP would reach −2; instead it stops at 1.
        Assert.Equal(1, Get<int>("galhp"));
    }

    [Fact]
    public void NoForestGalKnocksOutAFullHpStarterWithOneHit()
    {
        InBattle();
        var g = Game.G;
        foreach (int partner in new[] { 5, 7, 50 })
            for (int c = 0; c < 5; c++)
                for (int slot = 7; slot <= 10; slot++)
                    for (int roll = 0; roll < 4; roll++)
                    {
                        // Three partners × five forest enemies × four move slots × four repeats
                        // make 240 enemy attacks. Each starts at the partner's full base HP on
                        // turn 3.
                        int enemy = g.tekiSyutu[1, c], move = g.galData[enemy, slot], hp = g.galData[partner, 0];
                        Put("galID", partner); Put("EgalID", enemy); Put("selectMember", 0); Put("sinka", 0); Put("Esinka", 0);
                        Put("izyo", new int[10]); Put("Eizyo", new int[10]); Put("Ewaza", new[] { move, move, move, move });
                        Put("galhp", hp); Put("galhpMax", hp); Put("Ehp", 99); Put("EhpMax", 99); Put("turn", 3);
                        Drain("galDamage", 0);
                        Assert.True(Get<int>("galhp") > 0, $"gal {enemy}'s move {move} knocks out gal {partner}");
                    }
    }

    [Fact]
    public void ACounterAilmentLandsOnTheAttackerUnlessTheAttackersAbilityBlocksIt()
    {
        InBattle();
        foreach (int enemyAbility in new[] { 1, 4 })
        {
            Rig();
            Game.G.galData[5, 4] = 15;
            Game.G.galData[9, 4] = enemyAbility;
            Put("Ewaza", new[] { 0, 0, 0, 0 }); Put("turn", 3); Put("galhp", 99); Put("galhpMax", 99);
            // Thirty enemy attacks give the counter ailment many chances to land. It must stay off
            // only when the enemy's ability is 1.
            for (int i = 0; i < 30; i++) Drain("galDamage", 0);
            Assert.Equal(enemyAbility == 1, Get<int[]>("Eizyo")[0] == 0);
        }
    }

    [Fact]
    public void AfterAParalysedEnemyThePlayersMoveStillCostsGp()
    {
        InBattle();
        Rig();
        Game.G.wazaData[0, 1] = 1;
        Put("gp", 3);
        Put("useWaza", 100);
        Drain("galAttack", 0);
        // The move costs 1, so galAttack must take GP from 3 to 2.
        Assert.Equal(2, Get<int>("gp"));
    }

    [Fact]
    public void TheStatusCardFollowsTheFightingGalAfterAPass()
    {
        var game = InBattle();
        Game.G.party[0, 11] = 2;
        // selectKekka 99 points at no slot.
        Game.G.selectKekka = 99;
        Drain("toumes");
        var card = Engine.Objects.Last(o => o.name == "Bstatus(Clone)");
        // The new card's first line is gal 5's column-1 stat plus the 2 set in party column 11.
        Assert.StartsWith((Game.G.galData[5, 1] + 2) + "\n", card.transform.Find("BstatusT").GetComponent<TextMeshProUGUI>().text);
    }
}
