/*
 * Each test builds by hand only the GameObjects and fields that one game screen reads, sets the
 * PlayerData and GameGlobal state it needs, hands one or more server packets to Recv, and then
 * checks the labels, active flags and player data that were written in answer. xUnit makes a new
 * instance for every test, so each test starts from the constructor's state and ends with Dispose.
 * The constructor shares a fresh PlayerData with the game through Hero.playerData, empties the
 * card and achievement tables and moves the process to a UTC+8 zone. Dispose puts the GameGlobal
 * flags and the zone back. Because all of this state is static, the class is in the xUnit
 * collection "statics", whose tests run one at a time.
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

// Answers after a win, ore and snatch, achievements, sign-in, activities and rename, each
// fed through Game_RecvState.OnRecvPacket to the screen script that shows it.
[Collection("statics")]
public class ActivityTests : IDisposable
{
    /// <summary>
    /// One PlayerData per test. The constructor makes it the object Hero.playerData points to, so
    /// the packet handlers write into it and the asserts read it back.
    /// </summary>
    readonly PlayerData p = new PlayerData();
    /// <summary>
    /// The TZ value from before the test, which may be null. Dispose writes it back, and setting an
    /// environment variable to null removes it.
    /// </summary>
    readonly string tz = Environment.GetEnvironmentVariable("TZ");

    public ActivityTests()
    {
        GlobalFuncTests.Tables();
        // Names for item ids 3001 and 3002, which the card, snatch and sign tests send and then
        // compare against.
        ItemParser.ItemDefInfos[3001] = new ItemDef { itemName = "铁剑" };
        ItemParser.ItemDefInfos[3002] = new ItemDef { itemName = "皮甲" };
        // Emptied so that a test sees only the card and achievement entries it adds itself.
        CardPlayParser.CardPlayDefInfos.Clear();
        AchievementParser.AchievementInfos.Clear();
        // One machine and one team, with team 0 selected, so screens that read the player's
        // machine or current team find one. The ore test replaces this machine and fills this
        // team.
        p.MachineDataList.Add(GlobalFunc.GetMachine(100));
        p.TeamManager.TeamDataList.Add(new TeamData());
        p.TeamManager.SelectTeamID = 0;
        Hero.playerData = p;
        GameCtrl();
        // The server sends UTC times to a player who is not on UTC.
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        // TimeZoneInfo caches the local zone, so the cache is cleared to make the new TZ take
        // effect. Under UTC+8, a UTC time of 03:04:05 reads 11:04:05 local, so a time stored
        // without conversion to local time fails the asserts.
        TimeZoneInfo.ClearCachedData();
    }

    // The flags the jobs set are reset.
    public void Dispose()
    {
        Clear();
        GameGlobal.IsUnlinePvPWin = GameGlobal.IsSnatchCard = GameGlobal.IsVsOtherPlayer = GameGlobal.IsChangingScene = GameGlobal.IsInOreScene = false;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
        GameGlobal.WillChangeScene = string.Empty;
        GameGlobal.curAchievementItem = null;
        GameGlobal.IsWin = GameGlobal.IsLose = GameGlobal.IsSkipBattleEnd = false;
        GameGlobal.AttackPosList.Clear();
        GameGlobal.AttackObj = GameGlobal.TargetObj = GameGlobal.Attack_S = GameGlobal.Target_S = null;
        GameGlobal.StoveIndex = -1;
        // Restores the zone the process had and clears the cache again, for the same reason as in
        // the constructor.
        Environment.SetEnvironmentVariable("TZ", tz);
        TimeZoneInfo.ClearCachedData();
    }

    /// <summary>
    /// A finished card play of the given type whose ObjRandomNum carries the id, in the form the
    /// card answer packets list them. The tests pass item 3001.
    /// </summary>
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
        // Set by reflection, so each name must match a public field of UI_SnatchEnd. An unknown
        // name makes GetField return null, and SetValue then throws. Each field gets its own
        // hidden child object.
        foreach (var f in new[] { "SnatchLose", "SnatchLoseInfo", "SendSnatchMessage", "ConfirmBtn" })
            typeof(UI_SnatchEnd).GetField(f).SetValue(end, Go(f, end.gameObject, false));
        return end;
    }

    [Fact]
    public void PvpWinCardFlipsTheDrawnAndOtherCardsAndFreesTheCityButton()
    {
        // The only card definition, under key 998, lists item 3002 alone. So the card not clicked
        // can only show 3002, while the clicked card shows the 3001 that the packet names.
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
        // Set as after an offline PvP win. The test checks that taking a card clears it again.
        GameGlobal.IsUnlinePvPWin = true;

        // Clicking card 0 picks it, and the answer then names what that card held.
        cards[0].gameObject.SendMessage("OnClick");
        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { Card(CardPlayType.Item, 3001) } });

        // Both cards are turned over: the clicked one shows 3001 from the packet, and the other
        // shows 3002 from the table.
        Assert.Equal(new[] { 3001, 3002 }.Select(i => ItemParser.ItemDefInfos[i].ItemName), cards.Select(c => c.ItmeNameLabel.text));
        Assert.True(end.ConfirmBtn.activeSelf);
        Assert.False(GameGlobal.IsUnlinePvPWin);
    }

    [Fact]
    public void OreCheckAnswerStartsTheRaidBattleInTheCave()
    {
        // Real table files are loaded for the machines this battle uses: 1991 on the player's side
        // and 2001 as the opponent.
        Tables((new ItemParser(), "ItemInfo"), (new SkillParser(), "SkillInfo"), (new MachineParser(), "MachineInfo"), (new FettersParser(), "FettersInfo"));
        p.MachineDataList[0] = GlobalFunc.GetMachine(1991);
        // Machine 0 stands at position 1 of the selected team, so the player's side has one
        // fighter.
        p.TeamManager.TeamDataList[0].TeamPosList.Add(new TeamPos { MachineIndex = 0, pos = 1 });
        BattleTests.Prefabs();
        // The GameCtrl made in the constructor is switched off before the battle scene brings its
        // own.
        GameObject.Find("GameCtrl").SetActive(false);
        var ctrl = BattleTests.Scene();
        var gc = Object.FindObjectOfType<GameCtrl>();
        // Entered from the cave, inside the ore scene, against one opponent machine at slot 0.
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
        GameGlobal.IsInOreScene = true;
        GameGlobal.OtherMachineDataList = new List<MachineData> { GlobalFunc.GetMachine(2001) };
        GameGlobal.OtherMachinePosList = new List<int> { 0 };
        // as an earlier battle of the session leaves them
        GameGlobal.IsWin = GameGlobal.IsSkipBattleEnd = GameGlobal.FightOver = true;

        // An empty check command is all it takes to start the raid.
        Recv(new PK_Ore_SnatchCheck_CMD());

        // The cave entry becomes an ore PvP battle, and the scene's UiCtrl becomes the current
        // one.
        Assert.Equal(GameGlobal.BattleType.PVP_Ore, GameGlobal.EnterBattleType);
        Assert.Same(ctrl, GameGlobal.curUictrl);
        Assert.False(GameGlobal.FightOver);
        // the skipped fight is decided and the cave's battle begins
        Assert.Equal("WaitGameBeforeEffect", gc.machine.Peek().Name);
    }

    [Fact]
    public void ProtectCardShowsTheCardsHeldAndOpensTheirUse()
    {
        Tables((new ItemParser(), "ItemInfo"));
        // Two of item 9801 are in the bag, and the protect label shows this stack of 2.
        p.InventoryBag.items.Add(new ItemData { DefId = 9801, CurStack = 2 });
        var ore = Screen<UI_Ore>();

        // Opening the protect panel shows the count. Clicking the card then opens its panel, while
        // ProtetctUse stays hidden.
        Click("OpenProTect");
        Assert.Equal("免战牌:2", ore.MianZhanPaiNum.text);
        Click("MianZhanPai");
        Assert.True(ore.OpenProtetct.activeSelf);
        Assert.False(ore.ProtetctUse.activeSelf);
    }

    [Fact]
    public void StoveLevelUpAnswerRedrawsTheOpenStovePanel()
    {
        // Two more teams, three in all, and a single stove paid in TypeMoney_1.
        p.TeamManager.TeamDataList.AddRange(new[] { new TeamData(), new TeamData() });
        p.MyOreData.StoveDataList.Add(new StoveData { moneyType = MoneyType.TypeMoney_1 });
        var ore = Screen<UI_Ore>();
        // Each ChanNengType object gets a UILabel for the screen to fill.
        ore.ChanNengType_0.AddComponent<UILabel>();
        ore.ChanNengType_1.AddComponent<UILabel>();
        Add<AddGuardian>("AddGuardian");
        // The stove button points at its own object, is stove 0 and has LimitLv 1.
        var stove = Add<StoveLevelUp>("Stove_0");
        stove.Stove = stove.gameObject;
        stove.gameObject.AddComponent<BoxCollider>();
        stove.StoveIndex = 0;
        stove.LimitLv = 1;
        // Clicking the stove opens its panel, which first shows level 1, before any update
        // arrives.
        UICamera.Notify(stove.gameObject, "OnClick", null);
        Assert.Equal("1", ore.StoveLevel.text);

        // The update brings stove 0 at level 2. The open panel is redrawn with that level, the
        // next level 3, and the 220 and 400000 shown for it.
        var data = new OreData();
        data.StoveDataList.Add(new StoveData { moneyType = MoneyType.TypeMoney_1, Level = 2 });
        Recv(new PK_Ore_UpdateDate_CMD { NewOreData = data });

        Assert.Equal(("2", "3", "220", "400000"), (ore.StoveLevel.text, ore.NextStoveLevel.text, ore.curChanNeng.text, ore.NeedMoney.text));
    }

    [Fact]
    public void VipScreenShowsTheDailyRewardsOfTheVipLevel()
    {
        Tables((new ItemParser(), "ItemInfo"), (new AchievementParser(), "AchievementInfo"));
        // VIP level 1 decides which daily rewards the screen lists.
        p.vipData.Level = 1;
        var reward = On<AchievementItem>(Go("VIP_Reward"));
        // Three pieces, each with a Num and a Name label, one for each of the three rewards
        // expected.
        for (int i = 0; i < 3; i++)
        {
            reward.AchievePiece.Add(Go("Piece_" + i, reward.gameObject));
            Label("Num", reward.AchievePiece[i]);
            Label("Name", reward.AchievePiece[i]);
        }

        Screen<Activity_4>();

        // Each entry is read as name then count. The first name keeps the NGUI colour tag it is
        // drawn with.
        Assert.Equal(new[] { "[00ea2c]小经验丹1", "金币1000", "灵石10" }, reward.AchievePiece.Select(g => g.transform.FindChild("Name").GetComponent<UILabel>().text + g.transform.FindChild("Num").GetComponent<UILabel>().text));
    }

    [Fact]
    public void SnatchResultShowsTheItemAfterOneFightAndEachFightAfterTen()
    {
        // The map of battle 50 is the scene that the snatch button moves to.
        BattleParser.BattleDefInfos[50] = new BattleDef { MapName = "Snatch_Map" };
        LoadingNoticeParser.LoadingNoticeDefInfos.Add("tip");
        Player.Prefabs();
        Click("GoToSnatchScene");
        Assert.Equal("Snatch_Map", GameGlobal.WillChangeScene);

        // Item 3001 is picked as the snatch target, and the one-fight result then shows it.
        Recv(new PK_BattleSnatchSelect_ACK { ItemDefID = 3001 });
        var end = SnatchEnd(Go("UI_Battle").AddComponent<UiCtrl>());
        // One-fight mode: a won finish opens the end screen with the item's name in SnatchWin's
        // Info label.
        GameGlobal.IsSnatchOneTime = true;
        Recv(new PK_BattleSnatchFinish_ACK { bFinish = true, WinNum = 1 });
        Assert.True(end.gameObject.activeSelf);
        Assert.Equal(ItemParser.ItemDefInfos[3001].ItemName, end.SnatchWin.transform.FindChild("Info").GetComponent<UILabel>().text);

        // The row prefab of the ten-fight list, with the four labels each row fills. Each fight in
        // the answer adds one row to SnatchGrid.
        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "SnatchInfoItem");
        foreach (var n in new[] { "IndexLabel", "ExpLabel", "MoneyLabel", "SuccessLabel" }) Label(n, row);
        GameGlobal.isUpdate = false;
        var compose = Go("UI_Compose").AddComponent<UI_Compose>();
        compose.UI_SnatchTenTime = Go("UI_SnatchTenTime", compose.gameObject);
        Go("SnatchList", compose.UI_SnatchTenTime).AddComponent<UIScrollView>();
        Go("SnatchGrid", compose.UI_SnatchTenTime).AddComponent<UIGrid>();
        var info = Label("SnatchEndInfo", compose.UI_SnatchTenTime);
        // Ten-fight mode: WinNum 3 gives three rows and a summary label built from that count.
        GameGlobal.IsSnatchOneTime = false;
        Recv(new PK_BattleSnatchFinish_ACK { bFinish = true, WinNum = 3 });
        Assert.StartsWith("抢夺3次, 第3次抢夺到", info.text);
        Assert.Equal(3, compose.UI_SnatchTenTime.transform.Find("SnatchGrid").childCount);
    }

    [Fact]
    public void ClaimedAchievementIsRedrawnFromTheAnswer()
    {
        // Achievement 7 has no reward items. Before any answer, UpdateItem leaves the row's reward
        // effect showing.
        AchievementParser.AchievementInfos[7] = new AchievementDef { RewardsItemArray = new ItemArrayDef[0] };
        var item = Go("AchievementItem").AddComponent<AchievementItem>();
        item.NameTxt = Label("NameTxt", item.gameObject);
        item.PhaseTxt = Label("PhaseTxt", item.gameObject);
        foreach (var f in new[] { "GetRewardsBtn", "HaveGetReward", "GetRewardEffect", "FinishImage", "GoBtn" })
            typeof(AchievementItem).GetField(f).SetValue(item, Go(f, item.gameObject));
        item.AchievemetId = 7;
        item.UpdateItem();
        Assert.True(item.GetRewardEffect.activeSelf);

        // Clicking claims the reward. The answer lists achievement 7 with a GetRewardsTime, which
        // the row then shows as finished, with the effect off.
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
        // Days 0 to 5 are already signed, so the answer for index 6 completes the seventh day,
        // whose reward is the one under key 7.
        for (int i = 0; i < 6; i++) p.signData.SignList[i] = 1;
        // The repair count label sits under a separate UI_Root object, outside the sign screen.
        var repair = Label("RepairSginNum", Go("UI_Root"));
        var sign = Go("UI_Sign").AddComponent<UI_Sign>();
        sign.RewardItemName = Label("RewardItemName", sign.gameObject);
        sign.RewardMachineName = Label("RewardMachineName", sign.gameObject);
        sign.RewardItemImage = Add<UITexture>("RewardItemImage", sign.gameObject).gameObject;
        sign.RewardMachineImage = Add<UITexture>("RewardMachineImage", sign.gameObject).gameObject;
        sign.RewardUI = Go("RewardUI", sign.gameObject, false);
        // The day button is named "7" and has a collider. It must not read as signed before the
        // answer.
        var day = Go("7", sign.gameObject);
        day.AddComponent<BoxCollider>();
        var btn = day.AddComponent<SignBtn>();
        Assert.False(btn.IsSign);

        Recv(new PK_SignWrite_CMD { DayIndex = 6, RepairSignNum = 2 });

        Assert.Equal((1, 2), (p.signData.SignList[6], p.signData.RepairSignNum));
        Assert.Equal("10", repair.text);
        Assert.True(btn.IsSign);
        // The seventh day's reward panel opens with item 3001's name.
        Assert.True(sign.RewardUI.activeSelf);
        Assert.Equal(ItemParser.ItemDefInfos[3001].ItemName, sign.RewardItemName.text);
    }

    [Fact]
    public void PeachCanBeEatenThenIsEaten()
    {
        // Built inactive, so EatBtn and TimeBg are set before SetActive(true) activates the
        // script, which then starts with the eat button hidden.
        var peach = Go("Activity_2", null, false).AddComponent<Activity_2>();
        peach.EatBtn = Go("EatBtn", peach.gameObject);
        peach.TimeBg = Go("TimeBg", peach.gameObject);
        peach.gameObject.SetActive(true);
        Assert.False(peach.EatBtn.activeSelf);

        // The can-eat command shows the button.
        Recv(new PK_CanEatPeach_CMD());
        Assert.True(peach.EatBtn.activeSelf);

        // Eating, and then the answer, hide the button again and stamp EatPeachTime with the
        // current time, which is allowed a minute of slack.
        peach.gameObject.SendMessage("EatPeach");
        Recv(new PK_EatPeach_CMD());
        Assert.False(peach.EatBtn.activeSelf);
        Assert.True(DateTime.Now - p.activityData.EatPeachTime < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void MoneyTreeAnswerKeepsTheTimeAndShowsTheEnd()
    {
        // Built inactive like the peach screen, so its fields exist before activation.
        var tree = Go("Activity_11", null, false).AddComponent<Activity_11>();
        tree.StartButton = Go("StartButton", tree.gameObject);
        tree.CountDown = Go("CountDown", tree.gameObject);
        tree.TotalText = Label("TotalText", tree.gameObject);
        tree.RewardText = Label("RewardText", tree.gameObject);
        tree.gameObject.SetActive(true);
        var time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);

        // With no plays yet, both totals read zero. The plant time is stored converted from UTC to
        // local time, 11:04:05 under the test's UTC+8 zone.
        Recv(new PK_PlayTree_CMD { PlayTreeNum = 0, PlanTreeTime = time });

        Assert.Equal(time.ToLocalTime(), p.activityData.PlanTreeTime);
        Assert.Equal(("点击次数：0", "获得银币奖励：0"), (tree.TotalText.text, tree.RewardText.text));
    }

    [Fact]
    public void ActivityCardAnswerRestartsTheTimerAndShowsTheCard()
    {
        var act = Go("Activity_5").AddComponent<Activity_5>();
        act.TimeText = Label("TimeText", act.gameObject);
        act.ListLabel = Label("ListLabel", act.gameObject);
        act.ConfirmCardReward = Go("ConfirmCardReward", act.gameObject, false);
        // With no card time on record, the timer shows its free-draw text.
        Recv(new PK_CardTime_RankingList_CMD());
        Assert.Equal("可免费抽取神将", act.TimeText.text);

        // A card taken just now: after one frame the countdown reads just under 24 hours, 23:59
        // and some seconds, so the next free draw comes a day after GetCardTime.
        Recv(new PK_Activity_GetCard_CMD { GetCardTime = DateTime.UtcNow });
        Engine.RunFrame();
        Assert.StartsWith("23:59:", act.TimeText.text);
        Assert.EndsWith("后可免费抽将", act.TimeText.text);

        // The card answer then opens the reward confirm panel.
        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { Card(CardPlayType.Item, 3001) } });
        Assert.True(act.ConfirmCardReward.activeSelf);
    }

    [Fact]
    public void GrowthPlanAnswerShowsItBought()
    {
        Tables((new AchievementParser(), "AchievementInfo"));
        // The AchievementItem prefab gets one piece with Num and Name labels. The plan screen
        // builds its rows from this prefab.
        var row = On<AchievementItem>(Engine.NewPrefab(GameGlobal.GameUIPath + "AchievementItem"));
        row.AchievePiece.Add(Go("Piece", row.gameObject));
        Label("Num", row.AchievePiece[0]);
        Label("Name", row.AchievePiece[0]);
        var plan = Go("Activity_1", null, false).AddComponent<Activity_1>();
        plan.AchievementOffset = Go("AchievementOffset", plan.gameObject);
        plan.AchievementOffset.AddComponent<UIGrid>();
        plan.Money = Go("Money", plan.gameObject);
        Label("MoneyLabel", plan.Money);
        plan.BuyBtn = Go("BuyBtn", plan.gameObject);
        var buy = Label("BuyLabel", plan.BuyBtn);
        // Activating the screen lists three growth plan rows and shows the buy text while nothing
        // is bought.
        plan.gameObject.SetActive(true);
        Assert.Equal("购买", buy.text);
        Assert.Equal(new[] { "成长计划1", "成长计划2", "成长计划3" }, plan.AchievementOffset.GetComponentsInChildren<AchievementItem>().Select(i => i.NameTxt.text));

        var info = new AchievementBaseInfo();
        // One growth plan is recorded in the achievement counts. Then comes a buy time in UTC,
        // which must be stored as local time.
        info.AchievementNum[(int)AchievementLimitType.AL_GROWTH] = 1;
        Recv(new PK_UpdateAchievement_CMD { BaseInfo = info });
        var time = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
        Recv(new PK_PlanLevelBuy_CMD { Plan_BuyTime = time });

        Assert.Equal(time.ToLocalTime(), p.activityData.Plan_BuyTime);
        Assert.Equal("已购买", buy.text);
        // Once the plan is bought, the label changes and the price is hidden.
        Assert.False(plan.Money.activeSelf);
    }

    [Fact]
    public void RenameAnswerRedrawsTheCityHeader()
    {
        Player.Prefabs();
        Tables((new ExpParser(), "ExpInfo"));
        p.MachineDataList[0].name = "Old";
        // The city header reads the first machine's name and level.
        p.MachineDataList[0].Level = 30;
        // The city screen is made from its prefab, and its name label wraps the name in a colour
        // tag.
        Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_City"));
        Assert.Equal("[ffffff]Old", GameObject.Find("MachineName").GetComponent<UILabel>().text);

        // The rename answer redraws both the name label and the role info line with the new name.
        Recv(new PK_ChangeName_ACK { ChangeName = "New" });

        Assert.Equal("[ffffff]New", GameObject.Find("MachineName").GetComponent<UILabel>().text);
        Assert.StartsWith("主角:[ffffff]New", GameObject.Find("RoleInfoMessage").GetComponent<UILabel>().text);
    }
}
