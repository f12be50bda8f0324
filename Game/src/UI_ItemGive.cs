/*
 * Queues rewards and losses and plays them back one at a time. Callers fill the public lists, then
 * call StartUpdateItemEffect, which runs a coroutine that drains currency changes, gained items,
 * gained machines and lost items in that order. Gains appear as ItemGive entries in a grid under
 * ItemGiveRoot, and losses as floating HUD text. isStart keeps a second run from starting while
 * one is active, and GameGlobal.IsGiveOver is false for the length of a run. When certain screens
 * block playback, GameGlobal.isClearItemGive is raised so that a later Clear call empties the
 * queues.
 */
using Common;
using Robot;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 
/// 道具奖励显示
/// 
/// </summary>
public class UI_ItemGive : MonoBehaviour {

    /// <summary>
    /// 更新道具获得动画
    /// </summary>
    public void StartUpdateItemEffect()
    {
        // While a card, battle or compose screen is open, or while GameGlobal.isSaoDang is set,
        // nothing is shown. The queues are kept but flagged so that Clear will discard them.
        if(GameObject.Find("UI_Card"))
        {
            GameGlobal.isClearItemGive = true;
            return;
        }
        if(GameObject.Find("UI_Battle"))
        {
            GameGlobal.isClearItemGive = true;
            return;
        }
        if(GameObject.Find("UI_Compose"))
        {
            GameGlobal.isClearItemGive = true;
            return;
        }
        if(GameGlobal.isSaoDang)
        {
            GameGlobal.isClearItemGive = true;
            return;
        }
        // A run is already in progress. It picks up newly queued entries, because its outer loop
        // rechecks every list before ending.
        if(!isStart)
            return;
        // With the compose screen's SnatchList present, queued rewards are dropped at once without
        // being displayed.
        UI_Compose curUI_Compose = FindObjectOfType<UI_Compose>();
        if (curUI_Compose != null && GameObject.Find("SnatchList") !=null)
        {
            MoneyIndex = 0;
            MachineDataList.Clear();
            AllMoneyChange.Clear();
            ItemArrayDefs.Clear();
            ItemDatas.Clear();
            return;
        }
        
        // isStart and IsGiveOver are set back when the coroutine finishes.
        isStart = false;
        GameGlobal.IsGiveOver = false;
        StartCoroutine(UpdateAllItemEffect());
    }

    /// <summary>
    /// 更新奖励显示
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateAllItemEffect()
    {
        // Waits 1.3 seconds first when a UI_Analyze component exists in the scene.
        if(FindObjectOfType<UI_Analyze>())
        {
            yield return new WaitForSeconds(1.3f);
        }
        // Repeats the four drains until a full pass finds every list empty, so entries added
        // during playback are shown in the same run.
        while (true)
        {
            var isEnd = true;
            while (AllMoneyChange.Count > 0)
            {
                // CurMoneyChange refers to the same list object as AllMoneyChange[0], and each
                // index is a currency slot. For example, [500, 0, -20] shows a gain of 500 for
                // slot 0, skips slot 1 and shows a loss of 20 for slot 2.
                CurMoneyChange = AllMoneyChange[0];
                MoneyIndex = 0;
                while (MoneyIndex < CurMoneyChange.Count)
                {
                    yield return StartCoroutine(UpdateMoneyChange());
                    // Clear or the compose branch may empty the lists while this coroutine waits.
                    // These Count checks stop the loops before RemoveAt or indexing runs on an
                    // empty list.
                    if (AllMoneyChange.Count == 0)
                        break;
                    CurMoneyChange[MoneyIndex] = 0;
                    MoneyIndex++;
                }
                if (AllMoneyChange.Count == 0)
                    break;
                AllMoneyChange.RemoveAt(0);
            }

            while (ItemDatas.Count > 0)
            {
                yield return StartCoroutine(RelayItemGive());
                if (ItemDatas.Count == 0)
                    break;
                ItemDatas.RemoveAt(0);
            }

            while (MachineDataList.Count > 0)
            {
                yield return StartCoroutine(RelayMachineGive());
                if (MachineDataList.Count == 0)
                    break;
                MachineDataList.RemoveAt(0);
            }

            while (ItemArrayDefs.Count > 0)
            {
                yield return StartCoroutine(RelayItemLose());
                if (ItemArrayDefs.Count == 0)
                    break;
                ItemArrayDefs.RemoveAt(0);
            }

            if (AllMoneyChange.Count > 0 || ItemDatas.Count > 0 || ItemArrayDefs.Count > 0 || MachineDataList.Count > 0)
                isEnd = false;
            if (isEnd)
                break;
        }
        MachineDataList.Clear();
        AllMoneyChange.Clear();
        ItemArrayDefs.Clear();
        ItemDatas.Clear();
        MoneyIndex = 0;
        isStart = true;
        GameGlobal.IsGiveOver = true;
    }

