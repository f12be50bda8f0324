/*
 * Builds a selection of inventory items or machines, chosen by GameGlobal.CurrAnalyzeType, and
 * sends it to the server as one PK_ItemAnalyze_CMD. Hand picks collect as list positions in
 * GameGlobal.StartAnalyzeItems and are committed into GameGlobal.ConfirmAnalyzeItems. That
 * committed list drives the display slots in AnalyzeObjs through UpdateAnalyzeItem. AddAnalyzeItem
 * auto-fills up to eight low-grade candidates, and LoadHandAnalyzeItem pages the candidates into
 * the shared GameGlobal.BagItems slots. ConfirmAnalyze may ask for confirmation before
 * ConfirmAnalyzeCurrItems sends, and every stored index is resolved against
 * Hero.playerData.InventoryBag.items or MachineDataList as those lists stand when read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;

public class UI_Analyze : MonoBehaviour 
{
	/// <summary>
	/// Item candidates grouped by their definition's itemLevel. SortItem rebuilds it, and readers
	/// look up explicit level numbers rather than enumerating it.
	/// </summary>
	public Dictionary<int , List<ItemData>> ItemDictionary = new Dictionary<int, List<ItemData>>();
    public Dictionary<int, List<MachineData>> MachineDictionary = new Dictionary<int, List<MachineData>>();
    public List<GameObject> AnalyzeObjs = new List<GameObject>();
    /// <summary>
    /// Scratch list shared by AddAnalyzeItem and GetItemList. GetItemList returns this same
    /// instance, so a later call overwrites what an earlier caller holds.
    /// </summary>
    public List<ItemData> AllAnalyzeItems = new List<ItemData>();
    public List<MachineData> AllAnalyzeMachines = new List<MachineData>();

    /// <summary>
    /// Sorted distinct level keys from the most recent SortItem or SortMachine call; each call
    /// overwrites it.
    /// </summary>
    public List<int> ItemLevelType = new List<int>();
    public GameObject LoadMoreObj;
    public GameObject LoadLessObj;
    public UILabel TwoConfirmInfo;
    public GameObject TwoConfirmUI;
    public GameObject BgBoxCollider;
    public GameObject TeXiaoObject;
    
	public GameObject BagRoot;	
	public GameObject Other;

    public GameObject Money_JingHun;
    public GameObject Money_JiangHun;

	public UILabel TitLabel;
	public UILabel MoneyLabel;
	public UILabel MoneyGetLabel;
	/// <summary>
	/// Reset to zero in UpdateAnalyzeItem, and MoneyGetLabel stays empty while it is zero.
	/// </summary>
	public int curGetMoney;


	private int levelIndex;

    void OnEnable()
    {
        BgBoxCollider.SetActive(false);

        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();
        
        // When isUpdate is false, this enable only sets the flag and returns. The selection reset
        // and money refresh below run only on later enables, and UI_Bag shares the same flag.
        if (GameGlobal.isUpdate == false)
        {
            GameGlobal.isUpdate = true;
            return;
        }
        GameGlobal.IsOpenBag = false;
        GameGlobal.IsCompose = false;
        // Clearing both lists discards any picks left over from a previous visit.
        GameGlobal.StartAnalyzeItems.Clear();
        GameGlobal.ConfirmAnalyzeItems.Clear();
        StartCoroutine(UpdateMoney());
    }

    IEnumerator UpdateMoney()
    {
        GameObject UI_Analyze = GameObject.Find("UI_Analyze");
        // Yielding an object that is not a yield instruction delays the rest by one frame, whether
        // or not the find succeeded.
        yield return UI_Analyze;

        TitLabel.text = string.Empty;
        // Every display slot icon is blanked before the mode-specific setup.
        foreach (var state in AnalyzeObjs)
        {
            GameGlobal.SetItemIcon(state.GetComponent<AnalyzeItem>().mSprite, string.Empty);
        }
        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
        {
            Money_JingHun.SetActive(true);
            Money_JiangHun.SetActive(false);
            // Money index 2 is shown in item mode, and index 3 in GeneralSoul mode.
            MoneyLabel.text = Hero.playerData.Money[2].ToString();
            GameObject.Find("Btn_Self").GetComponent<UIToggle>().value = true;
        }
        else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            Money_JingHun.SetActive(false);
            Money_JiangHun.SetActive(true);
            MoneyLabel.text = Hero.playerData.Money[3].ToString();
            GameObject.Find("Btn_World").GetComponent<UIToggle>().value = true;
        }       
    }

    /// <summary>
    /// Commits hand picks by replacing ConfirmAnalyzeItems with StartAnalyzeItems and then emptying
    /// StartAnalyzeItems. Both branches do the same thing, and for any other type nothing is copied
    /// but the slots are still redrawn.
    /// </summary>
    public void CloseHandSelectAnalyzeItem()
    {
        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
        {
            GameGlobal.ConfirmAnalyzeItems.Clear();
            foreach (var item in GameGlobal.StartAnalyzeItems)
            {
                GameGlobal.ConfirmAnalyzeItems.Add(item);
            }
            GameGlobal.StartAnalyzeItems.Clear();
        }
        else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            GameGlobal.ConfirmAnalyzeItems.Clear();
            foreach (var item in GameGlobal.StartAnalyzeItems)
            {
                GameGlobal.ConfirmAnalyzeItems.Add(item);
            }
            GameGlobal.StartAnalyzeItems.Clear();
        }
        UpdateAnalyzeItem();
    }

    public void ConfirmAnalyze()
    {
        // With an empty selection, a reminder is shown and nothing is sent.
        if (GameGlobal.ConfirmAnalyzeItems.Count == 0)
        {
            GameGlobal.Remind("没有熔炼目标");
            return;
        }
        // If any selected entry has itemLevel 5 or above, a confirm dialog bound to
        // UI_Confirm.ConfirmAnalyzeItem is shown instead of sending now.
        bool isHavZ = IsHaveZi();
        if (isHavZ)
        {
            string s = string.Empty;
            if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
            {
                s = "[ffffff]你选的物品里有[fff600]紫色[ffffff]以上品阶，确定要熔炼吗？";
            }
            else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
            {
                s = "[ffffff]你选的武将里有[fff600]紫色[ffffff]以上品阶，确定要熔炼吗？";
            }
            GameGlobal.UpdateConfirm(s, UI_Confirm.ConfirmAnalyzeItem);
        }
        else
        {
            ConfirmAnalyzeCurrItems();
        }
    }

    public void ConfirmAnalyzeCurrItems()
    {
	    List<int> removeIDs = new List<int>();
	    PK_ItemAnalyze_CMD p = new PK_ItemAnalyze_CMD();
	    if(GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
	    {
			// DefIds are captured into GameGlobal.CurRemoveItemDefIDs while the indices can still
			// be resolved, because the selection is cleared a few lines later.
			UpdateAnalyzeItemDefIDs();
			// removeIDs is a separate list, so clearing ConfirmAnalyzeItems afterwards leaves the
			// packet's ID_List intact.
			removeIDs.AddRange(GameGlobal.ConfirmAnalyzeItems);
			p.IsItem = true;
			p.ID_List= removeIDs;
			GameGlobal.ConfirmAnalyzeItems.Clear();
		}
		else if(GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
		{
			UpdateAnalyzeMachineDatas();
			removeIDs.AddRange(GameGlobal.ConfirmAnalyzeItems);
			p.IsItem = false;
			p.ID_List= removeIDs;
			GameGlobal.ConfirmAnalyzeItems.Clear();
		}
		// The packet goes to Game_RecvState.ItemAnalyze_CMD before it is sent. If the type matches
		// neither branch, p is sent with its default fields.
		Game_RecvState.ItemAnalyze_CMD(p);
		Global.Send(p);
    }

	public void UpdateAnalyzeItem()
    {
        TeXiaoObject.SetActive(false);
		BagRoot.SetActive(false);
		Other.SetActive(true);
	    MoneyGetLabel.text = string.Empty;
	    curGetMoney = 0;
	    // Every slot is emptied first, so slots past the current selection show nothing.
	    foreach (var state in AnalyzeObjs)
	    {
	        state.GetComponent<AnalyzeItem>().mItemData = null;
	        state.GetComponent<AnalyzeItem>().mMachineData = null;
			state.GetComponent<AnalyzeItem>().UpdateAnalyzeItem();
	    }

		if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
	    {
	        TitLabel.text = string.Empty;
	        Money_JingHun.SetActive(true);
	        Money_JiangHun.SetActive(false);
	        MoneyLabel.text = Hero.playerData.Money[2].ToString();
            for (int i = 0; i < GameGlobal.ConfirmAnalyzeItems.Count; i++)
            {
                // An entry with no definition is skipped but keeps its position i, so the slot at
                // that position stays empty.
                if (!ItemParser.ItemDefInfos.ContainsKey(Hero.playerData.InventoryBag.items[GameGlobal.ConfirmAnalyzeItems[i]].DefId))
                {
                    continue;
                }
                ItemDef itd = ItemParser.ItemDefInfos[Hero.playerData.InventoryBag.items[GameGlobal.ConfirmAnalyzeItems[i]].DefId];
                // Only positions 0 to 7 are drawn, matching the cap of eight in AddAnalyzeItem.
                // For example, a tenth selection (i = 9) gets no slot.
                if (i >= 8)
                {
                    continue;
                }
                AnalyzeObjs[i].GetComponent<AnalyzeItem>().mItemData = Hero.playerData.InventoryBag.items[GameGlobal.ConfirmAnalyzeItems[i]];
                AnalyzeObjs[i].GetComponent<AnalyzeItem>().UpdateAnalyzeItem();
            }
	        MoneyGetLabel.text = curGetMoney == 0 ? string.Empty : "可获得 " + curGetMoney.ToString() + "精魂";
	    }
		else if(GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
		{
			TitLabel.text = string.Empty;
			Money_JingHun.SetActive(false);
	        Money_JiangHun.SetActive(true);
			MoneyLabel.text = Hero.playerData.Money[3].ToString();
			for (int i = 0; i < GameGlobal.ConfirmAnalyzeItems.Count; i++)
			{
				if(!MachineParser.MachineDefInfos.ContainsKey(Hero.playerData.MachineDataList[GameGlobal.ConfirmAnalyzeItems[i]].MachineDefID))
				{
					continue;
				}
				MachineDef itd = MachineParser.MachineDefInfos[Hero.playerData.MachineDataList[GameGlobal.ConfirmAnalyzeItems[i]].MachineDefID];
				if(i >= 8)
				{
					continue;
				}
				AnalyzeObjs[i].GetComponent<AnalyzeItem>().mMachineData = Hero.playerData.MachineDataList[GameGlobal.ConfirmAnalyzeItems[i]];
				AnalyzeObjs[i].GetComponent<AnalyzeItem>().UpdateAnalyzeItem();
			}
	        MoneyGetLabel.text = curGetMoney == 0 ? string.Empty : "可获得 " + curGetMoney.ToString() + "将魂";
		}
	}

    /// <summary>
    /// Shows the effect and starts WaitTeXiaoOver; TeXiaoObject is hidden again by the next
    /// UpdateAnalyzeItem.
    /// </summary>
    public void ShowTeXiao()
    {
        if (TeXiaoObject == null)
        {
            return;
        }
        TeXiaoObject.SetActive(true);
        StartCoroutine(WaitTeXiaoOver());
    }

    IEnumerator WaitTeXiaoOver()
    {
        // The background collider is active for 1.5 seconds while the effect plays.
        BgBoxCollider.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        BgBoxCollider.SetActive(false);
    }

    public void AddAnalyzeItem()
    {
        AllAnalyzeItems.Clear();
        AllAnalyzeMachines.Clear();

        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
        {
            SortItem();
            // Only level keys 0 to 3 are gathered, so higher grades are never auto-picked.
            for (int i = 0; i <= 3; i++)
            {
                if (!ItemDictionary.ContainsKey(i))
                {
                    continue;
                }
                AllAnalyzeItems.AddRange(ItemDictionary[i]);
            }
            for (int i = 0; i < AllAnalyzeItems.Count; i++)
            {
                // A candidate must have a known definition, PhaseUpNum 0 and LevelUpNum 1.
                if (!ItemParser.ItemDefInfos.ContainsKey(AllAnalyzeItems[i].DefId) || AllAnalyzeItems[i].PhaseUpNum != 0 || AllAnalyzeItems[i].LevelUpNum != 1)
                {
                    continue;
                }
                // Once eight indices are held, the loop keeps running but adds nothing more.
                if (GameGlobal.ConfirmAnalyzeItems.Count == 8)
                {
                    continue;
                }
                // The Contains check prevents duplicates. IndexOf returns the first position equal
                // to the entry, and that position is what gets stored.
                if (!GameGlobal.ConfirmAnalyzeItems.Contains(Hero.playerData.InventoryBag.items.IndexOf(AllAnalyzeItems[i])))
                {
                    GameGlobal.ConfirmAnalyzeItems.Add(Hero.playerData.InventoryBag.items.IndexOf(AllAnalyzeItems[i]));
                }
            }
        }

        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            SortMachine();
            for (int i = 0; i <= 3; i++)
            {
                if (!MachineDictionary.ContainsKey(i))
                {
                    continue;
                }
                AllAnalyzeMachines.AddRange(MachineDictionary[i]);
            }
            for (int i = 0; i < AllAnalyzeMachines.Count; i++)
            {
                if (!MachineParser.MachineDefInfos.ContainsKey(AllAnalyzeMachines[i].MachineDefID) || AllAnalyzeMachines[i].PhaseUpNum != 0 || AllAnalyzeMachines[i].Level != 1)
                {
                    continue;
                }
                if (GameGlobal.ConfirmAnalyzeItems.Count == 8)
                {
                    continue;
                }
                if (!GameGlobal.ConfirmAnalyzeItems.Contains(Hero.playerData.MachineDataList.IndexOf(AllAnalyzeMachines[i])))
                {
                    GameGlobal.ConfirmAnalyzeItems.Add(Hero.playerData.MachineDataList.IndexOf(AllAnalyzeMachines[i]));
                }
            }
        }

        UpdateAnalyzeItem();
    }

    /// <summary>
    /// Groups bag items by itemLevel, keeping only known definitions that are not 任务, 星玉碎片, 五经材料 or
    /// 装备精炼材料 and are not already confirmed.
    /// </summary>
    public void SortItem()
    {
        Dictionary<int, List<ItemData>> itemLevels = new Dictionary<int, List<ItemData>>();

        foreach (var state in Hero.playerData.InventoryBag.items)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(state.DefId))
            {
                continue;
            }
            ItemDef itdf = ItemParser.ItemDefInfos[state.DefId];
            if (itdf.itemType == ItemType.任务)
            {
                continue;
            }
            if (itdf.itemType == ItemType.星玉碎片 || itdf.itemType == ItemType.五经材料 || itdf.itemType == ItemType.装备精炼材料)
            {
                continue;
            }
            // IndexOf runs for every item, so the cost grows with the square of the bag size.
            if (GameGlobal.ConfirmAnalyzeItems.Contains(Hero.playerData.InventoryBag.items.IndexOf(state)))
            {
                continue;
            }
            if (itemLevels.ContainsKey((int)itdf.itemLevel))
            {
                itemLevels[(int)itdf.itemLevel].Add(state);
            }
            else
            {
                List<ItemData> newList = new List<ItemData>();
                newList.Add(state);
                itemLevels.Add((int)itdf.itemLevel, newList);
            }
        }
        // Keys are sorted before ItemDictionary is refilled. ItemLevelType keeps that order for
        // any caller that walks levels in sequence.
        ItemLevelType.Clear();
        ItemLevelType.AddRange(itemLevels.Keys);
        ItemLevelType.Sort();
        ItemDictionary.Clear();
        foreach (int type in ItemLevelType)
        {
            ItemDictionary.Add(type, itemLevels[type]);
        }
    }

    public void SortMachine()
    {
        Dictionary<int, List<MachineData>> itemLevels = new Dictionary<int, List<MachineData>>();

        foreach (var state in Hero.playerData.MachineDataList)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(state.MachineDefID))
            {
                continue;
            }
            // Entry 0 of MachineDataList is always excluded, as is any machine whose position
            // TeamManager.IsHave reports.
            if (state == Hero.playerData.MachineDataList[0])            //主角
            {
                continue;
            }
            if (Hero.playerData.TeamManager.IsHave(Hero.playerData.MachineDataList.IndexOf(state)))     //出战武将
            {
                continue;
            }
            MachineDef itdf = MachineParser.MachineDefInfos[state.MachineDefID];
            if (GameGlobal.ConfirmAnalyzeItems.Contains(Hero.playerData.MachineDataList.IndexOf(state)))
            {
                continue;
            }
            if (itemLevels.ContainsKey((int)itdf.itemLevel))
            {
                itemLevels[(int)itdf.itemLevel].Add(state);
            }
            else
            {
                List<MachineData> newList = new List<MachineData>();
                newList.Add(state);
                itemLevels.Add((int)itdf.itemLevel, newList);
            }
        }
        ItemLevelType.Clear();
        ItemLevelType.AddRange(itemLevels.Keys);
        ItemLevelType.Sort();
        MachineDictionary.Clear();
        foreach (int type in ItemLevelType)
        {
            MachineDictionary.Add(type, itemLevels[type]);
        }
    }

    public void LoadHandAnalyzeItem(bool isReset = false)
    {
        // IsAnalyze stays true while the slots are filled and is cleared near the end.
        GameGlobal.IsAnalyze = true;
        if (BagRoot == null)
        {
            return;
        }

        GameObject BagView = GameObject.Find("BagView");
        if (BagView == null)
        {
            return;
        }

        GameObject BagOffset_1 = GameObject.Find("BagOffset_1");
        if (BagOffset_1 == null)
        {
            return;
        }

        // curIndexx and CurBagItemIndex are not reset here, so they carry over from whatever
        // prepared the page, such as a load-more setup.
        int itemIndex = 0;
        int machineIndex = 0;
        LoadMoreObj.SetActive(false);
        LoadLessObj.SetActive(false);
        GameGlobal.isCouldLoadMore = false;
        
        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
        {
            List<ItemData> itemDatas = GetItemList();
            foreach (var state in itemDatas)
            {
                if (!ItemParser.ItemDefInfos.ContainsKey(state.DefId))
                {
                    continue;
                }
                ItemDef def = ItemParser.ItemDefInfos[state.DefId];

                // Entries before curStartIndex only advance curIndexx. After that, entries fill
                // slots until CurBagItemIndex reaches ShowBagItemNum, and any entry beyond that
                // sets isCouldLoadMore. For example, with a start of 20, a page size of 20 and 45
                // entries: 20 are skipped, 20 are shown and 5 raise the flag, so both load buttons
                // appear.
                if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
                {
                    GameGlobal.curIndexx++;
                    continue;
                }
                else
                {
                    if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
                    {
                        GameGlobal.isCouldLoadMore = true;
                        continue;
                    }
                }

                itemIndex = Hero.playerData.InventoryBag.items.IndexOf(state);
                GameObject itemObj = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
                GameGlobal.CurBagItemIndex++;
                itemObj.SetActive(true);
                AnalyzeSlot handanalyze = itemObj.GetComponent<AnalyzeSlot>();
                // -1 marks the unused index, so the slot reads an item here and a machine in the
                // branch below.
                handanalyze.MachineIndex = -1;
                handanalyze.ItemIndex = itemIndex;
                handanalyze.UpdateItem();
            }
            if (GameGlobal.isCouldLoadMore)
            {
                LoadMoreObj.SetActive(true);
            }
            if (GameGlobal.curStartIndex != 0)
            {
                LoadLessObj.SetActive(true);
            }
        }
        else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            List<MachineData> machines = GetMachineList();
            foreach (var state in machines)
            {
                if (!MachineParser.MachineDefInfos.ContainsKey(state.MachineDefID))
                {
                    continue;
                }
                MachineDef def = MachineParser.MachineDefInfos[state.MachineDefID];

                if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
                {
                    GameGlobal.curIndexx++;
                    continue;
                }
                else
                {
                    if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
                    {
                        GameGlobal.isCouldLoadMore = true;
                        continue;
                    }
                }
                machineIndex = Hero.playerData.MachineDataList.IndexOf(state);
                GameObject itemObj = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
                itemObj.SetActive(true);
                GameGlobal.CurBagItemIndex++;
                AnalyzeSlot handanalyze = itemObj.GetComponent<AnalyzeSlot>();
                handanalyze.MachineIndex = machineIndex;
                handanalyze.ItemIndex = -1;
                handanalyze.UpdateItem();
            }
            if (GameGlobal.isCouldLoadMore)
            {
                LoadMoreObj.SetActive(true);
            }
            if (GameGlobal.curStartIndex != 0)
            {
                LoadLessObj.SetActive(true);
            }
        }
        // Toggle colliders are re-gated after filling, then the global hook runs, the scroll view
        // resets if isReset is set, and the grid is repositioned.
        UpdateCouldAnalyzeItems();
        GameGlobal.DoSomethingAffterLoadMore();
        if (isReset)
        {
            BagView.GetComponent<UIScrollView>().ResetPosition();
        }
        BagOffset_1.GetComponent<UIGrid>().repositionNow = true;
        GameGlobal.IsAnalyze = false;
        GameGlobal.ResetList(BagView, BagOffset_1);
    }


    /// <summary>
    /// With eight or more hand picks, each toggle outside a BG_Top parent keeps its collider only
    /// if it is already on, so no new pick is possible. Below eight, all such colliders are enabled
    /// again. FindObjectsOfType reaches every active UIToggle in the scene.
    /// </summary>
    public void UpdateCouldAnalyzeItems()
    {
        if (GameGlobal.StartAnalyzeItems.Count >= 8)
        {
            UIToggle[] alls = GameObject.FindObjectsOfType<UIToggle>();
            foreach (var all in alls)
            {
                if (all.transform.parent.name == "BG_Top")
                {
                    continue;
                }
                all.transform.GetComponent<BoxCollider>().enabled = true;
                if (all.value)
                {
                    continue;
                }
                all.transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            UIToggle[] alls = GameObject.FindObjectsOfType<UIToggle>();
            foreach (var all in alls)
            {
                if (all.transform.parent.name == "BG_Top")
                {
                    continue;
                }
                all.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Returns confirmed entries first, then unselected candidates from levels 0 to 7 in ascending
    /// order. SortItem excludes confirmed entries, so none appear twice, and levels 8 and above are
    /// left out.
    /// </summary>
    public List<ItemData> GetItemList()
    {
        SortItem();
        AllAnalyzeItems.Clear();
        foreach (var state in GameGlobal.ConfirmAnalyzeItems)
        {
            AllAnalyzeItems.Add(Hero.playerData.InventoryBag.items[state]);
        }
        for (int i = 0; i < 8; i++)
        {
            if (!ItemDictionary.ContainsKey(i))
            {
                continue;
            }
            AllAnalyzeItems.AddRange(ItemDictionary[i]);
        }
        return AllAnalyzeItems;
    }

    public List<MachineData> GetMachineList()
    {
        SortMachine();
        AllAnalyzeMachines.Clear();
        foreach (var state in GameGlobal.ConfirmAnalyzeItems)
        {
            AllAnalyzeMachines.Add(Hero.playerData.MachineDataList[state]);
        }
        for (int i = 0; i < 8; i++)
        {
            if (!MachineDictionary.ContainsKey(i))
            {
                continue;
            }
            AllAnalyzeMachines.AddRange(MachineDictionary[i]);
        }
        return AllAnalyzeMachines;
    }

    /// <summary>
    /// Returns true at the first selected entry with itemLevel 5 or more. Entries without a
    /// definition are ignored, and an empty selection gives false.
    /// </summary>
    bool IsHaveZi()
    {
        bool isRes = false;
        if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.Item)
        {
            foreach (var state in GameGlobal.ConfirmAnalyzeItems)
            {
                ItemData itd = Hero.playerData.InventoryBag.items[state];
                if (!ItemParser.ItemDefInfos.ContainsKey(itd.DefId))
                {
                    continue;
                }
                ItemDef idd = ItemParser.ItemDefInfos[itd.DefId];
                if ((int)idd.itemLevel < 5)
                {
                    continue;
                }
                else
                {
                    isRes = true;
                    break;
                }
            }
        }
        else if (GameGlobal.CurrAnalyzeType == AnalyzeBtn.AnalyzeType.GeneralSoul)
        {
            foreach (var state in GameGlobal.ConfirmAnalyzeItems)
            {
                MachineData itd = Hero.playerData.MachineDataList[state];
                if (!MachineParser.MachineDefInfos.ContainsKey(itd.MachineDefID))
                {
                    continue;
                }
                MachineDef idd = MachineParser.MachineDefInfos[itd.MachineDefID];
                if ((int)idd.itemLevel < 5)
                {
                    continue;
                }
                else
                {
                    isRes = true;
                    break;
                }
            }
        }
        return isRes;
    }

    public void LoadMoreObject()
    {
        // Reloads with the current paging state and without resetting the scroll position.
        LoadHandAnalyzeItem();
    }

    void UpdateAnalyzeItemDefIDs()
    {
        // DefIds are stored in selection order, one per confirmed index.
        GameGlobal.CurRemoveItemDefIDs.Clear();
        foreach (var state in GameGlobal.ConfirmAnalyzeItems)
        {
            GameGlobal.CurRemoveItemDefIDs.Add(Hero.playerData.InventoryBag.items[state].DefId);
        }
    }

    void UpdateAnalyzeMachineDatas()
    {
        // Stores the MachineData references themselves rather than their positions.
        GameGlobal.CurRemoveMachineDatas.Clear();
        foreach (var state in GameGlobal.ConfirmAnalyzeItems)
        {
            GameGlobal.CurRemoveMachineDatas.Add(Hero.playerData.MachineDataList[state]);
        }
    }
}
