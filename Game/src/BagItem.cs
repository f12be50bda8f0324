/*
 * A single bag list entry that shows one item and runs the actions offered on it. The caller sets
 * the public data fields first, then calls UpdateSellItem (sell list, keyed by Itemdefid) or
 * UpdateItem (main list, keyed by curItemData, with curComposeDef for pieces); both clear the
 * optional panels through ResetObj before turning on what the item type needs. The action methods
 * either open another interface through GameGlobal or send a request packet with Global.Send,
 * leaving state in GameGlobal fields such as NeedUpdateBagItem, CurrComposeFinishID and the
 * machine lists for whatever handles the next step.
 */
using UnityEngine;
using Robot;
public class BagItem : MonoBehaviour {
    /// <summary>
    /// Index into Hero.playerData.MachineDataList of the machine wearing this item; -1 or any
    /// out-of-range value means it is not shown as equipped.
    /// </summary>
    public int MachineIndex = -1;     
    /// <summary>
    /// When true, UpdateItem routes the icon click to the equip-change event instead of item
    /// detail.
    /// </summary>
    public bool isChangeEquip = false;

    /// <summary>
    /// Bag slot sent in the use request; -1 makes UseItem do nothing.
    /// </summary>
    public int ItemIndex = -1;
    public int ItemNum;
    public int Itemdefid = -1;

    /// <summary>
    /// Null means the sell entry stands for a whole stack of Itemdefid rather than one specific
    /// item.
    /// </summary>
    public ItemData curSellItemData = null;
    public ItemData curItemData = null;
    /// <summary>
    /// Compose recipe used for piece types, both to draw the count and to build the compose
    /// request.
    /// </summary>
    public ComposeDef curComposeDef = null;

    public GameObject PieceBg;

    public UILabel PhaseUpNum;
    public UILabel Num;
    public UILabel SellNum;
    public UILabel PieceNum;

    public UILabel Name;
    public GameObject Img;
    public UILabel Desc;

    public UILabel Attr_1;
    public UILabel Attr_2;

    public UILabel ItemTypeInfo;
    public UILabel WeaponType;    

    public GameObject Info_1;
    public GameObject NumInfo;
    public GameObject SellInfo;
    public GameObject LevelInfo;  
    public GameObject WasteInfo;    
    public GameObject IsEquipInfo;
    public GameObject PieceNumInfo; 

    public GameObject Dian;   
    public GameObject NotComposeImg;
    /// <summary>
    /// Set only by the piece branch of UpdateItem and cleared by ResetObj, so it reflects the bag
    /// counts at the last refresh.
    /// </summary>
    public bool isCouldCompose = false;

    public GameObject ComposeBtn;
    public GameObject GainBtn;
    public GameObject BtnUse;
    public GameObject IsEquip;
    public bool isHaveEquiped = false;

    public void OnClick()
    {
        

    }

    /// <summary>
    /// Returns every optional panel to hidden so a reused entry shows only what the current type
    /// enables.
    /// </summary>
    void ResetObj()
    {
        isCouldCompose = false;
        Dian.SetActive(false);
        // The icon collider is re-enabled here because UpdateItem may have disabled it for an item
        // already on the selected machine.
        Img.GetComponent<BoxCollider>().enabled = true;
        Info_1.SetActive(false);
        NumInfo.SetActive(false);
        SellInfo.SetActive(false);
        WasteInfo.SetActive(false);
        LevelInfo.SetActive(false);
        IsEquipInfo.SetActive(false);
        PieceNumInfo.SetActive(false);
        ComposeBtn.SetActive(false);
        NotComposeImg.SetActive(false);
        GainBtn.SetActive(false);
    }

