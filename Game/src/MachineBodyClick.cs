/*
 * A click on a machine body slot destroys any UI_ItemTool object, raises the team equipment flags
 * and opens UI_TeamEdit. A private helper reports whether an item of any listed type exists for
 * the selected machine. It searches the other machines' equipment bags when asked, and then the
 * inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
using Common;
public class MachineBodyClick : MonoBehaviour {
	
	[HideInInspector]
	public List<ItemType> itemTypeList=new List<ItemType>();
	public ItemType curMachineBodyItemType;
	public EquipPos equipPos=(EquipPos)(-1);
	public int machineBodyIndex=-1;
	public GameObject UnSelectBg;
	public GameObject SelectBg;
	
    public void OnClick()
    {
		UI_ItemTool itemTool=UnityEngine.Object.FindObjectOfType<UI_ItemTool>();
		if(itemTool!=null)
			UnityEngine.Object.Destroy(itemTool.gameObject);
		
		GameGlobal.isChangeEquipInTeam = true ;
		GameGlobal.isEquipInTeam = true;
		GameGlobal.OpenInterface("UI_TeamEdit",false);
		
    }
    
	/// <summary>
	/// Returns false when SelectMachineIndex falls outside MachineDataList or the selected machine
	/// has no MachineDef; the scan does not stop at the first match, so the result only says
	/// whether any match exists.
	/// </summary>
	private bool IsLoadWeaponInfo(List<ItemType> curItemTypeList, EquipPos curEquipPos, bool IsLoadMachineWeapon)
	{
		bool isFound=false;
		if(GameGlobal.SelectMachineIndex<0 || GameGlobal.SelectMachineIndex>=Hero.playerData.MachineDataList.Count)
			return isFound;
		MachineData selectMachineData=Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
		if(!MachineParser.MachineDefInfos.ContainsKey(selectMachineData.MachineDefID))
			return isFound;
		MachineDef selectMachineDef=MachineParser.MachineDefInfos[selectMachineData.MachineDefID];
		if(IsLoadMachineWeapon)
		{
			foreach(ItemType oneType in curItemTypeList)
			{
				// Type 0 entries are skipped in both searches.
				if(oneType==0)
					continue;
				for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++) {
					if(GameGlobal.SelectMachineIndex==i)
						continue;
					MachineData otherMachineData=Hero.playerData.MachineDataList[i];
					for (int j = 0; j < selectMachineData.EquipBag.items.Length; j++) {
						if(otherMachineData.EquipBag.items[j]==null)
							continue;
						ItemData oneItemData=otherMachineData.EquipBag.items[j];
						if(!ItemParser.ItemDefInfos.ContainsKey(oneItemData.DefId))
							continue;
						ItemDef oneItemDef=ItemParser.ItemDefInfos[oneItemData.DefId];
						if(oneItemDef.itemType!=oneType)
							continue;
						isFound=true;
					}
				}
			}
		}
		foreach(ItemType oneType in curItemTypeList)
		{
			if(oneType==0)
				continue;
			for (int i = 0; i < Hero.playerData.InventoryBag.items.Count; i++) {
				ItemData oneItemData=Hero.playerData.InventoryBag.items[i];
				if(oneItemData==null)
					continue;
				if(!ItemParser.ItemDefInfos.ContainsKey(oneItemData.DefId))
					continue;
				ItemDef oneItemDef=ItemParser.ItemDefInfos[oneItemData.DefId];
				if(oneItemDef.itemType!=oneType)
					continue;
				// Inventory items must also match curEquipPos, except for type 3, which matches on
				// type alone.
				if(oneType!=(ItemType)3 && oneItemDef.EquipPos!=curEquipPos)
					continue;
				isFound=true;
			}
		}
		return isFound;
	}
}
