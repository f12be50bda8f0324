/*
 * Checks two packet handlers of Game_RecvState against shared static state. Each test starts with
 * a fresh PlayerData holding four machines, installed as Hero.playerData. Dispose puts the login
 * statics back so that the next test starts from known values.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;

/// <summary>
/// Tests in one xunit collection never run in parallel, and these need that because they all write
/// the same statics.
/// </summary>
[Collection("statics")]
public class RecvStateTests : System.IDisposable
{
    readonly PlayerData p = new PlayerData();
    List<MachineData> units { get { return p.MachineDataList; } }

    public RecvStateTests()
    {
        GlobalFuncTests.Tables();
        for (int i = 0; i < 4; i++) units.Add(GlobalFunc.GetMachine(100));
        Hero.playerData = p;
    }

    public void Dispose()
    {
        Global.UserID = 0;
        GameGlobal.IsChangingScene = false;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
    }

    [Fact]
    public void AchievementRewardsAreTakenOnce()
    {
        AchievementParser.AchievementInfos.Clear();
        AchievementParser.AchievementInfos[7] = new AchievementDef();
        var pk = new PK_GetAchievementRewards_CMD { AchievementID = 7 };
        Assert.True(Game_RecvState.GetAchievementRewards_CMD(pk));
        // A second claim of the same achievement returns false and adds nothing, so the list holds
        // 7 only once.
        Assert.False(Game_RecvState.GetAchievementRewards_CMD(pk));
        Assert.Equal(new[] { 7 }, p.MyAchevementInfo.AchievementList.Select(a => a._id));
    }

    [Fact]
    public void LoginAckWithMessageRemindsAndKeepsPlayerData()
    {
        var anchor = Go("UI_Anchor_Center");
        Recv(new PK_Login_ACK { message = "no such user", playerData = new PlayerData { playername = "other" } });
        // A login answer that carries a message is handled as a refusal, so the player data inside
        // it is not adopted.
        Assert.Same(p, Hero.playerData);
        Assert.Equal("no such user", GameGlobal.RemindStr);
        Assert.NotNull(anchor.transform.Find("UI_Remind"));
        Object.Destroy(anchor);
    }
}
