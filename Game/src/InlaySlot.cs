/*
 * Shows one gem choice for inlaying, with its name, icon, description and a held-count line
 * coloured by whether at least one is owned.
 */
using UnityEngine;

public class InlaySlot : MonoBehaviour {
	
	/// <summary>
	/// -1 means no gem is assigned, and UpdateItem then leaves the slot untouched.
	/// </summary>
	public int InlayItemID = -1;
	public UISprite GemItemImg;
	public UILabel  ItemName;
	public UILabel ItemDes;
	public UILabel ItemNum;
	
	public void UpdateItem()
	{
		if(InlayItemID == -1 )
		{
			return;
		}
		if(!Robot.ItemParser.ItemDefInfos.ContainsKey(InlayItemID))
		{
			return;
		}
		Robot.ItemDef itemdef = Robot.ItemParser.ItemDefInfos[InlayItemID];
		ItemName.text = itemdef.ItemName;
		GemItemImg.spriteName = itemdef.ImageName;
		
		// Starts with NGUI red markup and switches to green when at least one is held. Holding 0
		// gives "[FF0000]0/1" and holding 3 gives "[00FF00]3/1".
		string DesStr = "[FF0000]";
		int haveNum = Robot.Hero.playerData.InventoryBag.GetItemNum(InlayItemID);
		if(haveNum >= 1)
		{
			DesStr = "[00FF00]";
		}
		ItemNum.text = DesStr + haveNum + "/1";
		ItemDes.text = itemdef.Desc;
				
	}
	
}
