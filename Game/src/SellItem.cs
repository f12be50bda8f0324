/*
 * Backs the bag's sell dialogs. UpdateSellItem reads an item's price and available count and
 * resets the chosen amount to 1. AddNum and MinusNum step that amount and keep the total price and
 * slider in line with it. Sell sends one item type at the chosen amount. SellBeforeGreen and
 * SellBeforeBlue use GetItemDefIDToNum to gather every bag item at or below a level into
 * ItemDictionary, and ConfirmSellItem sends them together. Each sale adds the item IDs to
 * GameGlobal.CurRemoveItemDefIDs and hides the matching UI_Bag panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class SellItem : MonoBehaviour 
{
	public void UpdateSellItem()
	{
		if(!ItemParser.ItemDefInfos.ContainsKey(ItemDefID))
		{
			return;
		}

        ItemDef curItemDef = ItemParser.ItemDefInfos[ItemDefID];
        // With no specific ItemData, the available count is the bag total for this ID, read from
        // the piece bag for piece items; a specific ItemData counts as one.
        if (curItemData == null)
		{
            if (curItemDef.IsPieceItem())
            {
                num = Hero.playerData.InventoryBag_PieceItem.GetItemNum(ItemDefID);
            }
            else
            {
                num = Hero.playerData.InventoryBag.GetItemNum(ItemDefID);
            }
		}
		else 
		{
			num = 1;
		}

		curSelectItemNum = 1;
		Price = curItemDef.SellPrice;
	    NameLabel.text = curItemDef.itemName;
		NumLabel.text = "总数:" + num.ToString();
		SellPrice.text = "单价:" + Price.ToString();
		SelectNumLabel.text = curSelectItemNum.ToString();
		AllSellPrice.text = "总价:" + (curSelectItemNum * Price).ToString();
		// The slider shows chosen over available; for example, 1 of 4 sets it to 0.25.
		NumBar.GetComponent<UISlider>().value = (float)curSelectItemNum / (float)num;
	}

	public void AddNum()
	{
		// Caps the chosen amount at num; a call at the cap leaves the labels unchanged.
		if (curSelectItemNum >= num)
		{
			curSelectItemNum = num;
			return;
		}
		curSelectItemNum++;
		SelectNumLabel.text = curSelectItemNum.ToString();
		AllSellPrice.text = "总价:" + (curSelectItemNum * Price).ToString();
		NumBar.GetComponent<UISlider>().value = (float)curSelectItemNum / (float)num;
	}

	public void MinusNum()
	{
		// The floor is 0, not 1, so the amount can reach 0, which Sell then rejects with a
		// reminder.
		if (curSelectItemNum <= 0)
		{
			curSelectItemNum = 0;
			return;
		}
		curSelectItemNum--;
		SelectNumLabel.text = curSelectItemNum.ToString();
		AllSellPrice.text = "总价:" + (curSelectItemNum * Price).ToString();
		NumBar.GetComponent<UISlider>().value = (float)curSelectItemNum / (float)num;
	}

	void SellBeforeGreen()
	{
		// Gathers items of level 2 and below; SellBeforeBlue uses 3.
		GetItemDefIDToNum(2);
		if (ItemDictionary.Count == 0)
		{
            GameGlobal.Remind("出售数量为0");
			return;
		}
		ConfirmSellItem();
	}

	void SellBeforeBlue()
	{
		GetItemDefIDToNum(3);
		if (ItemDictionary.Count == 0)
		{
			GameGlobal.Remind("出售数量为0");
			return;
		}
		ConfirmSellItem();
	}

	void ConfirmSellItem()
	{
		PK_ItemSell_CMD curPK_ItemSell_CMD = new PK_ItemSell_CMD();

        // Adds one entry per distinct item ID, carrying that ID's summed stack count.
        foreach (int curItemId in ItemDictionary.Keys)
        {
            ItemArrayDef itemDef = new ItemArrayDef();
            itemDef.ItemNum = ItemDictionary[curItemId];
            itemDef.ItemID = curItemId;
            curPK_ItemSell_CMD.ItemSellList.Add(itemDef);
            GameGlobal.CurRemoveItemDefIDs.Add(curItemId);
        }

		// The panel is hidden right after sending, without waiting for a reply.
		Global.Send(curPK_ItemSell_CMD);
        FindObjectOfType<UI_Bag>().AllSellItem.SetActive(false);
	}

	void Sell()
	{
		if (curSelectItemNum == 0)
		{
            GameGlobal.Remind("出售数量为0");
			return;
		}

		PK_ItemSell_CMD curPK_ItemSell_CMD = new PK_ItemSell_CMD();
		ItemArrayDef itemDef = new ItemArrayDef();
		itemDef.ItemNum = curSelectItemNum;
		itemDef.ItemID = ItemDefID;
		curPK_ItemSell_CMD.ItemSellList.Add(itemDef);
        GameGlobal.CurRemoveItemDefIDs.Add(ItemDefID);
		Global.Send(curPK_ItemSell_CMD);
        FindObjectOfType<UI_Bag>().SingleSellItem.SetActive(false);
	}

	void GetItemDefIDToNum(int LevelNum)
	{
		// Cleared first so each batch starts from an empty selection.
		ItemDictionary.Clear();
		// Only InventoryBag is scanned, not the piece bag. Items above LevelNum or whose ID has no
		// definition are skipped.
		foreach (ItemData curItem in Hero.playerData.InventoryBag.items)
		{
            if (!ItemParser.ItemDefInfos.ContainsKey(curItem.DefId))
            {
                continue;
            }
            ItemDef curItemDef = ItemParser.ItemDefInfos[curItem.DefId];

            if ((int)curItemDef.itemLevel > LevelNum)
            {
                continue;
            }

            // Stacks of one ID are summed; for example, stacks of 20 and 5 give 25.
            if (!ItemDictionary.ContainsKey(curItem.DefId))
            {
                ItemDictionary.Add(curItem.DefId, curItem.CurStack);
            }
            else
            {
                ItemDictionary[curItem.DefId] += curItem.CurStack;
            }
		}
	}

	public GameObject NumBar;
	public UILabel NumLabel;
	public UILabel NameLabel;
	public UILabel SellPrice;
    public UILabel AllSellPrice;
    public UILabel SelectNumLabel;
    public ItemData curItemData;
	public int curSelectItemNum;
	public int ItemDefID;
	public int Price;
	public int num;

	/// <summary>
	/// Maps item ID to total count; filled only by GetItemDefIDToNum and read by the batch sale
	/// path.
	/// </summary>
	Dictionary<int, int> ItemDictionary = new Dictionary<int, int>();
}
