/*
 * Sells the whole stack of the bag item this button is bound to. OnClick checks the inventory
 * index and the item definition, then sends one sell command carrying the item's DefId and
 * CurStack.
 */
using UnityEngine;
using Robot;

public class ItemSlotSell : MonoBehaviour {

	public BagItem curBagItem;
	
	void OnClick()
	{
		if (curBagItem == null)
		{
			return;
		}
		if (curBagItem.ItemIndex < 0 || curBagItem.ItemIndex >= Hero.playerData.InventoryBag.items.Count)
		{
			return;
		}
		
		ItemData curItemData = Hero.playerData.InventoryBag.items[curBagItem.ItemIndex];
		
		if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
		{
			return;
		}

        PK_ItemSell_CMD tSell = new PK_ItemSell_CMD();
        tSell.ItemSellList.Add(new ItemArrayDef { ItemID = curItemData.DefId, ItemNum = curItemData.CurStack });
        Global.Send(tSell, true);
	}
}
