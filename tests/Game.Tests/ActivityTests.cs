using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// Issue 12: answers after a win, ore and snatch, achievements, sign-in, activities and rename, each
// fed through Game_RecvState.OnRecvPacket to the screen script that shows it.
[Collection("statics")]
public class ActivityTests : IDisposable
{
    readonly PlayerData p = new PlayerData();

    public ActivityTests()
    {
        GlobalFuncTests.Tables();
        ItemParser.ItemDefInfos[3001] = new ItemDef { itemName = "铁剑" };
        ItemParser.ItemDefInfos[3002] = new ItemDef { itemName = "皮甲" };
        CardPlayParser.CardPlayDefInfos.Clear();
        AchievementParser.AchievementInfos.Clear();
        p.MachineDataList.Add(GlobalFunc.GetMachine(100));
        p.TeamManager.TeamDataList.Add(new TeamData());
        p.TeamManager.SelectTeamID = 0;
        Hero.playerData = p;
        GameCtrl();
    }

    // The flags the jobs set are reset.
    public void Dispose()
    {
        Clear();
        GameGlobal.IsUnlinePvPWin = GameGlobal.IsSnatchCard = GameGlobal.IsVsOtherPlayer = GameGlobal.IsChangingScene = GameGlobal.IsInOreScene = false;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
        GameGlobal.WillChangeScene = string.Empty;
        GameGlobal.curAchievementItem = null;
    }

    static CardPlayData_Finish Card(CardPlayType type, int id)
    {
        return new CardPlayData_Finish { curCardPlayData = new CardPlayData { CardType = type, ObjRandomNum = id } };
    }

    // The battle end screen that UiCtrl holds, hidden as the battle scene has it.
    static UI_SnatchEnd SnatchEnd(UiCtrl ctrl)
    {
        ctrl.UI_SnatchEndUI = Go("UI_SnatchEndUI", ctrl.gameObject, false);
        var end = ctrl.UI_SnatchEndUI.AddComponent<UI_SnatchEnd>();
        end.SnatchWin = Go("SnatchWin", end.gameObject, false);
        Label("Info", end.SnatchWin);
        foreach (var f in new[] { "SnatchLose", "SnatchLoseInfo", "SendSnatchMessage", "ConfirmBtn" })
            typeof(UI_SnatchEnd).GetField(f).SetValue(end, Go(f, end.gameObject, false));
        return end;
    }

