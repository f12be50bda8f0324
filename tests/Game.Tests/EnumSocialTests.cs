/*
 * Opens the achievement, ranking and guild screens against fixed table rows, a fixed player and
 * faked server packets, and checks which rows and labels each branch shows. The constructor loads
 * the shared tables, sets the static player to user id 8 and guild id 70, and registers packet
 * types so that Recv can deliver packets. The ranking and guild rows below refer back to those two
 * ids. Dispose clears the state and puts the ranking tab back on the level list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// Social screens: the values the table rows and the server hold reach the screens'
// branches (achievement pages, ranking tabs, guild ranks).
[Collection("statics")]
public class EnumSocialTests : IDisposable
{
    public EnumSocialTests()
    {
        GlobalFuncTests.Tables();
        Hero.playerData = new PlayerData { _id = 8, GuildID = 70 };
        GameCtrl();
        GlobalFunc.RegPacket();
    }

    public void Dispose()
    {
        Clear();
        GameGlobal.CurrRankingList = GameGlobal.RankingLv;
    }

    // An AchievementInfo.txt row: id, name, achievementType, IsShow, LimitType, MaxNum, no rewards.
    static string Row(int id, string name, int type, int show, int limit)
    {
        // There are six leading fields with MaxNum fixed at 5, then eleven zero fields, so every
        // row has 17 tab-separated columns.
        return string.Join("\t", id, name, type, show, limit, 5) + string.Concat(Enumerable.Repeat("\t0", 11)) + "\n";
    }

    [Fact]
    public void AchievementPagesListTheirTableRows()
    {
        // Types 1 once, 2 every day; limits 0 battles, 2 player level, 25 diamonds spent (a hidden row).
        ConfigTests.Load((new AchievementParser(), Row(1, "初战告捷", 1, 1, 0) + Row(2, "成长之路", 1, 1, 2) + Row(3, "每日战斗", 2, 1, 0) + Row(4, "消费", 1, 0, 25)));
        On<AchievementItem>(Engine.NewPrefab(GameGlobal.GameUIPath + "AchievementItem"), true, true);

        // The type is set before the screen is activated, so the screen already holds it when it
        // is enabled.
        UI_Achievement Achievements(string name, AchievementType type)
        {
            var u = Screen<UI_Achievement>(null, name, false, true);
            u.type = type;
            u.gameObject.SetActive(true);
            return u;
        }
        // Each page gets a fresh view and grid. Afterwards all three objects are destroyed and a
        // frame is run, so the next page starts without them.
        Func<Func<MonoBehaviour>, string[]> page = open =>
        {
            var view = Add<UIScrollView>("AchievementView");
            var offset = Add<UIGrid>("AchievementOffset");
            var ui = open();
            Engine.RunFrame();
            var shown = offset.GetComponentsInChildren<AchievementItem>().Select(i => i.NameTxt.text).ToArray();
            foreach (var g in new[] { view.gameObject, offset.gameObject, ui.gameObject }) Object.Destroy(g);
            Engine.RunFrame();
            return shown;
        };
        // Row 1 (type 1, limit 0) lands on the Other page, row 2 (limit 2) on Level, row 3 (type
        // 2) on EveryDay, and the hidden row 4 (limit 25) in Activity_8.
        Assert.Equal(new[] { "初战告捷" }, page(() => Achievements("UI_Achievement_Other", AchievementType.C_Count)));
        Assert.Equal(new[] { "成长之路" }, page(() => Achievements("UI_Achievement_Level", AchievementType.C_Count)));
        Assert.Equal(new[] { "每日战斗" }, page(() => Achievements("UI_Achievement_EveryDay", AchievementType.C_Day)));
        Assert.Equal(new[] { "消费" }, page(() => Screen<Activity_8>(null, null, true, true)));
    }

    [Fact]
    public void RankingTabsAskTheListTheServerAnswers()
    {
        Add<UIGrid>("RankingGrid");
        Add<UIScrollView>("RankingView");
        On<UI_RankingItem>(Engine.NewPrefab(GameGlobal.GameUIPath + "UI_RankingItem"), true, true);
        var ui = Screen<UI_Ranking>(null, null, true, true);
        var me = new RankingData { ID = 8, Level = 9, MachineDefID = 100 };

        // UI_Ranking asks 1 for the level list, and 3 is the guild list.
        Click("RankingPower");
        // The player (ID 8) is second in this list, so the label shows rank 2 and the static power
        // list holds both rows.
        Recv(new PK_RankingSelect_CMD { RankingSelectID = 2, RankingDataList = { new RankingData { ID = 5 }, me } });
        Assert.Equal(("您在游戏中的排名为:2", 2), (ui.RankingLevel.text, GameGlobal.RankingPower.Count));
        Click("RankingGuild");
        // Row ID 70 matches the player's GuildID, which gives guild rank 1.
        Recv(new PK_RankingSelect_CMD { RankingSelectID = 3, RankingDataList = { new RankingData { ID = 70, Level = 2 } } });
        Assert.Equal("您在公会中的排名为:1", ui.RankingLevel.text);
        Click("RankingLv");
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
        // The result is the rank label plus + for the up button, - for the down button and x for
        // kick, each added only when that button is active. The viewer is user 8, the master.
        Func<int, string> row = i =>
        {
            var r = Screen<MemberListItem>(null, "Member" + i, true, true);
            r.MemberData = members[i];
            r.HeadIcon.AddComponent<UISprite>();
            r.UpdateItem();
            return r.Position.GetComponent<UILabel>().text + (r.PositionUpBtn.activeSelf ? "+" : "") + (r.PositionDownBtn.activeSelf ? "-" : "") + (r.KickButton.activeSelf ? "x" : "");
        };
        Assert.Equal(new[] { "会长", "长老-x", "会员+x" }, new[] { 0, 1, 2 }.Select(row));

        // The elder may kick; a plain member is refused.
        GameGlobal.RemindStr = "";
        Go("UI_Anchor_Center");
        // User 10 is the one to kick. Swapping UserIDs moves the viewer (8) from the elder row to
        // the plain member row.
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
