// Game data: InitDatabase fills every table from src/Resources/database.txt.
using System.IO;
using System.Linq;
using Xunit;

public class DataTests
{
    [Fact]
    public void EveryTableHoldsItsLinesAndTheBattleIdsPointAtFilledEntries()
    {
        // Building a Game sets Game.G with every table loaded.
        new Game();
        var g = Game.G;
        // Lines starting with # are dropped, and the rest are split on tabs: column 0 names the
        // table, column 1 is the id, and the remaining columns are the values.
        var lines = File.ReadAllLines(Path.Combine(UnityEngine.Resources.Folder, "database.txt"))
            .Where(l => !l.StartsWith("#")).Select(l => l.Split('\t')).ToList();
        // Throws if the table has no line for that id, because First finds no match.
        string[] Line(string table, int id) => lines.First(c => c[0] == table && c[1] == id.ToString()).Skip(2).ToArray();

        Assert.Equal(Line("galData", 7).Select(int.Parse), Enumerable.Range(0, 12).Select(c => g.galData[7, c]));
        Assert.Equal(Line("wazaData", 0).Select(int.Parse), Enumerable.Range(0, 12).Select(c => g.wazaData[0, c]));
        Assert.Equal(Line("tekiSyutu", 21).Select(int.Parse), Enumerable.Range(0, 8).Select(c => g.tekiSyutu[21, c]));
        Assert.Equal(int.Parse(Line("ItemNedan", 7)[0]), g.ItemNedan[7]);
        // The text tables galName and hint are indexed [column, id], while waza is indexed [id,
        // column].
        Assert.Equal(Line("galName", 50), Enumerable.Range(0, 5).Select(l => g.galName[l, 50]));
        Assert.Equal(Line("waza", 99), Enumerable.Range(0, 5).Select(l => g.waza[99, l]));
        Assert.Equal(Line("hint", 28), Enumerable.Range(0, 5).Select(l => g.hint[l, 28]));

        // People entries 3 and 4, raised by the partners' first talks, name them as the scripts spell them.
        Assert.StartsWith("エローナ", g.chaSetu[0, 3]);
        // Friend entries 3 and 4 must equal people entries 9 and 10 in every text column.
        for (int l = 0; l < 5; l++) Assert.Equal((g.chaSetu[l, 9], g.chaSetu[l, 10]), (g.Friend[l, 3], g.Friend[l, 4]));

        foreach (var table in new[] { g.galName, g.galToku, g.zukanMes, g.zukanType, g.zukanSetu })
            for (int l = 0; l < 5; l++) for (int id = 1; id <= 50; id++) Assert.False(string.IsNullOrEmpty(table[l, id]));
        for (int l = 0; l < 5; l++)
        {
            for (int id = 1; id <= 14; id++) Assert.Contains("★", g.FriendSetu[l, id]);
            for (int m = 0; m < 100; m++) Assert.False(string.IsNullOrEmpty(g.waza[m, l]) || string.IsNullOrEmpty(g.wazaS[m, l]));
            for (int t = 0; t < 40; t++) Assert.False(string.IsNullOrEmpty(g.Tokusei[l, t]) || string.IsNullOrEmpty(g.TokuseiS[l, t]));
        }
        for (int id = 1; id <= 50; id++)
        {
            Assert.True(g.galData[id, 0] > 0);
            for (int c = 7; c <= 10; c++) Assert.InRange(g.galData[id, c], 0, 99);
            // Each gal's four moves must be distinct, and at least one of them must have wazaData
            // column 4 equal to 0, 1 or 2.
            Assert.Equal(4, Enumerable.Range(7, 4).Select(c => g.galData[id, c]).Distinct().Count());
            Assert.Contains(Enumerable.Range(7, 4), c => g.wazaData[g.galData[id, c], 4] is 0 or 1 or 2);
            // When galData column 6 is 1, the next gal id must be filled. For gal 50 that means
            // gal 51.
            if (g.galData[id, 6] == 1) Assert.True(g.galData[id + 1, 0] > 0);
        }
        // Rows 1–4 and 6 use five entries each; rows 11–17 and 21–27 use eight. Every entry must
        // be a gal id from 1 to 50.
        foreach (var row in new[] { 1, 2, 3, 4, 6 })
            for (int c = 0; c < 5; c++) Assert.InRange(g.tekiSyutu[row, c], 1, 50);
        foreach (var row in Enumerable.Range(11, 7).Concat(Enumerable.Range(21, 7)))
            for (int c = 0; c < 8; c++) Assert.InRange(g.tekiSyutu[row, c], 1, 50);
    }
}
