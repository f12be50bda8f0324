/*
 * Asks the server to use the inventory item shown in the linked ItemSlot. After checking the index
 * and definition, it shows a reminder and stops when InventoryBag.CanDoSomething is false.
 * Otherwise it sends PK_ItemUse_SYN carrying the slot index rather than the item ID.
 */
using UnityEngine;
using Robot;

public class ItemSlotUse : MonoBehaviour {

	public ItemSlot curSlot;
	
	void OnClick()
	{
		if (curSlot == null)
		{
			return;
		}
		if (curSlot.ItemIndex == -1)
		{
			return;
		}
		if (curSlot.ItemIndex >= Hero.playerData.InventoryBag.items.Count)
		{
			return;
		}
		
		ItemData curItemData = Hero.playerData.InventoryBag.items[curSlot.ItemIndex];
		
		if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
		{
			return;
		}

        //判断背包是否已满
        if (!Hero.playerData.InventoryBag.CanDoSomething())
        {
            GameGlobal.Remind("背包已满请速度清理");
            return;
        }
        
		PK_ItemUse_SYN ItemUse = new PK_ItemUse_SYN();
        ItemUse.ItemIndex = curSlot.ItemIndex;
        Global.Send(ItemUse, true);
	}
}
