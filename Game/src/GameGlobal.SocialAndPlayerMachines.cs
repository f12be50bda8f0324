/*
 * Builds and refreshes NGUI lists and detail panels for the friend, mail, chat and item screens,
 * and spawns robot models for battle and for the machine editor. Every method reads shared static
 * state: the player's data on Robot.Hero, the item and machine definition tables, and GameGlobal
 * fields such as SelectItem_ItemIndex, SelectItem_MachineIndex, MailID, StartNum and
 * MyChatChannel. Each method writes its results into scene objects that it finds by name. The list
 * builders follow one pattern: find a container, destroy its children, instantiate one prefab per
 * entry from Resources, bind it under the container, fill its component, then set repositionNow so
 * the UITable or UIGrid lays out the new children. Callers must set the selection fields before
 * calling the detail methods, and LoadPlayerMachine expects the battle scene's position objects
 * and UiCtrl to exist.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
using Common;

public static partial class GameGlobal
{   
    /// <summary>
    /// Fills FriendOffset with one page of friend-center entries that are not already in the
    /// player's friend list, appends them to GameGlobal.NotFriend with online entries before
    /// offline ones, and pages through NotFriend by StartNum and ListNum. If the container is not
    /// in the scene, nothing changes.
    /// </summary>
    public static void OpenStrangerFriend()
    {
        List<FriendCenterData> TempFriendCenterOnline = new List<FriendCenterData>();
        List<FriendCenterData> TempFriendCenterOffline = new List<FriendCenterData>();
        GameObject Offset = GameObject.Find("FriendOffset");
        if (null == Offset)
        {
            return;
        }
		Offset.SetActive(true);
        int CallNum = 0;
        // Old items are destroyed so that the container shows only the page built by this call.
        Common.Helper.DestroyChildren(Offset);
        for (int i = 0; i < Robot.Hero.MyFriendCenterList.Count;i++ )
        {
			// TiaoGuo is reset for each center entry and set to true when that entry's _id matches
			// the userId of any friend. It therefore works as a per-entry skip flag.
			GameGlobal.TiaoGuo = false;
            FriendCenterData TempCenterData = Robot.Hero.MyFriendCenterList[i];
			foreach (FriendData UserFriend in Robot.Hero.playerData.MyFriendList)
            {
                if (TempCenterData._id == UserFriend.userId)
                {
					GameGlobal.TiaoGuo = true;
                    break;
                }
            }        
			// Entries that are not friends are split by isOnline, so that online ones come ahead
			// of offline ones when both lists are appended below.
			if (!GameGlobal.TiaoGuo)
            {
                if (TempCenterData.isOnline)
                {
                    TempFriendCenterOnline.Add(TempCenterData);
                }
                else
                {
                    TempFriendCenterOffline.Add(TempCenterData);
                }
            }
        }
        // NotFriend is appended to here, and the paging below indexes into it.
        for (int m = 0; m < TempFriendCenterOnline.Count;m++)
        {
            GameGlobal.NotFriend.Add(TempFriendCenterOnline[m]);
        }
        for (int n = 0; n < TempFriendCenterOffline.Count; n++)
        {
            GameGlobal.NotFriend.Add(TempFriendCenterOffline[n]);
        }
        // When the list is no longer than StartNum pages, StartNum steps back one page so the loop
        // below still starts at an existing entry; with ListNum 10, StartNum 2 and 20 strangers
        // the view drops to page 1 (entries 10 to 19). StartNum does not go below zero.
        if (GameGlobal.StartNum > 0 && GameGlobal.NotFriend.Count <= GameGlobal.StartNum * GameGlobal.ListNum)
        {
            GameGlobal.StartNum--;
        }
        // With nothing to show, the container stays active but empty, and its table is not
        // repositioned.
        if (GameGlobal.NotFriend.Count == 0)
        {
            return;
        }
		// The loop starts at the first entry of page StartNum. For example, with ListNum 10,
		// StartNum 1 and 25 entries, entries 10 to 19 are shown.
		for (int o = GameGlobal.StartNum * GameGlobal.ListNum; o < GameGlobal.NotFriend.Count; o++)
        {
            FriendCenterData TempCenterData = GameGlobal.NotFriend[o];
            // CallNum is incremented before the check, so the entry after the ListNum-th breaks
            // out before any prefab is made for it.
            CallNum++;
            if (CallNum > GameGlobal.ListNum)
            {
                break;
            }      
            TempCenterData.GetType();
            GameObject _FriendCenterItem = (GameObject)Object.Instantiate(
                Resources.Load(GameUIPath + "FriendCenterItem", typeof(GameObject)));
            // Pointing the item's UIDragScrollView at the container's UIScrollView lets a drag
            // that starts on an item scroll the whole list.
            _FriendCenterItem.GetComponent<UIDragScrollView>().scrollView = Offset.transform.GetComponent<UIScrollView>();
            Common.Helper.Bind(Offset.transform, _FriendCenterItem, false);
            FriendCenterItem Item = _FriendCenterItem.GetComponent<FriendCenterItem>();
            Item.curFriendCenterData = TempCenterData;
            Item.UpdateItem();
        }
		// repositionNow asks the UITable to lay out the newly bound children on its next update.
		Offset.GetComponent<UITable>().repositionNow = true;
    }
    
    /// <summary>
    /// Rebuilds FriendCenterOffset with one FriendCenterItem for each entry in MyFriendCenterList,
    /// with no filtering or paging. It stops before touching anything if either the container or
    /// FriendCenter_ViewCamera is missing.
    /// </summary>
    public static void OpenFriendCenter()
    {
        GameObject Offset = GameObject.Find("FriendCenterOffset");
        if (null == Offset){
            return;
        }
        GameObject temObjV = GameObject.Find("FriendCenter_ViewCamera");
        if(temObjV == null) return;
        UIDraggableCamera viewCamera = temObjV.GetComponent<UIDraggableCamera>();
		Common.Helper.DestroyChildren(Offset);
        foreach (FriendCenterData Data in Robot.Hero.MyFriendCenterList)
        {
            Data.GetType();
            GameObject _FriendCenterItem = (GameObject)Object.Instantiate(
                Resources.Load(GameUIPath + "FriendCenterItem", typeof(GameObject)));
            // This list scrolls by dragging a camera, so each item's UIDragCamera is pointed at
            // the view camera's UIDraggableCamera rather than at a scroll view.
            _FriendCenterItem.GetComponent<UIDragCamera>().draggableCamera = viewCamera;
            Common.Helper.Bind(Offset.transform, _FriendCenterItem, false);
            FriendCenterItem Item = _FriendCenterItem.GetComponent<FriendCenterItem>();
            Item.curFriendCenterData = Data;
			Item.UpdateItem();
        }
		Offset.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// Rebuilds MailOffset with one MailItem per mail. When showNoRead is true, mails with IsRead
    /// set are skipped, so only unread mails appear.
    /// </summary>
    public static void OpenMail(bool showNoRead = false)
    {
        // isNoRead becomes false as soon as one unread mail is found. With an empty mail list it
        // stays true.
        bool isNoRead = true;
        foreach(MailData m in Robot.Hero.playerData.MyMailList)
        {
            if(!m.IsRead)
            {
                isNoRead = false;
                break;              
            }
        }
        GameObject Offset = GameObject.Find("MailOffset");
        if (null == Offset)
        {
            return;
        }
		Common.Helper.DestroyChildren(Offset);//回收重建
        foreach (MailData Data in Robot.Hero.playerData.MyMailList)
        {
            if (showNoRead && Data.IsRead)
            {
                continue;
            }
            GameObject _MailItem = (GameObject)Object.Instantiate(
                Resources.Load(GameUIPath + "MailItem", typeof(GameObject)));
            _MailItem.GetComponent<UIDragScrollView>().scrollView = Offset.GetComponent<UIScrollView>();
            Common.Helper.Bind(Offset.transform, _MailItem, false);
            MailItem item = _MailItem.GetComponent<MailItem>();
            // If the prefab has no MailItem component, the method returns at once, keeping the
            // items made so far and skipping the grid reposition.
            if (item == null) return;
            item.info = Data;
            // MailIndex is the mail's position in the full list, not in the filtered display, so
            // it still refers to the right mail when read mails are hidden.
            item.MailIndex = Robot.Hero.playerData.MyMailList.IndexOf(Data);
            item.UpdateItem(false);
        }
		// This container is laid out by a UIGrid, whereas the friend lists use UITable.
		Offset.GetComponent<UIGrid>().repositionNow = true;
    }
   

    //获取附件内容
    public static void GetMailAttack(){
		//得到这封邮件中的附件内容

		MailData mailInfo = null;
		// Finds the mail whose _id equals GameGlobal.MailID. If no mail matches, mailInfo stays
		// null.
		foreach(MailData mail in Robot.Hero.playerData.MyMailList){
			if(mail._id == MailID){
				mailInfo = mail;
				break;
			}
		}
		
		GameObject EncloseContent = null;
		EncloseContent = GameObject.Find("EnclosureOffset");
		if(null == EncloseContent){
			return;
		}
		// The rows of the previously shown attachments are cleared before the selected mail's rows
		// are added.
		Common.Helper.DestroyChildren(EncloseContent);
		
		//得到物品或者货币
		foreach(Robot.ItemData itemData in mailInfo.MailItems){
			// Attachments whose DefId has no entry in ItemDefInfos get no row.
			if(!Robot.ItemParser.ItemDefInfos.ContainsKey(itemData.DefId)){
				continue;
			}
			
			Robot.ItemDef itemDef = Robot.ItemParser.ItemDefInfos[itemData.DefId];
            GameObject Enclosure = (GameObject)Object.Instantiate(Resources.Load("Game/Prefab/UI/Enclosure", typeof(GameObject)));
            Common.Helper.Bind(EncloseContent.transform, Enclosure, false);
			// The name label is taken from the first child of the Enclosure prefab, so that
			// prefab's child order matters.
			Enclosure.transform.GetChild(0).GetComponent<UILabel>().text = itemDef.ItemName;
		}
		
		EncloseContent.GetComponent<UITable>().repositionNow = true;
    }
    
    //服务器请求聊天内容返回后刷新聊天界面
    public static void PrivateTalk()
    {
        // The chat window is opened first and the channel is set before UpdateChat runs, so the
        // redraw uses the Private channel.
        GameObject.Find("ChatBtn").GetComponent<CloseAndOpen>().OnClick();//打开聊天界面
        GameGlobal.MyChatChannel = Common.ChatChannel.Private;//密言时需要的当前聊天界面显示
        Object.FindObjectOfType<UI_Chat>().UpdateChat();
    }

    //获取聊天内容刷新聊天界面
    public static void UpdateChatString(bool isAuto)
    {
        // NowChatList is stored under the list for the current channel, so the latest fetched chat
        // is kept per channel. Any other channel value stores nothing.
        if (MyChatChannel == Common.ChatChannel.Private)
        {
            PrivateChatList = NowChatList;
        }
        else if (MyChatChannel == Common.ChatChannel.Guild)
        {
            GuildChatList = NowChatList;
        }
        else if (MyChatChannel == Common.ChatChannel.General)
        {
            GeneralChatList = NowChatList;
        }   
        //初始化聊天界面
        UI_Chat chatControl = Object.FindObjectOfType<UI_Chat>();
        // When no UI_Chat is active, the channel list is still stored but nothing is redrawn.
        if (chatControl != null)
        {
            // isResetPosition and isAuto are set before UpdateChat so that this redraw uses them.
            chatControl.isResetPosition = false; 
            chatControl.isAuto = isAuto;
            chatControl.UpdateChat();
        }
    }

    /// <summary>
    /// Sets DetailName to a panel title chosen by the item's itemType. The title is empty for a
    /// null item or a DefId with no definition, and any type not listed gets the general item
    /// title.
    /// </summary>
    public static void UpdateDetailName(ItemData NowData)
    {
        DetailName = string.Empty;
        if (null == NowData)
        {
            return;
        }
        if (ItemParser.ItemDefInfos.ContainsKey(NowData.DefId))
        {
            ItemDef tempItem = ItemParser.ItemDefInfos[NowData.DefId];
            if (tempItem.itemType == ItemType.Book)
            {
                DetailName = "天书信息";
            }
            else if (tempItem.itemType == ItemType.Magic)
            {
                DetailName = "法宝信息";
            }
            else if (tempItem.itemType == ItemType.Weapon)
            {
                DetailName = "武器信息";
            }
            else if (tempItem.itemType == ItemType.Equip)
            {
                DetailName = "装备信息";
            }
            else if (tempItem.itemType == ItemType.Ring)
            {
                DetailName = "戒指信息";
            }
            else if (tempItem.itemType == ItemType.ADORN)
            {
                DetailName = "项链信息";
            }
            else
            {
                DetailName = "物品信息";
            }
        }        
    }

	/// <summary>
	/// Fills the level-up panel for the selected item. SelectItem_ItemIndex -1 means nothing is
	/// selected. SelectItem_MachineIndex -1 means the item is in the inventory bag; any other value
	/// picks that machine's equip bag, and out-of-range machine or slot indexes return early.
	/// </summary>
	public static void UpdateItemLevelUp()
    {
        if (SelectItem_ItemIndex == -1)
        {
            return;
        }
        ItemData _NowData = null;
        if (SelectItem_MachineIndex != -1)
        {
            if (SelectItem_MachineIndex >= Hero.playerData.MachineDataList.Count)
            {
                return;
            }
            MachineData _NowMachine = Hero.playerData.MachineDataList[SelectItem_MachineIndex];
            if (SelectItem_ItemIndex >= _NowMachine.EquipBag.items.Length)
            {
                return;
            }
            _NowData = _NowMachine.EquipBag.items[SelectItem_ItemIndex];
			// The IsEquipped sprite is Equipped for equip-bag items and UEquipped for inventory
			// items.
			GameObject.Find ("IsEquipped").GetComponent<UISprite> ().spriteName = "Equipped";
        }
        else
        {
            _NowData = Hero.playerData.InventoryBag.items[SelectItem_ItemIndex];
			GameObject.Find ("IsEquipped").GetComponent<UISprite> ().spriteName = "UEquipped";
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(_NowData.DefId))
        {
            return;
        }
        ItemDef tempItemDef = ItemParser.ItemDefInfos[_NowData.DefId];

        GameObject.Find("HeadImg").GetComponent<UISprite>().spriteName = tempItemDef.ImageName;
		string ShowColor = string.Empty;
		// The NGUI color tag is chosen by itemLevel, and the [-] added below closes it. Any other
		// level leaves the tag empty, so the name keeps the label's own color.
		switch(tempItemDef.itemLevel){
		case ItemLevel.ItemLevel_1: ShowColor = "[FFFFFF]"; break;
		case ItemLevel.ItemLevel_2: ShowColor = "[8BF57D]"; break;
		case ItemLevel.ItemLevel_3: ShowColor =  "[7E9CFF]"; break;
		case ItemLevel.ItemLevel_4: ShowColor = "[FFA5FA]"; break;
		case ItemLevel.ItemLevel_5: ShowColor =  "[FFF8CA]"; break;
		}
		GameObject.Find("EquipmentName").GetComponent<UILabel>().text = ShowColor + tempItemDef.ItemName + "[-]";
        // Shows LevelUpNum with an x prefix, for example x3.
        GameObject.Find("Level").GetComponent<UILabel>().text = "x" + _NowData.LevelUpNum.ToString();
        GameObject.Find("IntroduceDes").GetComponent<UILabel>().text = tempItemDef.Desc;

        string ValueStr = string.Empty;
        // ValueAdd is cleared on every refresh.
        GameObject.Find("ValueAdd").GetComponent<UILabel>().text = ValueStr;
        byte num = 1;
        // This is the cost of one level-up step (num is 1). It is shown in red when it exceeds
        // Money[0] and in white otherwise; for example, a cost of 500 with 300 gold is red.
        int MoneyZongNum = _NowData.GetLevelUpCostMoney(num);
        string MoneyStr = string.Empty;
		if (MoneyZongNum > Robot.Hero.playerData.Money[0])
        {
            MoneyStr = "金币:[FF0000]" + MoneyZongNum + "[-]\n";

        }
        else
        {
            MoneyStr = "金币:[FFFFFF]" + MoneyZongNum + "[-]\n";
        }
        GameObject.Find("MoneyText").GetComponent<UILabel>().text = MoneyStr;
    }

    /// <summary>
    /// Fills the inlay panel for the same selected item as UpdateItemLevelUp, with the same index
    /// rules. It then lists one InlaySlot per entry in ItemInlayDefInfos.
    /// </summary>
    public static void UpdateItemInlay()
    {
        if (SelectItem_ItemIndex == -1)
        {
            return;
        }
        ItemData _NowData = null;
        if (SelectItem_MachineIndex != -1)
        {
            if (SelectItem_MachineIndex >= Hero.playerData.MachineDataList.Count)
            {
                return;
            }
            MachineData _NowMachine = Hero.playerData.MachineDataList[SelectItem_MachineIndex];
            if (SelectItem_ItemIndex >= _NowMachine.EquipBag.items.Length)
            {
                return;
            }
            _NowData = _NowMachine.EquipBag.items[SelectItem_ItemIndex];
        }
        else
        {
            _NowData = Hero.playerData.InventoryBag.items[SelectItem_ItemIndex];
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(_NowData.DefId))
        {
            return;
        }
        ItemDef tempItemDef = ItemParser.ItemDefInfos[_NowData.DefId];
        
        GameObject.Find("InlayItemImg").GetComponent<UISprite>().spriteName = tempItemDef.ImageName;
		string ShowColor = string.Empty;
		switch(tempItemDef.itemLevel){
		case ItemLevel.ItemLevel_1: ShowColor = "[FFFFFF]"; break;
		case ItemLevel.ItemLevel_2: ShowColor = "[8BF57D]"; break;
		case ItemLevel.ItemLevel_3: ShowColor =  "[7E9CFF]"; break;
		case ItemLevel.ItemLevel_4: ShowColor = "[FFA5FA]"; break;
		case ItemLevel.ItemLevel_5: ShowColor =  "[FFF8CA]"; break;
		}
		GameObject.Find("InlayItemName").GetComponent<UILabel>().text = ShowColor + tempItemDef.ItemName + "[-]";
        // Walks up to InlayMaxNum of the item's inlay ids and looks each one up in ItemDefInfos,
        // skipping ids that have no definition.
        for (int i = 0; i < GlobalDefine.InlayMaxNum; i++)
        {
            if (i < _NowData.InlayList.Count)
            {
                int tempId = _NowData.InlayList[i];
                if (!ItemParser.ItemDefInfos.ContainsKey(tempId))
                {
                    continue;
                }
                ItemDef tempInlayDef = ItemParser.ItemDefInfos[tempId];
            }
        }
        GameObject OffsetInlay = GameObject.Find("InlayOffset");
        if (null == OffsetInlay)
        {
            return;
        }
		Common.Helper.DestroyChildren(OffsetInlay);
        // The slots come from the inlay definition table and not from the item's InlayList, so the
        // same slots are built whichever item is selected. Each slot is given its GemItemID before
        // UpdateItem runs.
        foreach (ItemInlayDef Def in ItemInlayParser.ItemInlayDefInfos)
        {
            GameObject _InlaySlot = (GameObject)Object.Instantiate(
                Resources.Load(GameUIPath + "InlaySolt", typeof(GameObject)));
            Common.Helper.Bind(OffsetInlay.transform, _InlaySlot, false);
            InlaySlot Slot = _InlaySlot.GetComponent<InlaySlot>();
            Slot.InlayItemID = Def.GemItemID;
            Slot.UpdateItem();
        }
		OffsetInlay.GetComponent<UITable>().repositionNow = true;
    }

    /// <summary>
    /// Rebuilds curItemsDict with the total CurStack held in the inventory for each DefId from 5101
    /// to 5105, adding only ids with a nonzero total, and returns whether any such id was found.
    /// For example, two stacks of 5102 with 3 and 4 give the entry 5102 = 7.
    /// </summary>
    public static bool IsHaveItems()
    {
        bool IsCanResInlay = true;
        // The dictionary is cleared first so that ids from an earlier call do not remain.
        curItemsDict.Clear();
        for (int i = 5101; i <= 5105;i++ )
        {
            int num = 0;
            foreach (ItemData Data in Robot.Hero.playerData.InventoryBag.items)
            {
                if (i != Data.DefId)
                {
                    continue;
                }               
                num += Data.CurStack;
            }
            if (num != 0)
            {
                curItemsDict.Add(i, num);
            }
        }
        if (curItemsDict.Count <= 0)
        {
            IsCanResInlay = false;
        }
        return IsCanResInlay;
    }

    /// <summary>
    /// Returns an inventory ItemData whose DefId equals ItemID, or null when ItemID has no
    /// definition or no stack matches. Because the loop does not break, the last matching stack in
    /// bag order is returned when there are several.
    /// </summary>
    public static ItemData HaveItemCount(int ItemID)
    {
        if (!Robot.ItemParser.ItemDefInfos.ContainsKey(ItemID))
            return null;
        ItemData SendBuyData = null;
        for (int i = 0; i < Hero.playerData.InventoryBag.items.Count; i++)
        {
            ItemData tempData = Hero.playerData.InventoryBag.items[i];
            if (ItemID == tempData.DefId)
            {
                SendBuyData = tempData;
            }
        }       
        return SendBuyData;
    }
    //检测合成是否完成
	public static bool IsPartsFuseFinish(MachineData curMachineData){
		// Returns false when the machine's MachineDefID is not in MachineDefInfos, and true
		// otherwise.
		if(!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID)){
			return false;
		}
		MachineDef machineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
		return true;
	}

	//弹出窗口可用的
	public static void Remind(string des){
		// The message is stored in RemindStr before UI_Remind opens, and the currently open window
		// is not destroyed.
		RemindStr = des;
		OpenInterface("UI_Remind", false);
	}

    /// <summary>
    /// When isDestoryLast is true, LastOpenInterface is first deactivated, destroyed and cleared.
    /// The window is then opened by setting EventName on a new OpenInterface object and calling its
    /// OnClick.
    /// </summary>
    public static void OpenInterface(string openStr, bool isDestoryLast = false)//打开新窗口
    {
        if (isDestoryLast && LastOpenInterface != null)//关闭旧窗口
        {
            LastOpenInterface.SetActive(false);
            Object.Destroy(LastOpenInterface);
            LastOpenInterface = null;
        }
        OpenInterface oi = new OpenInterface();
        oi.EventName = openStr;
        oi.OnClick();
    }

    /// <summary>
    /// Returns every machine keyed by its index in MachineDataList, or null when no team is
    /// selected. Indexes are added from the selected team's positions first, then from all teams,
    /// then any index still missing; null entries, repeated indexes and out-of-range indexes are
    /// skipped.
    /// </summary>
    public static Dictionary<int, MachineData> LoadAllMachine(bool IsLoadEmptyMachine)//加载所有的数据模型,IsLoadEmptyMachine 加载空的模型
    {
        Dictionary<int, MachineData> NewAllMachineData = new Dictionary<int, MachineData>();
        int TeamID = Hero.playerData.TeamManager.SelectTeamID;
        if(TeamID < 0 ){//未被选择 
            return null;
        }
        TeamData TeamData =  Hero.playerData.TeamManager.GetOtherTeam(TeamID);//获得队伍信息
        foreach (TeamPos tempTeam in TeamData.TeamPosList)
        {
            if (null == tempTeam) continue;
            if (NewAllMachineData.ContainsKey(tempTeam.MachineIndex))
            {
                continue;
            }
            if (tempTeam.MachineIndex < 0 || tempTeam.MachineIndex >= Hero.playerData.MachineDataList.Count)//如果取出的数值大于列表
            {
                continue;
            }
            MachineData curData = Hero.playerData.MachineDataList[tempTeam.MachineIndex];
            NewAllMachineData.Add(tempTeam.MachineIndex, curData);
        }
        foreach (TeamData iTeamData in Hero.playerData.TeamManager.TeamDataList)//得到组队信息
        {
            if (null == iTeamData) continue;
            foreach (TeamPos tempTeam in iTeamData.TeamPosList)//查找卡牌
            {
                if (null == tempTeam) continue;
                if (NewAllMachineData.ContainsKey(tempTeam.MachineIndex))//返还
                {
                    continue;
                }
                if (tempTeam.MachineIndex < 0 || tempTeam.MachineIndex >= Hero.playerData.MachineDataList.Count)//超过最大值退回
                {
                    continue;
                }
                MachineData curData = Hero.playerData.MachineDataList[tempTeam.MachineIndex];
                NewAllMachineData.Add(tempTeam.MachineIndex, curData);
            }
        }
        // Any index not placed in a team is added here, so each machine in MachineDataList appears
        // exactly once.
        for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
        {
            if (NewAllMachineData.ContainsKey(i))//已有的卡牌
            {
                continue;
            }
            MachineData curData = Hero.playerData.MachineDataList[i];
            NewAllMachineData.Add(i, curData);
        }
        return NewAllMachineData;
    }

    //加载玩家机器，且对指定玩家无机器是处理
	public static void LoadPlayerMachine(int MosnsterCount){
        // Spawns the player's side of a battle. In exhibition mode the four machines 1001 to 1004
        // go to positions 1, 3, 4 and 5 from bfb; otherwise each machine of the selected team goes
        // to its TeamPos.pos and also gets an HP bar, a magic-item slot and SkipTestingData. Speed
        // entries are appended to CalcSpeedList and PlayerSpeedList in spawn order.
        List<int> bfb = new List<int>() { 1, 3, 4, 5 };
        if (IsExhibition)
        {
            // Exhibition spawning runs only when battle definition 100 exists.
            if (!BattleParser.BattleDefInfos.ContainsKey(100))
            {
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                int MachineID = 1001 + i;

                MachineDef tempMachineDef = MachineParser.MachineDefInfos[MachineID];

                string path = Application.persistentDataPath
                    + "/" + tempMachineDef.PrefabName + ".assetbundle";
                // The model is loaded from an asset bundle file under persistentDataPath named
                // after the prefab. Unload(false) releases the bundle while keeping the
                // instantiated object.
                AssetBundle recBundle = AssetBundle.CreateFromFile(path);
                GameObject tempMachine = (GameObject)Object.Instantiate(recBundle.mainAsset);
                recBundle.Unload(false);

                tempMachine.GetComponent<CharacterStatus>().MachineData = GlobalFunc.GetMachine(MachineID);
                tempMachine.name = tempMachineDef.PrefabName;
                tempMachine.GetComponent<CharacterStatus>().MachineData._id = MachineID;
                // MachineIndex is i plus MosnsterCount; for example, with 6 monsters the four
                // exhibition robots get 6 to 9. CalcSpeed.RobotIndex uses the same value.
                tempMachine.GetComponent<CharacterStatus>().MachineIndex = i + MosnsterCount;
                tempMachine.GetComponent<CharacterStatus>().EquipAllItem();
                tempMachine.GetComponent<CharacterStatus>().RoundEnd = false;


                //初始化阴影
                GameObject iShadowObj = (GameObject)Object.Instantiate(Resources.Load(GameUIPath + "RoleShadow", typeof(GameObject)));
                Common.Helper.Bind(tempMachine.transform, iShadowObj, false);


                //设置天赋
                MachineData curMachineData = tempMachine.GetComponent<CharacterStatus>().MachineData;
                tempMachine.GetComponent<CharacterStatus>().TalentSkillList = AddTalentValue(curMachineData);

                //创建速度
                CalcSpeed tempRobotSpeed = new CalcSpeed();
                tempRobotSpeed.RobotSpeed = tempMachineDef.Speed;
                tempRobotSpeed.RobotIndex = i + MosnsterCount;
                tempRobotSpeed.MachienID = MachineID;
                CalcSpeedList.Add(tempRobotSpeed);
                //设置战斗速度
                PlayerSpeedList.Add(curMachineData.GetSpeed());


                int PosIndex = bfb[i];
                GameObject iPosObj = GameObject.Find("RobotPos_" + PosIndex);
                Common.Helper.Bind(iPosObj.transform, tempMachine, false);
                iPosObj.GetComponent<CameraPos>().MyObj = tempMachine;
                tempMachine.GetComponent<CharacterStatus>().InitHUD();
                SetMachineHpAndDHp(tempMachine);
            }
            ClearMemory();
        }
        else
        {
            TeamData curCamp = Robot.Hero.playerData.TeamManager.GetOtherTeam(Robot.Hero.playerData.TeamManager.SelectTeamID);       //根据设定的当前队伍选定阵形
            // All magic slots and their names are hidden first. Only slots whose machine holds a
            // known magic item are shown again below.
            List<GameObject> TempMagicList = GameObject.FindObjectOfType<UiCtrl>().MagicList;
            List<GameObject> TempMagicNameList = GameObject.FindObjectOfType<UiCtrl>().MagicNameList;
            for (int i = 0; i < TempMagicList.Count; i++)
            {
                TempMagicList[i].SetActive(false);
            }
            for (int i = 0; i < TempMagicNameList.Count; i++)
            {
                TempMagicNameList[i].SetActive(false);
            }
            //通过队伍数据索引机器
            for (int i = 0; i < curCamp.TeamPosList.Count; i++)
            {
                // Machines are looked up through the team's MachineIndex. A machine whose
                // MachineDefID has no definition is skipped before anything is spawned or added to
                // the speed lists.
                MachineData tempData = Robot.Hero.playerData.MachineDataList[curCamp.TeamPosList[i].MachineIndex];//当前队伍机器
                if (!MachineParser.MachineDefInfos.ContainsKey(tempData.MachineDefID))
                {
                    continue;
                }
                MachineDef tempMachineDef = MachineParser.MachineDefInfos[tempData.MachineDefID];//当前机器属性
                //创建速度
                CalcSpeed tempRobotSpeed = new CalcSpeed();
                tempRobotSpeed.RobotSpeed = tempData.Speed;
                tempRobotSpeed.RobotIndex = i + MosnsterCount;
                tempRobotSpeed.MachienID = tempData.MachineDefID;
                CalcSpeedList.Add(tempRobotSpeed);
                //设置战斗速度
                PlayerSpeedList.Add(tempData.GetSpeed());
                string path = Application.persistentDataPath
                    + "/" + tempMachineDef.PrefabName + ".assetbundle";
                AssetBundle recBundle = AssetBundle.CreateFromFile(path);
                GameObject tempMachine = (GameObject)Object.Instantiate(recBundle.mainAsset);
                recBundle.Unload(false);
       
                // The model is parented under the RobotPos_ object for its team position, and that
                // object's CameraPos.MyObj points back at it.
                int Pos = curCamp.TeamPosList[i].pos;
                GameObject iPosObj = GameObject.Find("RobotPos_" + Pos);
                Common.Helper.Bind(iPosObj.transform, tempMachine, false);
                iPosObj.GetComponent<CameraPos>().MyObj = tempMachine;
                int Pos1 = curCamp.TeamPosList[i].pos;
				
                //初始化阴影
                GameObject iShadowObj = (GameObject)Object.Instantiate(Resources.Load(GameUIPath + "RoleShadow", typeof(GameObject)));
                Common.Helper.Bind(tempMachine.transform, iShadowObj, false);
				
                tempMachine.GetComponent<CharacterStatus>().HeroMachineIndex = curCamp.TeamPosList[i].MachineIndex;
                tempMachine.GetComponent<CharacterStatus>().MachineData = tempData;//他自己
                tempMachine.name = tempMachineDef.PrefabName;
                tempMachine.GetComponent<CharacterStatus>().MachineIndex = i + MosnsterCount;
                tempMachine.GetComponent<CharacterStatus>().ChangePosMachineIndex = curCamp.TeamPosList[i].MachineIndex;
                tempMachine.GetComponent<CharacterStatus>().EquipAllItem();
                tempMachine.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Erector);//设置自己的AI时默认 自己的AI
                tempMachine.GetComponent<CharacterStatus>().MachineData._id = tempData._id;
                tempMachine.GetComponent<CharacterStatus>().RoundEnd = false;
                //设置天赋
                tempMachine.GetComponent<CharacterStatus>().TalentSkillList = AddTalentValue(tempData);
                tempMachine.GetComponent<CharacterStatus>().InitHUD();
				
				SetMachineHpAndDHp(tempMachine);

                GameObject HpBarin = (GameObject)Object.Instantiate(Resources.Load(GameUIPath + "HpBar", typeof(GameObject)));
                GameObject HpScreen = GameObject.Find("UI_Root");
                if (HpScreen != null)
                {
					Common.Helper.Bind(HpScreen.transform, HpBarin, false);
                    HpBarin.GetComponent<Hp_barContrl>().curMachine = tempMachine;
                    curUictrl.HpBarList.Add(HpBarin);
                }

                // The robot and its SkipTestingData both start with MP 50. Hp and MaxHp both come
                // from GetLife with the team manager, so the robot starts at full life.
                tempMachine.GetComponent<CharacterStatus>().MP = 50; ;//机器MP
                iPosObj.GetComponent<SkipTestingData>().curData = tempData;
                iPosObj.GetComponent<SkipTestingData>().RoundEnd = false;
                iPosObj.GetComponent<SkipTestingData>().Hp = tempData.GetLife(Robot.Hero.playerData.TeamManager);
                iPosObj.GetComponent<SkipTestingData>().MaxHp = tempData.GetLife(Robot.Hero.playerData.TeamManager);
                iPosObj.GetComponent<SkipTestingData>().IsMonster = false;
                iPosObj.GetComponent<SkipTestingData>().Mp = 50;
                iPosObj.GetComponent<SkipTestingData>().TalentSkillList = AddTalentValue(tempData);//添加天赋技能

                // Magic slot i is paired with team entry i, and TempMagicList[i + 4] is a second
                // object for the same slot that is shown and hidden together with it.
                ItemData ItemInList = tempMachine.GetComponent<CharacterStatus>().MachineData
                    .EquipBag.items[(int)EquipPos.Item_Magic];
                GameObject tempMagic = TempMagicList[i];
                GameObject tempMagicName = TempMagicNameList[i];
                if (ItemInList != null)
                {
                    // An unknown magic DefId leaves this slot hidden, as set at the start, and
                    // moves on to the next team entry.
                    if (!ItemParser.ItemDefInfos.ContainsKey(ItemInList.DefId))
                    {
                        continue;
                    }
                    tempMagic.SetActive(true);
                    tempMagicName.SetActive(true);
                    TempMagicList[i + 4].SetActive(true);
                    if (tempMagicName.GetComponent<ItemInfo>() == null)
                    {
                        tempMagicName.AddComponent<ItemInfo>();
                    }
                    tempMagicName.GetComponent<ItemInfo>().ItemDefID = ItemInList.DefId;
                    tempMagicName.GetComponent<ItemInfo>().InfoType = 2;
                    ItemDef item = ItemParser.ItemDefInfos[ItemInList.DefId];

                    tempMagic.SetActive(true);
                    GameObject Obj = GameObject.Find("FlyImage_" + i);
                    SetItemIcon(Obj, item.ImageName);
                    tempMachine.GetComponent<CharacterStatus>().MagicItem = tempMagic;
                    tempMagic.GetComponent<MaigcFlayPath>().MagicName.GetComponent<UILabel>().text =
                        tempData.GetName();
                    // The magic button starts unusable: its collider is off, IsCanUse is false and
                    // curRound is 0.
                    tempMagic.GetComponent<BoxCollider>().enabled = false;
                    tempMagic.GetComponent<MaigcFlayPath>().IsCanUse = false;
                    tempMagic.GetComponent<MaigcFlayPath>().curRound = 0;

                    GameObject.Find("FlyImage_" + i).GetComponent<TweenColor>().Play();
                }
                else
                {
                    tempMagic.SetActive(false);
                    tempMagicName.SetActive(false);
                    TempMagicList[i + 4].SetActive(false);
                }
            }
        }
        //获得机器的攻击对象，发起攻击的物体
        if (IsExhibition)
        {
            for (int m = 6; m < 12; m++)  // 6到11 为对立玩家的阵亡;
            {
                // AttackObj becomes the first object found at AttackPosList indexes 6 to 11.
                GameObject RobotUnit = AttackPosList[m].GetComponent<CameraPos>().MyObj;
                if (RobotUnit == null)
                {
                    continue;
                }
                AttackObj = RobotUnit;
                break;
            }
        }
        else
        {
            // iBool records whether any of positions 6 to 11 holds an object. If none does, the
            // method returns before FindFirstAttacker and before the battle starts.
            bool iBool = false;
            for (int a = 6; a < 12; a++) //有人存活
            {
                GameObject RobotUnit = AttackPosList[a].GetComponent<CameraPos>().MyObj;
                if (RobotUnit == null)
                {
                    continue;
                }
                iBool = true;
            }
            if (!iBool)
            {
                return;
            }
            FindFirstAttacker();
        }
        if (!IsExhibition)
        {
            // The living-player count is taken from the selected team used to place robots.
            int LifeNum = Hero.playerData.TeamManager.GetOtherTeam(Hero.playerData.TeamManager.SelectTeamID).TeamPosList.Count;
            curUictrl.LifePlayerNum = LifeNum;
            GameObject GameCtrlObj = GameObject.Find("GameCtrl");

            // Team attributes are applied before GameCtrl.SkipBattle is called, and SkipBattle
            // runs only if a GameCtrl object is found.
            AddTeamAttributeTest();
            if (GameCtrlObj != null)
            {
                GameCtrlObj.GetComponent<GameCtrl>().SkipBattle();
            }
        }
        else//展示战斗
        {
            // The exhibition battle starts the CameraPos animator, hides the loading screen, sets
            // background sound from IsMusicBg, and hides the HP, MP and background parts of every
            // HP bar.
            GameObject.Find("CameraPos").GetComponent<Animator>().enabled = true;
            LoadingHide();
            ClearMemory();
            AudioSource Backsound = Object.FindObjectOfType<AudioSource>(); // 关闭地图声
            if (Backsound != null)
            {
                Backsound.enabled = IsMusicBg;
            }
            Hp_barContrl[] barlist = Object.FindObjectsOfType<Hp_barContrl>();
            foreach (Hp_barContrl one in barlist)
            {
                one.Command_Hp.SetActive(false);
                one.Command_Mp.SetActive(false);
                one.Command_MoreMp.SetActive(false);
                one.HpBg.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one machine from MachineDataList under RobotPos for editing. The old model is always
    /// removed, and index -1 or an out-of-range index leaves the root empty. The model comes from
    /// Resources under GameNpcPrefabPath rather than from an asset bundle, and gets a MachineClick
    /// set to IsCanUse; when SetUI is true it is moved to the UI layer.
    /// </summary>
    public static void LoadMachineForEdit(int index,bool IsCanUse = true,bool SetUI = false)
    {
        GameObject MachineRoot = GameObject.Find("RobotPos");
        if (MachineRoot == null)
        {
            return;
        }
        Common.Helper.DestroyChildren(MachineRoot);
        if (null == MachineRoot)
        {
            return;
        }
        if(index == -1){
            Common.Helper.DestroyChildren(MachineRoot);
            return;
        }
        
        Common.Helper.DestroyChildren(MachineRoot);
        
        if(index < 0 || index >= Hero.playerData.MachineDataList.Count){
            return ;
        }
        
        MachineData curIDMachine = Hero.playerData.MachineDataList[index];
        
        if (!MachineParser.MachineDefInfos.ContainsKey(curIDMachine.MachineDefID))
        {
            return;
        }
        MachineDef TempMachine = MachineParser.MachineDefInfos[curIDMachine.MachineDefID];

        GameObject TempMachineObj = (GameObject)Object.Instantiate(
            Resources.Load(GameNpcPrefabPath + TempMachine.PrefabName, typeof(GameObject)));

        Common.Helper.Bind(MachineRoot.transform, TempMachineObj, false);
        if (GameObject.Find("MecaineNameLabel"))
        {
            GameObject.Find("MecaineNameLabel").GetComponent<UILabel>().text = TempMachine.MachineName;
        }
        GameObject MachineExpObj = GameObject.Find("MachineExperice");
        if (MachineExpObj != null)
        {
            // The experience label shows Exp over the level's maxExp, for example 40/100, and the
            // slider value is Exp divided by maxExp.
            ExpDef tempExpDef = ExpParser.ExpDefInfos[curIDMachine.Level];
            MachineExpObj.transform.FindChild("Num").GetComponent<UILabel>().text = curIDMachine.Exp.ToString() + "/"
                                                                                                     + tempExpDef.maxExp;
            MachineExpObj.transform.FindChild("ExpericeBar").GetComponent<UISlider>().value = curIDMachine.Exp / tempExpDef.maxExp;
        }
        if (GameObject.Find("PhaseLabel"))
        {
            // PhaseLabel shows +n for a phase-up count n, for example +2, and is empty at 0.
            string Label = curIDMachine.PhaseUpNum == 0 ? string.Empty : "+" + curIDMachine.PhaseUpNum.ToString();
            GameObject.Find("PhaseLabel").GetComponent<UILabel>().text = Label;
        }

        TempMachineObj.GetComponent<CharacterStatus>().MachineData = curIDMachine;
        // As in LoadPlayerMachine, EquipAllItem runs only after MachineData has been assigned to
        // this machine.
        TempMachineObj.GetComponent<CharacterStatus>().EquipAllItem();
        TempMachineObj.AddComponent<MachineClick>();
        TempMachineObj.GetComponent<MachineClick>().IsCanUse = IsCanUse;
        if (SetUI)
        {
            SetLayer(TempMachineObj, "UI");
        }
        // MachineIndex is the list index, the same key that LoadAllMachine uses.
        TempMachineObj.GetComponent<CharacterStatus>().MachineIndex = index;
    }
}
