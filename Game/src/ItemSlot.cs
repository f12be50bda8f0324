/*
 * Displays one bag or equipment slot and handles selecting it. UpdateItem draws a given ItemData:
 * the name tinted by quality level, the icon, stack count, equip marker, sell price and up to five
 * gem sockets. OnClick highlights this slot among the children of the "BagOffset" object. It then
 * resolves the item from a machine's EquipBag when MachineIndex is set, or from the inventory
 * otherwise, and stores the index pair in GameGlobal. Clicking the slot that is already selected
 * instead hides the list and refreshes the selected equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Robot;

public class ItemSlot : MonoBehaviour
{
	public UISprite ItemImg;
	public UILabel ItemName;
	public UILabel ItemDes;
	public UILabel ItemNum;
	public UILabel SellPrice;
	public UILabel MachineName;
	
	public GameObject IsEquipObj;
	public GameObject SellPriceObj;
	public GameObject SelectImgObj;
	
	public UILabel ItemLevelUpNum;

	public List<GemSlot> GemList = new List<GemSlot>();
	
	/// <summary>
	/// -1 means the slot belongs to the inventory; any other value indexes
	/// Hero.playerData.MachineDataList.
	/// </summary>
	public int MachineIndex = -1;
	/// <summary>
	/// -1 marks an empty slot that ignores clicks.
	/// </summary>
	public int ItemIndex = -1;
	
	public void OnClick()
	{
		if (ItemIndex == -1)
		{
			return;
		}
		
		GameObject ContentParent = GameObject.Find("BagOffset");
		if (ContentParent == null)
		{
			return;
		}
		// Every child of BagOffset is expected to carry an ItemSlot; all their highlights are
		// cleared before this slot's highlight is shown.
		int ChildCount = ContentParent.transform.GetChildCount();
		for (int i=0;i<ChildCount;i++)
		{
			GameObject curObj = ContentParent.transform.GetChild(i).gameObject;
			ItemSlot curItemSlot = curObj.GetComponent<ItemSlot>();
			curItemSlot.SelectImgObj.SetActive(false);
		}
		SelectImgObj.SetActive(true);

		ItemData curItemData = null;
		if (MachineIndex != -1)
		{
			if (MachineIndex >= Hero.playerData.MachineDataList.Count)
			{
				return;
			}
			MachineData curMachineData = Hero.playerData.MachineDataList[MachineIndex];
			if (ItemIndex >= curMachineData.EquipBag.items.Length)
			{
				return;
			}
			curItemData = curMachineData.EquipBag.items[ItemIndex];
		}
		else
		{
			curItemData = Hero.playerData.InventoryBag.items[ItemIndex];
			if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
			{
				return;
			}
		}
		
		if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
		{
			return;
		}
		
		// A second click on the same selection closes the list instead of reselecting, e.g.
		// clicking machine -1, item 3 twice.
		if (GameGlobal.SelectItem_ItemIndex == ItemIndex
		    && GameGlobal.SelectItem_MachineIndex == MachineIndex)
		{
			ContentParent.SetActive(false);
			GameGlobal.UpdateSelectEquipment();
			return;
		}
		
		GameGlobal.SelectItem_MachineIndex = MachineIndex;
		GameGlobal.SelectItem_ItemIndex = ItemIndex;
	}
	
	public void UpdateItem(ItemData curItem)
	{
		if (!ItemParser.ItemDefInfos.ContainsKey(curItem.DefId))
		{
			return;
		}
		if (MachineIndex != -1)
		{
			MachineData curMachine = Hero.playerData.MachineDataList[MachineIndex];
			if (MachineParser.MachineDefInfos.ContainsKey(curMachine.MachineDefID))
			{
				MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachine.MachineDefID];
				MachineName.text = curMachine.name;
			}
		}
	
		ItemDef tItemDef = ItemParser.ItemDefInfos[curItem.DefId];
		
		string Color = string.Empty;
		// Each of the five levels picks an NGUI color tag; any other level leaves the prefix
		// empty, but the closing "[-]" is still appended.
		switch (tItemDef.itemLevel)
		{
			case ItemLevel.ItemLevel_1:	
				Color = "[FFFFFF]";
				break;
			case ItemLevel.ItemLevel_2:
				Color = "[8BF57D]";
				break;
			case ItemLevel.ItemLevel_3:
				Color = "[7E9CFF]";
				break;
			case ItemLevel.ItemLevel_4:
				Color = "[FFA5FA]";
				break;
			case ItemLevel.ItemLevel_5:
				Color = "[FFF8CA]";
				break;
		}
		
		ItemName.text = Color + tItemDef.ItemName + "[-]";
		ItemImg.spriteName = tItemDef.ImageName.ToString();
		SetItemNum(curItem.CurStack);
		
		IsEquipObj.SetActive(MachineIndex != -1);
		
		SellPriceObj.SetActive(false);
		// Only non-stacking items (MaxStack 1) show a sell price.
		if (tItemDef.MaxStack == 1)
		{
			SellPriceObj.SetActive(true);
			SellPrice.text = tItemDef.SellPrice.ToString();
		}

		ItemLevelUpNum.text = "x" + curItem.LevelUpNum;

		foreach (GemSlot curGemSolt in GemList)
		{
			curGemSolt.GemImg.gameObject.SetActive(false);
			curGemSolt.gameObject.SetActive(false);
		}
		// Needs at least five GemSlot entries. All of them are hidden first, then the first five
		// sockets are shown. A gem image appears only for inlaid IDs found in the item table.
		for (int i = 0; i <5 ; i++)
		{
			GemList[i].gameObject.SetActive(true);
			if (i < curItem.InlayList.Count)
			{
				int _GemID = curItem.InlayList[i];

				if (!ItemParser.ItemDefInfos.ContainsKey(_GemID)) continue;
				GemList[i].GemImg.gameObject.SetActive(true);
				ItemDef tGemItemDef = ItemParser.ItemDefInfos[_GemID];
				GemList[i].GemImg.spriteName = tGemItemDef.ImageName;
			}
		}
    }

    public void SetItemNum(int num)
    {
        // 0 or 1 shows nothing; larger counts get the text prefix, so 7 becomes that prefix
        // followed by "7".
        if (num <= 1)
        {
            ItemNum.text = string.Empty;
        }
        else
        {
            ItemNum.text= "已有:" + num.ToString();
        }
    }
}
