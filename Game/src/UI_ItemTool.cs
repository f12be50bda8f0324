/*
 * Fills one of three item panels (detail, smelt or level-up) each time this object is enabled,
 * choosing the panel and the data source from the string GameGlobal.curOpenItemTool. OnEnable
 * starts one coroutine per mode. Each coroutine waits a frame, then takes an ItemData from the
 * inventory bag, from the selected machine's equip bag or from a global. It shows the matching
 * panel, hides the others, gives the data to that panel's component and calls its update method.
 * All selection comes from shared GameGlobal state (CurrSelectItemIndex, SelectMachineIndex,
 * isEquipItem), so callers must set it before enabling the object.
 */
using UnityEngine;
using System.Collections;
using Robot;
using System.Collections.Generic;

public class UI_ItemTool : MonoBehaviour 
{
    public GameObject ItemDetail;
    public GameObject ItemSmeltUp;
	public GameObject ItemLevelUp;
	public GameObject ItemPhaseUp;
    public GameObject ChangeBtn;
    public GameObject SmeltUpBtn;
    public GameObject PowerUpBtn;
    public GameObject PhaseUpBtn;

    static Dictionary<string, int> pb = new Dictionary<string, int>();
    public void OnEnable()
    {
        // Resets GameGlobal.LeveUpAddNum to 1 on every open, before any mode's coroutine runs.
        GameGlobal.LeveUpAddNum = 1;
        // A mode string that matches no case starts no coroutine, so the panels keep whatever
        // state they were last left in.
        switch(GameGlobal.curOpenItemTool)
        {
            case "ItemDetailInCompose":
                StartCoroutine(LoadItemDetailInCompose());
                break;
            case "ItemDetailInAnalyze":
                StartCoroutine(LoadItemDetailInAnalyze());
                break;
            case "ItemDetailInTeam":
                StartCoroutine(LoadItemDetailInTeam());
                break;
            case "ItemDetail":
                StartCoroutine(LoadItemDetailInBag());
                break;
            case "ItemSmeltUpInBag":
                StartCoroutine(LoadItemSmeltUpInBag());
                break;
            case "ItemSmeltUpInTeam":
                StartCoroutine(LoadItemSmeltUpInTeam());
                break;
            case "ItemPowerUpInBag":
                StartCoroutine(LoadItemPowerUpInBag());
                break;
            case "ItemPowerUpInTeam":
                StartCoroutine(LoadItemPowerUpInTeam());
                break;
        }
    
	}
	
	
	IEnumerator LoadItemDetailInCompose(){
		// Waits for the shared detail setup so the detail panel is active and titled before its
		// component is filled.
		yield return StartCoroutine(DoSameInItemDetail());
		UI_ItemDetail curUI_ItemDetail = ItemDetail.GetComponent<UI_ItemDetail>();
		curUI_ItemDetail.curItemData = GameGlobal.curComposeItemData;
        curUI_ItemDetail.curItemPos = EquipPos.None;

		curUI_ItemDetail.isCouldUp = false;
		curUI_ItemDetail.UpDateItem();
		
	}
	
	
	
