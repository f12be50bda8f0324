/*
 * Shows one item's reroll values and sends the requests that start, accept or drop a reroll.
 * UpdateItem reads curItemData and picks which SmeltUpNum slots to show from the item type. If
 * newItemData holds a result with a known definition, it also shows the change for each slot, then
 * clears newItemData. So a result must be stored in newItemData before UpdateItem runs for its
 * differences to appear. LevelUpItem checks CanSmeltUp before sending the reroll request.
 * ConfirmSmeltItem and BackSmeltUp send the finishing packet with IsOK true or false. All three
 * take the machine index from GameGlobal.isEquipItem and GameGlobal.SelectMachineIndex, and the
 * item index from EquipmentIndex.
 */
using UnityEngine;
using Robot;

/// <summary>
/// Reroll panel; newItemData holds a rolled result waiting to be confirmed or discarded, and
/// UpdateItem shows its difference from curItemData.
/// </summary>
public class EquiptmentItemSmelt : MonoBehaviour {
	/// <summary>
	/// Reroll count, passed both to CanSmeltUp and to the request packet as SmeltUpNum.
	/// </summary>
	public byte curSmeltUpNum = 0;
	public MachineData curMachineData;
	public GameObject EquipmentImg;
	public UILabel EquipmentName;
	public UILabel LeaveMoney_3;
	public UILabel Lv_1;
	public UILabel Attribute_1;
	public UILabel Attribute_2;
	public UILabel Attribute_3;
	public UILabel Attribute_4;
	public UILabel LimitText_1;
	public UILabel LimitText_2;
	public UILabel LimitText_3;
	public UILabel LimitText_4;
	public UILabel AddTexta_1;
	public UILabel AddTexta_2;
	public UILabel AddTexta_3;
	public UILabel AddTexta_4;
	public UILabel TitText_1;
	public UILabel TitText_2;
	public UILabel TitText_3;
	public UILabel TitText_4;

	public UILabel MoneyLabel_1;
	public UILabel MoneyLabel_2;
	public UILabel MoneyLabel_3;
	public GameObject LevelUpBtn;
	public GameObject StartSmelt;
	public GameObject ConfirmSmelt;
	public GameObject OpenObj;
	public GameObject CloseBtn;
	public ItemData curItemData;
	/// <summary>
	/// A null value, or a value whose DefId has no definition, means there are no differences to
	/// show.
	/// </summary>
	public ItemData newItemData = null;
	
	/// <summary>
	/// Sent as ItemIndex in all three packets, so it must index the bag chosen by
	/// GameGlobal.isEquipItem.
	/// </summary>
	public int EquipmentIndex = -1;
	public int MachineIndex = -1;

