/*
 * Shows one ingredient of a compose recipe. UpdateItem counts how many of the needed item the
 * player holds and writes held over required, in red when the player is short.
 */
using UnityEngine;
using Robot;

public class NeedItemSlot : MonoBehaviour
{
	public ComposeItem curComposeItem;
	public UISprite NeedItemImg;
	public UILabel NeedItemName;
	public UILabel NeedItemNum;
	public int num = 0;
	public void OnClick()
	{
        
		if(!ItemParser.ItemDefInfos.ContainsKey(curComposeItem.NeedItem))
			return ;
		
		ItemDef itemDef = ItemParser.ItemDefInfos[curComposeItem.NeedItem];
	}
	
	public void UpdateItem()
	{
		if(!ItemParser.ItemDefInfos.ContainsKey(curComposeItem.NeedItem))
			return ;
		ItemDef itemDef = ItemParser.ItemDefInfos[curComposeItem.NeedItem];
		ItemData curItemData = null;
		// The running total starts from zero on every call and sums the stacks of the needed item.
		num = 0;
		// With two matching entries of 3 and 4 against a need of 10, num ends at 7 and the label
		// reads 7 / 10 in red; a total of 10 or more is white.
		for(int i = 0; i < Hero.playerData.InventoryBag.items.Count; i++)
		{
			if(!Hero.playerData.InventoryBag.IsHave(curComposeItem.NeedItem))
				continue;
			curItemData = Hero.playerData.InventoryBag.items[i];
			if(curItemData.DefId != curComposeItem.NeedItem)
				continue;
			num = (num + curItemData.CurStack);
		}
		if(num < curComposeItem.NeedItemNum)
			NeedItemNum.text = "[FF0000]" + num + " / " + curComposeItem.NeedItemNum.ToString() + "[-]";
		else
			NeedItemNum.text = "[FFFFFF]" + num + " / " + curComposeItem.NeedItemNum.ToString() + "[-]"; ;
		NeedItemImg.spriteName = itemDef.ImageName;
		NeedItemName.text = itemDef.ItemName;
	}
}
