/*
 * Wires each server packet type to a handler and runs some player commands locally. RegRecvFuncs
 * calls Reg once per packet class, and Reg records the class under its type number in PackTypes
 * and registers a casting callback with PackTool.recvFunc. OnRecvPacket later looks that number
 * up, deserializes the JSON body into the recorded class and dispatches it, so RegRecvFuncs must
 * run before the first packet arrives. Handlers write server results into Hero.playerData and
 * GameGlobal, then refresh only the screens that currently exist, through the UI helper. The
 * public *_CMD methods change local player data directly and return whether the change was
 * applied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Robot;
using Common;
using Newtonsoft.Json;
using Object = UnityEngine.Object;

/// <summary>
/// 客户端接收: 服务器回包写入Hero.playerData与GameGlobal; *_CMD(pk)在本地执行同样的命令
/// </summary>
public static class Game_RecvState
{
    /// <summary>
    /// Maps a packet type number to the class its JSON body is read into. Only Reg fills it and
    /// only OnRecvPacket reads it. If two classes report the same number, the one registered later
    /// wins.
    /// </summary>
    static Dictionary<short, Type> PackTypes = new Dictionary<short, Type>();

    /// <summary>
    /// A throwaway instance is needed because the type number is set on an instance by
    /// PackTool.SetPackType. That number keys both PackTypes and the receive callback. The callback
    /// casts the generic packet back to T, which holds because OnRecvPacket deserializes into the
    /// class stored under the same number.
    /// </summary>
    static void Reg<T>(Action<T> func) where T : IPacket, new()
    {
        T pk = new T();
        PackTool.SetPackType(pk);
        PackTypes[pk.type] = typeof(T);
        PackTool.recvFunc.RegRecvFunc(pk.type, p => func((T)p));
    }

    // 界面打开时刷新
    static void UI<T>(Action<T> func) where T : Object
    {
        // FindObjectOfType returns null when no active instance exists, so a closed screen is
        // skipped while the handler's data changes still happen.
        T ui = Object.FindObjectOfType<T>();
        if (ui != null)
        {
            func(ui);
        }
    }

    /// <summary>
    /// Each line pairs one packet class with its handler. The regions only group them, and order
    /// between lines does not matter.
    /// </summary>
    public static void RegRecvFuncs()
    {
        #region 账号
        // The battle type is reset to Login before the Login scene is loaded.
        Reg<PK_Kick>(pk => { GameGlobal.Remind(pk.reason); GameGlobal.EnterBattleType = GameGlobal.BattleType.Login; GameGlobal.LoadLevel("Login"); });
        Reg<PK_ErrorCMD>(pk => GameGlobal.Remind(pk.ErrorStr));
        // 注册成功先播放表演(战斗100), 跳过后回到创建角色
        Reg<PK_Reg_1_ACK>(pk => { if (Ok(pk.message)) { PlayerPrefs.SetString("username", pk.username); GameGlobal.EnterBattleID = 100; GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE; GameGlobal.GoBattle(); } });
        // On success this logs in at once with the username saved to PlayerPrefs by the first
        // registration step. The answer then arrives as PK_Login_ACK and goes through Login.
        Reg<PK_Reg_2_ACK>(pk => { if (Ok(pk.message)) Global.Send(new PK_Login_SYN() { username = PlayerPrefs.GetString("username") }); });
        // Login and relogin answers share one path. A non-empty message stops it before any player
        // data is replaced.
        Reg<PK_Login_ACK>(pk => Login(pk.message, pk.playerData));
        Reg<PK_ReLogin_ACK>(pk => Login(pk.message, pk.playerData));
        // Replaces the whole player data object with the server's copy.
        Reg<PK_GM_ACK>(pk => Hero.playerData = pk.playerData);
        // Item and machine packets append to the current player data one at a time.
        // PK_EndLoadPlayerData_CMD only raises IsLoadComplete.
        Reg<PK_LoadItem_CMD>(pk => AddItem(pk.AddItemData));
        Reg<PK_LoadMachine_CMD>(pk => Hero.playerData.MachineDataList.Add(pk.AddMachineData));
        Reg<PK_EndLoadPlayerData_CMD>(pk => GameGlobal.IsLoadComplete = true);
        Reg<PK_AddVIT_CMD>(pk => { Hero.playerData.VIT = pk.CurVIT; UI<UI_MainCity>(ui => ui.UpdateVit()); });
        // The new name is written into the machine list by GlobalFunc.ChangeMachineName. After
        // that, the main city's OnEnable is called directly and the role info panel is opened
        // again.
        Reg<PK_ChangeName_ACK>(pk => { GlobalFunc.ChangeMachineName(Hero.playerData.MachineDataList, pk.ChangeName); UI<UI_MainCity>(ui => { ui.OnEnable(); ui.LookRoleInfo(); }); });
        // The pushed update and the selection answer both go through SetAchievement, which
        // converts times before storing.
        Reg<PK_UpdateAchievement_CMD>(pk => SetAchievement(pk.BaseInfo));
        Reg<PK_SelectAchievement_ACK>(pk => SetAchievement(pk.data));
        #endregion
        #region 道具
        Reg<PK_MoneyChange_CMD>(pk => GameGlobal.MoneyChange(pk.ChangeMoney.ToArray()));
        // Steps run in this order: items go into their bags, then into the result list when in a
        // stage battle, then into the open give popup, and last the open bag page is reloaded from
        // the updated bags.
        Reg<PK_ItemGive_CMD>(pk => { pk.ItemList.ForEach(AddItem); BattleReward(pk.ItemList); UI<UI_ItemGive>(ui => { ui.ItemDatas.AddRange(pk.ItemList); ui.StartUpdateItemEffect(); }); ReloadBag(); });
        Reg<PK_ItemLose_CMD>(ItemLose_CMD);
        // A new machine joins the machine list at once and is also shown in the give popup when
        // that popup is open.
        Reg<PK_GivePlayer_CMD>(pk => { Hero.playerData.MachineDataList.Add(pk.newMachineData); UI<UI_ItemGive>(ui => { ui.MachineDataList.Add(pk.newMachineData); ui.StartUpdateItemEffect(); }); });
        Reg<PK_ItemCompose_ACK>(ItemCompose_ACK);
        Reg<PK_ItemInlay_ACK>(ItemInlay_ACK);
        // First smelt step: the server's preview item is shown and the start button is swapped for
        // the confirm button. ItemSmeltUpFinish_CMD swaps them back.
        Reg<PK_ItemSmeltUp_CMD>(pk => UI<EquiptmentItemSmelt>(ui => { ui.newItemData = pk.SmeltUpItem; ui.UpdateItem(); ui.StartSmelt.SetActive(false); ui.ConfirmSmelt.SetActive(true); }));
        Reg<PK_ItemSmeltUpFinish_CMD>(ItemSmeltUpFinish_CMD);
        Reg<PK_Buy_ACK>(Buy_ACK);
        // Server times are converted with ToLocalTime before they are stored. The activity packets
        // below follow the same pattern.
        Reg<PK_UpdateMonthCardTime_CMD>(pk => { Hero.playerData.activityData.MonthCard_BuyTime = pk.MonthCard_BuyTime.ToLocalTime(); UI<UI_Shop>(ui => ui.UpdateShop()); });
        Reg<PK_CardGet_ACK>(CardGet_ACK);
        #endregion
        #region 战斗
        Reg<PK_BattleFinish_ACK>(BattleFinish_ACK);
        Reg<PK_BattleFinish_Quick_ACK>(BattleFinish_Quick_ACK);
        Reg<PK_BattleEnter_ACK>(BattleEnter_ACK);
        // SnatchComposeID keeps the contested item for later requests. Both candidate teams, with
        // their positions, owners and power, go to the compose screen.
        Reg<PK_BattleSnatchSelect_ACK>(pk => { GameGlobal.SnatchComposeID = pk.ItemDefID; UI<UI_Compose>(ui => ui.OpenTeamList(pk.UserMachineList_1, pk.UserMachineList_2, pk.OtherMachinePosList_1, pk.OtherMachinePosList_2,
            pk.TargetUserID_1, pk.TargetUserID_2, pk.AttackPower_1, pk.AttackPower_2)); });
        Reg<PK_BattleSnatchFinish_ACK>(BattleSnatchFinish_ACK);
        // Both offline PVP answers end in GoPVP. The first also stores the opponent's name, the
        // second the sport ID of the chosen opponent.
        Reg<PK_PVP_UnLine_ACK>(pk => { GameGlobal.OtherPlayerName = pk.OtherPlayerName; GoPVP(pk.OtherMachineDataList, pk.OtherMachinePosList); });
        Reg<PK_PVP_UnLineSports_BattleBegin_ACK>(pk => { GameGlobal.SportID = pk.SportID; GoPVP(pk.OtherMachineDataList, pk.OtherMachinePosList); });
        Reg<PK_PVP_UnLineSports_BattleFinish_ACK>(pk => GameGlobal.SelfSportID = pk.NewSportID);
        Reg<PK_SelectUnLineSports_ACK>(pk => { GameGlobal.SelfSportID = pk.SportID; GameGlobal.UnLineSportsDataList = pk.UnLineSportsDataList; UI<UI_PvpUnline>(ui => ui.UpdateOtherTeam()); });
        Reg<PK_ChangeSelectTeam_ACK>(pk => Hero.playerData.TeamManager.ChangeSelectTeam(pk.TeamID));
        // Removes every team with that ID. An unknown ID removes nothing.
        Reg<PK_DismissTeam_ACK>(pk => Hero.playerData.TeamManager.TeamDataList.RemoveAll(t => t.TeamID == pk.TeamID));
        // The ore data is converted to local time before it replaces MyOreData. If the stove
        // level-up panel is showing, the StoveLevelUp whose StoveIndex matches
        // GameGlobal.StoveIndex is sent OnClick again through SendMessage.
        Reg<PK_Ore_UpdateDate_CMD>(pk => { pk.NewOreData.ToLocalTime(); Hero.playerData.MyOreData = pk.NewOreData; UI<UI_Ore>(ui => { ui.UpdateItem(); if (ui.StoveLevelUp.activeSelf) foreach (StoveLevelUp s in Object.FindObjectsOfType<StoveLevelUp>()) if (s.StoveIndex == GameGlobal.StoveIndex) s.gameObject.SendMessage("OnClick"); }); });
        Reg<PK_Ore_SelectOther_ACK>(Ore_SelectOther_ACK);
        Reg<PK_Ore_SnatchCheck_CMD>(Ore_SnatchCheck_CMD);
        #endregion
        #region 社交
        Reg<PK_Chat>(pk => { GameGlobal.NowChatList.Add(pk.item); GameGlobal.UpdateChatString(true); });
        // A full list replaces NowChatList, while a single PK_Chat line is appended. IsAuto is
        // passed through to UpdateChatString.
        Reg<PK_ChatList>(pk => { GameGlobal.NowChatList = pk.ChatList; GameGlobal.UpdateChatString(pk.IsAuto); });
        Reg<PK_RankingSelect_CMD>(RankingSelect_CMD);
        Reg<PK_GuildCreate_ACK>(pk => { Hero.playerData.GuildID = pk.GuildID; Hero.MyGuildData = pk.guildData; });
        Reg<PK_GuildSelect_ACK>(pk => { Hero.MyGuildData = pk.guildData; UI<UI_Guild>(ui => ui.UpdateGuildInfo()); });
        Reg<PK_GuildSerch_CMD>(pk => { GameGlobal.GuildList = pk.GuildList; UI<UI_GuildList>(ui => ui.UpdateGuildList()); });
        Reg<PK_SelectFriend_ACK>(pk => { Hero.playerData.MyFriendList = pk.info; UI<UI_Friend>(ui => ui.OpenFriend()); });
        Reg<PK_SelectFriendCenter_ACK>(pk => { Hero.MyFriendCenterList = pk.info; UI<UI_Friend>(ui => ui.ShowFriendItems()); });
        // The reply's contents are not read. GameGlobal.AddFriend runs only when the friend screen
        // exists.
        Reg<PK_SerchFriend_ACK>(pk => UI<UI_Friend>(ui => GameGlobal.AddFriend()));
        Reg<PK_SelectMail_ACK>(SelectMail_ACK);
        // The joining member is appended to the cached guild, and this player's GuildID is set to
        // JoinGuildID.
        Reg<PK_GuildJoinMember_CMD>(pk => { Hero.playerData.GuildID = pk.JoinGuildID; Hero.MyGuildData.MemberList.Add(pk.JoinMemberData); GameGlobal.UpdateMemberList(); });
        // GetMember's result is used directly, so the member must already be in the cached guild.
        Reg<PK_GuildChangeMemberType_CMD>(pk => { Hero.MyGuildData.GetMember(pk.OtherUserID).memberType = pk.ChangeType; GameGlobal.UpdateMemberList(); });
        Reg<PK_GuildExit_CMD>(pk => GuildMemberLeave(pk.ExitUserID));
        Reg<PK_GuildKickMember_CMD>(pk => GuildMemberLeave(pk.KickUserID));
        // GuildID 0 means no guild. The cached Hero.MyGuildData is left as it was.
        Reg<PK_GuildDismiss_CMD>(pk => Hero.playerData.GuildID = 0);
        #endregion
        #region 活动
        Reg<PK_GetSecretShop_ACK>(pk => { Hero.playerData.activityData.SecretShopTime = pk.SecretShopTime.ToLocalTime(); GameGlobal.CurrSecretShopIndexs = pk.ShopIndexList; UI<Activity_6>(ui => ui.UpdateSecretShop()); });
        Reg<PK_CardTime_RankingList_CMD>(pk => UI<Activity_5>(ui => { ui.StringList = pk.RankingList; ui.UpdateList(); }));
        // Activity bonus values are stored in GlobalDefine statics, so every reader of those
        // fields sees the new numbers.
        Reg<PK_Activity_GetExpMoneyVIT_AddNum_CMD>(pk =>
        {
            GlobalDefine.Exp_Add = pk.Exp_Add;
            GlobalDefine.Money_Add = pk.Money_Add;
            GlobalDefine.VIT_Add = pk.VIT_Add;
            UI<Activity_3>(ui => ui.UpdateFuLi());
        });
        Reg<PK_SignWrite_CMD>(SignWrite_CMD);
        Reg<PK_CanEatPeach_CMD>(pk => UI<Activity_2>(ui => { ui.EatBtn.SetActive(true); ui.TimeBg.SetActive(false); }));
        // The eat time comes from the local clock, not from a server value like the other activity
        // times here.
        Reg<PK_EatPeach_CMD>(pk => { Hero.playerData.activityData.EatPeachTime = DateTime.Now; UI<Activity_2>(ui => { ui.EatBtn.SetActive(false); ui.TimeBg.SetActive(true); }); });
        Reg<PK_PlayTree_CMD>(pk => { Hero.playerData.activityData.PlanTreeTime = pk.PlanTreeTime.ToLocalTime(); UI<Activity_11>(ui => ui.UpdateEnd()); });
        Reg<PK_Activity_GetCard_CMD>(pk => { Hero.playerData.activityData.GetCardTime = pk.GetCardTime.ToLocalTime(); UI<Activity_5>(ui => ui.UpdateTime()); });
        Reg<PK_PlanLevelBuy_CMD>(pk => { Hero.playerData.activityData.Plan_BuyTime = pk.Plan_BuyTime.ToLocalTime(); UI<Activity_1>(ui => ui.UpdateAchievement_GrowUp()); });
        #endregion
    }

    /// <summary>
    /// Any reply, registered or not, first removes the sending indicator. The type number from the
    /// envelope then overwrites whatever the body held, so CallRecvFunc dispatches on the same key
    /// that PackTypes was searched with.
    /// </summary>
    public static void OnRecvPacket(PK_JsonPack pack)
    {
        GameGlobal.DestorySendingUI();
        Type t;
        if (!PackTypes.TryGetValue(pack.type, out t))
        {
            return;
        }
        IPacket pk = (IPacket)JsonConvert.DeserializeObject(pack.JsonStr, t);
        pk.type = pack.type;
        PackTool.recvFunc.CallRecvFunc(pk);
    }

    // 服务器的message非空即失败，弹出提示
    static bool Ok(string message)
    {
        // The comparison is with string.Empty, so a null message also counts as failure and is
        // handed to Remind.
        if (message != string.Empty)
        {
            GameGlobal.Remind(message);
            return false;
        }
        return true;
    }

    static void Login(string message, PlayerData data)
    {
        if (!Ok(message))
        {
            return;
        }
        // Order: activity times are converted before the data becomes Hero.playerData. UserID is
        // taken from the same object, and only then is the city scene entered.
        data.activityData.ToLocalTime();
        Hero.playerData = data;
        Global.UserID = data._id;
        GameGlobal.IsExhibition = false;
        GameGlobal.GoRoomCity();
    }

    // 碎片进碎片背包，其余进道具背包
    static BagData_Item BagOf(int DefId)
    {
        ItemDef def;
        // A piece is any type from Piece_Machine through Piece_BookMagic in enum order. A DefId
        // missing from ItemDefInfos goes to the normal bag.
        if (ItemParser.ItemDefInfos.TryGetValue(DefId, out def) && def.itemType >= ItemType.Piece_Machine && def.itemType <= ItemType.Piece_BookMagic)
        {
            return Hero.playerData.InventoryBag_PieceItem;
        }
        return Hero.playerData.InventoryBag;
    }

    static void AddItem(ItemData item)
    {
        // Appends the item as a new slot. It is not merged into an existing stack with the same
        // DefId.
        BagOf(item.DefId).items.Add(item);
    }

    static void SetAchievement(AchievementBaseInfo info)
    {
        info.ToLocalTime();
        Hero.playerData.MyAchevementInfo = info;
        GameGlobal.UpdateAchieveList();
        // 领取后重画所点的成就项
        if (GameGlobal.curAchievementItem != null)
        {
            GameGlobal.curAchievementItem.UpdateItem();
        }
    }

    // 卖出、使用、消耗的道具: 播放失去提示，刷新背包
    static void ItemLose_CMD(PK_ItemLose_CMD pk)
    {
        // ItemID is used as the definition ID both to choose the bag and to deduct. DelItemByCode
        // leaves an entry untouched when the bag holds fewer than ItemNum.
        pk.ItemList.ForEach(i => BagOf(i.ItemID).DelItemByCode(i.ItemID, i.ItemNum));
        GameGlobal.UpdateCurrShowItemDefIDs();
        GameGlobal.UpdateBag = true;
        UI<UI_ItemGive>(ui => { ui.ItemArrayDefs.AddRange(pk.ItemList); ui.StartUpdateItemEffect(); });
        ReloadBag();
    }

    // 背包打开时按当前页签重新加载本页(同LoadMoreEvent)
    static void ReloadBag()
    {
        UI<UI_Bag>(ui =>
        {
            // The bag is reloaded from page 0. An empty SelectItemTypeList means the
            // sellable-items view, otherwise the selected types are loaded.
            GameGlobal.DoSomethingBeforeLoadMore(0, true);
            if (GameGlobal.SelectItemTypeList.Count == 0)
            {
                GameGlobal.LoadCouldSellItem(false);
            }
            else
            {
                GameGlobal.LoadInventoryBag(GameGlobal.SelectItemTypeList, false);
            }
        });
    }

    static void ItemCompose_ACK(PK_ItemCompose_ACK pk)
    {
        List<MachineData> list = Hero.playerData.MachineDataList;
        // An index inside the list replaces that slot. Any other index, such as -1, appends the
        // new machine unless its MachineDefID is 0. For example, with 3 machines index 1 is
        // overwritten, while -1 with a nonzero definition adds a fourth.
        if (pk.MachineIndex >= 0 && pk.MachineIndex < list.Count)
        {
            list[pk.MachineIndex] = pk.newMachineData;
        }
        else if (pk.newMachineData.MachineDefID != 0)
        {
            list.Add(pk.newMachineData);
        }
        UI<UI_Compose>(ui => ui.OpenCurrCompose());
        ReloadBag();
        // 招募列表打开时重新加载本页(同LoadMoreMachineBag)
        UI<EnableEvent>(ui => { if (ui.EventName == "OpenRecruitMachineList") { GameGlobal.DoSomethingBeforeLoadMore(0, true); GameGlobal.LoadMachineShardItem(false); } });
    }

    // 洗练确认后的最终数值写回道具
    static void ItemSmeltUpFinish_CMD(PK_ItemSmeltUpFinish_CMD pk)
    {
        ItemData item = GameGlobal.GetItemData(pk.MachineIndex, pk.ItemIndex);
        // The value is written back only when the server confirms IsOK and the item still exists.
        // Either way the buttons return to the start state.
        if (pk.IsOK && item != null)
        {
            item.SmeltUpNum = pk.SmeltUpItem.SmeltUpNum;
        }
        UI<EquiptmentItemSmelt>(ui => { ui.StartSmelt.SetActive(true); ui.ConfirmSmelt.SetActive(false); ui.UpdateItem(); });
    }

    // 记录每日购买次数，刷新打开的商店
    static void Buy_ACK(PK_Buy_ACK pk)
    {
        List<ShopDef> list;
        // The shop's rows are found by ShopIndex and the bought row by BuyItemIndex, whose DefId
        // is counted for achievements. An unknown shop index skips the count but still refreshes
        // the screens.
        if (ShopParser.ShopDefInfos.TryGetValue(pk.ShopIndex, out list))
        {
            Hero.playerData.MyAchevementInfo.AddShopItemNum(list[pk.BuyItemIndex].DefId);
        }
        UI<UI_Shop>(ui => ui.UpdateShop());
        UI<Activity_6>(ui => ui.UpdateMoney());
        GameGlobal.UpdateGuildShop(false);
    }

    static void ItemInlay_ACK(PK_ItemInlay_ACK pk)
    {
        ItemData item = GameGlobal.GetItemData(pk.MachineIndex, pk.ItemIndex);
        // A missing target stops everything before the bag changes. Otherwise the gem ID is added
        // to the inlay list, one unit of it leaves the normal bag, and any items the server
        // returns are added back.
        if (item == null)
        {
            return;
        }
        item.InlayList.Add(pk.InlayItemID);
        Hero.playerData.InventoryBag.DelItemByCode(pk.InlayItemID, 1);
        pk.ItemList.ForEach(AddItem);
        GameGlobal.UpdateItemInlay();
    }

    static void CardGet_ACK(PK_CardGet_ACK pk)
    {
        // Flags set before the draw choose which screen turns the cards over. IsSnatchCard is
        // checked first, then isOneTimeCard, and otherwise the ten-card view is updated.
        GameGlobal.newCardPlayData = pk.CardPlayData_FinishList;
        // 活动抽将
        UI<Activity_5>(ui => ui.UpdateRoleCard());
        if (GameGlobal.IsSnatchCard)
        {
            // 连续抢夺在合成界面翻牌，单次抢夺与下线PVP胜利在战斗结算界面翻牌
            UI<UI_Compose>(ui => ui.UpdateSnatchCardItem());
            UI<UI_SnatchEnd>(ui => ui.GoToUpdateCard());
        }
        else if (GameGlobal.isOneTimeCard)
        {
            UI<UI_Card>(ui => ui.AllSelectCardItems.ForEach(c => c.UpdateSelectCard()));
        }
        else
        {
            UI<UI_Card>(ui => ui.UpdateTenCard());
        }
    }

    // 关卡战斗中获得的道具在结算界面显示
    static void BattleReward(List<ItemData> ItemList)
    {
        // Only stage battles outside testing collect items for the result screen. The caller has
        // already put the items into the bags.
        if (GameGlobal.EnterBattleType == GameGlobal.BattleType.PVE && !GameGlobal.IsGoTestingBattle)
        {
            GameGlobal.BattleRewardItem.AddRange(ItemList);
        }
    }

    // 战斗结算: 试炼记下最高波数; 关卡记下星数, 开放下一关, 显示胜利与奖励
    static void BattleFinish_ACK(PK_BattleFinish_ACK pk)
    {
        GameGlobal.newMachineData = pk.GiveMachine;
        BattleData data = Hero.playerData.battleData;
        // Testing battles store only the returned wave count and open the testing end panel. The
        // stage bookkeeping below is skipped.
        if (GameGlobal.IsGoTestingBattle)
        {
            data.BattleTestingNum = pk.BattleTestingNum;
            UI<UiCtrl>(ui => ui.TeingEndUI.SetActive(true));
            return;
        }
        int star;
        // TryGetValue leaves star at 0 for a stage with no record, which also sets IsFirstPast.
        // Stored stars never drop: a stored 3 and a new 2 keeps 3, and a first clear with 2 stores
        // 2.
        GameGlobal.IsFirstPast = !data.BattleList.TryGetValue(pk.BattleID, out star);
        data.BattleList[pk.BattleID] = Mathf.Max(star, GameGlobal.BattleStarNum);
        BattleDef def;
        // The next stage is opened once. NextBattleID 0 adds nothing, and an ID already in the
        // list is not added twice.
        if (BattleParser.BattleDefInfos.TryGetValue(pk.BattleID, out def) && def.NextBattleID != 0 && !data.CanAttackBattleIDList.Contains(def.NextBattleID))
        {
            data.CanAttackBattleIDList.Add(def.NextBattleID);
        }
        GameGlobal.AddMachineID = pk.GiveMachine.MachineDefID;
        UI<UiCtrl>(ui => ui.ShowWinUIEffect(pk.BattleID));
    }

    // 扫荡结算: 显示扫荡奖励(道具由PK_ItemGive_CMD放入背包), 之后的道具提示照常显示
    static void BattleFinish_Quick_ACK(PK_BattleFinish_Quick_ACK pk)
    {
        // The ID and count lists stay index-aligned. Each item's total comes from SameItemReward
        // over the whole list, and only positive totals are listed. DifferentItemIDList is cleared
        // before the loop that calls it.
        GameGlobal.isSaoDang = false;
        GameGlobal.BattleRewardItem.AddRange(pk.ItemList);
        List<int> ItemIDList = new List<int>();
        List<int> ItemNumList = new List<int>();
        GameGlobal.DifferentItemIDList.Clear();
        foreach (ItemData item in pk.ItemList)
        {
            int num = GameGlobal.SameItemReward(item.DefId, pk.ItemList);
            if (num > 0)
            {
                ItemIDList.Add(item.DefId);
                ItemNumList.Add(num);
            }
        }
        UI<RewardSaoDangItem>(ui => GameGlobal.SetSaoDangRewardUI(ui.gameObject, ItemIDList, ItemNumList));
        UI<UiCtrl>(ui => ui.UpdateSaoDangReward());
    }

    static void GoPVP(List<MachineData> MachineList, List<int> PosList)
    {
        // Offline PVP always uses battle 1's map. If battle 1 is missing from BattleDefInfos, the
        // opponent data and flags are still set but no scene loads.
        GameGlobal.OtherMachineDataList = MachineList;
        GameGlobal.OtherMachinePosList = PosList;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVP_UnLine;
        GameGlobal.IsVsOtherPlayer = true;
        GameGlobal.EnterBattleID = 1; // 竞技场: 战斗1的地图
        if (BattleParser.BattleDefInfos.ContainsKey(1))
        {
            GameGlobal.LoadLevel(BattleParser.BattleDefInfos[1].MapName);
        }
    }

    static void BattleEnter_ACK(PK_BattleEnter_ACK pk)
    {
        // Only stores the opponent's details. Unlike GoPVP, it loads no scene.
        GameGlobal.OtherPlayerName = pk.OtherPlayerName;
        GameGlobal.OtherTeamName = pk.OtherTeamName;
        GameGlobal.OtherWinNum = pk.WinNum;
        GameGlobal.OtherLoseNum = pk.LoseNum;
        GameGlobal.OtherWinScore = pk.WinScore;
        GameGlobal.OtherMachineDataList = pk.OtherMachineDataList;
        GameGlobal.OtherMachinePosList = pk.OtherMachinePosList;
    }

    static void Ore_SelectOther_ACK(PK_Ore_SelectOther_ACK pk)
    {
        GameGlobal.OtherPlayerName = pk.PlayerName;
        GameGlobal.OtherMachineDataList = pk.OtherMachineDataList;
        GameGlobal.OtherMachinePosList = pk.OtherMachinePosList;
        // The three snatch amounts are kept in the order the packet's fields name them: 1, 3, then
        // 4.
        GameGlobal.OreRewardMoney = new int[] { pk.SnatchMoney_1, pk.SnatchMoney_3, pk.SnatchMoney_4 };
    }

    // 单次抢夺在战斗场景打开结算界面，十次抢夺在合成界面列出每次结果
    static void BattleSnatchFinish_ACK(PK_BattleSnatchFinish_ACK pk)
    {
        // bFinish is stored as the win flag before either result screen reads it.
        GameGlobal.IsSnatchWin = pk.bFinish;
        if (GameGlobal.IsSnatchOneTime)
        {
            UI<UiCtrl>(ctrl => { ctrl.UI_SnatchEndUI.SetActive(true); ctrl.UI_SnatchEndUI.GetComponent<UI_SnatchEnd>().UpdateSnatchEndUI(); });
        }
        else
        {
            UI<UI_Compose>(ui => { ui.SnatchNum = pk.WinNum; ui.OpenSnatchTenTimeUI(); });
        }
    }

    // 可以战斗: 在矿洞场景里与Ore_SelectOther_ACK查到的对手开战
    static void Ore_SnatchCheck_CMD(PK_Ore_SnatchCheck_CMD pk)
    {
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVP_Ore;
        GameGlobal.IsVsOtherPlayer = true;
        // 每场战斗开始时的重置, 同GameCtrl里其他战斗的开始
        GameGlobal.IsSkipBattleEnd = GameGlobal.IsLose = GameGlobal.IsWin = GameGlobal.IsSkipBattle = GameGlobal.IsGoTestingBattle = GameGlobal.IsUseMagicSkill = false;
        GameGlobal.BattleRound = GameGlobal.SkipRound = 0;
        // SkipBattleId starts at GlobalDefine.BattleTestingBeginID, as in a fresh battle.
        GameGlobal.SkipBattleId = GlobalDefine.BattleTestingBeginID;
        GameGlobal.AllMachineList.Clear();
        GameGlobal.AllMachineListTest.Clear();
        // If no GameCtrl exists, nothing starts, although the flags above are already reset.
        UI<GameCtrl>(ctrl => { ctrl.ResetBattleInfo(); ctrl.LoadAllBundleFinish("UnLinePVP"); });
    }

    // 服务器发回签到的日子与补签次数
    static void SignWrite_CMD(PK_SignWrite_CMD pk)
    {
        SignData sign = Hero.playerData.signData;
        // The day at DayIndex is marked 1 in SignList, and RepairSignNum replaces the stored
        // count.
        sign.SignList[pk.DayIndex] = 1;
        sign.RepairSignNum = pk.RepairSignNum;
        GameGlobal.UpdateSignBeginIndex();
        // Only active SignBtn objects are found and refreshed.
        foreach (SignBtn btn in Object.FindObjectsOfType<SignBtn>())
        {
            btn.OnEnable();
        }
        // SendMessage runs OnEnable on every component of the sign screen's object, not only on
        // UI_Sign.
        UI<UI_Sign>(ui => { ui.gameObject.SendMessage("OnEnable"); ui.UpdateShowSignRewardInfo(); });
        UI<UI_MainCity>(ui => ui.UpdateCurrItems());
    }

    static void RankingSelect_CMD(PK_RankingSelect_CMD pk)
    {
        // CurrRankingList指向所选的排行榜
        if (pk.RankingSelectID != GameGlobal.SelectId)
        {
            // An answer for a list other than the one selected now (SelectId) is dropped. A late
            // reply therefore never replaces the list being shown.
            return;
        }
        // Clear and AddRange keep the same list object, so holders of CurrRankingList see the new
        // rows.
        GameGlobal.CurrRankingList.Clear();
        GameGlobal.CurrRankingList.AddRange(pk.RankingDataList);
        UI<UI_Ranking>(ui => ui.UpdateRankingList());
    }

    // 领取或删除邮件后服务器发回邮件列表: 刷新领取的那一行(GetMail记下的)，否则重建列表
    static void SelectMail_ACK(PK_SelectMail_ACK pk)
    {
        Hero.playerData.MyMailList = pk.info;
        if (GameGlobal.SelectMailItem != null)
        {
            GameGlobal.SelectMailItem.GetComponent<MailItem>().UpdateItem(true);
            // Cleared after use, so the next reply with no clicked row rebuilds the whole list.
            GameGlobal.SelectMailItem = null;
        }
        else
        {
            UI<UI_Mail>(ui => ui.UpdateMail());
        }
        UI<UI_MainCity>(ui => ui.UpdateMail());
    }

    // 成员退出或被踢: 自己离开时不再有公会
    static void GuildMemberLeave(int UserID)
    {
        Hero.MyGuildData.Remove(UserID);
        // Only this player's own leave clears GuildID. Another member leaving just shrinks the
        // cached list.
        if (UserID == Hero.playerData._id)
        {
            Hero.playerData.GuildID = 0;
        }
        GameGlobal.UpdateMemberList();
        UI<UI_Guild>(ui => ui.UpdateGuildInfo());
    }

    #region 本地命令
    /// <summary>
    /// Level of the machine at index 0, the player's own. An empty machine list gives 0, and that 0
    /// is what level-limited commands receive.
    /// </summary>
    static int PlayerLevel()
    {
        MachineData md = Hero.playerData.GetPlayerMachineData();
        return md == null ? 0 : md.Level;
    }

    public static bool ItemEquip_CMD(PK_ItemEquip_CMD pk)
    {
        // Success is whatever GlobalFunc.EquipItem returns. It receives the bag's raw item list
        // rather than the bag.
        return GlobalFunc.EquipItem(pk.MachineIndex, Hero.playerData.MachineDataList, pk.ItemIndex, Hero.playerData.InventoryBag.items);
    }

    public static bool ItemEquipSwap_CMD(PK_ItemEquipSwap_CMD pk)
    {
        return GlobalFunc.EquipItemSwap(pk.CurMachineIndex, pk.TargetMachineIndex, Hero.playerData.MachineDataList,
            Hero.playerData.InventoryBag.items, pk.CurEquipPos, pk.TargetEquipPos);
    }

    public static bool ItemLevelUp_CMD(PK_ItemLevelUp_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        int CostMoney;
        // LevelUp reports the price through CostMoney. Only the first currency is charged, and
        // only after success: with Money[0] at 1000 and a cost of 300, 700 remains.
        if (!GlobalFunc.LevelUp(pk.AddNum, PlayerLevel(), pd.Money, pk.MachineIndex, pd.MachineDataList, pk.ItemIndex, pd.InventoryBag, out CostMoney))
        {
            return false;
        }
        pd.Money[0] -= CostMoney;
        UI<EquipmentItemSlot>(ui => ui.UpdateItem());
        return true;
    }

    public static bool ItemPhaseUp_CMD(PK_ItemPhaseUp_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        if (!GlobalFunc.PhaseUp(pd.Money, pk.MachineIndex, pd.MachineDataList, pk.ItemIndex, pd.InventoryBag, pd.TeamManager))
        {
            return false;
        }
        UI<PhaseMachine>(ui =>
        {
            // IsPhaseUpItem chooses which PhaseMachine panel is redrawn. ShowTeXiao runs in both
            // cases.
            if (GameGlobal.IsPhaseUpItem)
            {
                ui.UpdateItemPhaseUp();
            }
            else
            {
                ui.UpdatePhaseInfo();
            }
            ui.ShowTeXiao();
        });
        return true;
    }

    public static bool ItemAnalyze_CMD(PK_ItemAnalyze_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        int ExpItemNum;
        if (!GlobalFunc.Analyze(pk.IsItem, pk.ID_List, pd.Money, pd.MachineDataList, pd.InventoryBag, pd.TeamManager, out ExpItemNum))
        {
            return false;
        }
        // After a successful analyze, both the shown item IDs and the shown machine lists are
        // rebuilt.
        GameGlobal.UpdateCurrShowItemDefIDs();
        GameGlobal.UpdateCurrShowMachineDatas();
        UI<UI_Analyze>(ui => { ui.UpdateAnalyzeItem(); ui.ShowTeXiao(); });
        return true;
    }

    public static bool EditTeam_CMD(PK_EditTeam_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        bool ok = pd.TeamManager.EditTeam(pk.TeamID, pk.TeamKindID, pk.FirstAttackerIndex, pk.TeamPosList,
            pd.MachineDataList, pd.InventoryBag, pk.CheckWeapon, PlayerLevel());
        // 换上的机体原在另一队伍: 本队改完后把它从那一队换下
        if (GameGlobal.isFirstChange)
        {
            // The flag is cleared before UpdateOtherTeamMember, so that follow-up runs once per
            // flagged change. It runs even when EditTeam returned false.
            GameGlobal.isFirstChange = false;
            GameGlobal.UpdateOtherTeamMember();
        }
        return ok;
    }

    public static bool AddPoint_CMD(PK_AddPoint_CMD pk)
    {
        MachineData md = GlobalFunc.GetMachineData(Hero.playerData.MachineDataList, pk.MachineIndex);
        if (md == null)
        {
            return false;
        }
        foreach (ItemArrayDef item in pk.ItemList)
        {
            // Each entry is applied only if the whole amount could be deducted. A failing entry is
            // skipped and the command still returns true: asking for 3 with 2 in the bag adds
            // nothing for that item.
            if (Hero.playerData.InventoryBag.DelItemByCode(item.ItemID, item.ItemNum))
            {
                md.AddPoint(item.ItemID, item.ItemNum);
            }
        }
        UI<UI_AddPoint>(ui => ui.ShowPlayerInfo());
        return true;
    }

    public static bool UseExpItem_CMD(PK_UseExpItem_CMD pk)
    {
        if (!GlobalFunc.UseExpItem(pk.MachineIndex, Hero.playerData.MachineDataList, Hero.playerData.InventoryBag, pk.ItemDefID, pk.ItemCount))
        {
            return false;
        }
        UI<PhaseMachine>(ui => { ui.UpdateLevelUpInfo(); ui.ShowTeXiao(); });
        return true;
    }

    public static bool BreachUp_CMD(PK_BreachUp_CMD pk)
    {
        // Both breakthrough commands share Breach, which refreshes the screen only on success.
        return Breach(GlobalFunc.BreachUp(pk.MachineIndex, Hero.playerData.MachineDataList));
    }

    public static bool UnderstandBreachUp_CMD(PK_UnderstandBreachUp_CMD pk)
    {
        return Breach(GlobalFunc.UnderstandBreachUp(pk.MachineIndex, Hero.playerData.Money, Hero.playerData.MachineDataList));
    }

    // 突破/参悟成功后刷新突破界面
    static bool Breach(bool ok)
    {
        if (ok)
        {
            UI<PhaseMachine>(ui => ui.UpdateBreachUp());
        }
        return ok;
    }

    // 记录已领取，奖励由服务器发回
    public static bool GetAchievementRewards_CMD(PK_GetAchievementRewards_CMD pk)
    {
        // Unknown IDs and already claimed IDs are rejected. The claim is recorded with the local
        // time, so a second call for the same ID returns false.
        if (!AchievementParser.AchievementInfos.ContainsKey(pk.AchievementID) || GameGlobal.IsHaveGetAchieve(pk.AchievementID))
        {
            return false;
        }
        Hero.playerData.MyAchevementInfo.AchievementList.Add(new AchievementData() { _id = pk.AchievementID, GetRewardsTime = DateTime.Now });
        GameGlobal.UpdateAchieveList();
        return true;
    }
    #endregion
}
