/*
 * On click, sends a request to set this slot's gem into the selected item. The item comes from the
 * selected machine's equipment bag, or from the inventory when no machine is selected.
 */
using UnityEngine;
using Robot;

public class InlayClick : MonoBehaviour {
	
	
	public InlaySlot curInlaySlot;
	
	public void OnClick()
	{
		if(null == curInlaySlot)
		{
			return;
		}
		
		// An item index of -1 means nothing is selected.
		if(GameGlobal.SelectItem_ItemIndex == -1)
		{
			return;
		}
		
		Robot.ItemData itemdata = null;
		// A machine index other than -1 picks from that machine's EquipBag; -1 picks from
		// InventoryBag and is sent as -1.
		if(GameGlobal.SelectItem_MachineIndex != -1)
		{
			if(GameGlobal.SelectItem_MachineIndex >= Robot.Hero.playerData.MachineDataList.Count)
			{
				return;
			}
			Robot.MachineData machinedata = Robot.Hero.playerData.MachineDataList[GameGlobal.SelectItem_MachineIndex];
			if(GameGlobal.SelectItem_ItemIndex >= machinedata.EquipBag.items.Length)
			{
				return;
			}
			if(GameGlobal.SelectItem_ItemIndex >= machinedata.EquipBag.items.Length)
			{
				print("Inlay:" + GameGlobal.SelectItem_ItemIndex +"超出EquipBag大小");
				return;
			}
			itemdata = machinedata.EquipBag.items[GameGlobal.SelectItem_ItemIndex];
		}
		else
		{
			if(GameGlobal.SelectItem_ItemIndex >= Robot.Hero.playerData.InventoryBag.items.Count)
			{
				print("Inlay:" + GameGlobal.SelectItem_ItemIndex +"超出InventoryBag大小");
				return;
			}
			itemdata = Robot.Hero.playerData.InventoryBag.items[GameGlobal.SelectItem_ItemIndex];
		}
		
		if(null == itemdata)
		{
			return;
		}
		
		if(!Robot.ItemParser.ItemDefInfos.ContainsKey(curInlaySlot.InlayItemID))
		{
			return;
		}
	
		// The gem must be in the inventory, at least one of it, and the target item must report
		// CanInlay before anything is sent.
		if(Robot.Hero.playerData.InventoryBag.GetItemNum(curInlaySlot.InlayItemID) < 1)
		{
			return;
		}
		if(!itemdata.CanInlay())
		{
			return;
		}
		
		Robot.PK_ItemInlay_SYN Content = new Robot.PK_ItemInlay_SYN();
		Content.MachineIndex = GameGlobal.SelectItem_MachineIndex;
		Content.ItemIndex = GameGlobal.SelectItem_ItemIndex;
		Content.InlayItemID = curInlaySlot.InlayItemID;
		Global.Send(Content);
		
	}
	
}