	public void UpdateItem()
	{
		// These returns come before newItemData is cleared, so a pending result survives a refresh
		// that stops here.
		if(curItemData == null) return;
		if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId)) return;
		curItemData = curItemData;

		ItemDef itemDef = ItemParser.ItemDefInfos[curItemData.DefId];
		GameGlobal.SetItemIcon(EquipmentImg,itemDef.ImageName);
		EquipmentName.text = itemDef.ItemName;
		int playerLevel = Hero.playerData.GetPlayerMachineData().Level;
		//装备强化的信息界面显示
		Lv_1.text = curItemData.LevelUpNum.ToString ();
		//ClearNum
		MoneyLabel_1.text = Hero.playerData.Money[0].ToString();
		MoneyLabel_2.text = Hero.playerData.Money[1].ToString();
		MoneyLabel_3.text = Hero.playerData.Money[2].ToString();
		// All attribute, limit and difference labels are blanked first so that rows an item type
		// does not fill keep no text from a previous item; the TitText labels are not cleared.
		Attribute_1.text = string.Empty;
		Attribute_2.text = string.Empty;
		Attribute_3.text = string.Empty;
		Attribute_4.text = string.Empty;
		
		LimitText_1.text = string.Empty;
		LimitText_2.text = string.Empty;
		LimitText_3.text = string.Empty;
		LimitText_4.text = string.Empty;
		
		AddTexta_1.text = string.Empty;
		AddTexta_2.text = string.Empty;
		AddTexta_3.text = string.Empty;
		AddTexta_4.text = string.Empty;
		// Each difference is new minus current per SmeltUpNum slot, e.g. 12 against 9 shows green
		// "+3", 0 shows white and a negative value red without a sign.
		float addNum_1 = 0;
		float addNum_2 = 0;
		float addNum_3 = 0;
		float addNum_4 = 0;
		// An item type outside these four fills nothing in rows 1 and 2, and still gets rows 3 and
		// 4 below.
		if(itemDef.itemType == ItemType.Weapon)
		{
			// Weapon and Clothes compare slot 0, Heart slots 3 and 1, Hand slots 3 and 2.
			if(newItemData!=null&&ItemParser.ItemDefInfos.ContainsKey(newItemData.DefId))
			{
				addNum_1 = newItemData.SmeltUpNum[0]-curItemData.SmeltUpNum[0];
				AddTexta_1.color = addNum_1>0?Color.green:Color.red;
				if(addNum_1==0)AddTexta_1.color = Color.white;
				AddTexta_1.text = addNum_1>0?"+"+addNum_1.ToString():addNum_1.ToString();
			}
			TitText_1.text = "攻击：" + curItemData.GetAttack();
			if(curItemData.SmeltUpNum[0]!=0)
			{
				// The bonus is appended to a label just cleared, so it always holds only this
				// bonus.
				Attribute_1.text +="            (+"+ curItemData.SmeltUpNum[0]+")" ;
				LimitText_1.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.Attack)+")";
			}
			// For weapons, row 2 shows only the hit rate, with no bonus, limit or difference.
			TitText_2.text = "命中："+ curItemData.GetAttackRate().ToString();

		}
		else if(itemDef.itemType == ItemType.Heart)
		{
			
			if(newItemData!=null&&ItemParser.ItemDefInfos.ContainsKey(newItemData.DefId))
			{
				addNum_1 = newItemData.SmeltUpNum[3]-curItemData.SmeltUpNum[3];
				addNum_2 = newItemData.SmeltUpNum[1]-curItemData.SmeltUpNum[1];
				AddTexta_1.color = addNum_1>0?Color.green:Color.red;
				AddTexta_2.color = addNum_2>0?Color.green:Color.red;
				if(addNum_1==0)AddTexta_1.color = Color.white;
				if(addNum_2==0)AddTexta_2.color = Color.white;
				AddTexta_1.text = addNum_1>0?"+"+addNum_1.ToString():addNum_1.ToString();
				AddTexta_2.text = addNum_2>0?"+"+addNum_2.ToString():addNum_2.ToString();
			}
			TitText_1.text = "生命：" +curItemData.GetLife().ToString();
			// The limit type follows the slot shown: HP for slot 3 and Type_Def for slot 1, so row
			// 1 reads life and row 2 physical defence.
			if(curItemData.SmeltUpNum[3]!=0)
			{
				Attribute_1.text +="            (+"+ curItemData.SmeltUpNum[3]+")" ;
				LimitText_1.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.HP)+")";
			}
			TitText_2.text = "物防："+curItemData.GetDef().ToString();
			if(curItemData.SmeltUpNum[1]!=0)
			{
				Attribute_2.text +="            (+"+ curItemData.SmeltUpNum[1]+")" ;
				LimitText_2.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.Type_Def)+")";
			}

		}
		else if(itemDef.itemType == ItemType.Hand)
		{
			
			if(newItemData!=null&&ItemParser.ItemDefInfos.ContainsKey(newItemData.DefId))
			{
				addNum_1 = newItemData.SmeltUpNum[3]-curItemData.SmeltUpNum[3];
				addNum_2 = newItemData.SmeltUpNum[2]-curItemData.SmeltUpNum[2];
				AddTexta_1.color = addNum_1>0?Color.green:Color.red;
				AddTexta_2.color = addNum_2>0?Color.green:Color.red;
				if(addNum_1==0)AddTexta_1.color = Color.white;
				if(addNum_2==0)AddTexta_2.color = Color.white;
				AddTexta_1.text = addNum_1>0?"+"+addNum_1.ToString():addNum_1.ToString();
				AddTexta_2.text = addNum_2>0?"+"+addNum_2.ToString():addNum_2.ToString();
			}
			TitText_1.text = "生命：" +curItemData.GetLife().ToString();
			if(curItemData.SmeltUpNum[3]!=0)
			{
				Attribute_1.text +="            (+"+ curItemData.SmeltUpNum[3]+")" ;
				LimitText_1.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.HP)+")";
			}
			// Hand items put magic defence from slot 2 in row 2, with the Type_DefMagic limit.
			TitText_2.text = "法防："+curItemData.GetDefMagic().ToString();
			if(curItemData.SmeltUpNum[2]!=0)
			{
				Attribute_2.text +="            (+"+ curItemData.SmeltUpNum[2]+")" ;
				LimitText_2.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.Type_DefMagic)+")";
			}
			
		}
		else if(itemDef.itemType == ItemType.Clothes)
		{
			
			if(newItemData!=null&&ItemParser.ItemDefInfos.ContainsKey(newItemData.DefId))
			{
				addNum_1 = newItemData.SmeltUpNum[0]-curItemData.SmeltUpNum[0];
				AddTexta_1.color = addNum_1>0?Color.green:Color.red;
				if(addNum_1==0)AddTexta_1.color = Color.white;
				AddTexta_1.text = addNum_1>0?"+"+addNum_1.ToString():addNum_1.ToString();
			}
			TitText_1.text = "攻击：" + curItemData.GetAttack().ToString();
			if(curItemData.SmeltUpNum[0]!=0)
			{
				Attribute_1.text +="            (+"+ curItemData.SmeltUpNum[0]+")" ;
				LimitText_1.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.Attack)+")";
			}
			// Clothes share the weapon's slot-0 attack row, but row 2 shows dodge rate instead of
			// hit rate.
			TitText_2.text = "回避："+ curItemData.GetDodgeRate().ToString();
			
		}
		
		// Rows 3 and 4 are shared by every type and always read slots 4 and 5, with the
		// ReduceMagicDamage and ReduceDamage limits.
		TitText_3.text = "最终伤害：" ;
		TitText_4.text = "最终免伤：";
		//洗练百分比只有两项而且是特有的(最终伤害和最终免伤)

		Attribute_3.text =curItemData.SmeltUpNum[4].ToString();
		// A zero value leaves the limit label empty; negative values already carry their sign,
		// positive ones get a "+".
		if(curItemData.SmeltUpNum[4]<0)
		{
			Attribute_3.text = curItemData.SmeltUpNum[4].ToString();
			LimitText_3.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.ReduceMagicDamage)+")";
		}
		else if(curItemData.SmeltUpNum[4]>0)
		{
			Attribute_3.text = "+"+curItemData.SmeltUpNum[4].ToString();
			LimitText_3.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.ReduceMagicDamage)+")";
		}
	

		Attribute_4.text = curItemData.SmeltUpNum[5].ToString();
		if(curItemData.SmeltUpNum[5]<0)
		{
			Attribute_4.text = curItemData.SmeltUpNum[5].ToString();
			LimitText_4.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.ReduceDamage)+")";
		}else if(curItemData.SmeltUpNum[5]>0){
			Attribute_4.text = "+"+curItemData.SmeltUpNum[5].ToString();
			LimitText_4.text = "(最大上限"+curItemData.GetSmeltUpLimitNum(SmeltUpType.ReduceDamage)+")";
		}
		//如果洗练潜在属性持有，则开始洗练

		if(newItemData!=null&&ItemParser.ItemDefInfos.ContainsKey(newItemData.DefId))
		{
			// These slot-4 and slot-5 differences are computed for any item type whenever a valid
			// pending result exists, e.g. 2 against 5 shows red "-3".
			addNum_3 = newItemData.SmeltUpNum[4]-curItemData.SmeltUpNum[4];
			addNum_4 = newItemData.SmeltUpNum[5]-curItemData.SmeltUpNum[5];
			AddTexta_3.color = addNum_3>0?Color.green:Color.red;
			AddTexta_4.color = addNum_4>0?Color.green:Color.red;
			if(addNum_3==0)AddTexta_3.color = Color.white;
			if(addNum_4==0)AddTexta_4.color = Color.white;
			AddTexta_3.text = addNum_3>0?"+"+addNum_3.ToString():addNum_3.ToString();
			AddTexta_4.text = addNum_4>0?"+"+addNum_4.ToString():addNum_4.ToString();
		}
		
		// The pending result is cleared after one display, so the next refresh shows no
		// differences unless a new result is set.
		newItemData = null;

	}
	public void LevelUpItem()
	{
		// With no current item, nothing is checked or sent.
		if(curItemData == null)	return;
		//获取玩家等级来计算消耗还有限制
		int playerLevel = Hero.playerData.GetPlayerMachineData().Level;
		// The check uses the selected reroll type, the chosen count and all currencies; on failure
		// a reminder is shown and nothing is sent.
		if(!curItemData.CanSmeltUp(
				(int)GameGlobal.SmeltUpType,
				curSmeltUpNum,
				Hero.playerData.Money))
		{
			GameGlobal.Remind("洗练条件不足！");
			return;
		}
		// A missing definition is checked only after CanSmeltUp, so this return is silent, with no
		// reminder.
		if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))		return;
		//装备洗练
		PK_ItemSmeltUp_CMD sendValue = new PK_ItemSmeltUp_CMD();
		// An equipped item is addressed by the globally selected machine; -1 marks the shared
		// inventory bag.
		if(GameGlobal.isEquipItem)
		{//物品穿戴在机甲上
			sendValue.MachineIndex = GameGlobal.SelectMachineIndex;
		}else
		{
			sendValue.MachineIndex = -1;
		}
		sendValue.SmeltUpNum = curSmeltUpNum;
		sendValue.ItemIndex = EquipmentIndex;
		sendValue.SmeltUpType = GameGlobal.SmeltUpType;
		// The whole current item goes with the request, together with the global reroll type and
		// the count.
		sendValue.SmeltUpItem = curItemData;
		Global.Send(sendValue, true);
	}
	/// <summary>
	/// Accepts the pending reroll result for this item.
	/// </summary>
	public void ConfirmSmeltItem()
	{
		// Same machine-index choice as LevelUpItem, so GameGlobal.isEquipItem and
		// SelectMachineIndex must still refer to the same item when the result is settled.
		PK_ItemSmeltUpFinish_CMD sendMsg = new PK_ItemSmeltUpFinish_CMD();
		if(GameGlobal.isEquipItem)
		{//物品穿戴在机甲上
			sendMsg.MachineIndex = GameGlobal.SelectMachineIndex;
		}else
		{
			sendMsg.MachineIndex = -1;
		}
		// Only this flag differs from BackSmeltUp.
		sendMsg.IsOK = true;
		sendMsg.ItemIndex = EquipmentIndex;
		Global.Send(sendMsg, true);
	}
	/// <summary>
	/// Sends IsOK false so the pending reroll result is dropped.
	/// </summary>
	public void BackSmeltUp()
	{
		// Builds the same packet as ConfirmSmeltItem, so the same global selection must still
		// hold.
		PK_ItemSmeltUpFinish_CMD sendMsg = new PK_ItemSmeltUpFinish_CMD();
		if(GameGlobal.isEquipItem)
		{//物品穿戴在机甲上
			sendMsg.MachineIndex = GameGlobal.SelectMachineIndex;
		}else
		{
			sendMsg.MachineIndex = -1;
		}
		sendMsg.IsOK = false;
		sendMsg.ItemIndex = EquipmentIndex;
		Global.Send(sendMsg, true);
	}
}
