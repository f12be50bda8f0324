/*
 * Button for one of two experience items. UpdateExpInfo sets mItemDefID from curBtnType and shows
 * that item's icon, name and inventory count. Clicking records the type in GameGlobal and plays
 * this button's alpha tween while resetting the others to full alpha.
 */
using UnityEngine;
using Robot;
public class ExpBtn : MonoBehaviour {
	public enum BtnType{SmallExp, BigExp};
	public UILabel mItemNum;
	public UILabel mItemName;
	public GameObject Image;
	public int mItemDefID;
	public BtnType curBtnType = BtnType.BigExp;
	
	public void UpdateExpInfo()
	{
		switch(curBtnType)
		{
		case BtnType.BigExp:
			mItemDefID = 9001;
			break;
		case BtnType.SmallExp:
			mItemDefID = 9000;
			break;
		}
		// An ID without a definition leaves the labels unchanged.
		if(!ItemParser.ItemDefInfos.ContainsKey(mItemDefID))	return;
		ItemDef itemDef = ItemParser.ItemDefInfos[mItemDefID];
		GameGlobal.SetItemIcon(Image,itemDef.ImageName);
		mItemName.text = itemDef.ItemName;
		mItemNum.text = Hero.playerData.InventoryBag.GetItemNum(mItemDefID).ToString();
	}
	void OnClick()
	{
		GameGlobal.curExpBtnType = curBtnType;
		ExpBtn[] temps = FindObjectsOfType(typeof(ExpBtn)) as ExpBtn[];
		foreach(ExpBtn temp in temps)
		{
			if(temp == this)
			{
				temp.GetComponentInChildren<TweenAlpha>().Play();
			}
			else
			{
				temp.GetComponentInChildren<TweenAlpha>().value = 1;
				temp.GetComponentInChildren<TweenAlpha>().enabled = false;
			}
		}
	}
}