    public void UpdateSellItem()
    {
        // An unknown def returns before ResetObj, so the entry keeps whatever it showed before.
        if (!ItemParser.ItemDefInfos.ContainsKey(Itemdefid))
            return;
        ItemDef item = ItemParser.ItemDefInfos[Itemdefid];

        ResetObj();

        NumInfo.SetActive(true);
        SellInfo.SetActive(true);
        LevelInfo.SetActive(true);

        Name.text = item.ItemName;
        SellNum.text = item.SellPrice.ToString();
        // Without a specific item the entry stands for a whole stack, counted from the piece bag
        // for pieces and the main bag otherwise; a specific item counts as one.
        if (curSellItemData == null)
        {
            // A stack has no single item level, so the label is fixed at level 1.
            PhaseUpNum.text = "Lv:" + 1;
            if (item.IsPieceItem())
            {
                // Piece items are kept in their own bag, so counting the main bag would give zero
                // for them.
                ItemNum = Hero.playerData.InventoryBag_PieceItem.GetItemNum(Itemdefid);
            }
            else
            {
                ItemNum = Hero.playerData.InventoryBag.GetItemNum(Itemdefid);
            }
        }
        else
        {
            ItemNum = 1;
            PhaseUpNum.text = "Lv:" + curSellItemData.LevelUpNum.ToString();
        }
        Num.text = ItemNum.ToString() + " ";
        GameGlobal.SetItemIcon(Img, item.ImageName);

    }