    /// <summary>
    /// Adds one grid entry for the head of ItemDatas; the caller removes that head afterwards. An
    /// unknown DefId is skipped without display.
    /// </summary>
    IEnumerator RelayItemGive()
    {
        if (!ItemParser.ItemDefInfos.ContainsKey(ItemDatas[0].DefId))
            yield break;
        // A hidden root marks a fresh batch, so old entries are destroyed before it is shown.
        if (!ItemGiveRoot.activeSelf)
        {
            Helper.DestroyChildren(ItemGiveGrid);
            ItemGiveRoot.SetActive(true);
        }

        ItemDef curItemDef = ItemParser.ItemDefInfos[ItemDatas[0].DefId];
        var curItemGive = Instantiate(Resources.Load<GameObject>(GameGlobal.GameUIPath + "ItemGive"));
        Helper.Bind(ItemGiveGrid.transform, curItemGive, false);
        // MachineDefID -1 marks the entry as an item; RelayMachineGive sets ItemDefID to -1
        // instead.
        curItemGive.GetComponent<ItemGive>().MachineDefID = -1;
        curItemGive.GetComponent<ItemGive>().ItemDefID = ItemDatas[0].DefId;
        curItemGive.GetComponent<ItemGive>().Num = ItemDatas[0].CurStack;
        curItemGive.GetComponent<ItemGive>().UpdateItemGive();
        
        var curUIGrid = ItemGiveGrid.GetComponent<UIGrid>();
        curUIGrid.repositionNow = true;
        GameGlobal.ShowBagBtnDian();
        // Waits frame by frame until the grid component is disabled before the next entry is
        // added.
        while (curUIGrid.enabled)
        {
            yield return null;
        }
    }

