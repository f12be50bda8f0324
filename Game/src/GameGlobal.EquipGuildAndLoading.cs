/*
 * Static UI helpers read player, team, guild and table data from Hero.playerData, Hero.MyGuildData
 * and the parser lookups, and write it into UI widgets that are found by scene object name. The
 * equipment helpers filter each machine's EquipBag by item type, order the items by quality and
 * level, and page them into the shared BagItems slot pool. The bulk level-up coroutine sizes every
 * upgrade from one shared coin budget and then sends one request per item. The guild helpers
 * rebuild their lists by destroying a container's children and instantiating prefabs from
 * GameUIPath. CloneLoading creates a persistent object named "UI_Loading", which LoadingHide later
 * finds by that name, fades out and destroys; the model loaders instantiate prefabs from asset
 * bundles under persistentDataPath.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Robot;
using Common;

public static partial class GameGlobal {
    //显示是否有新物品
    public static void ShowMachineBagBtnDian() {
        // The list of buttons that can carry a dot is filled on the first call only, so it ends up
        // holding "Role" and "Recruit" once. Later calls reuse the shared list as it is.
        if (AllMachineBtnNames.Count == 0) {
            AllMachineBtnNames.Add("Role");
            AllMachineBtnNames.Add("Recruit");
        }
        string BtnName = string.Empty;
        List<string> CouldBtnDian = new List<string>();
        // "Role" gets a dot when at least one owned machine is not yet in CurShowMachineDatas. The
        // loop stops at the first such machine, because a single match is enough to show the dot.
        foreach (MachineData mcData in Hero.playerData.MachineDataList) {
            if (!CurShowMachineDatas.Contains(mcData)) {
                CouldBtnDian.Add("Role");
                break;
            }
        }
        if (IsHaveCouldCompleteMachinePiece()) {
            CouldBtnDian.Add("Recruit");
        }
        GameObject curBtn = null;
        Transform curDian = null;
        // Each known button is looked up by its scene name. A button that is missing, or has no
        // "Dian" child, is skipped without error, so screens that lack one of the buttons still
        // work.
        foreach (string BtnDefName in AllMachineBtnNames) {
            curBtn = GameObject.Find(BtnDefName);
            if (curBtn == null) { continue; }
            curDian = curBtn.transform.FindChild("Dian");
            if (curDian == null) { continue; }
            // The dot is always hidden first and then re-enabled only when the button is in
            // CouldBtnDian. This means a dot from an earlier call is cleared once its condition no
            // longer holds.
            curDian.gameObject.SetActive(false);
            if (CouldBtnDian.Contains(BtnDefName)) {
                curDian.gameObject.SetActive(true);
            }
        }
    }
    //获取按钮的资源名称
    public static string GetBtnName(int id) {
        string BtnName = string.Empty;
        // An unknown id gives an empty string, and so does any item type not listed below, for
        // example a type that is neither equip, weapon, pet, waste, book nor magic.
        if (!ItemParser.ItemDefInfos.ContainsKey(id)) { return string.Empty; }
        ItemDef curItemDef = ItemParser.ItemDefInfos[id];
        // Four item types (equip, weapon, Pet and mcpet) share the same "EquipBtn" resource.
        if (curItemDef.itemType == Robot.ItemType.equip || curItemDef.itemType == Robot.ItemType.weapon || curItemDef.itemType == Robot.ItemType.Pet || curItemDef.itemType == Robot.ItemType.mcpet) {
            BtnName = "EquipBtn";
        }
        else if (curItemDef.itemType == Robot.ItemType.waste) {
            BtnName = "WasteBtn";
        }
        else if (curItemDef.itemType == Robot.ItemType.Book) {
            BtnName = "BookBtn";
        }
        else if (curItemDef.itemType == Robot.ItemType.magic) {
            BtnName = "MagicBtn";
        }
        return BtnName;
    }
    //检查机器人是否装备了该物品
    public static bool IsHaveThisEquip(Robot.MachineData curMachineData, Robot.ItemData curItem) {
        // The match is by reference equality against every EquipBag slot, so only the same
        // ItemData instance counts, not an equal copy. Empty slots never match a non-null item.
        for (int i = 0; i < curMachineData.EquipBag.items.Length; i++) {
            if (curMachineData.EquipBag.items[i] == curItem) { return true; }
        }
        return false;
    }
    //检查碎片是否可以合成
    public static bool IsHaveCouldCompleteItemPiece() {
        bool IsHaveCould = false;
        //先检查装备碎片，然后检查武器碎片
        List<Robot.ComposeDef> curComposeList = new List<Robot.ComposeDef>();
        // Equipment recipes come first and weapon recipes after them, and both lists go into one
        // list. The scan below therefore stops at the first recipe of either kind that the player
        // can afford.
        List<Robot.ComposeDef> EquipCompose = ComposeParser.GetComposeByItemType(ComposeType.Item, ItemType.equip, true);
        List<Robot.ComposeDef> WeaponCompose = ComposeParser.GetComposeByItemType(ComposeType.Item, ItemType.weapon, true);
        curComposeList.AddRange(EquipCompose);
        curComposeList.AddRange(WeaponCompose);
        foreach (Robot.ComposeDef curCompose in curComposeList) {
            // Only the first required ingredient of each recipe is checked against the piece bag.
            // A recipe counts as completable once the count held reaches NeedItemNum, for example
            // holding 30 when 30 are needed.
            if (Hero.playerData.InventoryBag_PieceItem.GetItemNum(curCompose.NeedComposeItems[0].NeedItem) >= curCompose.NeedComposeItems[0].NeedItemNum) {
                IsHaveCould = true;
                break;
            }
        }
        return IsHaveCould;
    }
    //检查机器人是否可以合成
    public static bool IsHaveCouldCompleteMachinePiece() {
        bool IsHaveCould = false;
        // This is the same first-ingredient check as the item version, but it is limited to
        // machine recipes whose item type is waste. Its result drives the "Recruit" dot in
        // ShowMachineBagBtnDian.
        List<Robot.ComposeDef> MachineCompose = ComposeParser.GetComposeByItemType(Robot.ComposeType.Machine/*机器人碎片*/, Robot.ItemType.waste/*物品一级类型是碎片*/, true);
        foreach (Robot.ComposeDef curCompose in MachineCompose) {
            if (Hero.playerData.InventoryBag_PieceItem.GetItemNum(curCompose.NeedComposeItems[0].NeedItem) >= curCompose.NeedComposeItems[0].NeedItemNum) {
                IsHaveCould = true;
                break;
            }
        }
        return IsHaveCould;
    }
    //一键强化所有装备
    public static IEnumerator PowerUpAllEquip() {
        // If SelectMachineIndex is out of range, the coroutine ends at once, without a reminder
        // and without sending anything.
        if (GameGlobal.SelectMachineIndex < 0 || GameGlobal.SelectMachineIndex >= Hero.playerData.MachineDataList.Count) {
            yield break;
        }
        Robot.MachineData curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
        int CostMoney = 0;
        int curPowerNum = 0;
        bool isMoneyEnough = false;
        // allMoney is a local copy of the coin balance. GetCouldPowerNum lowers it item by item,
        // so the planned upgrades can never add up to more coins than the player holds at the
        // start.
        int allMoney = Hero.playerData.Money[(int)MoneyType.Coin];
        // The player machine's level is the upper limit for every equipment level, both in
        // CanLevelUp and inside GetCouldPowerNum.
        int maxLevel = Hero.playerData.GetPlayerMachineData().Level;
        List<Robot.ItemData> NowItemDataList = new List<Robot.ItemData>();
        Dictionary<ItemData, int> EquipDic = new Dictionary<Robot.ItemData, int>();
        foreach (Robot.ItemData curEquip in curMachineData.EquipBag.items) {
            if (curEquip == null) { continue; }//保证这个东西不为空
            if (!ItemParser.ItemDefInfos.ContainsKey(curEquip.DefId)) { continue; }
            Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curEquip.DefId];
            //1.是装备就加到可强化数组中,锻造书和魔药必须要去掉
            if (curItemDef.itemType == Robot.ItemType.Book || curItemDef.itemType == Robot.ItemType.magic) {
                continue;
            }
            // An item that cannot gain even one level under the cap is left out of both the
            // candidate list and the dictionary.
            if (curEquip.CanLevelUp(maxLevel, (byte)1) == false) {
                continue;
            }
            NowItemDataList.Add(curEquip);
            // Called for every non-book, non-magic equip that CanLevelUp accepts, so allMoney is
            // drawn down across those equips in bag order and isMoneyEnough turns true as soon as
            // any one level is affordable.
            curPowerNum = GetCouldPowerNum(ref allMoney, ref isMoneyEnough, curEquip);
            EquipDic.Add(curEquip, curPowerNum);
        }
        //2.先判断能不能强化
        if (NowItemDataList.Count == 0) {
            Remind("没有可强化的装备");
            yield break;
        }
        //3.判断钱够不够
        if (!isMoneyEnough) {
            Remind("金币不足！");
            yield break;
        }
        //4.发送消息
        foreach (Robot.ItemData curItemData in EquipDic.Keys) {
            // An item can have zero planned levels when the shared budget ran out on earlier items
            // in bag order. No request is sent for such an item.
            if (EquipDic[curItemData] == 0) { continue; }
            Robot.ItemDef curItemDef = Robot.ItemParser.ItemDefInfos[curItemData.DefId];
            Robot.PK_ItemLevelUp_CMD pk = new Robot.PK_ItemLevelUp_CMD();
            pk.MachineIndex = GameGlobal.SelectMachineIndex;
            // The server request names the item by its definition's equip position, not by its
            // index in the bag.
            pk.ItemIndex = (int)curItemDef.EquipPos;
            pk.AddNum = (byte)EquipDic[curItemData];
            // Game_RecvState.ItemLevelUp_CMD decides whether this packet may go out. When it
            // returns false, only this item is skipped and the loop moves on.
            bool sendState = Game_RecvState.ItemLevelUp_CMD(pk);
            if (!sendState) { continue; }
            Global.Send(pk);
            // The coroutine waits one frame after each sent request, so the requests go out one
            // per frame.
            yield return null;
        }
    }
    //计算这个装备能升多少级
    public static int GetCouldPowerNum(ref int moneyNum, ref bool isMoneyEnough, Robot.ItemData curItemData) {
        // The level headroom is the player machine's level minus the item's current LevelUpNum. A
        // headroom of zero or less skips the loop, returns 0 and leaves the money unchanged.
        int MaxCanUP = Hero.playerData.GetPlayerMachineData().Level - curItemData.LevelUpNum;
        int CostMoney = 0;
        int curPowerNum = 0;
        int returnNum = 0;
        // Each i asks for the cost of raising the item by i levels, and the loop keeps the largest
        // i the budget covers. Example: budget 500, costs 100, 250 and 600 for i = 1, 2 and 3: i =
        // 2 is kept, and the budget becomes 500 − 250 = 250.
        for (int i = 1; i <= MaxCanUP; i++) {
            curPowerNum = curItemData.GetLevelUpCostMoney((byte)i);
            if (moneyNum >= curPowerNum) {
                isMoneyEnough = true;
                CostMoney = curPowerNum;
                returnNum = i;
            }
            else {
                // The loop stops at the first level count the budget cannot cover, so no later
                // entry is ever tried.
                break;
            }
        }
        // Only the cost of the chosen level count is taken off, and through the ref parameter the
        // caller's budget for the next items shrinks as well.
        moneyNum = moneyNum - CostMoney;
        return returnNum;
    }
    //装备背包显示--先默认显示远征队的机器人
    public static void LoadEquipItem(GameObject BagOffset, List<ItemType> ItemTypeList) {
        List<MachineData> curMachineList = Hero.playerData.MachineDataList;
        // Only the first team in TeamDataList is read. A position whose MachineIndex is −1 is
        // treated as empty.
        List<TeamPos> curTeamPos = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList;
        List<Robot.ItemData> NowItemDataList = new List<Robot.ItemData>();
        List<Robot.ItemData> FreeItemDataList = new List<Robot.ItemData>();
        Dictionary<Robot.ItemData, int> MachineIndexDic = new Dictionary<Robot.ItemData, int>();
        //1.在队伍中的
        for (int i = 0; i < curTeamPos.Count; i++) {
            if (curTeamPos[i].MachineIndex == -1) { continue; }
            Robot.MachineData curMachineData = curMachineList[curTeamPos[i].MachineIndex];
            if (Robot.MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID) == false) { continue; }
            //遍历这个机器人背包所有物品
            for (int t = 0; t < curMachineData.EquipBag.items.Length; t++) {
                Robot.ItemData curData = curMachineData.EquipBag.items[t];
                if (curData == null) { continue; }//保证这个东西不为空
                if (!ItemParser.ItemDefInfos.ContainsKey(curData.DefId)) { continue; }
                Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curData.DefId];
                if (!ItemTypeList.Contains(curItemDef.itemType)) { continue; }//一定要按照发过来的物品类型划分
                FreeItemDataList.Add(curData);
                MachineIndexDic.Add(curData, curTeamPos[i].MachineIndex);
            }
        }
        //2.不在队伍中的
        for (int i = 0; i < curMachineList.Count; i++) {
            if (Hero.playerData.TeamManager.IsHave(i)) { continue; }
            Robot.MachineData curMachineData = curMachineList[i];
            for (int t = 0; t < curMachineData.EquipBag.items.Length; t++) {
                Robot.ItemData curData = curMachineData.EquipBag.items[t];
                if (curData == null) { continue; }//保证这个东西不为空
                if (!ItemParser.ItemDefInfos.ContainsKey(curData.DefId)) { continue; }
                Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curData.DefId];
                if (!ItemTypeList.Contains(curItemDef.itemType)) { continue; }//一定要按照发过来的物品类型划分
                NowItemDataList.Add(curData);
                MachineIndexDic.Add(curData, i);//机器人ID没有改变
            }
        }
        // Only the items of machines outside the team are sorted. They are then appended after the
        // team items, and NowItemDataList is refilled with the combined order.
        SortEquipItem(NowItemDataList);
        FreeItemDataList.AddRange(NowItemDataList);
        NowItemDataList.Clear();
        NowItemDataList.AddRange(FreeItemDataList);
        //装备
        //3.加载
        for (int i = 0; i < NowItemDataList.Count; i++) {
            // curIndexx, curStartIndex, CurBagItemIndex, ShowBagItemNum and isCouldLoadMore are
            // shared fields that this method does not reset. The first curStartIndex items are
            // skipped as pages that were already loaded.
            if (curIndexx < curStartIndex) {
                curIndexx += 1;
                continue;
            }
            // Once every pooled slot up to ShowBagItemNum is in use, isCouldLoadMore is set and
            // loading stops. The remaining items stay for a later call.
            if (CurBagItemIndex >= ShowBagItemNum) {
                isCouldLoadMore = true;
                break;
            }
            GameObject curItemObj = BagItems[CurBagItemIndex];
            CurBagItemIndex += 1;
            curItemObj.SetActive(true);
            // These slots show existing ItemData, not a definition or a recipe. The id, index and
            // recipe are cleared so that values left by an earlier use of the pooled slot do not
            // carry over.
            curItemObj.GetComponent<BagItem>().Itemdefid = -1;//ItemData没有ID
            curItemObj.GetComponent<BagItem>().ItemIndex = -1;//ItemData还未使用
            curItemObj.GetComponent<BagItem>().curComposeDef = null;
            curItemObj.GetComponent<BagItem>().curItemData = NowItemDataList[i];
            curItemObj.GetComponent<BagItem>().Img.name = "ImgBg_" + i;
            // The owning machine index is stored on the slot so that the slot can refer back to
            // the machine that holds the item.
            curItemObj.GetComponent<BagItem>().MachineIndex = MachineIndexDic[NowItemDataList[i]];
            //更新
            curItemObj.GetComponent<BagItem>().UpdateItem();
        }
    }
    //将装备分类 1.先按照品质排序 2.再按照等级排序
    public static void SortEquipItem(List<Robot.ItemData> curEquipItemList) {
        Dictionary<ItemLevel, List<ItemData>> SortDatas = new Dictionary<ItemLevel, List<ItemData>>();
        // An empty list returns at once. Every item in the list must have an entry in
        // ItemDefInfos, because it is looked up without a check.
        if (curEquipItemList.Count == 0) { return; }
        List<ItemLevel> RankLevelList = new List<ItemLevel>();
        foreach (ItemData curItemData in curEquipItemList) {
            ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
            if (!SortDatas.ContainsKey(curItemDef.itemLevel)) {
                SortDatas[curItemDef.itemLevel] = new List<ItemData>();
            }
            SortDatas[curItemDef.itemLevel].Add(curItemData);
            if (!RankLevelList.Contains(curItemDef.itemLevel)) {
                RankLevelList.Add(curItemDef.itemLevel);
            }
        }
        // The quality levels are sorted in ascending enum order. Each group is then inserted at
        // the front of the cleared list, so the group inserted last, which is the highest quality,
        // ends up first.
        RankLevelList.Sort();
        curEquipItemList.Clear();
        foreach (ItemLevel rankLevel in RankLevelList) {
            List<ItemData> ItemDataList = SortDatas[rankLevel];
            bool IsSwap = false;
            // This is a descending bubble sort on LevelUpNum inside one quality group, and it
            // stops early after a pass with no swaps. Example: levels 2, 5, 3 become 5, 3, 2.
            for (int i = ItemDataList.Count; i > 0; i--) {
                IsSwap = false;
                //Sort it by BubbleSort
                for (int j = 0; j + 1 < i; j++) {
                    ItemData item = ItemDataList[j];
                    ItemData itemNext = ItemDataList[j + 1];
                    if (item.LevelUpNum < itemNext.LevelUpNum) {
                        ItemData temp = ItemDataList[j];
                        ItemDataList[j] = ItemDataList[j + 1];
                        ItemDataList[j + 1] = temp;
                        IsSwap = true;
                    }
                }
                if (!IsSwap) { break; }
            }
            // Inserting at k2, counting up from 0, keeps the group's sorted order while placing
            // the whole group ahead of the groups inserted before it. Example: with a group at
            // quality 1 and then a group at quality 2, the result is the quality 2 group followed
            // by the quality 1 group.
            int k2 = 0;
            foreach (ItemData curItemData in ItemDataList) {
                curEquipItemList.Insert(k2, curItemData);
                k2++;
            }
        }
    }
    //根据类型update物品
    public static void UpdateItemWithType(List<Robot.ItemData> curItemList, List<ItemType> ItemTypeList) {
        if (curItemList.Count == 0) { return; }
        List<Robot.ItemData> NeedItemDataList = new List<ItemData>();
        // The loop runs over a copy so that items can be removed from curItemList during the loop
        // without breaking the enumeration. Null entries and unknown definitions are left in the
        // list.
        NeedItemDataList.AddRange(curItemList);
        foreach (Robot.ItemData curItemData in NeedItemDataList) {
            if (curItemData == null) { continue; }//保证这个东西不为空
            if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId)) { continue; }
            Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
            if (!ItemTypeList.Contains(curItemDef.itemType)) {//一定要按照发过来的物品类型划分
                // The caller's list is changed in place. Every item whose type is not in
                // ItemTypeList is removed.
                curItemList.Remove(curItemData); 
            }
        }
    }
    //加载更换机器人界面
    //SelectMachineIndex 已使用机器人
    public static void LoadChangeMachine(Dictionary<int, MachineData> curMachineDict, int SelectMachineIndex) {
        if (curMachineDict == null) { return; }
        //1.将已使用的机器人移除
        if (curMachineDict.ContainsKey(SelectMachineIndex)) {
            curMachineDict.Remove(SelectMachineIndex);
        }
        //如果不足一组，则显示全部
        int curReadRobotNum = 0;
        // ShowGroupNum selects the page and ShowRobotCount is the page size. Example: 7 machines,
        // page size 3 and page 2 give a start of 6, and since 7 − 6 = 1 ≤ 3, only one machine is
        // shown.
        if (curMachineDict.Count - ShowRobotCount * ShowGroupNum <= ShowRobotCount) {
            curReadRobotNum = curMachineDict.Count - ShowRobotCount * ShowGroupNum;
        }
        else {
            curReadRobotNum = ShowRobotCount;
        }

        //先清空Position里面的东西
        for (int i = 0; i < 3; i++) {
            GameObject curRolePos = GameObject.Find("PositionItem_" + i);
            if (curRolePos == null) { continue; }
            Common.Helper.DestroyChildren(curRolePos);
        }
        //2.一组的显示
        int curReadyNum = -1;
        foreach (System.Collections.Generic.KeyValuePair<int, Robot.MachineData> curObj in curMachineDict) {
            curReadyNum++;
            // The loop runs in the dictionary's enumeration order. Entries before the page start
            // are counted but not shown.
            if (curReadyNum < ShowRobotCount * ShowGroupNum) { continue; }//只有待显示列表的人数在显示范围内才显示
            // The method returns as soon as the count passes the page start plus the number of
            // machines for this page.
            if (curReadyNum >= ShowRobotCount * ShowGroupNum + curReadRobotNum) { //显示剩余机器人
                return;
            }
            if (curObj.Value == null) { continue; }
            // The slot number is the entry's offset from the page start, so the page fills
            // PositionItem_0, then PositionItem_1, and so on.
            GameObject PosItem = GameObject.Find("PositionItem_" + (curReadyNum - ShowRobotCount * ShowGroupNum));
            if (PosItem == null) { continue; }
            Common.Helper.DestroyChildren(PosItem);//移除重复的

            GameObject PosObj = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "MachineItem", typeof(GameObject))) as GameObject;
            Common.Helper.Bind(PosItem.transform, PosObj);
            MachineItem curMachine = PosObj.GetComponent<MachineItem>();
            curMachine.machineIndex = curObj.Key;
            // Each card receives both its own machine index and the index of the machine being
            // replaced, and then builds its display from those values in UpdateItem.
            curMachine.curMachineIndex = SelectMachineIndex;
            curMachine.curMachineData = curObj.Value;
            //初始化机器人属性
            curMachine.UpdateItem();
        }
    }
    //创建角色选择阵营性别缩小变大动画
    public static void TweenScaleChange() {
        // FindObjectOfType returns a single TweenShowUI, so when the scene holds several of them,
        // only one is triggered.
        TweenShowUI toShowTween = GameObject.FindObjectOfType<TweenShowUI>();
        toShowTween.OnClick();
    }
    //按钮点击随之向右移动
    public static void TweenPositionChange() {
        TweenShowPositionChange[] curTweenShowPositionChanges = GameObject.FindObjectsOfType<TweenShowPositionChange>();
        foreach (TweenShowPositionChange curTweenShowPosition in curTweenShowPositionChanges) {
            curTweenShowPosition.MovePosition();
        }
    }
    public static void TweenPositionLeft() {
        TweenShowPositionChange[] curTweenShowPositionChanges = GameObject.FindObjectsOfType<TweenShowPositionChange>();
        foreach (TweenShowPositionChange curTweenShowPosition in curTweenShowPositionChanges) {
            // TweenPositionChange moves every TweenShowPositionChange object, while this variant
            // moves only those whose type is leftMove.
            if (curTweenShowPosition.myTweenType != TweenShowPositionChange.CurrTweenPositionType.leftMove) { continue; }
            curTweenShowPosition.MovePosition();
        }
    }
    //搜寻队员是否存在
    public static void IsSearchFriendExist() {
    }
    //加载仓库机器人
    public static void LoadInventoryMachine(int nType) {
        //1. 先找到Bag
        GameObject ItemBags = GameObject.Find("MachineBagItems");
        if (ItemBags == null) { return; }
        // The scroll view and its transform are reset before the slots are hidden, so the view
        // goes back to the top. Every pooled BagItems slot is then deactivated, leaving an empty
        // grid that is marked for reposition.
        ItemBags.GetComponent<UIScrollView>().ResetPosition();
        ItemBags.transform.localPosition = new Vector3(0, 0, 0);//位置归0
        GameObject FreeBagGrid = GameObject.Find("MachineBagGrid");
        if (FreeBagGrid == null) { return; }
        foreach (GameObject curBagObj in BagItems) {
            curBagObj.SetActive(false);
        }
        FreeBagGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    //加载更换界面
    public static void UpdateChangeItem() {
        GameObject ChangeView = GameObject.Find("ChangeView");
        GameObject ChangeViewGrid = GameObject.Find("ChangeViewGrid");
        if (ChangeViewGrid == null || ChangeView == null) { return; }
        Common.Helper.DestroyChildren(ChangeViewGrid);
        // Shop 10 is always read here, whatever value ShopID holds. The prefab's ShopID is also
        // set to 10.
        List<Robot.ShopDef> curShopDefList = Robot.ShopParser.ShopDefInfos[10];//10公会商店
        for (int i = 0; i < curShopDefList.Count; i++) {
            Robot.ShopDef curShopDef = curShopDefList[i];
            if (!ItemParser.ItemDefInfos.ContainsKey(curShopDef.DefId)) { continue; }
            Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curShopDef.DefId];
            //嘉奖品隐藏
            if (ShopID != 5) {
                GameObject curShopItem = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "ShopItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(ChangeViewGrid.transform, curShopItem);
                // index is the entry's position in the shop list. Entries with unknown definitions
                // are skipped, so the index values can have gaps.
                curShopItem.GetComponent<ShopItem>().index = i;
                curShopItem.GetComponent<ShopItem>().DefID = curShopDef.DefId;
                curShopItem.GetComponent<ShopItem>().ShopID = 10;
                curShopItem.GetComponent<ShopItem>().UpdateItem();
            }
        }
        ChangeView.GetComponent<UIScrollView>().ResetPosition();
        ChangeViewGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    //创建公会成员列表
    public static void UpdateMemberList() {
        GameObject MemberListOffset = GameObject.Find("MemberListOffset");
        if (MemberListOffset == null) { return; }
        Common.Helper.DestroyChildren(MemberListOffset);
        //将公会成员信息打印到list里面
        foreach (Common.GuildMemberData curMemberData in Hero.MyGuildData.MemberList) {
            GameObject curMemberListItem = UnityEngine.Object.Instantiate(Resources.Load(GameUIPath + "MemberListItem", typeof(GameObject))) as GameObject;
            Common.Helper.Bind(MemberListOffset.transform, curMemberListItem);
            curMemberListItem.GetComponent<MemberListItem>().MemberData = curMemberData;
            curMemberListItem.GetComponent<MemberListItem>().UpdateItem();
        }
        MemberListOffset.GetComponent<UIGrid>().repositionNow = true;
    }
    //更新公会展厅
    public static void UpdateGuildHall() {
        // All six widgets must be found under their named parents, otherwise nothing is updated.
        GameObject GuildLevelObj = Helper.FindChild(GameObject.Find("GuildConstructionInfo"), "GuildLevel");
        GameObject ConstructionValueObj = Helper.FindChild(GameObject.Find("GuildConstructionInfo"), "ConstructionValue");
        GameObject NeedExpObj = Helper.FindChild(GameObject.Find("GuildConstructionInfo"), "NeedExp");
        GameObject BarSlider = Helper.FindChild(GameObject.Find("GuildConstructionBar"), "Bar");
        GameObject GuildNumObj = Helper.FindChild(GameObject.Find("GuildConstructionBar"), "Num");
        GameObject EditNoticeBtnObj = Helper.FindChild(GameObject.Find("GuildHall"), "EditNoticeBtn");
        if (GuildLevelObj == null || ConstructionValueObj == null || NeedExpObj == null || BarSlider == null || GuildNumObj == null || EditNoticeBtnObj == null) { return; }//必须取得完整
        //默认显示满值价格
        if (!GuildExpParser.ExpDefInfos.ContainsKey(Hero.MyGuildData.Level)) { return; }
        Common.ExpDef curExpDef = GuildExpParser.ExpDefInfos[Hero.MyGuildData.Level];
        GuildLevelObj.GetComponent<UILabel>().text = "公会等级：" + Hero.MyGuildData.Level;//公会等级
        BarSlider.GetComponent<UISlider>().value = Hero.MyGuildData.Exp / curExpDef.maxExp;
        GuildNumObj.GetComponent<UILabel>().text = Hero.MyGuildData.Exp + "/" + curExpDef.maxExp;
        GameObject.Find("MyContribute").GetComponent<UILabel>().text = "个人贡献：" + Hero.playerData.Money[5];
        GameObject.Find("MyCoin").GetComponent<UILabel>().text = "金币：" + Hero.playerData.Money[(int)MoneyType.Coin];
        GameObject.Find("MyStone").GetComponent<UILabel>().text = "灵石：" + Hero.playerData.Money[(int)MoneyType.Stone];
    }
    //公会商店
    public static void UpdateGuildShop(bool isReset = true) {
        GameObject curShopListView = GameObject.Find("ShopListView");
        if (curShopListView == null) { return; }
        GameObject curShopListTable = GameObject.Find("ShopListOffset");
        if (curShopListTable == null) { return; }
        // The list is rebuilt from scratch on every call. LeftTime and MyContributeValue must both
        // be present before any item is added.
        Common.Helper.DestroyChildren(curShopListTable);//删掉包含的子物体

        GameObject curTimeObj = GameObject.Find("LeftTime");
        GameObject curMyContributeObj = GameObject.Find("MyContributeValue");
        if (curTimeObj == null || curMyContributeObj == null) { return; }

        curMyContributeObj.GetComponent<UILabel>().text = Hero.playerData.Money[5].ToString();//更新贡献值
        if (!ShopParser.ShopDefInfos.ContainsKey(ShopID)) { return; }
        List<Robot.ShopDef> curShopDefList = Robot.ShopParser.ShopDefInfos[ShopID];
        for (int i = 0; i < curShopDefList.Count; i++) {
            Robot.ShopDef curShopDef = curShopDefList[i];
            if (!ItemParser.ItemDefInfos.ContainsKey(curShopDef.DefId)) { continue; }
            // An entry is shown only when its GuildLimitLevel is at or below the guild's current
            // level. Example: with a guild at level 3, an entry limited to level 4 is hidden.
            if (curShopDef.GuildLimitLevel > Hero.MyGuildData.Level) {//只有公会等级达到了才显示
                continue;
            }
            Robot.ItemDef curItemDef = ItemParser.ItemDefInfos[curShopDef.DefId];
            GameObject curShopItem = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "GuildShopItem", typeof(GameObject))) as GameObject;
            Common.Helper.Bind(curShopListTable.transform, curShopItem);
            curShopItem.GetComponent<GuildShopItem>().ShopDefData = curShopDef;
            // index is taken from the full shop list, not from the shown order, so it still
            // matches curShopDefList when items are filtered out.
            curShopItem.GetComponent<GuildShopItem>().index = i;
            curShopItem.GetComponent<GuildShopItem>().UpdateItem();
        }
        curShopListTable.GetComponent<UIGrid>().repositionNow = true;
        // With isReset set to false, the rebuilt list keeps its current scroll position instead of
        // going back to the start.
        if (isReset) {
            curShopListView.GetComponent<UIScrollView>().ResetPosition();
        }
    }
    //排序
    public static void SortGuildMemberList(int sortType) {//0按照level 1按照power 2按照职位
        if (Hero.MyGuildData.MemberList.Count == 0) { return; }
        bool IsSwap = false;
        // This is an in-place descending bubble sort on the shared member list, which stops early
        // once a pass makes no swaps.
        for (int i = Hero.MyGuildData.MemberList.Count; i > 0; i--) {
            IsSwap = false;
            //Sort it by BubbleSort
            for (int j = 0; j + 1 < i; j++) {
                Common.GuildMemberData curMemberData = Hero.MyGuildData.MemberList[j];
                Common.GuildMemberData nextMemberData = Hero.MyGuildData.MemberList[j + 1];
                // Type 0 sorts by Level and type 1 by AttackPower. Type 2 and any other value
                // cause no swaps, so the first pass ends the sort and the order stays unchanged.
                switch (sortType) {
                    case 0:
                        if (curMemberData.Level < nextMemberData.Level) {
                            Hero.MyGuildData.MemberList[j] = Hero.MyGuildData.MemberList[j + 1];
                            Hero.MyGuildData.MemberList[j + 1] = curMemberData;
                            IsSwap = true;
                        }
                        break;
                    case 1:
                        if (curMemberData.AttackPower < nextMemberData.AttackPower) {
                            Hero.MyGuildData.MemberList[j] = Hero.MyGuildData.MemberList[j + 1];
                            Hero.MyGuildData.MemberList[j + 1] = curMemberData;
                            IsSwap = true;
                        }
                        break;
                    case 2:
                        break;
                    default:
                        break;
                }
            }
            if (!IsSwap) { break; }
        }
    }
    //克隆一个loading界面
    public static void CloneLoading() {
        // The instance is given the fixed name "UI_Loading" because LoadingHide finds it by that
        // name.
        GameObject MyLoading = (GameObject)GameObject.Instantiate(Resources.Load(GameUIPath + "UI_Loading"));
        MyLoading.name = "UI_Loading";
        // DontDestroyOnLoad keeps the loading screen alive while scenes change. It stays until
        // LoadingHide destroys it.
        GameObject.DontDestroyOnLoad(MyLoading);
        GameObject curLoadingLabel = MyLoading.GetComponent<UI_Loading>().LoadingLabel;
        if (curLoadingLabel != null) {
            curLoadingLabel.GetComponent<UILabel>().text = "小提示：" + LoadingNoticeParser.GetRandomStr();
        }
    }
    //Loading消失
    public static void LoadingHide() {
        GameObject MyLoading = GameObject.Find("UI_Loading");
        if (MyLoading == null) { Debug.Log("UI_Loading未被发现"); return; }
        // IsEntering is cleared before the fade starts, and only when the loading object was
        // found.
        IsEntering = false;
        TweenAlpha fade = MyLoading.gameObject.GetComponent<TweenAlpha>();
        fade.enabled = true;
        fade.from = 1;
        fade.to = 0;
        fade.ResetToBeginning();
        fade.Play();
        // The object is destroyed after the fade's duration, so the alpha tween from 1 to 0 can
        // finish first.
        GameObject.Destroy(MyLoading.gameObject, fade.duration);
    }
    //释放内存
    public static void ClearMemory() {
        // Unused assets are unloaded first, and then the garbage collector is run.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    //设置物品图标
    public static void SetItemIcon(GameObject curObj, string IconName) {
        if (curObj == null) { return; }
        if (curObj.GetComponent<UITexture>() == null ) { return; }
        // The texture is loaded by name from GameTexturePath. An object without a UITexture is
        // left unchanged.
        curObj.GetComponent<UITexture>().mainTexture = Resources.Load(GameTexturePath + IconName) as Texture;
    }
    //加载patrolpos
    public static void LoadChangePos(GameObject pos, string PrefabName) {
        string path = Application.persistentDataPath + "/" + PrefabName + ".assetbundle";
        // The bundle file name is the prefab name plus ".assetbundle", read from
        // persistentDataPath.
        AssetBundle curAB = AssetBundle.CreateFromFile(path);
        GameObject curHelper = (GameObject)UnityEngine.Object.Instantiate(curAB.mainAsset);
        // Unload(false) releases the bundle but keeps the object that was already instantiated
        // from it.
        curAB.Unload(false);
        curHelper.AddComponent<DragPlayerPos>();
        curHelper.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
        SetLayer(curHelper, "Scene");
        // Existing children of pos are destroyed before binding, so each slot holds only the
        // newest model.
        Common.Helper.DestroyChildren(pos);
        Common.Helper.Bind(pos.transform, curHelper);
    }
    //加载一个进阶机器人--根据机器人defID进行加载 //用到LocalToPlayer_Back内部
    public static void LoadOneMonster(int MachineDefID, string StartPos, bool IsAttacker = false) {
        // An unknown machine definition id returns before any bundle is opened.
        if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID)) { return; }
        Robot.MachineDef curDef = Robot.MachineParser.MachineDefInfos[MachineDefID];
        string path = Application.persistentDataPath + "/" + curDef.PrefabName + ".assetbundle";
        AssetBundle curAB = AssetBundle.CreateFromFile(path);
        GameObject curRole = (GameObject)UnityEngine.Object.Instantiate(curAB.mainAsset);
        curAB.Unload(false);
        GameObject mrpos = GameObject.Find(StartPos);
        if (mrpos == null) { return; }
        Common.Helper.DestroyChildren(mrpos);
        Common.Helper.Bind(mrpos.transform, curRole);
        // The machine data is built from the definition id, and its _id is then set to that same
        // id before the equipment is put on.
        curRole.GetComponent<CharacterStatus>().MachineData = GlobalFunc.GetMachine(MachineDefID);
        curRole.GetComponent<CharacterStatus>().MachineData._id = MachineDefID;
        //穿戴物品
        curRole.GetComponent<CharacterStatus>().EquipAllItem();
        curRole.GetComponent<CharacterStatus>().HP = 1000000;
        curRole.GetComponent<CharacterStatus>().MaxHP = 1000000;
        curRole.GetComponent<CharacterStatus>().InitHUD();
        mrpos.GetComponent<CameraPos>().MyObj = curRole;
        // Only the attacker model writes its id and prefab name to the labels. The stored
        // reference goes to AttackObj or TargetObj depending on IsAttacker.
        if (IsAttacker) {
            GameObject.Find("UsernameTxt").GetComponent<UILabel>().text = MachineDefID.ToString();
            GameObject.Find("PrefabName").GetComponent<UILabel>().text = curDef.PrefabName;
            AttackObj = curRole;
        }
        else {
            TargetObj = curRole;
        }
    }
    //创建角色界面更新
    public static void UpdateRoleModel() {
        // When the name field is empty, pressing the random-name button fills it before the model
        // is loaded.
        if (GameObject.Find("PlayerName").GetComponent<UIInput>().value == string.Empty) {
            GameObject curRandomBtn = GameObject.Find("RandomNameBtn");
            if (curRandomBtn != null) {
                curRandomBtn.GetComponent<CloseAndOpen>().OnClick();
            }
        }
        //攻击目标位置
        GameObject MPTargetPos = GameObject.Find("RoleModelPos");
        if (MPTargetPos == null) { return; }
        int MachineDefID = 0;
        // Six definition ids are chosen from selectCamp and selectSex. Example: camp 2 with a sex
        // other than 1 gives 1994, and a camp that is neither 1 nor 2 with sex 1 gives 1995.
        if (selectCamp == 1 && selectSex == 1) { MachineDefID = 1991; }
        else if (selectCamp == 1) { MachineDefID = 1992; }
        else if (selectCamp == 2 && selectSex == 1) { MachineDefID = 1993; }
        else if (selectCamp == 2) { MachineDefID = 1994; }
        else if (selectSex == 1) { MachineDefID = 1995; }
        else { MachineDefID = 1996; }
        Robot.MachineDef MachineData = Robot.MachineParser.MachineDefInfos[MachineDefID];
        if (MachineData == null) { return; }
        // Unused assets are freed before the next bundle is loaded, so each camp or sex change
        // does not pile up old models.
        ClearMemory();
        string path = Application.persistentDataPath + "/" + MachineData.PrefabName + ".assetbundle";
        AssetBundle curAB = AssetBundle.CreateFromFile(path);
        GameObject curRole = (GameObject)UnityEngine.Object.Instantiate(curAB.mainAsset);
        curAB.Unload(false);
        // The model is set to play the "Standby_02" animation before it is bound into
        // RoleModelPos, whose earlier children are destroyed.
        curRole.GetComponent<CharacterStatus>().SetAnimation("Standby_02", true);
        Common.Helper.DestroyChildren(MPTargetPos);
        Common.Helper.Bind(MPTargetPos.transform, curRole);
        //由于我们后面要用到点击进行动画值修改，就用旧的方法把BoxCollider关闭
        if (curRole.GetComponent<BoxCollider>() != null) {
            curRole.GetComponent<BoxCollider>().enabled = false;
        }
    }
}
