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
    public void ItemEquipPutsBagItemOnUnit()
    {
        bag.Add(GlobalFuncTests.Have(2));
        Assert.True(Game_RecvState.ItemEquip_CMD(new PK_ItemEquip_CMD { MachineIndex = 0, ItemIndex = 0, EquipPos = EquipPos.Item_Weapon }));
        Assert.Equal((2, 1), (weapon.DefId, bag[0].DefId));
    }

    [Fact]
    public void ItemEquipSwapTradesSlotsOfTwoUnits()
    {
        units[1].EquipBag.items[0].DefId = 2;
        Assert.True(Game_RecvState.ItemEquipSwap_CMD(new PK_ItemEquipSwap_CMD { CurMachineIndex = 0, TargetMachineIndex = 1, CurEquipPos = EquipPos.Item_Weapon, TargetEquipPos = EquipPos.Item_Weapon }));
        Assert.Equal((2, 1), (weapon.DefId, units[1].EquipBag.items[0].DefId));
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
    public void ItemPhaseUpAwakensPlayerUnit()
    {
        p.Money[0] = 1000;
        p.Money[3] = 100;
        Assert.True(Game_RecvState.ItemPhaseUp_CMD(new PK_ItemPhaseUp_CMD { MachineIndex = 0 }));
        Assert.Equal((1, 0, 0), (units[0].PhaseUpNum, p.Money[0], p.Money[3]));
    }

    [Fact]
    public void ItemAnalyzeTurnsBagItemIntoMoney()
    {
        bag.AddRange(new[] { GlobalFuncTests.Have(1), GlobalFuncTests.Have(4) });
        int money = bag[0].GetAnalyzeMoney_1();
        Assert.True(Game_RecvState.ItemAnalyze_CMD(new PK_ItemAnalyze_CMD { ID_List = new List<int> { 0 } }));
        Assert.Equal(new[] { 4 }, bag.Select(i => i.DefId));
        Assert.Equal(money, p.Money[0]);
        Assert.True(money > 0);
    }

    [Fact]
    public void EditTeamOpensSecondTeamAtPlayerLevel()
    {
        p.TeamManager.CreateTeam(units, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "", 1);
        p.TeamManager.CreateTeam(units, null, "", 2);
        var pk = new PK_EditTeam_CMD { TeamID = 2, TeamPosList = new List<TeamPos> { new TeamPos { MachineIndex = 1 } } };
        Assert.False(Game_RecvState.EditTeam_CMD(pk));
        units[0].Level = 15;
        Assert.True(Game_RecvState.EditTeam_CMD(pk));
        Assert.True(p.TeamManager.TeamDataList[1].IsHave(1));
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
    public void UseExpItemFeedsUnit()
    {
        units[0].Level = 5;
        bag.Add(GlobalFuncTests.Have(9000, 2));
        Assert.True(Game_RecvState.UseExpItem_CMD(new PK_UseExpItem_CMD { MachineIndex = 1, ItemDefID = 9000, ItemCount = 1 }));
        Assert.Equal((50, 1), (units[1].Exp, p.InventoryBag.GetItemNum(9000)));
    }

    [Fact]
    public void UnderstandBreachUpPaysFive()
    {
        p.Money[7] = 5;
        Assert.True(Game_RecvState.UnderstandBreachUp_CMD(new PK_UnderstandBreachUp_CMD { MachineIndex = 0 }));
        Assert.Equal((5, 0), (units[0].BreachUpNum, p.Money[7]));
    }

    [Fact]
    public void BreachUpTurnsUnitIntoItsBreach()
    {
        units[0].BreachUpNum = 10;
        Assert.True(Game_RecvState.BreachUp_CMD(new PK_BreachUp_CMD { MachineIndex = 0 }));
        Assert.Equal((101, 1), (units[0].MachineDefID, units[0].BreachUpLevel));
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

    static void Recv(PK_Login_ACK ack)
    {
        GlobalFunc.RegPacket();
        Game_RecvState.RegRecvFuncs();
        PackTool.SetPackType(ack);
        Game_RecvState.OnRecvPacket(new PK_JsonPack { type = ack.type, JsonStr = JsonConvert.SerializeObject(ack) });
    }

    [Fact]
    public void LoginAckFillsPlayerDataAndLoadsCity()
    {
        var ui = Engine.NewPrefab(GameGlobal.GameUIPath + "UI_Loading").AddComponent<UI_Loading>();
        ui.gameObject.AddComponent<TweenAlpha>().enabled = false;
        ui.RunPlayer = new GameObject("RunPlayer");
        ui.RunPlayer.transform.parent = ui.transform;
        p._id = 8;
        p.playername = "hero";
        p.Money[0] = 1000;
        p.TeamManager.CreateTeam(units, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "", 1);
        Hero.playerData = new PlayerData();
        Recv(new PK_Login_ACK { playerData = p });
        Assert.Equal(JsonConvert.SerializeObject(p), JsonConvert.SerializeObject(Hero.playerData));
        Assert.Equal(("hero", 8), (Hero.playerData.playername, Global.UserID));
        Assert.Equal("Room_City_3", GameGlobal.WillChangeScene);
        Object.Destroy(GameObject.Find("UI_Loading"));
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
