/*
 * Loads tab-separated config text through ConfigParserManager and checks what each parser stores
 * and what it writes to the console. Load clears the manager's file list, pushes each text under
 * its parser's type name, loads them all and returns the captured output, restoring the old writer
 * even if loading throws. StaticsCollection declares the "statics" collection with parallel runs
 * off, because the parsers and screens fill static dictionaries and fields shared by every test in
 * it.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Robot;
using Xunit;

[CollectionDefinition("statics", DisableParallelization = true)]
public class StaticsCollection { }

[Collection("statics")]
public class ConfigTests
{
    // The given leading columns, then enough 1s for any parser.
    public static string Row(params object[] head) { return string.Join("\t", head.Concat(Enumerable.Repeat((object)1, 120))) + "\n"; }

    public static string Load(params (ConfigParserBase p, string text)[] files)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            ConfigParserManager.Files.Clear();
            foreach (var f in files)
                ConfigParserManager.Push(f.p, new StringReader(f.text), f.p.GetType().Name);
            ConfigParserManager.LoadAllFiles();
        }
        finally { Console.SetOut(old); }
        return log.ToString();
    }

    [Fact]
    public void EveryTableLoadsAGoodRow()
    {
        // Each parser with a check that its table got exactly the one row; BattleScoreParser comes
        // after BattleParser because its row lands on battle 1.
        var tables = new (ConfigParserBase p, Func<bool> loaded)[]
        {
            (new AchievementParser(), () => AchievementParser.AchievementInfos.Count == 1),
            (new ItemParser(), () => ItemParser.ItemDefInfos.Count == 1),
            (new ShopParser(), () => ShopParser.ShopDefInfos[1].Count == 1),
            (new SkillParser(), () => SkillParser.SkillDefInfos.Count == 1),
            (new MachineParser(), () => MachineParser.MachineDefInfos.Count == 1),
            (new ExpParser(), () => ExpParser.ExpDefInfos.Count == 1),
            (new BattleParser(), () => BattleParser.BattleDefInfos.Count == 1),
            (new BattleScoreParser(), () => BattleParser.BattleDefInfos[1].BattleScoreDefList.Count == 1),
            (new ItemInlayParser(), () => ItemInlayParser.ItemInlayDefInfos.Count == 1),
            (new ComposeParser(), () => ComposeParser.ComposeDefInfos.Count == 1),
            (new PVPscoreParser(), () => PVPscoreParser.GetPVPscoreDef(1) != null),
            (new NewPlayerTeachParser(), () => NewPlayerTeachParser.NewPlayerTeachDefInfos.Count == 1),
            (new CardPlayParser(), () => CardPlayParser.CardPlayDefInfos[1].Count == 1),
            (new FettersParser(), () => FettersParser.FettersDefInfos.Count == 1),
            (new GuildExpParser(), () => GuildExpParser.ExpDefInfos.Count == 1),
            (new ItemLevelUpParser(), () => ItemLevelUpParser.ItemLevelUpDefInfos.Count == 1),
            (new SignParser(), () => SignParser.SignDefInfos.Count == 1),
            (new NameRandParser_1(), () => NameRandParser.NameRandInfos_1.Count == 1),
            (new NameRandParser_2(), () => NameRandParser.NameRandInfos_2.Count == 1),
            (new NameRandParser_3(), () => NameRandParser.NameRandInfos_3.Count == 1),
            (new VIP_ExpParser(), () => VIP_ExpParser.VIP_ExpDefInfos.Count == 1),
            (new RewardParser(), () => RewardParser.RewardDefInfos.Count == 1),
            (new LoadingNoticeParser(), () => LoadingNoticeParser.LoadingNoticeDefInfos.Count == 1),
            (new UnLinePVPrewardParser(), () => UnLinePVPrewardParser.UnLinePVPrewardDefInfos.Count == 1),
            (new ServerListParser(), () => ServerListParser.ServerListDefInfos.Count == 1),
            (new StringInfoParser(), () => StringInfoParser.StringInfos.Count == 1),
            (new MapParser(), () => MapParser.MapDefInfos.Count == 1),
            (new DownloadParser(), () => DownloadParser.DownloadDefInfos.ContainsKey("1")),
            (new NpcParser(), () => NpcParser.NpcDefInfos.ContainsKey(1)),
            (new NpcTalkParser(), () => NpcTalkParser.NpcTalkInfos.ContainsKey(1)),
        };
        // Every file opens with a // header line, and no "Parser: " error may appear in the log.
        Assert.DoesNotContain("Parser: ", Load(tables.Select(t => (t.p, "// id\tname\n" + Row())).ToArray()));
        Assert.Empty(tables.Where(t => !t.loaded()).Select(t => t.p.GetType().Name));
    }

    [Fact]
    public void BadRowIsReportedAndSkipped()
    {
        string log = Load((new ExpParser(), "// level\tmaxExp\n1\t100\n\n2\tlots\n3\t300\n"), (new ItemParser(), "7\tsword\n" + Row()));
        // The bad rows are dropped while the rows around them load: exp keys 1 and 3, item key 1
        // only.
        Assert.Equal(new[] { 1, 3 }, ExpParser.ExpDefInfos.Keys.OrderBy(k => k));
        Assert.Equal(300f, ExpParser.ExpDefInfos[3].maxExp);
        Assert.Equal(new[] { 1 }, ItemParser.ItemDefInfos.Keys);
        // Each error line is the parser's name and the line number of the bad row.
        Assert.Contains("ExpParser: 4" + Environment.NewLine, log);
        Assert.Contains("ItemParser: 1" + Environment.NewLine, log);
    }

    [Fact]
    public void MachineRowNeedsItsEquipLoadedAndFirstRowWins()
    {
        // The equip id is the 23rd column of a machine row.
        Func<int, int, string> machine = (id, equip) => Row(id, "m", "d", "d", "p", "i", 1, "s", "s", 1, 1, 5, 100, 0, 0, 0, 0, 0, 0, 0, 20, 0, equip, 0, 0, 0, 0, 0);
        // Item 5 exists and 99 does not: machine 100 loads with equip 5, 101 is rejected with 99
        // in the log, and the second row for 100 leaves the first in place.
        string log = Load((new ItemParser(), Row(5)), (new MachineParser(), machine(100, 5) + machine(101, 99) + machine(100, 0)));
        Assert.Equal(new[] { 100 }, MachineParser.MachineDefInfos.Keys);
        Assert.Equal(5, MachineParser.MachineDefInfos[100].EquipID[0]);
        Assert.Contains("99", log);
    }
}
