/*
 * Drives one row of an equipment list. Clicking it highlights that row alone among all rows and
 * shows its description. It enables DecomposeBtn only when the row's machine is outside the
 * selected team, then asks the parent UITable and GameGlobal to refresh. UpdateItem fills the
 * name, color, quality sprite and strengthen level from an ItemData and its ItemDef. OnEquip
 * builds an equip command from SelectMachineIndex, EquipmentItemIndex and curEquipPos and sends
 * it.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;

public class EquipmentItem : MonoBehaviour {
		public UILabel EquipmentName;
		public UILabel StrengthenLevel;
		public GameObject MachineName;
		public GameObject UnSelectBg;
		public GameObject SelectBg;
		public GameObject EquippedBtn;
		public GameObject IntroduceObj;
		/// <summary>
		/// -1 means the item is in the inventory bag; otherwise this indexes MachineDataList and
		/// the item is in that machine's EquipBag.
		/// </summary>
		public int MachineIndex = -1;
		public int EquipmentItemIndex = -1;
		/// <summary>
		/// Machine targeted by OnEquip; -1 or an out-of-range value cancels the equip.
		/// </summary>
		public int SelectMachineIndex = -1;
		public UISprite IsEquippedImg;
		public EquipPos curEquipPos = EquipPos.None;
		public UISprite QualityImg;
		private List<int> curSelectMachineIndexList = new List<int>();
		
		public void OnClick()
		{
				// Every row in the scene is reset first, so only this one ends up selected.
				EquipmentItem[] temps = FindObjectsOfType(typeof(EquipmentItem)) as EquipmentItem[];
				foreach(EquipmentItem temp in temps)
				{
						temp.UnSelectBg.SetActive(true);
						temp.SelectBg.SetActive(false);
						temp.IntroduceObj.SetActive(false);
				}
				UnSelectBg.SetActive(false);
				SelectBg.SetActive(true);
				IntroduceObj.SetActive(true);
				
				// A row without an item stops after the highlight and leaves the decompose button
				// as it was.
				if(EquipmentItemIndex == -1) return;
				GameObject decompose = GameObject.Find("DecomposeBtn");
				ItemData curItemData = null;
				
				//从装备背包中获取物品ID
				if(MachineIndex != -1)
				{
						MachineData machineData = Hero.playerData.MachineDataList[MachineIndex];
						if(machineData == null) return;
						curItemData = machineData.EquipBag.items[EquipmentItemIndex];
				}else{
						curItemData = Hero.playerData.InventoryBag.items[EquipmentItemIndex];
				}
				//是否被队伍选中
				curSelectMachineIndexList.Clear();
				// The distinct machine indices of the selected team decide whether this item's
				// machine is in use.
				TeamData td = Hero.playerData.TeamManager.GetOtherTeam (Hero.playerData.TeamManager.SelectTeamID);
				for (int i = 0; i < td.TeamPosList.Count; i++) {
						if(!curSelectMachineIndexList.Contains(td.TeamPosList[i].MachineIndex))
						{
								curSelectMachineIndexList.Add(td.TeamPosList[i].MachineIndex);
						}
				}
				// Gear on a team machine can't be decomposed: the button shows Background, hides
				// IsSellImg and loses its collider, so clicks don't reach it.
				if(curSelectMachineIndexList.Contains(MachineIndex)){
						decompose.transform.FindChild("Background").gameObject.SetActive(true);
						decompose.transform.FindChild("IsSellImg").gameObject.SetActive(false);
						decompose.collider.enabled = false;

				}else{
						decompose.transform.FindChild("Background").gameObject.SetActive(false);
						decompose.transform.FindChild("IsSellImg").gameObject.SetActive(true);
						decompose.collider.enabled = true;
				}
				// Missing data stops here, after the button state has already been set.
				if(curItemData == null) return;
				if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId)) return;
				
				ItemDef itemDef = ItemParser.ItemDefInfos[curItemData.DefId];
				IntroduceObj.transform.FindChild("Introduce").GetComponent<UILabel>().text =itemDef.Desc;

				UITable table = transform.parent.GetComponent<UITable>();
				
				//强制刷新
				table.repositionNow = true;
				GameGlobal.UpdateEquipmentDetailInformation(curItemData);
		}
		/// <summary>
		/// 根据组件的MachineIndex和物品的ItemIndex来设置相应组件上的信息
		/// </summary>
		/// <param name="curItemData">Current item data.</param>
		public void UpdateItem(ItemData curItemData)
		{
				if(ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
				{
						ItemDef itemDef = ItemParser.ItemDefInfos[curItemData.DefId];
						// Inventory rows show the equip button except for Heart items; rows on a
						// machine hide it.
						if(MachineIndex == -1)
						{
							if(itemDef.itemType==ItemType.Heart)
							  EquippedBtn.SetActive(false);
							else
							  EquippedBtn.SetActive(true);
								// Runs for every inventory item, Heart included.
								IsEquippedImg.spriteName="UEquipped";
						}
						else 
						{
								EquippedBtn.SetActive(false);
								IsEquippedImg.spriteName="Equipped";
						}
						string itemLevel = string.Empty;
						string itemQuality = string.Empty;
						// Each level gives an NGUI color tag for the name and a sprite name for
						// QualityImg; for example, Epic makes the name "[FFA5FA]" + ItemName +
						// "[-]". An unlisted level leaves both empty.
						switch(itemDef.itemLevel)
						{
						case ItemLevel.General:
								itemLevel = "[FFFFFF]";
								itemQuality = "General";
								break;
						case ItemLevel.Sophisticated:
								itemLevel = "[8BF57D]";
								itemQuality = "Sophisticated";
								break;
						case ItemLevel.Excellent:
								itemLevel = "[7E9CFF]";
								itemQuality = "Excellent";
								break;
						case ItemLevel.Epic:
								itemLevel = "[FFA5FA]";
								itemQuality = "Epic";
								break;
						case ItemLevel.Legend:
								itemLevel = "[FFF8CA]";
								itemQuality = "General";
								break;
						}
						EquipmentName.text = itemLevel + itemDef.ItemName + "[-]";
						QualityImg.spriteName = itemQuality;
						StrengthenLevel.text = curItemData.LevelUpNum.ToString();
				}
				
		}
		/// <summary>
		/// 当某个装备穿戴在某个机甲上
		/// </summary>
		void OnEquip()
		{
				// Any bad index or unknown definition cancels silently; the item always comes from
				// the inventory bag, whatever MachineIndex holds.
				if(SelectMachineIndex == -1 || SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
						return;
				MachineData machineData = Hero.playerData.MachineDataList[SelectMachineIndex];
				if(!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
						return;
				MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];
				if(EquipmentItemIndex == -1 || EquipmentItemIndex >= Hero.playerData.InventoryBag.items.Count)
						return;
				ItemData curItemData = Hero.playerData.InventoryBag.items[EquipmentItemIndex];
				if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
						return;
				ItemDef itemDef = ItemParser.ItemDefInfos[curItemData.DefId];
				
				PK_ItemEquip_CMD sendValue = new PK_ItemEquip_CMD();
				// The packet takes SelectMachineIndex, the same machine index checked above.
				sendValue.MachineIndex = SelectMachineIndex;
				sendValue.ItemIndex = EquipmentItemIndex;
				sendValue.EquipPos = curEquipPos;
				// Game_RecvState.ItemEquip_CMD gets the command before Global.Send, and the send
				// happens regardless of that call.
				Game_RecvState.ItemEquip_CMD(sendValue);
				Global.Send(sendValue, false);
		}
}
