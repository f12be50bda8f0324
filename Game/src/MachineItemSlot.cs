/*
 * Shows one equipment slot of a machine: UpdateItem fills the icon and a coloured stat text from
 * the item's definition, and a click stores ItemIndex in GameGlobal and asks it to refresh the
 * selected equipment.
 */
using UnityEngine;
using Robot;
public class MachineItemSlot : MonoBehaviour {
	public UISprite ItemImg;
    public UILabel ItemDes;
	[HideInInspector]
	public MachineData MachineData;
	
	public int ItemIndex=-1;
	
	public void OnClick()
	{
		if(ItemIndex==-1)
			return;
		GameGlobal.SelectItem_ItemIndex=ItemIndex;
		GameGlobal.UpdateSelectEquipment();
	}
	public void UpdateItem()
    {
		if(MachineData==null)
			return;
		if(ItemIndex==-1)
			return;
		// ItemIndex must be below EquipBag.items.Length; any failed guard leaves the sprite and
		// text as they were.
		if(ItemIndex>=MachineData.EquipBag.items.Length)
			return;
		ItemData curItemData=MachineData.EquipBag.items[ItemIndex];
		if(curItemData==null)
			return;
		if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
			return;
		ItemDef itemInfo=ItemParser.ItemDefInfos[curItemData.DefId];
		
		string strColor=string.Empty;
		// These are NGUI colour tags closed by [-]; a level without a case gets no tag, and only
		// stats above zero add a line below.
		switch(itemInfo.itemLevel)
		{
			case ItemLevel.ItemLevel_1:
				strColor="[FFFFFF]";
				break;
			case ItemLevel.ItemLevel_2:
				strColor="[8BF57D]";
				break;
			case ItemLevel.ItemLevel_3:
				strColor="[7E9CFF]";
				break;
			case ItemLevel.ItemLevel_4:
				strColor="[FFA5FA]";
				break;
			case ItemLevel.Orange:
				strColor="[FFF8CA]";
				break;
		}
		ItemImg.spriteName=itemInfo.ImageName;
		
		string text=string.Empty;
		text+=strColor+"    "+itemInfo.ItemName+"[-]\n";
		if(itemInfo.Life > 0) text+="    装甲耐久:"+itemInfo.Life+"\n";
		if(itemInfo.Attack > 0) text+="    攻击力:"+itemInfo.Attack+"\n";
		if(itemInfo.AttackRate > 0) text+="    命中加成:"+itemInfo.AttackRate+"\n";
		if(itemInfo.DodgeRate > 0) text+="    回避加成:"+itemInfo.DodgeRate+"\n";
		if(itemInfo.CriticalRate > 0) text+="    暴击加成:"+itemInfo.CriticalRate+"\n";
        
        ItemDes.text=text;
    }
}
