using UnityEngine;
using Robot;

/// <summary>
/// One entry of the weapon list. With TargetEquipmentIndex -1 it shows the item at TargetEquipPos
/// on robot TargetMachineIndex, otherwise the inventory item at TargetEquipmentIndex.
/// </summary>
public class WeaponItem : MonoBehaviour
{
	public UISprite ItemImg;
	public UILabel ItemName;

	public int TargetMachineIndex = -1;
	public EquipPos TargetEquipPos = EquipPos.EquipPos_Null;
	public int TargetEquipmentIndex = -1;

	public void UpdateItem()
	{
		ItemData curItem;
		if (TargetEquipmentIndex != -1)
			curItem = Hero.playerData.InventoryBag.items[TargetEquipmentIndex];
		else
			curItem = Hero.playerData.MachineDataList[TargetMachineIndex].EquipBag.items[(int)TargetEquipPos];
		if (curItem == null || !ItemParser.ItemDefInfos.ContainsKey(curItem.DefId))
			return;
		ItemDef curItemDef = ItemParser.ItemDefInfos[curItem.DefId];
		ItemName.text = curItemDef.ItemName;
		ItemImg.spriteName = curItemDef.ImageName;
	}
}
