/*
 * Fills the strengthen panel for one item and sends the level-up request. UpdateItem shows the
 * current stats beside those of a copy with LevelUpNum raised by one, along with the level cap and
 * the gold cost. LevelUpItem builds and sends the level-up command. curItemData must be set before
 * either method is called, and both return early when it is null. Which two stats are shown
 * depends on the item type.
 */
using UnityEngine;
using Robot;


public class EquipmentItemSlot : MonoBehaviour {
		public MachineData curMachineData;
		public GameObject EquipmentImg;
		public UILabel EquipmentName;
		public UILabel MachineName;
		public UILabel Gold;
		public UILabel KuangShi;
		public UILabel Lv_1;
		public UILabel LV_2;
		public UILabel LV_4;
		public UILabel Attribute_1;
		public UILabel Attribute_2;
		public UILabel Attribute_3;
		public UILabel Attribute_4;
		public GameObject LevelUpBtn;
		public ItemData curItemData;
		public GameObject CloseBtn;
		/// <summary>
		/// Position of the item in its bag, sent as ItemIndex.
		/// </summary>
		public int EquipmentIndex = -1;
		public int MachineIndex = -1;

		public void UpdateItem()
		{
				if(curItemData == null) return;
				if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId)) return;
				curItemData = curItemData;
				// The copy with one extra level feeds the "after" column: the same stat getters on
				// the copy preview the item one level up, while curItemData stays untouched.
				ItemData NextItemData = new ItemData();
				NextItemData.Copy(curItemData);
				NextItemData.LevelUpNum ++;
				ItemDef itemDef = ItemParser.ItemDefInfos[curItemData.DefId];
				GameGlobal.SetItemIcon(EquipmentImg,itemDef.ImageName);
				EquipmentName.text = itemDef.ItemName;
				// The player's machine level is shown as the limit beside the item level and is
				// passed to CanLevelUp.
				int playerLevel = Hero.playerData.GetPlayerMachineData().Level;
				// Each type shows two stats: current values in Attribute_1/2 and next-level values
				// in Attribute_3/4. Types not listed leave the labels unchanged. The labels read
				// attack, hit, life, physical defense, magic defense or dodge.
				if(itemDef.itemType == ItemType.Weapon)
				{
						Attribute_1.GetComponent<UILabel>().text = "攻击:" + curItemData.GetAttack();
						Attribute_2.GetComponent<UILabel>().text = "命中:" + curItemData.GetAttackRate();
						Attribute_3.GetComponent<UILabel>().text = "攻击:" + NextItemData.GetAttack();
						Attribute_4.GetComponent<UILabel>().text = "命中:" + NextItemData.GetAttackRate();
				}
				else if(itemDef.itemType == ItemType.Heart)
				{
						Attribute_1.GetComponent<UILabel>().text = "生命:" + curItemData.GetLife().ToString();
						Attribute_2.GetComponent<UILabel>().text = "物防:" + curItemData.GetDef().ToString();
						Attribute_3.GetComponent<UILabel>().text = "生命:" + NextItemData.GetLife().ToString();
						Attribute_4.GetComponent<UILabel>().text = "物防:" + NextItemData.GetDef().ToString();;
				}
				else if(itemDef.itemType == ItemType.Hand)
				{
						Attribute_1.GetComponent<UILabel>().text = "生命:" + curItemData.GetLife().ToString();
						Attribute_2.GetComponent<UILabel>().text = "法防:" + curItemData.GetDefMagic().ToString();
						Attribute_3.GetComponent<UILabel>().text = "生命:" + NextItemData.GetLife().ToString();
						Attribute_4.GetComponent<UILabel>().text = "法防:" + NextItemData.GetDefMagic().ToString();
				}
				else if(itemDef.itemType == ItemType.Clothes)
				{
						Attribute_1.GetComponent<UILabel>().text = "攻击:" + curItemData.GetAttack().ToString();
						Attribute_2.GetComponent<UILabel>().text = "回避:" + curItemData.GetDodgeRate().ToString();
						Attribute_3.GetComponent<UILabel>().text = "攻击:" + NextItemData.GetAttack();
						Attribute_4.GetComponent<UILabel>().text = "回避:" + NextItemData.GetDodgeRate().ToString();
				}
				else if(itemDef.itemType == ItemType.Skill)
				{
						Attribute_1.GetComponent<UILabel>().text = "命中:" + curItemData.GetAttackRate().ToString();
						Attribute_2.GetComponent<UILabel>().text = "法防:" + curItemData.GetDefMagic().ToString();
						Attribute_3.GetComponent<UILabel>().text = "命中:" + NextItemData.GetAttackRate();
						Attribute_4.GetComponent<UILabel>().text = "法防:" + NextItemData.GetDefMagic().ToString();
				}
				
				Lv_1.text = "等级:" + curItemData.LevelUpNum.ToString() + "/" + playerLevel;
				// When CanLevelUp refuses LeveUpAddNum more levels, the target column shows
				// playerLevel as the ceiling instead of the next level.
				if(!curItemData.CanLevelUp(playerLevel,GameGlobal.LeveUpAddNum))
				{
						LV_2.text = "等级:" + curItemData.LevelUpNum.ToString();
						LV_4.text = "等级:" + playerLevel.ToString();
				}
				else
				{
						LV_2.text = "等级:" + curItemData.LevelUpNum.ToString();
						LV_4.text = "等级:" + NextItemData.LevelUpNum.ToString();;
				}

				// Money[0] is compared with the cost for LeveUpAddNum levels; a shortfall colors
				// the cost red with NGUI markup, otherwise it shows white.
				if(Hero.playerData.Money[0] < curItemData.GetLevelUpCostMoney(GameGlobal.LeveUpAddNum))
				{
						Gold.text = "[FF0000]" + curItemData.GetLevelUpCostMoney(GameGlobal.LeveUpAddNum).ToString() + "[-]";
				}
				else{
						Gold.text = "[FFFFFF]" + curItemData.GetLevelUpCostMoney(GameGlobal.LeveUpAddNum).ToString() + "[-]";
				}
				
		}
		public void LevelUpItem()
		{
				if(curItemData == null)	return;
				//装备强化
				PK_ItemLevelUp_CMD sendValue = new PK_ItemLevelUp_CMD();
				// With GameGlobal.isEquipItem set, the item is addressed on
				// GameGlobal.SelectMachineIndex; otherwise -1 is sent, the same value
				// EquipmentItem uses for inventory items.
				if(GameGlobal.isEquipItem)
				{
						sendValue.MachineIndex = GameGlobal.SelectMachineIndex;
				}else
				{
						sendValue.MachineIndex = -1;
				}
				sendValue.ItemIndex = EquipmentIndex;
				sendValue.AddNum = GameGlobal.LeveUpAddNum;
				// The request is sent only when Game_RecvState.ItemLevelUp_CMD returns true.
				if(!Game_RecvState.ItemLevelUp_CMD(sendValue))
						return;
				Global.Send(sendValue, false);
		}
}
