/*
 * Drives the compose screen for two item kinds, plus the snatch and card-reveal panels around it.
 * When the screen is enabled, the recipe list is built into a reusable pool of slot objects kept
 * in GameGlobal.BagItems, and one slot is selected. UpdateItem then lays out the needed pieces for
 * GameGlobal.ComposeID and sets bCanCompose, which gates the confirmation and the compose request.
 * The snatch flow fills opponent teams, shows a row per snatch attempt, then plays back the
 * returned cards one at a time before returning to the recipe list or the snatch screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Robot;
using UnityEngine;

public class UI_Compose : MonoBehaviour
{
    /// <summary>
    /// Card widgets for the reveal panel, filled in order by CardIndex as returned cards are shown.
    /// </summary>
    public List<GameObject> CardItems = new List<GameObject>();
    public GameObject TeXiao;
    public GameObject Info;
    public GameObject CenterBG;
    public GameObject SnatchUI;
    public GameObject BookAndMagicUI;
    public GameObject UI_SnatchTenTime;
    /// <summary>
    /// Points at whichever of Items_Three, Items_Four, Items_Six or Items_Eight matches the current
    /// recipe; UpdateItem reassigns it, and Clear and the piece loop act on it.
    /// </summary>
    public List<GameObject> Items = new List<GameObject>();
    public List<GameObject> Items_Eight = new List<GameObject>();
    public List<GameObject> Items_Three = new List<GameObject>();
    public List<GameObject> Items_Four = new List<GameObject>();
    public List<GameObject> Items_Six = new List<GameObject>();
    /// <summary>
    /// Queue of returned cards still to reveal; the head element is always the one being shown.
    /// </summary>
    public List<CardPlayData_Finish> LinShiCardPlayData_Finishs = new List<CardPlayData_Finish>();

    public GameObject EightItems;
    public GameObject SixItems;
    public GameObject FourItems;
    public GameObject ThreeItems;

    public GameObject ComposeBtn;
    public GameObject ComposeObj;
    public GameObject ConfirmObj;
    public GameObject ConfirmGetCard;
    public List<GameObject> FightList = new List<GameObject>();
    public List<GameObject> SnatchTenBtns = new List<GameObject>();
    public List<GameObject> SnatchTeams = new List<GameObject>();
    public UILabel MoneyLimit;
    /// <summary>
    /// Distinct random battle IDs that fill the team slots not taken by player opponents.
    /// </summary>
    public List<int> BattleDefIDs = new List<int>();
    public ComposeSlot SelectComposeSlot;
    /// <summary>
    /// Finish item ID of the selected recipe; 0 means nothing is selected and the first slot should
    /// be picked.
    /// </summary>
    public int SelectComposeFinshID;
    /// <summary>
    /// Number of snatch attempts, used both for the result rows and as the card count requested.
    /// </summary>
    public int SnatchNum;

    /// <summary>
    /// Index of the next card widget to fill during the reveal.
    /// </summary>
    public int CardIndex;
    /// <summary>
    /// True only when the finish item is known, every piece reports itself satisfied and the player
    /// has enough money.
    /// </summary>
    private bool bCanCompose;

    private void OnEnable()
    {
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();

        // The first enable only sets the flag and returns, so the list is built on later enables.
        if (!GameGlobal.isUpdate)
        {
            GameGlobal.isUpdate = true;
            return;
        }

        // Clearing the pool list and resetting the counters makes OpenCompose rebuild the slot
        // pool from scratch.
        GameGlobal.BagItems.Clear();
        GameGlobal.CurBagItemIndex = 0;
        GameGlobal.ShowBagItemNum = 10;
        SelectComposeFinshID = 0;
        GameGlobal.curItemType = ItemType.Book;
        OpenComposeList();
    }

    public void OpenComposeList()
    {
        StartCoroutine(OpenCompose());
    }

    public void OpenCurrCompose()
    {
        // GameObject.Find only returns active objects, so this returns early while the list
        // container is hidden.
        var BookOffest = GameObject.Find("BookOffest");
        if (BookOffest == null)
            return;
        var CurrComposeDefs = GetCurrComposeItems();
        // Hides every pooled slot first, so slots left over from a longer earlier list do not stay
        // visible.
        foreach (var curItem in GameGlobal.BagItems)
        {
            curItem.SetActive(false);
        }
        GameGlobal.CurBagItemIndex = 0;

        // Grows the pool by ten slots when the current list is longer than the pool.
        if (CurrComposeDefs.Count > GameGlobal.BagItems.Count)
        {
            GameGlobal.ShowBagItemNum += 10;
            AddSomeComposeItem();
        }

        // If the previous selection is no longer in the list, resetting it to 0 makes the loop
        // below select the first slot instead.
        bool check = false;
        foreach (var curCompose in CurrComposeDefs)
        {
            if (curCompose.ComposeFinishID == SelectComposeFinshID)
            {
                check = true;
                break;
            }
        }

        if (!check)
            SelectComposeFinshID = 0;


        // Slots are taken from the pool in order, and CurBagItemIndex ends equal to the number of
        // recipes shown.
        for (int i = 0; i < CurrComposeDefs.Count; i++)
        {
            var curItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
            curItem.SetActive(true);
            GameGlobal.CurBagItemIndex++;
            var CurCompose = CurrComposeDefs[i];
            curItem.GetComponent<ComposeSlot>().mComposeDef = CurrComposeDefs[i];
            curItem.GetComponent<ComposeSlot>().UpdateItem();
            curItem.name = "ComposeSlot_" + i;

            // With no selection, slot 0 becomes the selection; otherwise the slot whose recipe
            // matches the kept finish ID is selected.
            if (SelectComposeFinshID == 0)
            {
                if (i == 0)
                {
                    SelectComposeFinshID = CurrComposeDefs[i].ComposeFinishID;
                    SelectComposeSlot = curItem.GetComponent<ComposeSlot>();
                }
            }
            else if (SelectComposeFinshID == CurrComposeDefs[i].ComposeFinishID)
            {
                SelectComposeSlot = curItem.GetComponent<ComposeSlot>();
            }
        }

        // Clicking the chosen slot runs its own selection handling after the list is populated.
        SelectComposeSlot.OnClick();
        BookOffest.GetComponent<UIGrid>().repositionNow = true;
    }

    public List<ComposeDef> GetCurrComposeItems()
    {
        // Recipes come from the parser, filtered by the current item type.
        var CurrComposeDefs = ComposeParser.GetComposeByItemType(ComposeType.Book, GameGlobal.curItemType, true);
        var result = new List<ComposeDef>();

        ComposeDef BookDef = null;
        ComposeDef MagicDef = null;
        if (GameGlobal.curItemType == ItemType.Book)
        {
            // Recipes 101 and 102 (books) or 201 and 202 (magic items) are taken out of the parsed
            // list and re-added at the front. This keeps them in the first two slots whatever
            // order the parser returns.
            BookDef = ComposeParser.ComposeDefInfos[101];
            MagicDef = ComposeParser.ComposeDefInfos[102];
            if (CurrComposeDefs.Contains(BookDef))
                CurrComposeDefs.Remove(BookDef);
            if (CurrComposeDefs.Contains(MagicDef))
                CurrComposeDefs.Remove(MagicDef);
        }
        else if (GameGlobal.curItemType == ItemType.Magic)
        {
            BookDef = ComposeParser.ComposeDefInfos[201];
            MagicDef = ComposeParser.ComposeDefInfos[202];
            if (CurrComposeDefs.Contains(BookDef))
                CurrComposeDefs.Remove(BookDef);
            if (CurrComposeDefs.Contains(MagicDef))
                CurrComposeDefs.Remove(MagicDef);
        }
        // The two pinned recipes always occupy indices 0 and 1, ahead of the rest in parser order.
        result.Add(BookDef);
        result.Add(MagicDef);
        result.AddRange(CurrComposeDefs);
        return result;
    }

    public void AddSomeComposeItem()
    {
        var BookOffest = GameObject.Find("BookOffest");
        if (BookOffest == null)
            return;

        // Creates only the slots missing between the current pool size and ShowBagItemNum, so a
        // call with enough slots already does nothing; new slots start hidden until
        // OpenCurrCompose activates them.
        for (int i = GameGlobal.BagItems.Count; i < GameGlobal.ShowBagItemNum; i++)
        {
            var item = Instantiate(Resources.Load(GameGlobal.GameUIPath + "ComposeSlot")) as GameObject;
            Helper.Bind(BookOffest.transform, item, false);
            GameGlobal.BagItems.Add(item);
            item.SetActive(false);
        }
        BookOffest.GetComponent<UIGrid>().repositionNow = true;
    }

    private IEnumerator OpenCompose()
    {
        var UI_Compose = GameObject.Find("UI_Compose");
        // Yielding a non-special object waits one frame in a Unity coroutine.
        yield return UI_Compose;
        SnatchUI.SetActive(false);
        BookAndMagicUI.SetActive(true);

        var BookOffest = GameObject.Find("BookOffest");
        yield return BookOffest;


        ComposeObj.SetActive(false);
        var CurrComposeDefs = GetCurrComposeItems();
        // Rounds the pool size up to the next multiple of ten, always leaving spare slots: 23
        // recipes give 23/10+1 = 3, so 30 slots; 20 recipes also give 30.
        var BeiShu = (CurrComposeDefs.Count / (10) + 1);
        GameGlobal.ShowBagItemNum = BeiShu * 10;
        AddSomeComposeItem();

        OpenCurrCompose();
    }

    public void Clear()
    {
        // Resets the machine index that ComposeFinish sends.
        GameGlobal.SelectComposeMachineIndex = -1;

        bCanCompose = false;
        ComposeObj.SetActive(false);

        CenterBG.GetComponent<ComposePiece>().Clear();
        foreach (var item in Items)
        {
            item.GetComponent<ComposePiece>().Clear();
        }
    }

    public void UpdateItem()
    {
        // Both the lookup and the null check return before any layout changes, leaving the
        // previous display as it was.
        if (!ComposeParser.ComposeDefInfos.ContainsKey(GameGlobal.ComposeID))
            return;
        var Current = ComposeParser.ComposeDefInfos[GameGlobal.ComposeID];
        if (Current == null)
            return;
        TeXiao.SetActive(false);

        EightItems.SetActive(false);
        SixItems.SetActive(false);
        FourItems.SetActive(false);
        ThreeItems.SetActive(false);

        // Counts only the needed items that have a known item definition; that count picks the
        // layout.
        var itemNums = 0;

        var ComposeItems = Current.NeedComposeItems;
        foreach (var item in ComposeItems)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(item.NeedItem))
                continue;
            itemNums++;
        }


        // Only counts of 3, 4, 6 or 8 switch the layout; any other count leaves every layout
        // hidden and Items still pointing at the previous list.
        if (itemNums == 3)
        {
            ThreeItems.SetActive(true);
            Items = Items_Three;
        }
        else if (itemNums == 4)
        {
            FourItems.SetActive(true);
            Items = Items_Four;
        }
        else if (itemNums == 6)
        {
            SixItems.SetActive(true);
            Items = Items_Six;
        }
        else if (itemNums == 8)
        {
            EightItems.SetActive(true);
            Items = Items_Eight;
        }


        // Runs after Items is reassigned, so it clears the pieces of the newly chosen layout; it
        // also hides ComposeObj, which is shown again right after.
        Clear();

        ComposeObj.SetActive(true);
        if (!ItemParser.ItemDefInfos.ContainsKey(Current.ComposeFinishID))
            return;
        var ComposeFinishItemDef = ItemParser.ItemDefInfos[Current.ComposeFinishID];

        CenterBG.GetComponent<ComposePiece>().ComposeFinshID = Current.ComposeFinishID;
        CenterBG.GetComponent<ComposePiece>().UpdateComposeComplete();
        // Starts as true and is cleared by any unmet piece below or by the money check.
        bCanCompose = true;

        // Uses the recipe index i for Items, so piece positions follow the order of
        // NeedComposeItems, and unknown items leave their position untouched.
        for (int i = 0; i < ComposeItems.Length; i++)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(ComposeItems[i].NeedItem))
                continue;
            var needtiem = ItemParser.ItemDefInfos[ComposeItems[i].NeedItem];
            bool result = Items[i].GetComponent<ComposePiece>().UpdateComposePiece(ComposeItems[i], needtiem);
            if (!result)
            {
                bCanCompose = false;
            }
        }

        if (bCanCompose && TeXiao != null)
            TeXiao.SetActive(true);

        var show = "[00FF00]";

        // Insufficient money marks the recipe as not composable and switches the cost label's
        // colour tag; for example, holding 300 against a cost of 500 sets bCanCompose to false.
        if (Hero.playerData.Money[(int)MoneyType.TypeMoney_1] < Current.NeedMoney_1)
        {
            bCanCompose = false;
            show = "[FF0000]";
        }

        MoneyLimit.text = show + Current.NeedMoney_1;
    }


    private void FirstConfirm()
    {
        // The bag check runs before the compose check, so a full bag is reported even when the
        // recipe could be composed.
        if (!Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }

        if (!bCanCompose)
        {
            GameGlobal.Remind("合成条件不足");
            return;
        }
        var Current = ComposeParser.ComposeDefInfos[GameGlobal.ComposeID];
        if (Current == null)
            return;
        if (!ItemParser.ItemDefInfos.ContainsKey(Current.ComposeFinishID))
            return;
        var ComposeFinishItemDef = ItemParser.ItemDefInfos[Current.ComposeFinishID];

        // The confirmation panel shows the cost and finish item name, with a title chosen by the
        // current item type.
        ConfirmObj.SetActive(true);

        var Tit = ConfirmObj.transform.FindChild("Tit").GetComponent<UILabel>();
        var Money = ConfirmObj.transform.FindChild("Money").GetComponent<UILabel>();
        var ComposeName = ConfirmObj.transform.FindChild("ComposeName").GetComponent<UILabel>();

        Money.text = "消耗金币：" + Current.NeedMoney_1;
        ComposeName.text = ComposeFinishItemDef.ItemName;
        if (GameGlobal.curItemType == ItemType.Book)
        {
            Tit.text = "合成天书";
        }
        else if (GameGlobal.curItemType == ItemType.Magic)
        {
            Tit.text = "合成法宝";
        }
    }

    public void ComposeFinish()
    {
        // Sends the current recipe and machine index in a single request.
        Global.Send(new PK_ItemCompose_SYN
        {
            ComposeID = GameGlobal.ComposeID,
            MachineIndex = GameGlobal.SelectComposeMachineIndex,
        },
            true);
    }

    public void OpenTeamList(List<MachineData> MachineDataList_1, List<MachineData> MachineDataList_2,
        List<int> OtherMachineList_1, List<int> OtherMachineList_2, int TargetUserID_1, int TargetUserID_2,
        int AttackPower_1, int AttackPower_2)
    {
        int index = 0;

        ComposeDef Current = null;
        ItemDef ComposeFinishItemDef = null;
        if (ComposeParser.ComposeDefInfos.ContainsKey(GameGlobal.ComposeID))
            Current = ComposeParser.ComposeDefInfos[GameGlobal.ComposeID];
        if (ItemParser.ItemDefInfos.ContainsKey(Current.ComposeFinishID))
            ComposeFinishItemDef = ItemParser.ItemDefInfos[Current.ComposeFinishID];

        // Blanks every team slot first, so slots not refilled below show nothing from an earlier
        // call.
        foreach (var item in SnatchTeams)
        {
            item.transform.FindChild("TeamTitName").GetComponent<UILabel>().text = string.Empty;
            item.transform.FindChild("DifficultLabel").GetComponent<UILabel>().text = string.Empty;
            item.transform.FindChild("TeamName").GetComponent<UILabel>().text = string.Empty;
            var HeadItems = item.transform.GetComponentsInChildren<SnatchMachineHead>();
            foreach (var No in HeadItems)
            {
                No.Clear();
            }
        }

        // Each non-empty player list fills the next slot and advances index, so player teams take
        // the lowest slots.
        if (MachineDataList_1.Count != 0)
        {
            var SnatchBtn = SnatchTeams[index].transform.FindChild("SnatchBtn_" + (index + 1)).GetComponent<SnatchBtn>();
            SnatchBtn.curTargetUserID = TargetUserID_1;
            SnatchBtn.OtherMachinePosList = OtherMachineList_1;
            SnatchBtn.OtherPlayerList = MachineDataList_1;
            SnatchBtn.CurrSnatchType = SnatchBtn.SnatchType.SnatchPlayer;
            SnatchTenBtns[index].SetActive(false);
            SnatchTeams[index].transform.FindChild("DifficultLabel").GetComponent<UILabel>().text = "高概率";
            FightList[index].transform.parent.gameObject.SetActive(true);
            FightList[index].transform.GetComponent<UILabel>().text = AttackPower_1.ToString();
            // The first machine's name becomes the team title, and each machine fills the head
            // with the same position.
            for (int i = 0; i < MachineDataList_1.Count; i++)
            {
                if (i == 0)
                    SnatchTeams[index].transform.FindChild("TeamTitName").GetComponent<UILabel>().text =
                        MachineDataList_1[i].GetName();
                SnatchTeams[index].transform.FindChild("CommandHead_" + i).GetComponent<SnatchMachineHead>().mMachineData =
                    MachineDataList_1[i];
                SnatchTeams[index].transform.FindChild("CommandHead_" + i).GetComponent<SnatchMachineHead>().UpdateHeadInfo();
            }
            index++;
        }

        if (MachineDataList_2.Count != 0)
        {
            var SnatchBtn = SnatchTeams[index].transform.FindChild("SnatchBtn_" + (index + 1)).GetComponent<SnatchBtn>();
            SnatchBtn.curTargetUserID = TargetUserID_2;
            SnatchBtn.OtherMachinePosList = OtherMachineList_2;
            SnatchBtn.OtherPlayerList = MachineDataList_2;
            SnatchBtn.CurrSnatchType = SnatchBtn.SnatchType.SnatchPlayer;
            SnatchTenBtns[index].SetActive(false);
            SnatchTeams[index].transform.FindChild("DifficultLabel").GetComponent<UILabel>().text = "高概率";
            FightList[index].transform.parent.gameObject.SetActive(true);
            FightList[index].transform.GetComponent<UILabel>().text = AttackPower_2.ToString();
            for (int i = 0; i < MachineDataList_2.Count; i++)
            {
                if (i == 0)
                    SnatchTeams[index].transform.FindChild("TeamTitName").GetComponent<UILabel>().text =
                        MachineDataList_2[i].GetName();
                SnatchTeams[index].transform.FindChild("CommandHead_" + i).GetComponent<SnatchMachineHead>().mMachineData =
                    MachineDataList_2[i];
                SnatchTeams[index].transform.FindChild("CommandHead_" + i).GetComponent<SnatchMachineHead>().UpdateHeadInfo();
            }
            index++;
        }

        // Draws enough random battles to fill the slots after the player teams: 0 players give
        // four battles, 1 gives three, 2 give two, so slots 0 through 3 end up filled.
        BattleDefIDs.Clear();
        if (index == 0)
        {
            RandomBattleID();
            RandomBattleID();
            RandomBattleID();
            RandomBattleID();
        }
        if (index == 1)
        {
            RandomBattleID();
            RandomBattleID();
            RandomBattleID();
        }
        else if (index == 2)
        {
            RandomBattleID();
            RandomBattleID();
        }

        foreach (var IDs in BattleDefIDs)
        {
            int MonsterIndex = 0;
            // Monsters with no machine definition are skipped, and MonsterIndex advances only for
            // shown ones, so visible heads stay contiguous.
            for (int j = 0; j < BattleParser.BattleDefInfos[IDs].BattleMonsterList.Length; j++)
            {
                var MachID = BattleParser.BattleDefInfos[IDs].BattleMonsterList[j].MonsterID;
                if (!MachineParser.MachineDefInfos.ContainsKey(MachID))
                    continue;
                FightList[index].transform.parent.gameObject.SetActive(false);
                SnatchTeams[index].transform.FindChild("TeamTitName").GetComponent<UILabel>().text =
                    BattleParser.BattleDefInfos[IDs].TeamName;
                SnatchTeams[index].transform.FindChild("SnatchBtn_" + (index + 1)).GetComponent<SnatchBtn>().curBattleID = IDs;
                SnatchTeams[index].transform.FindChild("SnatchBtn_" + (index + 1)).GetComponent<SnatchBtn>().CurrSnatchType =
                    SnatchBtn.SnatchType.SnatchMonster;
                SnatchTenBtns[index].SetActive(true);
                SnatchTenBtns[index].GetComponent<SnatchBtn>().curBattleID = IDs;
                SnatchTenBtns[index].GetComponent<SnatchBtn>().CurrSnatchType = SnatchBtn.SnatchType.SnatchMonster;
                // Difficulty text for monster teams comes from the finish item rather than the
                // fixed text used for player teams.
                SnatchTeams[index].transform.FindChild("DifficultLabel").GetComponent<UILabel>().text = ComposeFinishItemDef.GetSnatchTxt();
                SnatchTeams[index].transform.FindChild("CommandHead_" + MonsterIndex).GetComponent<SnatchMachineHead>().mMachineDef =
                    MachineParser.MachineDefInfos[MachID];
                SnatchTeams[index].transform.FindChild("CommandHead_" + MonsterIndex).GetComponent<SnatchMachineHead>().UpdateHeadInfo();
                MonsterIndex++;
            }
            // Each battle takes the next slot after the player teams.
            index++;
        }
    }

    public void RandomBattleID()
    {
        // Random.Next has an exclusive upper bound, so IDs fall in 50 to 58, nine possible values.
        int RandomID = GlobalDefine.rand.Next(50, 59);
        // Redraws on a duplicate, keeping BattleDefIDs distinct; with at most four draws from nine
        // values, it always finds a free ID.
        if (BattleDefIDs.Contains(RandomID))
        {
            RandomBattleID();
            return;
        }
        BattleDefIDs.Add(RandomID);
    }

    public void BegainOpenSnatchTenTimeUI()
    {
        ConfirmGetCard.SetActive(false);
        SnatchUI.SetActive(false);
        BookAndMagicUI.SetActive(false);
        // The panel and its children are activated before the GameObject.Find calls below, which
        // only find active objects.
        UI_SnatchTenTime.SetActive(true);
        UI_SnatchTenTime.transform.FindChild("SnatchList").gameObject.SetActive(true);
        UI_SnatchTenTime.transform.FindChild("SnatchInfo").gameObject.SetActive(true);
        UI_SnatchTenTime.transform.FindChild("SnatchCardInfo").gameObject.SetActive(false);



        var SnatchGrid = GameObject.Find("SnatchGrid");
        if (SnatchGrid == null)
            return;
        // Removes rows left from an earlier snatch run before new results arrive.
        Helper.DestroyChildren(SnatchGrid);

        var label = GameObject.Find("SnatchEndInfo").GetComponent<UILabel>();
        label.text = string.Empty;
    }

    public void OpenSnatchTenTimeUI()
    {
        var SnatchGrid = GameObject.Find("SnatchGrid");
        if (SnatchGrid == null)
            return;


        if (!ItemParser.ItemDefInfos.ContainsKey(GameGlobal.SnatchComposeID))
            return;
        var ComposeFinishItemDef = ItemParser.ItemDefInfos[GameGlobal.SnatchComposeID];

        var label = GameObject.Find("SnatchEndInfo").GetComponent<UILabel>();
        // On a win, the last attempt is the one that succeeded, so the text names SnatchNum as
        // both the attempt count and the winning attempt.
        if (GameGlobal.IsSnatchWin)
        {
            label.text = "抢夺" + SnatchNum + "次, 第" + SnatchNum + "次抢夺到" + ComposeFinishItemDef.ItemName;
            label.text += "[ffffff]  , 连续抢夺终止";
        }
        else
        {
            label.text = "未抢夺到" + ComposeFinishItemDef.ItemName;
        }

        // Per-row rewards shown here are derived from the player machine's level; for example,
        // level 15 gives +150 money and +30 exp on every row.
        var Level = Hero.playerData.GetPlayerMachineData().Level;
        var GetMoney = Level * 10;
        var GetExp = Level * 2;

        Helper.DestroyChildren(SnatchGrid);
        for (int i = 0; i < SnatchNum; i++)
        {
            var item = Instantiate(Resources.Load(GameGlobal.GameUIPath + "SnatchInfoItem", typeof(GameObject))) as GameObject;
            item.transform.FindChild("IndexLabel").GetComponent<UILabel>().text = "第" + (i + 1) + "次";
            item.transform.FindChild("ExpLabel").GetComponent<UILabel>().text = "+" + GetExp;
            item.transform.FindChild("MoneyLabel").GetComponent<UILabel>().text = "+" + GetMoney;
            // Only the final row gets the success text, and only on a win.
            if (GameGlobal.IsSnatchWin && i == SnatchNum - 1)
            {
                item.transform.FindChild("SuccessLabel").GetComponent<UILabel>().text = "获得" + ComposeFinishItemDef.ItemName;
            }
            Helper.Bind(SnatchGrid.transform, item, false);
        }
        // The list is scrolled back to the start before the grid lays out the new rows.
        UI_SnatchTenTime.transform.FindChild("SnatchList").GetComponent<UIScrollView>().ResetPosition();
        SnatchGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void GetCardItems()
    {
        // Resets CardIndex so the returned cards fill widgets from the first one.
        GameGlobal.IsSnatchCard = true;
        CardIndex = 0;
        Global.Send(new PK_CardGet_SYN
        {
            GetCardIndex = 999,
            GetNum = SnatchNum,
        },
                    true);
        UI_SnatchTenTime.transform.FindChild("SnatchList").gameObject.SetActive(false);
        UI_SnatchTenTime.transform.FindChild("SnatchInfo").gameObject.SetActive(false);
        UI_SnatchTenTime.transform.FindChild("SnatchCardInfo").gameObject.SetActive(true);

        // Blanks every card widget's label, icon and both piece markers before the reveal.
        foreach (var item in CardItems)
        {
            item.GetComponentInChildren<UILabel>().text = string.Empty;
            GameGlobal.SetItemIcon(item.GetComponent<PlayCardSound>().Img, string.Empty);
            item.GetComponent<PlayCardSound>().Piece_Item.SetActive(false);
            item.GetComponent<PlayCardSound>().Piece_Machine.SetActive(false);
        }
    }

    public void UpdateSnatchCardItem()
    {
        if (GameGlobal.newCardPlayData.Count == 0)
            return;
        // Assigns the same list object, not a copy, so the RemoveAt calls in UpdateAllCards also
        // empty GameGlobal.newCardPlayData.
        LinShiCardPlayData_Finishs = GameGlobal.newCardPlayData;
        StartCoroutine(UpdateAllCards());
    }

    private IEnumerator UpdateAllCards()
    {
        // Reveals cards one after another: it waits for each card's coroutine, then drops the head
        // and moves to the next widget, so three cards use widgets 0, 1 and 2 and leave CardIndex
        // at 3.
        while (LinShiCardPlayData_Finishs.Count > 0)
        {
            yield return StartCoroutine(ShowCardItemUI());
            LinShiCardPlayData_Finishs.RemoveAt(0);
            CardIndex++;
        }
        ConfirmGetCard.SetActive(true);
    }

    private IEnumerator ShowCardItemUI()
    {
        // The card's definition ID is looked up in the item table or the machine table, depending
        // on CardType.
        var curDefId = LinShiCardPlayData_Finishs[0].curCardPlayData.ObjRandomNum;
        switch (LinShiCardPlayData_Finishs[0].curCardPlayData.CardType)
        {
            case CardPlayType.Item:
                // An unknown definition ends this coroutine with no tween or delay, but the caller
                // still removes the card and advances CardIndex, so that widget stays blank.
                if (!ItemParser.ItemDefInfos.ContainsKey(curDefId))
                    yield break;
                var CurItemDef = ItemParser.ItemDefInfos[curDefId];
                // Exp books and collections show the item piece marker, fragments show the machine
                // piece marker, and other item types show neither.
                if (CurItemDef.itemType == ItemType.ExpBook || CurItemDef.itemType == ItemType.Collection)
                    CardItems[CardIndex].GetComponent<PlayCardSound>().Piece_Item.SetActive(true);
                else if (CurItemDef.itemType == ItemType.Fragment)
                    CardItems[CardIndex].GetComponent<PlayCardSound>().Piece_Machine.SetActive(true);
                GameGlobal.SetItemIcon(CardItems[CardIndex].GetComponent<PlayCardSound>().Img, CurItemDef.ImageName);
                CardItems[CardIndex].GetComponentInChildren<UILabel>().text = CurItemDef.ItemName;

                break;
            case CardPlayType.Machine:
                if (!MachineParser.MachineDefInfos.ContainsKey(curDefId))
                    yield break;
                var CurMachineDef = MachineParser.MachineDefInfos[curDefId];
                GameGlobal.SetItemIcon(CardItems[CardIndex].GetComponent<PlayCardSound>().Img, CurMachineDef.ImageName);
                CardItems[CardIndex].GetComponentInChildren<UILabel>().text = CurMachineDef.MachineName;
                break;
        }
        var curTweenScale = CardItems[CardIndex].GetComponent<TweenScale>();
        // Scales the card down from twice its size over 0.2 seconds; the equal wait below keeps
        // the next card from starting before the animation ends.
        curTweenScale.from = Vector3.one * 2;
        curTweenScale.duration = 0.2f;
        curTweenScale.ResetToBeginning();
        curTweenScale.Play();
        yield return new WaitForSeconds(0.2f);
    }

    public void CloseCardUI()
    {
        GameGlobal.IsSnatchCard = false;
        UI_SnatchTenTime.SetActive(false);
        UI_SnatchTenTime.transform.FindChild("SnatchList").gameObject.SetActive(false);
        UI_SnatchTenTime.transform.FindChild("SnatchInfo").gameObject.SetActive(false);
        UI_SnatchTenTime.transform.FindChild("SnatchCardInfo").gameObject.SetActive(false);

        // After a win the recipe list is reopened and refreshed, keeping the current selection if
        // it is still listed; otherwise the player returns to the snatch screen.
        if (GameGlobal.IsSnatchWin)
        {
            SnatchUI.SetActive(false);
            BookAndMagicUI.SetActive(true);
            OpenCurrCompose();
        }
        else
        {
            SnatchUI.SetActive(true);
            BookAndMagicUI.SetActive(false);
        }
    }
}
