using System.Collections.Generic;
using System.Linq;
using Common;
using Newtonsoft.Json;
using Robot;
using UnityEngine;
using Xunit;

[Collection("statics")]
public class RecvStateTests : System.IDisposable
{
    readonly PlayerData p = new PlayerData();
    List<MachineData> units { get { return p.MachineDataList; } }
    List<ItemData> bag { get { return p.InventoryBag.items; } }
    ItemData weapon { get { return units[0].EquipBag.items[0]; } }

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
    public void ItemLevelUpPaysUpToPlayerLevel()
    {
        units[0].Level = 3;
        p.Money[0] = 1000;
        Assert.False(Game_RecvState.ItemLevelUp_CMD(new PK_ItemLevelUp_CMD { MachineIndex = 0, ItemIndex = (int)EquipPos.Item_Weapon, AddNum = 3 }));
        Assert.True(Game_RecvState.ItemLevelUp_CMD(new PK_ItemLevelUp_CMD { MachineIndex = 0, ItemIndex = (int)EquipPos.Item_Weapon, AddNum = 2 }));
        Assert.Equal((3, 700), (weapon.LevelUpNum, p.Money[0]));
    }

    [Fact]
    public void ItemLevelUpWithoutEnoughMoneyChangesNothing()
    {
        units[0].Level = 9;
        p.Money[0] = 299;
        Assert.False(Game_RecvState.ItemLevelUp_CMD(new PK_ItemLevelUp_CMD { MachineIndex = 0, ItemIndex = (int)EquipPos.Item_Weapon, AddNum = 2 }));
        Assert.Equal((1, 299), (weapon.LevelUpNum, p.Money[0]));
    }

    [Fact]
    public void AddPointSpendsPointItems()
    {
        bag.Add(GlobalFuncTests.Have(3001, 2));
        int def = units[0].Def;
        Assert.True(Game_RecvState.AddPoint_CMD(new PK_AddPoint_CMD { MachineIndex = 0, ItemList = new List<ItemArrayDef> { new ItemArrayDef { ItemID = 3001, ItemNum = 2 } } }));
        Assert.Equal((def + 2, 0), (units[0].Def, bag.Count));
    }

    [Fact]
    public void AchievementRewardsAreTakenOnce()
    {
        AchievementParser.AchievementInfos.Clear();
        AchievementParser.AchievementInfos[7] = new AchievementDef();
        var pk = new PK_GetAchievementRewards_CMD { AchievementID = 7 };
        Assert.True(Game_RecvState.GetAchievementRewards_CMD(pk));
        Assert.False(Game_RecvState.GetAchievementRewards_CMD(pk));
        Assert.Equal(new[] { 7 }, p.MyAchevementInfo.AchievementList.Select(a => a._id));
    }

    // A server answer, handed on as GameCtrl does
    internal static void Recv<T>(T ack) where T : IPacket
    {
        GlobalFunc.RegPacket();
        Game_RecvState.RegRecvFuncs();
        PackTool.SetPackType(ack);
        Game_RecvState.OnRecvPacket(new PK_JsonPack { type = ack.type, JsonStr = JsonConvert.SerializeObject(ack) });
    }

    [Fact]
    public void LoginAckWithMessageRemindsAndKeepsPlayerData()
    {
        var anchor = new GameObject("UI_Anchor_Center");
        Recv(new PK_Login_ACK { message = "no such user", playerData = new PlayerData { playername = "other" } });
        Assert.Same(p, Hero.playerData);
        Assert.Equal("no such user", GameGlobal.RemindStr);
        Assert.NotNull(anchor.transform.Find("UI_Remind"));
        Object.Destroy(anchor);
    }
}