	IEnumerator LoadItemDetailInAnalyze(){
		yield return StartCoroutine(DoSameInItemDetail());
		UI_ItemDetail curUI_ItemDetail = ItemDetail.GetComponent<UI_ItemDetail>();
		// Indexes the inventory bag directly, so CurrSelectItemIndex must be in range for the bag.
		curUI_ItemDetail.curItemData = Hero.playerData.InventoryBag.items[GameGlobal.CurrSelectItemIndex];
        curUI_ItemDetail.curItemPos = EquipPos.None;
        curUI_ItemDetail.isCouldUp = false;
		curUI_ItemDetail.UpDateItem();
	}
	
	
	IEnumerator LoadItemDetailInBag(){
		yield return StartCoroutine(DoSameInItemDetail());
        UI_ItemDetail curUI_ItemDetail = ItemDetail.GetComponent<UI_ItemDetail>();
        curUI_ItemDetail.isCouldUp = true;
        // Records in GameGlobal that the detail was opened from the bag; the team path sets this
        // to false.
        GameGlobal.IsFromBag = true;
        int curItemIndex = GameGlobal.CurrSelectItemIndex;
        ItemData curItem = new ItemData();
        // There are three sources: the equipped item on the selected machine, a fresh ItemData
        // carrying only a piece definition ID, or the inventory item at the selected index.
        if (GameGlobal.isEquipItem)
        {
            curItem = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
        }
        else
        {
            if (GameGlobal.SelectPieceMachineDefID != -1) //说明工具界面是由碎片界面打开的
            {
                // Only DefId is filled in on the new ItemData, and upgrading is switched off for
                // this view.
                curItem.DefId = GameGlobal.SelectPieceMachineDefID;
                curUI_ItemDetail.isCouldUp = false;
            }   
            else
            {
                curItem = Hero.playerData.InventoryBag.items[curItemIndex];
            }

            // Reset after every non-equip open so that the next bag open is not taken for a piece
            // open.
            GameGlobal.SelectPieceMachineDefID = -1; //状态重置for碎片界面打开tool
        }
        // An unknown DefId ends the coroutine before the panel gets new data, so the panel keeps
        // what it showed last.
        if (!ItemParser.ItemDefInfos.ContainsKey(curItem.DefId))
        {
            yield break;
        }
        ItemDef curItemDef = ItemParser.ItemDefInfos[curItem.DefId];
        curUI_ItemDetail.curItemPos = EquipPos.None;
        curUI_ItemDetail.curItemData = curItem;
		curUI_ItemDetail.UpDateItem();
	}
	
	IEnumerator LoadItemDetailInTeam(){
		yield return StartCoroutine(DoSameInItemDetail());
		MachineData curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
		ItemData equipData = curMachineData.EquipBag.items[GameGlobal.CurrSelectItemIndex];
        // The definition supplies the equip position shown in the panel, and the lookup expects
        // DefId to be present in ItemDefInfos.
        ItemDef curdef = ItemParser.ItemDefInfos[equipData.DefId];
		
		GameGlobal.IsFromBag = false;
		UI_ItemDetail curUI_ItemDetail = ItemDetail.GetComponent<UI_ItemDetail>();
        curUI_ItemDetail.curItemPos = curdef.EquipPos;
		curUI_ItemDetail.curItemData = equipData;
		curUI_ItemDetail.isCouldUp =  true;
		curUI_ItemDetail.UpDateItem();
		
	}
	
	
	IEnumerator DoSameInItemDetail(){
		// Yielding an ordinary object only waits one frame; the result of Find is not used.
		yield return GameObject.Find("UI_ItemTool");
		
		ItemDetail.SetActive(true);
		ItemSmeltUp.SetActive(false);
		ItemLevelUp.SetActive(false);
		
		// Finds the title label by name across the scene, and GameObject.Find returns null for an
		// inactive or missing ItemTitle.
		GameObject.Find("ItemTitle").GetComponent<UILabel>().text = GameGlobal.DetailName;
	}
	
	
	IEnumerator LoadItemSmeltUpInBag(){
		yield return GameObject.Find("UI_ItemTool");
		
		ItemData mItem = null;
		// Makes the same choice of source as the bag detail path, but has no piece case and does
		// no DefId check.
		if(GameGlobal.isEquipItem){ 
			mItem = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
		}else{
			mItem = Hero.playerData.InventoryBag.items[GameGlobal.CurrSelectItemIndex];
		}
		ItemDef mItemDef = ItemParser.ItemDefInfos[mItem.DefId];
		
		ItemDetail.SetActive(false);
		ItemSmeltUp.SetActive(true);
		ItemLevelUp.SetActive(false);
		
		// Puts the smelt panel back at its start step and hides a confirm step that an earlier
		// smelt may have left showing.
		ItemSmeltUp.GetComponent<EquiptmentItemSmelt>().StartSmelt.SetActive(true); 
		ItemSmeltUp.GetComponent<EquiptmentItemSmelt>().ConfirmSmelt.SetActive(false);
		// In the bag path, EquipmentIndex holds the bag or equip-slot index, whereas the team path
		// stores the equip position in it.
		ItemSmeltUp.GetComponent<EquiptmentItemSmelt>().EquipmentIndex = GameGlobal.CurrSelectItemIndex;
		ItemSmeltUp.GetComponent<EquiptmentItemSmelt>().curItemData = mItem;
		ItemSmeltUp.GetComponent<EquiptmentItemSmelt>().UpdateItem();
	}
	
