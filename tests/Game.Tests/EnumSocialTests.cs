using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common;
using Newtonsoft.Json;
using Robot;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Issue 8, social screens: the values the table rows and the server hold reach the screens'
// branches (achievement pages, ranking tabs, guild ranks).
[Collection("statics")]
public class EnumSocialTests : IDisposable
{
    readonly List<GameObject> roots = new List<GameObject>();

    public EnumSocialTests()
    {
        GlobalFuncTests.Tables();
        Hero.playerData = new PlayerData { _id = 8, GuildID = 70 };
        roots.Add(new GameObject("GameCtrl"));
        GlobalFunc.RegPacket();
        Game_RecvState.RegRecvFuncs();
    }

    public void Dispose()
    {
        foreach (var g in roots) Object.Destroy(g);
        Engine.RunFrame();
        GameGlobal.CurrRankingList = GameGlobal.RankingLv;
    }

    // An object (inactive until set up) whose script has a child for every object field it binds;
    // a bound GameObject carries a label.
    T Make<T>(string name, Action<T> set = null, GameObject go = null) where T : Component
    {
        if (go == null) { go = new GameObject(name); roots.Add(go); }
        go.SetActive(false);
        var c = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
            {
                var child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                var part = child.AddComponent(f.FieldType == typeof(GameObject) ? typeof(UILabel) : f.FieldType);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? child : part);
            }
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    // An AchievementInfo.txt row: id, name, achievementType, IsShow, LimitType, MaxNum, no rewards.
    static string Row(int id, string name, int type, int show, int limit)
    {
        return string.Join("\t", id, name, type, show, limit, 5) + string.Concat(Enumerable.Repeat("\t0", 11)) + "\n";
    }

    static void Recv(IPacket pk)
    {
        PackTool.SetPackType(pk);
        Game_RecvState.OnRecvPacket(new PK_JsonPack { type = pk.type, JsonStr = JsonConvert.SerializeObject(pk) });
    }

    [Fact]
    public void AchievementPagesListTheirTableRows()
    {
        // Types 1 once, 2 every day; limits 0 battles, 2 player level, 25 diamonds spent (a hidden row).
        ConfigTests.Load((new AchievementParser(), Row(1, "初战告捷", 1, 1, 0) + Row(2, "成长之路", 1, 1, 2) + Row(3, "每日战斗", 2, 1, 0) + Row(4, "消费", 1, 0, 25)));
        Make<AchievementItem>(null, null, Engine.NewPrefab(GameGlobal.GameUIPath + "AchievementItem"));

        Func<Func<MonoBehaviour>, string[]> page = open =>
        {
            var view = Make<UIScrollView>("AchievementView");
            var offset = Make<UIGrid>("AchievementOffset");
            var ui = open();
            Engine.RunFrame();
            var shown = offset.GetComponentsInChildren<AchievementItem>().Select(i => i.NameTxt.text).ToArray();
            foreach (var g in new[] { view.gameObject, offset.gameObject, ui.gameObject }) Object.Destroy(g);
            Engine.RunFrame();
            return shown;
        };
        Assert.Equal(new[] { "初战告捷" }, page(() => Make<UI_Achievement>("UI_Achievement_Other", u => u.type = AchievementType.C_Count)));
        Assert.Equal(new[] { "成长之路" }, page(() => Make<UI_Achievement>("UI_Achievement_Level", u => u.type = AchievementType.C_Count)));
        Assert.Equal(new[] { "每日战斗" }, page(() => Make<UI_Achievement>("UI_Achievement_EveryDay", u => u.type = AchievementType.C_Day)));
        Assert.Equal(new[] { "消费" }, page(() => Make<Activity_8>("Activity_8")));
    }

    [Fact]
    public void RankingTabsAskTheListTheServerAnswers()
    {
        Make<UIGrid>("RankingGrid");
        Make<UIScrollView>("RankingView");
        Make<UI_RankingItem>(null, null, Engine.NewPrefab(GameGlobal.GameUIPath + "UI_RankingItem"));
        var ui = Make<UI_Ranking>("UI_Ranking");
        Action<string> tab = name => { var b = new GameObject(name).AddComponent<CloseAndOpen>(); roots.Add(b.gameObject); b.EventName = name; b.OnClick(); };
        var me = new RankingData { ID = 8, Level = 9, MachineDefID = 100 };

        // UI_Ranking asks 1 for the level list, and 3 is the guild list.
        tab("RankingPower");
        Recv(new PK_RankingSelect_CMD { RankingSelectID = 2, RankingDataList = { new RankingData { ID = 5 }, me } });
        Assert.Equal(("您在游戏中的排名为:2", 2), (ui.RankingLevel.text, GameGlobal.RankingPower.Count));
        tab("RankingGuild");
        Recv(new PK_RankingSelect_CMD { RankingSelectID = 3, RankingDataList = { new RankingData { ID = 70, Level = 2 } } });
        Assert.Equal("您在公会中的排名为:1", ui.RankingLevel.text);
        tab("RankingLv");
        Recv(new PK_RankingSelect_CMD { RankingSelectID = 1, RankingDataList = { me } });
        Assert.Equal(("您在游戏中的排名为:1", "您的等级:9"), (ui.RankingLevel.text, ui.LevelLabel.text));
    }

    [Fact]
    public void GuildRowsShowRankNamesAndTheLeadersButtons()
    {
        Hero.MyGuildData = new GuildData();
        var members = Hero.MyGuildData.MemberList;
        members.Add(new GuildMemberData { UserID = 8, memberType = GuildMemberType.Master, MachineDefID = 100 });
        members.Add(new GuildMemberData { UserID = 9, memberType = GuildMemberType.Member_1, MachineDefID = 100 });
        members.Add(new GuildMemberData { UserID = 10, memberType = GuildMemberType.Member_2, MachineDefID = 100 });
        Func<int, string> row = i =>
        {
            var r = Make<MemberListItem>("Member" + i, m => { m.MemberData = members[i]; m.HeadIcon.AddComponent<UISprite>(); });
            r.UpdateItem();
            return r.Position.GetComponent<UILabel>().text + (r.PositionUpBtn.activeSelf ? "+" : "") + (r.PositionDownBtn.activeSelf ? "-" : "") + (r.KickButton.activeSelf ? "x" : "");
        };
        Assert.Equal(new[] { "会长", "长老-x", "会员+x" }, new[] { 0, 1, 2 }.Select(row));

        // The elder may kick; a plain member is refused.
        GameGlobal.RemindStr = "";
        roots.Add(new GameObject("UI_Anchor_Center"));
        GameGlobal.OperateMemberUserId = 10;
        members[0].UserID = 1;
        members[1].UserID = 8;
        UI_Confirm.KickGuildMember();
        Assert.NotEqual("您没有踢人权限", GameGlobal.RemindStr);
        members[1].UserID = 9;
        members[2].UserID = 8;
        UI_Confirm.KickGuildMember();
        Assert.Equal("您没有踢人权限", GameGlobal.RemindStr);
    }
}