    [Fact]
    public void PvpWinCardFlipsTheDrawnAndOtherCardsAndFreesTheCityButton()
    {
        CardPlayParser.CardPlayDefInfos[998] = new List<CardPlayDef> { new CardPlayDef { RandomMin = 1, RandomMax = 999, RandomNumList = { 3002 }, ObjRef = { CardType = CardPlayType.Item } } };
        var end = SnatchEnd(Go("UI_Battle").AddComponent<UiCtrl>());
        end.gameObject.SetActive(true);
        var cards = Enumerable.Range(0, 2).Select(i =>
        {
            var c = Go("Card_" + i, end.gameObject).AddComponent<SnatchCardItem>();
            c.gameObject.AddComponent<TweenScale>();
            c.Image = Add<UITexture>("Image", c.gameObject).gameObject;
            c.BigImage = Add<UITexture>("BigImage", c.gameObject).gameObject;
            c.ItmeNameLabel = Label("Name", c.gameObject);
            end.CardItems.Add(c.gameObject);
            return c;
        }).ToArray();
        GameGlobal.IsUnlinePvPWin = true;

        cards[0].gameObject.SendMessage("OnClick");
        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { Card(CardPlayType.Item, 3001) } });

        Assert.Equal(new[] { 3001, 3002 }.Select(i => ItemParser.ItemDefInfos[i].ItemName), cards.Select(c => c.ItmeNameLabel.text));
        Assert.True(end.ConfirmBtn.activeSelf);
        Assert.False(GameGlobal.IsUnlinePvPWin);
    }

    [Fact]
    public void OreCheckAnswerStartsTheRaidBattleInTheCave()
    {
        var gc = Go("GameCtrl").AddComponent<GameCtrl>();
        var ctrl = Go("UI_Battle").AddComponent<UiCtrl>();
        for (int i = 0; i < 12; i++) Go("RobotPos_" + i).AddComponent<CameraPos>();
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
        GameGlobal.IsInOreScene = true;
        GameGlobal.OtherMachineDataList = new List<MachineData>();
        GameGlobal.FightOver = true;

        Recv(new PK_Ore_SnatchCheck_CMD());

        Assert.Equal(GameGlobal.BattleType.PVP_Ore, GameGlobal.EnterBattleType);
        Assert.Same(ctrl, GameGlobal.curUictrl);
        Assert.Equal(12, GameGlobal.AttackPosList.Count);
        Assert.False(GameGlobal.FightOver);
        Assert.Equal("GamePause", gc.machine.Peek().Name);
    }

    [Fact]
    public void SnatchResultShowsTheItemAfterOneFightAndEachFightAfterTen()
    {
        BattleParser.BattleDefInfos[50] = new BattleDef { MapName = "Snatch_Map" };
        LoadingNoticeParser.LoadingNoticeDefInfos.Add("tip");
        Player.Prefabs();
        Click("GoToSnatchScene");
        Assert.Equal("Snatch_Map", GameGlobal.WillChangeScene);

        Recv(new PK_BattleSnatchSelect_ACK { ItemDefID = 3001 });
        var end = SnatchEnd(Go("UI_Battle").AddComponent<UiCtrl>());
        GameGlobal.IsSnatchOneTime = true;
        Recv(new PK_BattleSnatchFinish_ACK { bFinish = true, WinNum = 1 });
        Assert.True(end.gameObject.activeSelf);
        Assert.Equal(ItemParser.ItemDefInfos[3001].ItemName, end.SnatchWin.transform.FindChild("Info").GetComponent<UILabel>().text);

        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "SnatchInfoItem");
        foreach (var n in new[] { "IndexLabel", "ExpLabel", "MoneyLabel", "SuccessLabel" }) Label(n, row);
        GameGlobal.isUpdate = false;
        var compose = Go("UI_Compose").AddComponent<UI_Compose>();
        compose.UI_SnatchTenTime = Go("UI_SnatchTenTime", compose.gameObject);
        Go("SnatchList", compose.UI_SnatchTenTime).AddComponent<UIScrollView>();
        Go("SnatchGrid", compose.UI_SnatchTenTime).AddComponent<UIGrid>();
        var info = Label("SnatchEndInfo", compose.UI_SnatchTenTime);
        GameGlobal.IsSnatchOneTime = false;
        Recv(new PK_BattleSnatchFinish_ACK { bFinish = true, WinNum = 3 });
        Assert.StartsWith("抢夺3次, 第3次抢夺到", info.text);
        Assert.Equal(3, compose.UI_SnatchTenTime.transform.Find("SnatchGrid").childCount);
    }

    [Fact]
    public void ClaimedAchievementIsRedrawnFromTheAnswer()
    {
        AchievementParser.AchievementInfos[7] = new AchievementDef { RewardsItemArray = new ItemArrayDef[0] };
        var item = Go("AchievementItem").AddComponent<AchievementItem>();
        item.NameTxt = Label("NameTxt", item.gameObject);
        item.PhaseTxt = Label("PhaseTxt", item.gameObject);
        foreach (var f in new[] { "GetRewardsBtn", "HaveGetReward", "GetRewardEffect", "FinishImage", "GoBtn" })
            typeof(AchievementItem).GetField(f).SetValue(item, Go(f, item.gameObject));
        item.AchievemetId = 7;
        item.UpdateItem();
        Assert.True(item.GetRewardEffect.activeSelf);

        item.gameObject.SendMessage("OnClick");
        var info = new AchievementBaseInfo();
        info.AchievementList.Add(new AchievementData { _id = 7, GetRewardsTime = DateTime.Now });
        Recv(new PK_UpdateAchievement_CMD { BaseInfo = info });

        Assert.True(item.FinishImage.activeSelf);
        Assert.False(item.GetRewardEffect.activeSelf);
    }

    [Fact]
    public void SignAnswerMarksTheDayAndShowsTheSevenDayReward()
    {
        SignParser.SignDefInfos[7] = new SignDef { RewardsItem = { ItemID = 3001, ItemNum = 1 } };
        for (int i = 0; i < 6; i++) p.signData.SignList[i] = 1;
        Label("RepairSginNum", Go("UI_Root"));
        var sign = Go("UI_Sign").AddComponent<UI_Sign>();
        sign.RewardItemName = Label("RewardItemName", sign.gameObject);
        sign.RewardMachineName = Label("RewardMachineName", sign.gameObject);
        sign.RewardItemImage = Add<UITexture>("RewardItemImage", sign.gameObject).gameObject;
        sign.RewardMachineImage = Add<UITexture>("RewardMachineImage", sign.gameObject).gameObject;
        sign.RewardUI = Go("RewardUI", sign.gameObject, false);
        var day = Go("7", sign.gameObject);
        day.AddComponent<BoxCollider>();
        var btn = day.AddComponent<SignBtn>();
        Assert.False(btn.IsSign);

        Recv(new PK_SignWrite_CMD { DayIndex = 6, RepairSignNum = 2 });

        Assert.Equal((1, 2), (p.signData.SignList[6], p.signData.RepairSignNum));
        Assert.True(btn.IsSign);
        Assert.True(sign.RewardUI.activeSelf);
        Assert.Equal(ItemParser.ItemDefInfos[3001].ItemName, sign.RewardItemName.text);
    }

    [Fact]
    public void PeachCanBeEatenThenIsEaten()
    {
        var peach = Go("Activity_2", null, false).AddComponent<Activity_2>();
        peach.EatBtn = Go("EatBtn", peach.gameObject);
        peach.TimeBg = Go("TimeBg", peach.gameObject);
        peach.gameObject.SetActive(true);
        Assert.False(peach.EatBtn.activeSelf);

        Recv(new PK_CanEatPeach_CMD());
        Assert.True(peach.EatBtn.activeSelf);

        peach.gameObject.SendMessage("EatPeach");
        Recv(new PK_EatPeach_CMD());
        Assert.False(peach.EatBtn.activeSelf);
        Assert.True(DateTime.Now - p.activityData.EatPeachTime < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void MoneyTreeAnswerKeepsTheTimeAndShowsTheEnd()
    {
        var tree = Go("Activity_11", null, false).AddComponent<Activity_11>();
        tree.StartButton = Go("StartButton", tree.gameObject);
        tree.CountDown = Go("CountDown", tree.gameObject);
        tree.TotalText = Label("TotalText", tree.gameObject);
        tree.RewardText = Label("RewardText", tree.gameObject);
        tree.gameObject.SetActive(true);
        var time = new DateTime(2020, 1, 2, 3, 4, 5);

        Recv(new PK_PlayTree_CMD { PlayTreeNum = 0, PlanTreeTime = time });

        Assert.Equal(time, p.activityData.PlanTreeTime);
        Assert.Equal(("点击次数：0", "获得银币奖励：0"), (tree.TotalText.text, tree.RewardText.text));
    }

    [Fact]
    public void ActivityCardAnswerRestartsTheTimerAndShowsTheCard()
    {
        var act = Go("Activity_5").AddComponent<Activity_5>();
        act.TimeText = Label("TimeText", act.gameObject);
        act.ListLabel = Label("ListLabel", act.gameObject);
        act.ConfirmCardReward = Go("ConfirmCardReward", act.gameObject, false);
        Recv(new PK_CardTime_RankingList_CMD());
        Assert.Equal("可免费抽取神将", act.TimeText.text);

        Recv(new PK_Activity_GetCard_CMD { GetCardTime = DateTime.Now });
        Engine.RunFrame();
        Assert.EndsWith("后可免费抽将", act.TimeText.text);

        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { Card(CardPlayType.Item, 3001) } });
        Assert.True(act.ConfirmCardReward.activeSelf);
    }

    [Fact]
    public void GrowthPlanAnswerShowsItBought()
    {
        var plan = Go("Activity_1", null, false).AddComponent<Activity_1>();
        plan.AchievementOffset = Go("AchievementOffset", plan.gameObject);
        plan.AchievementOffset.AddComponent<UIGrid>();
        plan.Money = Go("Money", plan.gameObject);
        Label("MoneyLabel", plan.Money);
        plan.BuyBtn = Go("BuyBtn", plan.gameObject);
        var buy = Label("BuyLabel", plan.BuyBtn);
        plan.gameObject.SetActive(true);
        Assert.Equal("购买", buy.text);

        var info = new AchievementBaseInfo();
        info.AchievementNum[(int)AchievementLimitType.AL_GROWTH] = 1;
        Recv(new PK_UpdateAchievement_CMD { BaseInfo = info });
        var time = new DateTime(2020, 1, 2, 3, 4, 5);
        Recv(new PK_PlanLevelBuy_CMD { Plan_BuyTime = time });

        Assert.Equal(time, p.activityData.Plan_BuyTime);
        Assert.Equal("已购买", buy.text);
        Assert.False(plan.Money.activeSelf);
    }

    [Fact]
    public void RenameAnswerRedrawsTheCityHeader()
    {
        Player.Prefabs();
        p.MachineDataList[0].name = "Old";
        Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_City"));
        Assert.Equal("[ffffff]Old", GameObject.Find("MachineName").GetComponent<UILabel>().text);

        Recv(new PK_ChangeName_ACK { ChangeName = "New" });

        Assert.Equal("[ffffff]New", GameObject.Find("MachineName").GetComponent<UILabel>().text);
        Assert.StartsWith("主角:[ffffff]New", GameObject.Find("RoleInfoMessage").GetComponent<UILabel>().text);
    }
}
