/*
 * Equips the selected bag item on the selected machine. OnClick checks that both global indexes
 * are in range and that the item has a definition. SendWeaponEquipInfo then builds the equip
 * packet from GameGlobal and passes it to Game_RecvState before sending it.
 */
using UnityEngine;
using Robot;

public class EquipWeapon : MonoBehaviour 
{
	void OnClick () 
    {
        if (GameGlobal.SelectMachineIndex < 0 || GameGlobal.SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
        {
            return;
        }

        if (GameGlobal.TargetWeaponSelectEquipmentIndex < 0 || GameGlobal.TargetWeaponSelectEquipmentIndex >= Hero.playerData.InventoryBag.items.Count)
        {
            return;
        }

        ItemData itemdata = Hero.playerData.InventoryBag.items[GameGlobal.TargetWeaponSelectEquipmentIndex];

        if (ItemParser.ItemDefInfos.ContainsKey(itemdata.DefId) == false)
        {
            return;
        }

        SendWeaponEquipInfo();
	}
    /// <summary>
    /// Sends without checks of its own, so direct callers must make sure the indexes are valid.
    /// </summary>
    public void SendWeaponEquipInfo()
    {
        PK_ItemEquip_CMD pk = new PK_ItemEquip_CMD();
        pk.MachineIndex = GameGlobal.SelectMachineIndex;
        pk.ItemIndex = GameGlobal.TargetWeaponSelectEquipmentIndex;
        pk.EquipPos = GameGlobal.WeaponSelectEquipPos;

        Game_RecvState.ItemEquip_CMD(pk);
        Global.Send(pk, false);
    }
}