    IEnumerator RelayMachineGive()
    {
        if (!MachineParser.MachineDefInfos.ContainsKey(MachineDataList[0].MachineDefID))
            yield break;

        if (!ItemGiveRoot.activeSelf)
        {
            Helper.DestroyChildren(ItemGiveGrid);
            ItemGiveRoot.SetActive(true);
        }

        MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDataList[0].MachineDefID];
        var curItemGive = Instantiate(Resources.Load<GameObject>(GameGlobal.GameUIPath + "ItemGive"));
        Helper.Bind(ItemGiveGrid.transform, curItemGive, false);
        curItemGive.GetComponent<ItemGive>().MachineDefID = MachineDataList[0].MachineDefID;
        curItemGive.GetComponent<ItemGive>().ItemDefID = -1;
        curItemGive.GetComponent<ItemGive>().UpdateItemGive();

      
        var curUIGrid = ItemGiveGrid.GetComponent<UIGrid>();
        curUIGrid.repositionNow = true;
        GameGlobal.ShowMachineBagBtnDian();
        while (curUIGrid.enabled)
        {
            yield return null;
        }
    }

	IEnumerator RelayItemLose()
	{
        // Losses go to the HUD text rather than the grid, with a 0.3 second gap between messages.
        if (!ItemParser.ItemDefInfos.ContainsKey(ItemArrayDefs[0].ItemID))
            yield break;

        ItemDef curItemDef = ItemParser.ItemDefInfos[ItemArrayDefs[0].ItemID];
		string str = ("[ffffff]您[ff00ee]失去[ffffff]了" + ItemArrayDefs[0].ItemNum + "[ffffff]个" + curItemDef.ItemName);
		CurHuDText.Add(str, Color.white, 2.0f);
		yield return new WaitForSeconds(0.3f);
	}

    /// <summary>
    /// 更新金钱显示
    /// </summary>
    /// <returns></returns>
	IEnumerator UpdateMoneyChange()
	{
        // A zero slot is skipped without delay. Index 6 reuses the Money_4 icon of index 3, and an
        // index past 6 leaves the name and icon empty.
        if (CurMoneyChange[MoneyIndex] == 0)
            yield break;

        string moneyName = string.Empty;
        string ImgName = string.Empty;
        switch (MoneyIndex)
        {
            case 0:
                moneyName = "金币";
                ImgName = "Money_1";
                break;
            case 1:
                moneyName = "灵石";
                ImgName = "Money_2";
                break;
            case 2:
                moneyName = "精魂";
                ImgName = "Money_3";
                break;
            case 3:
                moneyName = "将魂";
                ImgName = "Money_4";
                break;
            case 4:
                moneyName = "荣誉";
                ImgName = "Money_5";
                break;
            case 5:
                moneyName = "贡献度";
                ImgName = "Money_6";
                break;
            case 6:
                moneyName = "建设度";
                ImgName = "Money_4";
                break;
        }

        if (CurMoneyChange[MoneyIndex] > 0)
        {
            if (!ItemGiveRoot.activeSelf)
            {
                Helper.DestroyChildren(ItemGiveGrid);
                ItemGiveRoot.SetActive(true);
            }

            var curItemGive = Instantiate(Resources.Load<GameObject>(GameGlobal.GameUIPath + "ItemGive"));
            Helper.Bind(ItemGiveGrid.transform, curItemGive, false);
            curItemGive.GetComponent<ItemGive>().UpdateMoney(moneyName, ImgName, CurMoneyChange[MoneyIndex]);

            var curUIGrid = ItemGiveGrid.GetComponent<UIGrid>();
            curUIGrid.repositionNow = true;
            while (curUIGrid.enabled)
            {
                yield return null;
            }
        }
        else if (CurMoneyChange[MoneyIndex] < 0)
        {
            // Negative amounts are shown as losses using their absolute value.
            string str = ("您失去了" +  Mathf.Abs(CurMoneyChange[MoneyIndex]) + moneyName);
            CurHuDText.Add(str, Color.white, 2.0f);
            yield return new WaitForSeconds(0.3f);
        }
	}

	/// <summary>
	/// Shows a stamina change as HUD text; zero falls into the loss wording.
	/// </summary>
	public void UpdateVITTit(int num)
	{
		string str = string.Empty;
		if (num > 0)
		{
			str = ("您获得了 " + Mathf.Abs(num) + " 体力");
		}
		else
		{
			str = ("您失去了 " + Mathf.Abs(num) + " 体力");
		}
		CurHuDText.Add(str, Color.white, 2.0f);
	}
	
    /// <summary>
    /// Acts only after StartUpdateItemEffect has raised GameGlobal.isClearItemGive. It lowers the
    /// flag, empties all queues and allows a new run.
    /// </summary>
    public void Clear()
    {
        if(!GameGlobal.isClearItemGive)
            return;
        GameGlobal.isClearItemGive = false;
        MachineDataList.Clear();
        ItemArrayDefs.Clear();
        AllMoneyChange.Clear();
        ItemDatas.Clear();
        isStart = true;
        MoneyIndex = 0;
    }

    public List<ItemData> ItemDatas = new List<ItemData>();
    public List<MachineData> MachineDataList = new List<MachineData>();
    public List<ItemArrayDef> ItemArrayDefs = new List<ItemArrayDef>();
    public List<int> CurMoneyChange = new List<int>();//用于显示货币
    /// <summary>
    /// Holds one list of per-currency amounts for each queued change, indexed as in
    /// UpdateMoneyChange and drained from the front.
    /// </summary>
    public List<List<int>> AllMoneyChange = new List<List<int>>();
    public GameObject ItemGiveRoot;
    public GameObject ItemGiveGrid;
    public HUDText CurHuDText;
    /// <summary>
    /// True while no playback coroutine is running.
    /// </summary>
    private bool isStart = true;
    /// <summary>
    /// Currency slot of CurMoneyChange being shown; UpdateMoneyChange reads it to pick the name and
    /// icon.
    /// </summary>
    private int MoneyIndex;
}
