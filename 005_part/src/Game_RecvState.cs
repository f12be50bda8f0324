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
    static Dictionary<short, Type> PackTypes = new Dictionary<short, Type>();

    static void Reg<T>(Action<T> func) where T : IPacket, new()
    {
        T pk = new T();
        PackTool.SetPackType(pk);
        PackTypes[pk.type] = typeof(T);
        PackTool.recvFunc.RegRecvFunc(pk.type, p => func((T)p));
    }

    public static void RegRecvFuncs()
    {
        Reg<PK_Kick>(Kick);
        Reg<PK_ErrorCMD>(pk => GameGlobal.Remind(pk.ErrorStr));
        Reg<PK_Reg_1_ACK>(Reg_1_ACK);
        Reg<PK_Reg_2_ACK>(Reg_2_ACK);
        Reg<PK_Login_ACK>(pk => Login(pk.message, pk.playerData));
        Reg<PK_ReLogin_ACK>(pk => Login(pk.message, pk.playerData));
        Reg<PK_GM_ACK>(pk => Hero.playerData = pk.playerData);
        Reg<PK_LoadItem_CMD>(pk => AddItem(pk.AddItemData));
        Reg<PK_LoadMachine_CMD>(pk => Hero.playerData.MachineDataList.Add(pk.AddMachineData));
        Reg<PK_EndLoadPlayerData_CMD>(pk => GameGlobal.IsLoadComplete = true);
        Reg<PK_MoneyChange_CMD>(pk => GameGlobal.MoneyChange(pk.ChangeMoney.ToArray()));
        Reg<PK_ItemGive_CMD>(ItemGive_CMD);
        Reg<PK_ItemLose_CMD>(ItemLose_CMD);
        Reg<PK_GivePlayer_CMD>(GivePlayer_CMD);
        Reg<PK_UpdateAchievement_CMD>(pk => SetAchievement(pk.BaseInfo));
        Reg<PK_SelectAchievement_ACK>(pk => SetAchievement(pk.data));
        Reg<PK_AddVIT_CMD>(AddVIT_CMD);
        Reg<PK_Chat>(pk => { GameGlobal.NowChatList.Add(pk.item); GameGlobal.UpdateChatString(true); });
        Reg<PK_ChatList>(pk => { GameGlobal.NowChatList = pk.ChatList; GameGlobal.UpdateChatString(pk.IsAuto); });
        Reg<PK_ChangeName_ACK>(ChangeName_ACK);
        Reg<PK_ChangeSelectTeam_ACK>(pk => Hero.playerData.TeamManager.ChangeSelectTeam(pk.TeamID));
        Reg<PK_DismissTeam_ACK>(pk => Hero.playerData.TeamManager.TeamDataList.RemoveAll(t => t.TeamID == pk.TeamID));
        Reg<PK_ItemCompose_ACK>(ItemCompose_ACK);
        Reg<PK_ItemInlay_ACK>(ItemInlay_ACK);
        Reg<PK_Buy_ACK>(pk => { UI_Shop ui = Object.FindObjectOfType<UI_Shop>(); if (ui != null) ui.UpdateShop(); });
        Reg<PK_CardGet_ACK>(CardGet_ACK);
        Reg<PK_BattleFinish_ACK>(pk => GameGlobal.newMachineData = pk.GiveMachine);
        Reg<PK_BattleEnter_ACK>(BattleEnter_ACK);
        Reg<PK_BattleSnatchSelect_ACK>(BattleSnatchSelect_ACK);
        Reg<PK_BattleSnatchFinish_ACK>(BattleSnatchFinish_ACK);
        Reg<PK_PVP_UnLine_ACK>(pk => { GameGlobal.OtherPlayerName = pk.OtherPlayerName; GoPVP(pk.OtherMachineDataList, pk.OtherMachinePosList); });
        Reg<PK_PVP_UnLineSports_BattleBegin_ACK>(pk => { GameGlobal.SportID = pk.SportID; GoPVP(pk.OtherMachineDataList, pk.OtherMachinePosList); });
        Reg<PK_PVP_UnLineSports_BattleFinish_ACK>(pk => GameGlobal.SelfSportID = pk.NewSportID);
        Reg<PK_SelectUnLineSports_ACK>(SelectUnLineSports_ACK);
        Reg<PK_RankingSelect_CMD>(RankingSelect_CMD);
        Reg<PK_Ore_UpdateDate_CMD>(Ore_UpdateDate_CMD);
        Reg<PK_Ore_SelectOther_ACK>(Ore_SelectOther_ACK);
        Reg<PK_GuildCreate_ACK>(pk => { Hero.playerData.GuildID = pk.GuildID; Hero.MyGuildData = pk.guildData; });
        Reg<PK_GuildSelect_ACK>(GuildSelect_ACK);
        Reg<PK_GuildSerch_CMD>(GuildSerch_CMD);
        Reg<PK_SelectFriend_ACK>(SelectFriend_ACK);
        Reg<PK_SelectFriendCenter_ACK>(SelectFriendCenter_ACK);
        Reg<PK_GetSecretShop_ACK>(GetSecretShop_ACK);
        Reg<PK_CardTime_RankingList_CMD>(CardTime_RankingList_CMD);
        Reg<PK_Activity_GetExpMoneyVIT_AddNum_CMD>(Activity_GetExpMoneyVIT_AddNum_CMD);
    }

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

    #region 账号
    static void Kick(PK_Kick pk)
    {
        GameGlobal.Remind(pk.reason);
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
        GameGlobal.LoadLevel("Login");
    }

    static void Reg_1_ACK(PK_Reg_1_ACK pk)
    {
        if (pk.message != string.Empty)
        {
            GameGlobal.Remind(pk.message);
            return;
        }
        PlayerPrefs.SetString("username", pk.username);
        UI_Login ui = Object.FindObjectOfType<UI_Login>();
        if (ui != null)
        {
            ui.OpenCreateRole();
        }
    }

    static void Reg_2_ACK(PK_Reg_2_ACK pk)
    {
        if (pk.message != string.Empty)
        {
            GameGlobal.Remind(pk.message);
            return;
        }
        Global.Send(new PK_Login_SYN() { username = PlayerPrefs.GetString("username") });
    }

    static void Login(string message, PlayerData data)
    {
        if (message != string.Empty)
        {
            GameGlobal.Remind(message);
            return;
        }
        Hero.playerData = data;
        Global.UserID = data._id;
        GameGlobal.IsExhibition = false;
        GameGlobal.GoRoomCity();
    }

    static void ChangeName_ACK(PK_ChangeName_ACK pk)
    {
        GlobalFunc.ChangeMachineName(Hero.playerData.MachineDataList, pk.ChangeName);
        UI_MainCity ui = Object.FindObjectOfType<UI_MainCity>();
        if (ui != null)
        {
            ui.LookRoleInfo();
        }
    }

    static void AddVIT_CMD(PK_AddVIT_CMD pk)
    {
        Hero.playerData.VIT = pk.CurVIT;
        UI_MainCity ui = Object.FindObjectOfType<UI_MainCity>();
        if (ui != null)
        {
            ui.UpdateVit();
        }
    }
    #endregion

    #region 道具
    // 碎片进碎片背包，其余进道具背包
    static BagData_Item BagOf(int DefId)
    {
        ItemDef def;
        if (ItemParser.ItemDefInfos.TryGetValue(DefId, out def) && def.itemType >= ItemType.Piece_Machine && def.itemType <= ItemType.Piece_BookMagic)
        {
            return Hero.playerData.InventoryBag_PieceItem;
        }
        return Hero.playerData.InventoryBag;
    }

    static void AddItem(ItemData item)
    {
        BagOf(item.DefId).UpdateItemList(new List<ItemData>() { item });
    }

    static void ItemGive_CMD(PK_ItemGive_CMD pk)
    {
        pk.ItemList.ForEach(AddItem);
        UI_ItemGive ui = Object.FindObjectOfType<UI_ItemGive>();
        if (ui != null)
        {
            ui.ItemDatas.AddRange(pk.ItemList);
            ui.StartUpdateItemEffect();
        }
    }

    static void ItemLose_CMD(PK_ItemLose_CMD pk)
    {
        foreach (ItemArrayDef item in pk.ItemList)
        {
            BagOf(item.ItemID).DelItemByCode(item.ItemID, item.ItemNum);
        }
    }

    static void GivePlayer_CMD(PK_GivePlayer_CMD pk)
    {
        Hero.playerData.MachineDataList.Add(pk.newMachineData);
        UI_ItemGive ui = Object.FindObjectOfType<UI_ItemGive>();
        if (ui != null)
        {
            ui.MachineDataList.Add(pk.newMachineData);
            ui.StartUpdateItemEffect();
        }
    }

    static void ItemCompose_ACK(PK_ItemCompose_ACK pk)
    {
        List<MachineData> list = Hero.playerData.MachineDataList;
        if (pk.MachineIndex >= 0 && pk.MachineIndex < list.Count)
        {
            list[pk.MachineIndex] = pk.newMachineData;
        }
        else if (pk.newMachineData.MachineDefID != 0)
        {
            list.Add(pk.newMachineData);
        }
    }

    static void ItemInlay_ACK(PK_ItemInlay_ACK pk)
    {
        ItemData item = GameGlobal.GetItemData(pk.MachineIndex, pk.ItemIndex);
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
        GameGlobal.newCardPlayData = pk.CardPlayData_FinishList;
        if (GameGlobal.IsSnatchCard)
        {
            UI_Compose compose = Object.FindObjectOfType<UI_Compose>();
            if (compose != null)
            {
                compose.UpdateSnatchCardItem();
            }
            return;
        }
        UI_Card ui = Object.FindObjectOfType<UI_Card>();
        if (ui == null)
        {
            return;
        }
        if (GameGlobal.isOneTimeCard)
        {
            ui.OpenOneCardUI();
        }
        else
        {
            ui.OpenTenCardUI();
            ui.UpdateTenCard();
        }
    }

    static void SetAchievement(AchievementBaseInfo info)
    {
        info.ToLocalTime();
        Hero.playerData.MyAchevementInfo = info;
        GameGlobal.UpdateAchieveList();
    }
    #endregion

    #region 战斗
    static void GoPVP(List<MachineData> MachineList, List<int> PosList)
    {
        GameGlobal.OtherMachineDataList = MachineList;
        GameGlobal.OtherMachinePosList = PosList;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVP_UnLine;
        GameGlobal.IsVsOtherPlayer = true;
        if (BattleParser.BattleDefInfos.ContainsKey(1))
        {
            GameGlobal.LoadLevel(BattleParser.BattleDefInfos[1].MapName);
        }
    }

    static void BattleEnter_ACK(PK_BattleEnter_ACK pk)
    {
        GameGlobal.OtherPlayerName = pk.OtherPlayerName;
        GameGlobal.OtherTeamName = pk.OtherTeamName;
        GameGlobal.OtherWinNum = pk.WinNum;
        GameGlobal.OtherLoseNum = pk.LoseNum;
        GameGlobal.OtherWinScore = pk.WinScore;
        GameGlobal.OtherMachineDataList = pk.OtherMachineDataList;
        GameGlobal.OtherMachinePosList = pk.OtherMachinePosList;
    }

    static void BattleSnatchSelect_ACK(PK_BattleSnatchSelect_ACK pk)
    {
        UI_Compose ui = Object.FindObjectOfType<UI_Compose>();
        if (ui != null)
        {
            ui.OpenTeamList(pk.UserMachineList_1, pk.UserMachineList_2, pk.OtherMachinePosList_1, pk.OtherMachinePosList_2,
                pk.TargetUserID_1, pk.TargetUserID_2, pk.AttackPower_1, pk.AttackPower_2);
        }
    }

    static void BattleSnatchFinish_ACK(PK_BattleSnatchFinish_ACK pk)
    {
        GameGlobal.IsSnatchWin = pk.bFinish;
        UI_SnatchEnd ui = Object.FindObjectOfType<UI_SnatchEnd>();
        if (ui != null)
        {
            ui.UpdateSnatchEndUI();
        }
    }

    static void SelectUnLineSports_ACK(PK_SelectUnLineSports_ACK pk)
    {
        GameGlobal.SelfSportID = pk.SportID;
        GameGlobal.UnLineSportsDataList = pk.UnLineSportsDataList;
        UI_PvpUnline ui = Object.FindObjectOfType<UI_PvpUnline>();
        if (ui != null)
        {
            ui.UpdateOtherTeam();
        }
    }

    static void RankingSelect_CMD(PK_RankingSelect_CMD pk)
    {
        // CurrRankingList指向所选的排行榜
        if (pk.RankingSelectID != GameGlobal.SelectId)
        {
            return;
        }
        GameGlobal.CurrRankingList.Clear();
        GameGlobal.CurrRankingList.AddRange(pk.RankingDataList);
        UI_Ranking ui = Object.FindObjectOfType<UI_Ranking>();
        if (ui != null)
        {
            ui.UpdateRankingList();
        }
    }

    static void Ore_UpdateDate_CMD(PK_Ore_UpdateDate_CMD pk)
    {
        pk.NewOreData.ToLocalTime();
        Hero.playerData.MyOreData = pk.NewOreData;
        UI_Ore ui = Object.FindObjectOfType<UI_Ore>();
        if (ui != null)
        {
            ui.UpdateItem();
        }
    }

    static void Ore_SelectOther_ACK(PK_Ore_SelectOther_ACK pk)
    {
        GameGlobal.OtherPlayerName = pk.PlayerName;
        GameGlobal.OtherMachineDataList = pk.OtherMachineDataList;
        GameGlobal.OtherMachinePosList = pk.OtherMachinePosList;
        GameGlobal.OreRewardMoney = new int[] { pk.SnatchMoney_1, pk.SnatchMoney_3, pk.SnatchMoney_4 };
    }
    #endregion

    #region 社交
    static void GuildSelect_ACK(PK_GuildSelect_ACK pk)
    {
        Hero.MyGuildData = pk.guildData;
        UI_Guild ui = Object.FindObjectOfType<UI_Guild>();
        if (ui != null)
        {
            ui.UpdateGuildInfo();
        }
    }

    static void GuildSerch_CMD(PK_GuildSerch_CMD pk)
    {
        GameGlobal.GuildList = pk.GuildList;
        UI_GuildList ui = Object.FindObjectOfType<UI_GuildList>();
        if (ui != null)
        {
            ui.UpdateGuildList();
        }
    }

    static void SelectFriend_ACK(PK_SelectFriend_ACK pk)
    {
        Hero.playerData.MyFriendList = pk.info;
        UI_Friend ui = Object.FindObjectOfType<UI_Friend>();
        if (ui != null)
        {
            ui.OpenFriend();
        }
    }

    static void SelectFriendCenter_ACK(PK_SelectFriendCenter_ACK pk)
    {
        Hero.MyFriendCenterList = pk.info;
        UI_Friend ui = Object.FindObjectOfType<UI_Friend>();
        if (ui != null)
        {
            ui.ShowFriendItems();
        }
    }
    #endregion

    #region 活动
    static void GetSecretShop_ACK(PK_GetSecretShop_ACK pk)
    {
        Hero.playerData.activityData.SecretShopTime = pk.SecretShopTime;
        GameGlobal.CurrSecretShopIndexs = pk.ShopIndexList;
        Activity_6 ui = Object.FindObjectOfType<Activity_6>();
        if (ui != null)
        {
            ui.UpdateSecretShop();
        }
    }

    static void CardTime_RankingList_CMD(PK_CardTime_RankingList_CMD pk)
    {
        Activity_5 ui = Object.FindObjectOfType<Activity_5>();
        if (ui != null)
        {
            ui.StringList = pk.RankingList;
            ui.UpdateList();
        }
    }

    static void Activity_GetExpMoneyVIT_AddNum_CMD(PK_Activity_GetExpMoneyVIT_AddNum_CMD pk)
    {
        GlobalDefine.Exp_Add = pk.Exp_Add;
        GlobalDefine.Money_Add = pk.Money_Add;
        GlobalDefine.VIT_Add = pk.VIT_Add;
        Activity_3 ui = Object.FindObjectOfType<Activity_3>();
        if (ui != null)
        {
            ui.UpdateFuLi();
        }
    }
    #endregion

    #region 本地命令
    static int PlayerLevel()
    {
        MachineData md = Hero.playerData.GetPlayerMachineData();
        return md == null ? 0 : md.Level;
    }

    public static bool ItemEquip_CMD(PK_ItemEquip_CMD pk)
    {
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
        if (!GlobalFunc.LevelUp(pk.AddNum, PlayerLevel(), pd.Money, pk.MachineIndex, pd.MachineDataList, pk.ItemIndex, pd.InventoryBag, out CostMoney))
        {
            return false;
        }
        pd.Money[0] -= CostMoney;
        return true;
    }

    public static bool ItemPhaseUp_CMD(PK_ItemPhaseUp_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        return GlobalFunc.PhaseUp(pd.Money, pk.MachineIndex, pd.MachineDataList, pk.ItemIndex, pd.InventoryBag, pd.TeamManager);
    }

    public static bool ItemAnalyze_CMD(PK_ItemAnalyze_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        int ExpItemNum;
        return GlobalFunc.Analyze(pk.IsItem, pk.ID_List, pd.Money, pd.MachineDataList, pd.InventoryBag, pd.TeamManager, out ExpItemNum);
    }

    public static bool EditTeam_CMD(PK_EditTeam_CMD pk)
    {
        PlayerData pd = Hero.playerData;
        return pd.TeamManager.EditTeam(pk.TeamID, pk.TeamKindID, pk.FirstAttackerIndex, pk.TeamPosList,
            pd.MachineDataList, pd.InventoryBag, pk.CheckWeapon, PlayerLevel());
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
            if (Hero.playerData.InventoryBag.DelItemByCode(item.ItemID, item.ItemNum))
            {
                md.AddPoint(item.ItemID, item.ItemNum);
            }
        }
        return true;
    }

    public static bool UseExpItem_CMD(PK_UseExpItem_CMD pk)
    {
        return GlobalFunc.UseExpItem(pk.MachineIndex, Hero.playerData.MachineDataList, Hero.playerData.InventoryBag, pk.ItemDefID, pk.ItemCount);
    }

    public static bool BreachUp_CMD(PK_BreachUp_CMD pk)
    {
        return GlobalFunc.BreachUp(pk.MachineIndex, Hero.playerData.MachineDataList);
    }

    public static bool UnderstandBreachUp_CMD(PK_UnderstandBreachUp_CMD pk)
    {
        return GlobalFunc.UnderstandBreachUp(pk.MachineIndex, Hero.playerData.Money, Hero.playerData.MachineDataList);
    }

    // 记录已领取，奖励由服务器发回
    public static bool GetAchievementRewards_CMD(PK_GetAchievementRewards_CMD pk)
    {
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
