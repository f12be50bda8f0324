/*
 * Shows the player's machines as a filtered, sorted, paged list of pooled bag slots, with counts
 * per item level. OnEnable hides the city button panels and, except on the first enable after
 * GameGlobal.isUpdate is cleared, calls OpenMachineBag, which resets the sort filters and starts
 * WaitLoadMachineBagItem to clear the shared item lists and attach an "OpenMachineList"
 * EnableEvent. LoadMachineBagItem rebuilds the list through UpdateMachineDataList and
 * SortMachineDataList, fills slots from GameGlobal.curStartIndex, and sets up the load-more and
 * load-less icons. Paging, selection and new-item state all live in GameGlobal statics that these
 * methods share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;

public class UI_MachineBag : MonoBehaviour {
    public GameObject ClassBtn;
    public GameObject LoadMoreObj;
    public GameObject LoadLessObj;
    public GameObject LoadMoreItemIcon;
    public GameObject LoadLessItemIcon;
    public GameObject Role;
    public GameObject Recuit;
    public GameObject SellRecuit;
    public GameObject CloseBtn;
    public GameObject RoleMachineBagItems;

    public UILabel AllMachineNum;
    public UILabel ChengMachineNum;
    public UILabel GoldMachineNum;
    public UILabel ZiMachineNum;
    public UILabel SellItemNumLabel;
    public UILabel GetMoneyNumLabel;
    
    /// <summary>
    /// Machines to display, in display order: entry 0 first, then members of teams 1, 2 and 3, then
    /// the rest. UpdateMachineDataList rebuilds it.
    /// </summary>
    List<MachineData> AllShowMachineDataList = new List<MachineData>();

    /// <summary>
    /// Sell count and money total shown in SellItemNumLabel and GetMoneyNumLabel; Clear resets both
    /// to 0.
    /// </summary>
    public int SellItemNum = 0;
    public int GetMoneyNum = 0;
    void OnEnable() {
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();
        // When isUpdate is false, this enable only sets it back to true and skips loading the bag.
        if(!GameGlobal.isUpdate) {
            GameGlobal.isUpdate = true;
            return;
        }
        // Recuit is hidden when the panel is not opened as the plain machine bag;
        // LoadMachineBagItem sets it again later.
        if (!GameGlobal.IsOpenMachineBag && Recuit)
            Recuit.SetActive(false);
        OpenMachineBag();
    }
    public void OpenMachineBag() {
        GameGlobal.IsOpenBag = false;
        // Filters are reset to NONE and NullType so a fresh open lists every machine.
        GameGlobal.SortWithWeaponType = WeaponType.NONE;
        GameGlobal.SortWithItemLevel = ItemLevel.NullType;
        
        StartCoroutine(WaitLoadMachineBagItem());
    }
    public void GetMachine()
    {
        // An open UI_Ore panel means the request came from the ore screen, so the ore selection is
        // cleared on the server instead of going to the card screen.
        if (FindObjectOfType<UI_Ore>() != null)
        {
            GameGlobal.GoRoomCity();
            GameGlobal.IsGetRoleFromOre = true;
            PK_Ore_SelectClear_CMD pk = new PK_Ore_SelectClear_CMD();
            Global.Send(pk, true);
        }
        else
            GameGlobal.GoCardFromMachineBag();
    }
    
    public void Clear()
    {
        SellItemNum = 0;
        GetMoneyNum = 0;
        SellItemNumLabel.text = SellItemNum.ToString();
        GetMoneyNumLabel.text = GetMoneyNum.ToString();
    }    

    IEnumerator WaitLoadMachineBagItem()
    {
        // 等待界面载入结束.
        GameObject curUI = GameObject.Find("UI_MachineBag");
        // Each check yields once, which waits one frame, and then goes on whatever the result.
        if (curUI == null)
            yield return curUI;
        if (!RoleMachineBagItems.activeSelf)
            yield return RoleMachineBagItems;

        GameObject MachineBagItems = GameObject.Find("MachineBagItems");
        if (MachineBagItems == null)
            yield return MachineBagItems;
        GameObject MachineBagGrid = GameObject.Find("MachineBagGrid");
        if (MachineBagGrid == null)
            yield return MachineBagGrid;
        // 刷新物品栏.

        GameGlobal.moveCount = 10;

        // Pools and new-item markers are emptied before the list is loaded again.
        GameGlobal.BagItems.Clear();
        GameGlobal.MachinePieceItems.Clear();
        
        GameGlobal.CurNewMachineDatas.Clear();
        GameGlobal.CurrPictureMachineDefs.Clear();

        // The event is attached only once. If the object is active, AddComponent runs the
        // component's OnEnable before EventName is set, so OnEnable is called again once the name
        // is in place.
        if(RoleMachineBagItems.GetComponent<EnableEvent>() == null) {
            RoleMachineBagItems.AddComponent<EnableEvent>();
            RoleMachineBagItems.GetComponent<EnableEvent>().EventName = "OpenMachineList";
            RoleMachineBagItems.GetComponent<EnableEvent>().OnEnable();
        }
    }
    public void UpdateMachineDataList()
    {
        // 获得不空闲的位置.
        List<int> teamPosIndexs = new List<int>();
        // Collects teams 0 to 2 with at most one filled position; machines in those teams are left
        // out when picking for a team.
        for (int i = 0; i < 3; i++)
            if (Hero.playerData.TeamManager.TeamDataList[i].TeamPosList.Count <= 1)
                teamPosIndexs.Add(i);
        // 设置能放入队伍的机器类型.
        bool isContinue = true;
        // 获得机器等级信息.
        int curChengNum = 0;
        int curPurpleNum = 0;
        int curGoldNum = 0;

        AllShowMachineDataList.Clear();
        List<MachineData> OtherMachineDataList = new List<MachineData>();
        List<MachineData> Team1List = new List<MachineData>();
        List<MachineData> Team2List = new List<MachineData>();
        List<MachineData> Team3List = new List<MachineData>();
        
        for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
        {
            MachineData curMachineData = Hero.playerData.MachineDataList[i];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
                continue;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            
            // Level counts are taken before the filters, so the labels ignore the current sort.
            // Machines without a MachineDef are counted only in the total.
            if (curMachineDef.itemLevel == ItemLevel.ITEM_CLASS_LEMON)
                curChengNum += 1;
            if (curMachineDef.itemLevel == ItemLevel.ItemLevel_5)
                curGoldNum += 1;
            if (curMachineDef.itemLevel == ItemLevel.ItemLevel_4)
                curPurpleNum += 1;            
            // 添加机器类型信息
            if (GameGlobal.SortWithItemLevel != ItemLevel.NullType && GameGlobal.SortWithItemLevel != curMachineDef.itemLevel)
                continue;
            // 添加机器武器类型信息
            if (GameGlobal.SortWithWeaponType != WeaponType.NONE && GameGlobal.SortWithWeaponType != curMachineDef.weaponType)
                continue;
            // 添加空格信息
            if (!GameGlobal.IsOpenMachineBag && GameGlobal.CurrTeamIndex != -1)
            {
                // 跳过空机器.
                if (i == 0)
                    continue;
                // 跳过特定队伍有的机器.
                if (Hero.playerData.TeamManager.TeamDataList[GameGlobal.CurrTeamIndex].IsHave(i))
                    continue;
                // 跳过特定位置上不能添加的机器列表.
                isContinue = false;
                foreach (int teamPosIndex in teamPosIndexs)
                {
                    if (Hero.playerData.TeamManager.TeamDataList[teamPosIndex].IsHave(i))
                    {
                        isContinue = true;
                        break;
                    }
                }
                if (isContinue)
                    continue;
            }   
            
            // 加入队伍中信息.
            if(i == 0)
                AllShowMachineDataList.Add(Hero.playerData.MachineDataList[0]);
            else if (Hero.playerData.TeamManager.TeamDataList[0].IsHave(i))
                Team1List.Add(Hero.playerData.MachineDataList[i]);
            else if(Hero.playerData.TeamManager.TeamDataList[1].IsHave(i))
                Team2List.Add(Hero.playerData.MachineDataList[i]);
            else if(Hero.playerData.TeamManager.TeamDataList[2].IsHave(i))
                Team3List.Add(Hero.playerData.MachineDataList[i]);
            else
                OtherMachineDataList.Add(Hero.playerData.MachineDataList[i]);
        }
        SortMachineDataList(Team1List);
        SortMachineDataList(Team2List);
        SortMachineDataList(Team3List);
        SortMachineDataList(OtherMachineDataList);
        AllShowMachineDataList.AddRange(Team1List);
        AllShowMachineDataList.AddRange(Team2List);
        AllShowMachineDataList.AddRange(Team3List);
        AllShowMachineDataList.AddRange(OtherMachineDataList);
        
        AllMachineNum.text = "全部:" + Hero.playerData.MachineDataList.Count.ToString(); 
        ChengMachineNum.text = "橙:" + curChengNum.ToString();
        GoldMachineNum.text = "金:" + curGoldNum.ToString();
        ZiMachineNum.text = "紫:" + curPurpleNum.ToString();
    }
    /// <summary>
    /// Selection sort in place, descending by itemLevel value, ties by MachineData.Level. Example:
    /// (4, lv10), (5, lv3), (5, lv7). At i=0, j=1 wins on level 5, then j=2 wins the tie on lv7,
    /// giving (5, lv7), (5, lv3), (4, lv10).
    /// </summary>
    public void SortMachineDataList(List<MachineData> curMachineDataList)
    {
        if (curMachineDataList.Count == 0)
            return;
        for (int i = 0; i < curMachineDataList.Count; i++)
        {
            MachineData curMachineData = curMachineDataList[i];
            // Entries without a MachineDef are never chosen and never start a pass, so they stay
            // wherever swaps leave them.
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
                continue;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];

            int curLevel = (int)curMachineDef.itemLevel;
            int curIndex = i;
            for (int j = i + 1; j < curMachineDataList.Count; j++)
            {
                MachineData newMachineData = curMachineDataList[j];
                if (!MachineParser.MachineDefInfos.ContainsKey(newMachineData.MachineDefID))
                    continue;
                MachineDef newMachineDef = MachineParser.MachineDefInfos[newMachineData.MachineDefID];

                if ((int)newMachineDef.itemLevel > curLevel)
                {
                    curLevel = (int)newMachineDef.itemLevel;
                    curIndex = j;
                }
                else if ((int)newMachineDef.itemLevel == curLevel && newMachineData.Level > curMachineDataList[curIndex].Level)
                {
                    curLevel = (int)newMachineDef.itemLevel;
                    curIndex = j;
                }
            }
            if (i != curIndex)
            {
                MachineData tempMachineData = curMachineDataList[i];
                curMachineDataList[i] = curMachineDataList[curIndex];
                curMachineDataList[curIndex] = tempMachineData;
            }
        }
    }
    public void LoadMachineBagItem(bool isReset = false)
    {
        // 刷新物品栏.
        GameGlobal.ClearMemory();
        GameObject MachineBagItems = GameObject.Find("MachineBagItems");
        // Without the scroll view or grid in the scene, nothing is loaded.
        if (MachineBagItems == null)
            return;
        GameObject MachineBagGrid = GameObject.Find("MachineBagGrid");
        if (MachineBagGrid == null)
            return;

        UiCtrl uiCtrl = FindObjectOfType<UiCtrl>();

        Role.SetActive(true);

        // Recuit shows only when the bag is opened as the plain machine bag and not from the ore
        // screen.
        if(GameGlobal.IsOreOpenMahineBag) {
            Recuit.SetActive(false);
        }
        else if (!GameGlobal.IsOpenMachineBag)
            Recuit.SetActive(false);
        else
            Recuit.SetActive(true);
        // 得到相应数据
        Clear();
        UpdateMachineDataList();
        GameGlobal.isCouldLoadMore = false;
        
        List<MachineItem_Bag> roleSelectScripts = new List<MachineItem_Bag>();
        int curRoleItemIndex = 0;
        GameGlobal.AllMachineIndexs.Clear();
        GameGlobal.AllMachineDatas.Clear();

        GameGlobal.UpdatecurStartIndex(AllShowMachineDataList.Count);
        // 设置Item.
        foreach (MachineData curData in AllShowMachineDataList)
        {
            // Maps the shown entry back to its index in the player's list; slots are identified by
            // this index.
            int curIndex = Hero.playerData.MachineDataList.IndexOf(curData);
            MachineData curMachineData = Hero.playerData.MachineDataList[curIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
                continue;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];

            // Every shown entry is recorded here, including those past the visible page.
            GameGlobal.AllMachineIndexs.Add(curIndex);
            GameGlobal.AllMachineDatas.Add(curData);
            
            // 更新当前显示的Mahcine.
            if (!GameGlobal.CurShowMachineDatas.Contains(curData))
            {
                GameGlobal.CurShowMachineDatas.Add(curData);
                GameGlobal.CurNewMachineDatas.Add(curData);
            }
            
            // 判断current Index 是否是该显示的位置.
            if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
                GameGlobal.curIndexx += 1;
            else
            {
                // 判断是否可载入更多.
                if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
                    GameGlobal.isCouldLoadMore = true;
                else
                {
                    // 加载这个角色.
                    GameObject curItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
                    curItem.SetActive(true);
                    GameGlobal.CurBagItemIndex++;
                    curItem.GetComponent<MachineItem_Bag>().MachineIndex = curIndex;
                    // Both values are set before UpdateItem so the slot refreshes from this
                    // machine.
                    curItem.GetComponent<MachineItem_Bag>().MachineDefID = -1;
                    curItem.GetComponent<MachineItem_Bag>().UpdateItem();
                    curItem.GetComponent<MachineItem_Bag>().Select.SetActive(false);
                    roleSelectScripts.Add(curItem.GetComponent<MachineItem_Bag>());

                    if (GameGlobal.CurNewMachineDatas.Contains(curData))
                        curItem.GetComponent<MachineItem_Bag>().Dian.SetActive(true);
                    
                    curRoleItemIndex++;
                    // 给副模块命名
                    Transform LevelUp = curItem.GetComponent<MachineItem_Bag>().MachineComplete.transform.FindChild("LevelUp");
                    Transform PhaseUp = curItem.GetComponent<MachineItem_Bag>().MachineComplete.transform.FindChild("PhaseUp");
                    if(LevelUp != null)
                        LevelUp.name = "LevelUp_" + curRoleItemIndex.ToString();
                    if(PhaseUp != null)
                        PhaseUp.name = "PhaseUp_" + curRoleItemIndex.ToString();
                }
            }
        }
        ClassBtn.SetActive(true);
        LoadMoreItemIcon.SetActive(false);
        LoadLessItemIcon.SetActive(false);
        if (GameGlobal.isCouldLoadMore)
        {
            LoadMoreItemIcon.SetActive(true);
            // The load-more icon points at the twentieth pooled slot; the load-less icon points at
            // slot 0 when not on the first page.
            LoadMoreItemIcon.GetComponent<LoadMoreItem>().Target = GameGlobal.BagItems[19].GetComponent<MachineItem_Bag>().LoadMoreObj;
        }
        if (GameGlobal.curStartIndex != 0)
        {
            LoadLessItemIcon.SetActive(true);
            LoadLessItemIcon.GetComponent<LoadMoreItem>().Target = GameGlobal.BagItems[0].GetComponent<MachineItem_Bag>().LoadLessObj;
        }
        // A reset scrolls the list back to its start and refreshes the bag button marker.
        if (isReset)
        {
            MachineBagItems.GetComponent<UIScrollView>().ResetPosition();
            GameGlobal.ShowMachineBagBtnDian();
        }
        // 刷新Grid.
        MachineBagGrid.GetComponent<UIGrid>().repositionNow = true;
        GameGlobal.DoSomethingAffterLoadMore();
        // 重设按钮大小.
        GameGlobal.ResetList(MachineBagItems, MachineBagGrid, true);

        // 记录当前UI
        MachineItem_Bag[] roleSelectScripts1 = FindObjectsOfType<MachineItem_Bag>();
        // FindObjectsOfType finds only active slots; with none, naming and selection setup are
        // skipped.
        if (roleSelectScripts1.Length == 0)
            return;
        
        GameGlobal.UpdateNameList();
      
        for (int i = 0; i < roleSelectScripts.Count; i++)
        {
            // Select objects get 0-based names for this load's filled slots only.
            roleSelectScripts[i].Select.name = "RoleSelect_" + i.ToString();
        }        
        // In team-selection mode every slot shows Select, but its collider is disabled for
        // machines where IsHaveSameRole is true, so they cannot be picked.
        if (!GameGlobal.IsOpenMachineBag)
        {
            foreach (MachineItem_Bag curScript in roleSelectScripts1)
            {
                if (GameGlobal.IsHaveSameRole(curScript.MachineIndex))
                {
                    curScript.Select.SetActive(true);
                    curScript.Select.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    curScript.Select.SetActive(true);
                    curScript.Select.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
    }
}