	IEnumerator LoadItemSmeltUpInTeam(){
		yield return GameObject.Find("UI_ItemTool");
		
		ItemData curItemdata = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
		if (!ItemParser.ItemDefInfos.ContainsKey(curItemdata.DefId))
		{
			yield break;
		}
		ItemDef curdef = ItemParser.ItemDefInfos[curItemdata.DefId];
		
		ItemDetail.SetActive(false);
		ItemSmeltUp.SetActive(true);
		ItemLevelUp.SetActive(false);
		
		
		EquiptmentItemSmelt curEquipmentItemSmelt = ItemSmeltUp.GetComponent<EquiptmentItemSmelt>();
		// Casts the definition's EquipPos to int and uses it as the index, so the panel gets a
		// slot position rather than a list index.
		curEquipmentItemSmelt.EquipmentIndex = (int)curdef.EquipPos;
		curEquipmentItemSmelt.curItemData = curItemdata;
		curEquipmentItemSmelt.UpdateItem();
	}
	
	IEnumerator LoadItemPowerUpInBag(){
		yield return GameObject.Find("UI_ItemTool");
       
        // EquipmentIndex is later set from this value even when the item comes from the machine's
        // equip bag.
        int curItemIndex = GameGlobal.CurrSelectItemIndex;
        ItemData curItem = null;
		if(GameGlobal.isEquipItem){
			curItem = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
		}else{
            curItem = Hero.playerData.InventoryBag.items[curItemIndex];
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(curItem.DefId))
        {
            yield break;
        }
        ItemDef curItemDef = ItemParser.ItemDefInfos[curItem.DefId];
        
        ItemDetail.SetActive(false);
		ItemSmeltUp.SetActive(false);
		ItemLevelUp.SetActive(true);
		
		
		ItemLevelUp.GetComponent<EquipmentItemSlot>().EquipmentIndex = curItemIndex;
		ItemLevelUp.GetComponent<EquipmentItemSlot>().curItemData = curItem;
		ItemLevelUp.GetComponent<EquipmentItemSlot>().UpdateItem();
	}
	
	
	IEnumerator LoadItemPowerUpInTeam(){
		yield return GameObject.Find("UI_ItemTool");
		
		ItemData curItemdata = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
		if (!ItemParser.ItemDefInfos.ContainsKey(curItemdata.DefId))
		{
			yield break;
		}
		ItemDef curdef = ItemParser.ItemDefInfos[curItemdata.DefId];
		
		ItemDetail.SetActive(false);
		ItemSmeltUp.SetActive(false);
		ItemLevelUp.SetActive(true);
		
		
		EquipmentItemSlot curEquipmentItemSlot = ItemLevelUp.GetComponent<EquipmentItemSlot>();
		// As in the team smelt path, the index given to the panel is the item's equip position,
		// not its place in the list.
		curEquipmentItemSlot.EquipmentIndex = (int)curdef.EquipPos;
		curEquipmentItemSlot.curItemData = curItemdata;
		curEquipmentItemSlot.UpdateItem();
	}
	

}