    public void UpdateItem()
    {
        // Both early returns also come before ResetObj, leaving the previous display in place.
        if (curItemData == null)
            return;
        if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            return;
        ItemDef item =ItemParser.ItemDefInfos[ curItemData.DefId];

        ResetObj();

        switch (item.itemType)
        {
            case ItemType.Material:
                {
                    NumInfo.SetActive(true);
                    WasteInfo.SetActive(true);
                    break;
                }
            case ItemType.Weapon:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    Attr_1.text = "攻击:" + curItemData.GetAttack();
                    Attr_2.text = "命中:" + curItemData.GetAttackRate();
                    break;
                }
            case ItemType.Amor:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    Attr_2.text = "物防:" + curItemData.GetDef();
                    Attr_1.text = "生命:" + curItemData.GetLife();
                    break;
                }
            case ItemType.AmorHead:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    Attr_1.text = "生命:" + curItemData.GetLife();
                    Attr_2.text = "法防:" + curItemData.GetDefMagic();
                    break;
                }
            case ItemType.Chest:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    Attr_1.text = "攻击:" + curItemData.GetAttack();
                    Attr_2.text = "回避:" + curItemData.GetDodgeRate();
                    break;
                }
            case ItemType.AddHead:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    // The raw stat values are shown as whole percents; an attack of 5 reads "5.00
                    // %".
                    Attr_1.text = "攻击:" + curItemData.GetAttack() + ".00 %";
                    Attr_2.text = "生命:" + curItemData.GetLife() + ".00 %";
                    break;
                }
            case ItemType.Arm:
                {
                    Info_1.SetActive(true);
                    LevelInfo.SetActive(true);
                    Attr_1.text = "攻击:" + curItemData.GetAttack();
                    Attr_2.text = "生命:" + curItemData.GetLife();
                    break;
                }
            // Piece types show the finished item's stats and compose state, judged only on the
            // first required material; e.g. 7 owned of 10 needed shows a red "7/10" and the gain
            // button.
            case ItemType.AmorDebris:
            case ItemType.PieceItem:
            case ItemType.WeaponDebris:
                {
                    // Returning here skips the name, icon and click setup below, so the entry
                    // keeps its earlier text and icon but has every panel already reset.
                    if (curComposeDef == null)
                        return;
                    if (!ItemParser.ItemDefInfos.ContainsKey(curComposeDef.ComposeFinishID))
                        return;
                    ItemDef curRealItem = ItemParser.ItemDefInfos[curComposeDef.ComposeFinishID];

                    PieceNumInfo.SetActive(true);

                    // NeedComposeItems must hold at least one entry; only that first requirement
                    // decides the colour and the buttons.
                    if (Hero.playerData.InventoryBag_PieceItem.GetItemNum(curComposeDef.NeedComposeItems[0].NeedItem) >= curComposeDef.NeedComposeItems[0].NeedItemNum)
                    {
                        PieceNum.color = Color.green;
                    }
                    else
                    {
                        PieceNum.color = Color.red;
                    }
                    PieceNum.text = Hero.playerData.InventoryBag_PieceItem.GetItemNum(curComposeDef.NeedComposeItems[0].NeedItem) + "/" + curComposeDef.NeedComposeItems[0].NeedItemNum;
                    if (Hero.playerData.InventoryBag_PieceItem.GetItemNum(curComposeDef.NeedComposeItems[0].NeedItem) >= curComposeDef.NeedComposeItems[0].NeedItemNum)
                    {
                        isCouldCompose = true;
                        ComposeBtn.SetActive(true);
                    }
                    else
                    {
                        NotComposeImg.SetActive(true);
                        GainBtn.SetActive(true);
                    }

                    // These stats are the finished item's base def values, not values from
                    // curItemData; finished types other than these four leave both attribute
                    // labels unchanged.
                    if (curRealItem.itemType == ItemType.Amor)
                    {
                        Attr_1.text = "生命:" + curRealItem.Life;
                        Attr_2.text = "物防:" + curRealItem.Def;
                    }
                    else if (curRealItem.itemType == ItemType.Weapon)
                    {
                        Attr_1.text = "攻击:" + curRealItem.Attack;
                        Attr_2.text = "命中:" + curRealItem.AttackRate;
                    }
                    else if (curRealItem.itemType == ItemType.AmorHead)
                    {
                        Attr_1.text = "生命:" + curRealItem.Life;
                        Attr_2.text = "法防:" + curRealItem.DefMagic;
                    }
                    else if (curRealItem.itemType == ItemType.Chest)
                    {
                        Attr_1.text = "攻击:" + curRealItem.Attack;
                        Attr_2.text = "回避:" + curRealItem.DodgeRate;
                    }

                    break;
                }
        }
        Name.text = item.ItemName;
        // The description is indented with two full-width spaces.
        Desc.text = "　　" + item.Desc;
        Num.text = curItemData.CurStack.ToString() +" ";
        PhaseUpNum.text = "Lv:" + curItemData.LevelUpNum.ToString();
        Img.GetComponent<BoxCollider>().enabled = true;
        GameGlobal.SetItemIcon(Img, item.ImageName);

        // The click event defaults to item detail and switches to equip change when this entry was
        // opened for swapping.
        Img.GetComponent<CloseAndOpen>().EventName = "ItemSelectDetail";
        // This check runs after the default is set, so an entry reused with isChangeEquip false
        // goes back to item detail.
        if (isChangeEquip)
        {
            Img.GetComponent<CloseAndOpen>().EventName = "ChangeEquipItem";
            // Items already on the selected machine can't be clicked in equip change mode.
            if (GameGlobal.SelectMachineIndex == MachineIndex)
            {
                Img.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // A valid MachineIndex marks the item as equipped by that machine.
        if (MachineIndex > -1 && MachineIndex < Hero.playerData.MachineDataList.Count)
        {
            IsEquipInfo.SetActive(true);
            MachineData mMachine = Hero.playerData.MachineDataList[MachineIndex];
            // The machine name is wrapped in colour tags so its own markup is followed by a reset
            // to white.
            IsEquip.GetComponent<UILabel>().text = "[ffffff]已被"+mMachine.GetName()+"[ffffff]装备";
        }
    }

    void UseItem()
    {
        if (ItemIndex == -1)
            return;
        // Usage is refused while the bag can't accept more, since use may add items.
        if (!Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }
        // These defs open the phase-up screen for the first team starting at its first member,
        // instead of sending a use request.
        if (curItemData.DefId == 3000 || curItemData.DefId == 3001 || curItemData.DefId == 3002 || curItemData.DefId == 3003 || curItemData.DefId == 3004)
        {
            // Both lists are rebuilt together from the first team in position order, so
            // AllMachineDatas[i] and AllMachineIndexs[i] always describe the same machine.
            GameGlobal.AllMachineIndexs.Clear();
            GameGlobal.AllMachineDatas.Clear();  
            // This branch relies on the first team having at least one member, since it reads
            // AllMachineIndexs[0] without a count check.
            int t = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
        
            for (int i = 0; i < t; i++)
            {
                int temp = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
                GameGlobal.AllMachineDatas.Add(Hero.playerData.MachineDataList[temp]);
                GameGlobal.AllMachineIndexs.Add(temp);
            }
            GameGlobal.curSelectIndex = 0;
            GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[0];
            // The bag object is recorded before it is hidden, because FindObjectOfType only
            // returns active objects and could not find it afterwards.
            GameGlobal.CurEnableObj = GameObject.FindObjectOfType<UI_Bag>().gameObject;
            GameObject.FindObjectOfType<UI_Bag>().gameObject.SetActive(false);
            // The mode string is set before OpenInterface so it is already in place when the
            // phase-up screen opens.
            GameGlobal.curOpenMachineInfoType = "MachineEatXianDanInBag";
            GameGlobal.OpenInterface("UI_PlayerPhaseUp");
            return;
        }
        // These defs open the same screen starting at the second member, so at least two members
        // in the first team are required.
        if (curItemData.DefId == 9000 || curItemData.DefId == 9001 || curItemData.DefId == 9002)
        {
            GameGlobal.AllMachineIndexs.Clear();
            GameGlobal.AllMachineDatas.Clear();
            int t = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
            if (t <= 1)
            {
                GameGlobal.Remind("上阵角色不足");
                return;
            }
            for (int i = 0; i < t; i++)
            {
                int temp = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
                GameGlobal.AllMachineDatas.Add(Hero.playerData.MachineDataList[temp]);
                GameGlobal.AllMachineIndexs.Add(temp);
            }
            // Starting at index 1 selects the second team member; with t of 3, the screen opens on
            // AllMachineIndexs[1] out of three entries.
            GameGlobal.curSelectIndex = 1;
            GameGlobal.SelectMachineIndex = GameGlobal.AllMachineIndexs[1];
            GameGlobal.CurEnableObj = GameObject.FindObjectOfType<UI_Bag>().gameObject;
            GameObject.FindObjectOfType<UI_Bag>().gameObject.SetActive(false);
            GameGlobal.curOpenMachineInfoType = "MachineLevelUpInBag";
            GameGlobal.OpenInterface("UI_PlayerPhaseUp");
            return;
        }
        // The entry is stored so the reply to the use request can refresh it.
        GameGlobal.NeedUpdateBagItem = this;
        Global.Send(new PK_ItemUse_SYN() { ItemIndex = ItemIndex }, true);
    }

    void ComposeItemToItem()
    {
        if (curComposeDef == null)
            return;
        // Both currencies are checked before the material condition, so money shortage is reported
        // first.
        if (Hero.playerData.Money[0] < curComposeDef.NeedMoney_1 || Hero.playerData.Money[1] < curComposeDef.NeedMoney_2)
        {
            GameGlobal.Remind("金币不足");
            return;
        }

        // Because isCouldCompose is only updated by UpdateItem, the entry needs a refresh after
        // bag counts change for this check to be current.
        if (!isCouldCompose)
        {
            GameGlobal.Remind("合成条件不足");
            return;
        }
        // The finished ID is stored so the compose reply can tell which item was made.
        GameGlobal.CurrComposeFinishID = curComposeDef.ComposeFinishID;
        Global.Send(new PK_ItemCompose_SYN() { ComposeID = curComposeDef._id,MachineIndex = -1}, true);
    }

    void Sell()
    {
        // The single-sell panel is activated first, since FindObjectOfType skips inactive objects
        // and would not find a SellItem while the panel is hidden.
        GameObject.FindObjectOfType<UI_Bag>().SingleSellItem.SetActive(true);
        SellItem mSellItem = GameObject.FindObjectOfType<SellItem>();
        if(mSellItem == null)
            return;
        // A null curSellItemData is passed on as is, so the sell panel gets the same whole-stack
        // case this entry used.
        mSellItem.curItemData = curSellItemData;
        mSellItem.ItemDefID = Itemdefid;
        mSellItem.UpdateSellItem();
    }

    void PieceGet()
    {
        if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            return;

        ItemDef mItem = ItemParser.ItemDefInfos[curItemData.DefId];
        // The source screen opens only if at least one listed battle def exists; otherwise a "no
        // source" hint is shown.
        for (int i = 0; i < mItem.ItemNewBattleID.Length; i++)
        {
            if (BattleParser.BattleDefInfos.ContainsKey(mItem.ItemNewBattleID[i]))
            {
                // The interface is opened before it is looked up, since FindObjectOfType would
                // return null while it is not active.
                GameGlobal.OpenInterface("UI_PieceGet");
                GameObject.FindObjectOfType<UI_PieceGet>().ItemDefID = curItemData.DefId;
                GameObject.FindObjectOfType<UI_PieceGet>().UpdateItem();
                return;
            }
        }
        GameGlobal.Remind("暂无获取途径");
        return;
    }
 }
