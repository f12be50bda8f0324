/*
 * Part of the static GameGlobal class with battle helpers. It ends a lost battle, looks up items
 * in a machine's equipment bag or in the inventory, and starts a testing battle. It also finds a
 * machine's magic skill and its live battle object, finds the first zero sign slot, and computes
 * hit chance. The two hit-rate methods share one formula: attack value minus dodge value, each
 * built from base stats, timed talent charges, passive talents and buffs. Each call uses up one
 * timed-talent charge on both sides, so the calls change state and are not repeatable queries.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
public static partial class GameGlobal
{
	/// <summary>
	/// Records deaths, marks the fight as lost, resets the round counter to 1 and destroys every HP
	/// bar object that still exists.
	/// </summary>
	public static void BattleLose(){
		DeadCount();
		IsFightWin = false;
		BattleRoundCount = 1;
		for(int i = 0;i < curUictrl.HpBarList.Count; i ++)
		{
			GameObject obj = curUictrl.HpBarList[i];
			if(obj != null)
				GameObject.Destroy(obj);
		}
		// Puts the game back at normal speed before the skip, speed, magic and round-count
		// controls are hidden.
		Time.timeScale = 1.0f;
		GameObject.FindObjectOfType<UiCtrl>().SkipBtn.SetActive(false);
		GameObject.FindObjectOfType<UiCtrl>().ChangeSpeedBtn.SetActive(false);
        GameObject.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
		GameObject.FindObjectOfType<UiCtrl>().RoundCount.SetActive(false);
		
		SetGameState("GameEnd");
		// A skipped battle gets its result from SkipBattleResult, which runs after the state has
		// already become "GameEnd".
		if(IsSkipBattle)
			SkipBattleResult();
	}
	
	/// <summary>
	/// A MachineIndex of -1 selects the inventory; any other value indexes the machine list and
	/// reads that machine's equipment array. Out-of-range indexes return null. For example, (0, 5)
	/// reads slot 5 of the first machine, and (-1, 3) reads the fourth inventory item.
	/// </summary>
	public static ItemData GetItemData(int MachineIndex,int ItemIndex)
	{
		ItemData data = null;
		if(MachineIndex != -1)
		{
			if(MachineIndex >= Hero.playerData.MachineDataList.Count)
				return null;
			MachineData curMachineData = Hero.playerData.MachineDataList[MachineIndex];
			if(ItemIndex < 0 || ItemIndex >= curMachineData.EquipBag.items.Length)
				return null;
			data = curMachineData.EquipBag.items[ItemIndex];
		}
		else
		{
			if(ItemIndex == -1)
				return null;
			if(ItemIndex >= Hero.playerData.InventoryBag.items.Count)
				return null;
			data = Hero.playerData.InventoryBag.items[ItemIndex];
		}
		return data;
	}
	public static void GoTestingBattle(int BattleId)
	{
		// Unknown battle ids are ignored. The entry id, testing flag and battle type are set
		// before GoBattle so they are in place when it runs.
		if(!BattleParser.BattleDefInfos.ContainsKey(BattleId))
			return;
		EnterBattleID = BattleId;
		IsGoTestingBattle = true;
		EnterBattleType = BattleType.Testing;
		GoBattle();
	}
	/// <summary>
	/// The magic skill comes from equipment slot 5 and is the first AddSkillID of that item's
	/// definition. The method returns 0 when there is no machine, the slot is empty or the item
	/// definition is unknown.
	/// </summary>
	public static int GetMagicSkillID(MachineData curMachineData)
	{
		if(curMachineData == null)
			return 0;
		ItemData data = curMachineData.EquipBag.items[5];
		if(data == null)
			return 0;
		if(!ItemParser.ItemDefInfos.ContainsKey(data.DefId))
			return 0;
		ItemDef curDef = ItemParser.ItemDefInfos[data.DefId];
		int magicSkill = curDef.AddSkillID[0];
			
		return magicSkill;
	}
	public static GameObject GetUseMagicObj(MachineData curMachineData)
	{
		if(curMachineData == null)
			return null;
		// Scans the six attack positions, skipping empty or dead occupants. The match is by
		// reference to the same MachineData object.
		for (int i=0; i<6; i++) {
			GameObject MyObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(MyObj == null || MyObj.GetComponent<CharacterStatus>().IsDead())
				continue;
			if(MyObj.GetComponent<CharacterStatus>().MachineData == curMachineData)
				return MyObj;
		}
		return null;
	}
	/// <summary>
	/// Stores the index of the first zero entry in SignList, or -1 when no entry is zero. For
	/// example, {1,1,0,0} gives 2.
	/// </summary>
	public static void UpdateSignBeginIndex()
	{
		GameGlobal.SignBeginIndex = -1;
		for (int i =0;i < Hero.playerData.signData.SignList.Length; i ++) {
			if(Hero.playerData.signData.SignList[i] == 0)
			{
				GameGlobal.SignBeginIndex = i;
				break;
			}
		}
	}
	/// <summary>
	/// This variant reads SkipTestingData components. Example: attack 50, plus a timed bonus of 10
	/// with Count 2 (Count becomes 1), plus a passive talent of 5 gives 65. A buff with DamageRate
	/// 200 and DamageValue 3 adds 13+3, so the attack side is 81. Dodge 30 plus team rank 5 with
	/// nothing else gives 35, so the result is 46.
	/// </summary>
	public static int CalcAttackRateTest(GameObject Attacker,GameObject Targeter)
	{
		if(Attacker == null || Targeter == null)
			return 0;
		int AttackMachineID = Attacker.GetComponent<SkipTestingData>().curData.MachineDefID;
		int TarMachineID = Targeter.GetComponent<SkipTestingData>().curData.MachineDefID;
		if(!MachineParser.MachineDefInfos.ContainsKey(AttackMachineID) || !MachineParser.MachineDefInfos.ContainsKey(TarMachineID))
			return 0;
		int AttackRate = 0;
		int DodgeRate = 0;
		int AttackValue = Attacker.GetComponent<SkipTestingData>().curData.GetAttackRate();
		TalentAttributeData curTalentAttribute = Attacker.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.AttackRate];
		if(curTalentAttribute.Count > 0)
		{
			curTalentAttribute.Count --;
			AttackValue += curTalentAttribute.TalentAbilityValue;
		}
		else
		{
			// Once the charges are used up, the stored bonus is zeroed as well.
			curTalentAttribute.Count = 0;
			curTalentAttribute.TalentAbilityValue = 0;
		}
		
		int talentAbility = 0;
		List<TalentData> curTalentSkillList = Attacker.GetComponent<SkipTestingData>().TalentSkillList;
		foreach(TalentData curTalent in curTalentSkillList)
		{
			if(curTalent.curTalentType == TalentType.AttackRate)
				talentAbility += (int)curTalent.TalentValue_0;
		}
		AttackValue += talentAbility;
		
		int DodgeValue = Targeter.GetComponent<SkipTestingData>().curData.GetDodgeRate();
		
		int TeamRank = Targeter.GetComponent<SkipTestingData>().TeamRankDodgeRate;
		DodgeValue += TeamRank;
		TalentAttributeData curTalentDodgeAttribute = Targeter.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.Dodge];
		if(curTalentDodgeAttribute.Count > 0)
		{
			curTalentDodgeAttribute.Count --;
			DodgeValue += curTalentDodgeAttribute.TalentAbilityValue;
		}
		else
		{
			curTalentDodgeAttribute.Count = 0;
			curTalentDodgeAttribute.TalentAbilityValue = 0;
		}
		
		
		// Passive dodge talents go straight into DodgeRate, so the dodge buff below does not scale
		// them. Passive attack talents were added to AttackValue and are scaled.
		int TaltentDodgeValue = 0;
		List<TalentData> curDodgeTalentSkillList = Targeter.GetComponent<SkipTestingData>().TalentSkillList;
		foreach(TalentData curTalent in curDodgeTalentSkillList)
		{
			if(curTalent.curTalentType == TalentType.Dodge)
				TaltentDodgeValue += (int)curTalent.TalentValue_0;
		}
		DodgeRate += TaltentDodgeValue;
		
		if(IsHaveBuffAttributeTypeTest(Attacker,AttributeType.AttackRate))
		{
			SkillAbility ability = GetAbilityByAttributeTypeTest(Attacker,AttributeType.AttackRate);
			float ratevalue = 0;
			ratevalue = ability.curAbilityDef.DamageRate/1000.0f * AttackValue;
			// AttackRate is still 0 here, so plain assignment is the same as adding.
			AttackRate = (int)ratevalue + ability.curAbilityDef.DamageValue;
		}
		if(IsHaveBuffAttributeTypeTest(Targeter,AttributeType.Dodge))
		{
			SkillAbility ability = GetAbilityByAttributeTypeTest(Targeter,AttributeType.Dodge);
			float ratevalue = 0;
			ratevalue = ability.curAbilityDef.DamageRate/1000.0f * DodgeValue;
			DodgeRate += (int)ratevalue + ability.curAbilityDef.DamageValue;
		}
		
		AttackRate += AttackValue;
		DodgeRate += DodgeValue;
		// The result can be zero or negative. A missing machine definition also returns 0.
		int ret = AttackRate - DodgeRate;
		
		return ret;
	}
	
	/// <summary>
	/// Same formula as CalcAttackRateTest, but it reads CharacterStatus and removes the buff icon
	/// whenever a timed talent has no charges left.
	/// </summary>
	public static int CalcAttackRate(GameObject Attacker,GameObject Targeter)
	{
		if(Attacker == null || Targeter == null)
			return 0;
		int AttackMachineID = Attacker.GetComponent<CharacterStatus>().MachineData.MachineDefID;
		int TarMachineID = Targeter.GetComponent<CharacterStatus>().MachineData.MachineDefID;
		if(!MachineParser.MachineDefInfos.ContainsKey(AttackMachineID) || !MachineParser.MachineDefInfos.ContainsKey(TarMachineID))
			return 0;
		int AttackRate = 0;
		int DodgeRate = 0;
		int AttackValue = Attacker.GetComponent<CharacterStatus>().MachineData.GetAttackRate();
		TalentAttributeData curTalentAttribute = Attacker.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.AttackRate];
		// One AbilityDef of type Bad is reused for both sides; each else branch overwrites its
		// attribute, rate and value before RemoveBuffIcon.
		AbilityDef curd = new AbilityDef();
		curd.curAbilityType = AbilityType.Bad;
		if(curTalentAttribute.Count > 0)
		{
			AttackValue += curTalentAttribute.TalentAbilityValue;
			curTalentAttribute.Count --;
		}
		else
		{
			
			curd.curAttributeType = AttributeType.AttackRate;
			curd.DamageRate = curTalentAttribute.DamageRate;
			curd.DamageValue = curTalentAttribute.DamageValue;
			curTalentAttribute.Count = 0;
			curTalentAttribute.TalentAbilityValue = 0;
			// This branch runs on every call while Count is 0, so RemoveBuffIcon is called
			// repeatedly even after the charges ran out earlier.
			RemoveBuffIcon(Attacker,curd);
		}
		
		int talentAbility = 0;
		List<TalentData> curTalentSkillList = Attacker.GetComponent<CharacterStatus>().TalentSkillList;
		foreach(TalentData curTalent in curTalentSkillList)
		{
			if(curTalent.curTalentType == TalentType.AttackRate)
				talentAbility += (int)curTalent.TalentValue_0;
		}
		AttackValue += talentAbility;
		
		
		int TeamRankDodge = Targeter.GetComponent<CharacterStatus>().TeamRankDodgeRate;
		// Team rank dodge is folded into DodgeValue here, so the dodge buff's DamageRate scales it
		// together with the base dodge.
		int DodgeValue = Targeter.GetComponent<CharacterStatus>().MachineData.GetDodgeRate() + TeamRankDodge;
		TalentAttributeData curTalentDodgeAttribute = Targeter.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.Dodge];
		
		if(curTalentDodgeAttribute.Count > 0)
		{
			DodgeValue += curTalentDodgeAttribute.TalentAbilityValue;
			curTalentDodgeAttribute.Count --;
		}
		else
		{
			curd.curAttributeType = AttributeType.Dodge;
			curd.DamageRate = curTalentDodgeAttribute.DamageRate;
			curd.DamageValue = curTalentDodgeAttribute.DamageValue;
			curTalentDodgeAttribute.Count = 0;
			curTalentDodgeAttribute.TalentAbilityValue = 0;
			RemoveBuffIcon(Targeter,curd);
		}
		
		int TaltentDodgeValue = 0;
		List<TalentData> curDodgeTalentSkillList = Targeter.GetComponent<CharacterStatus>().TalentSkillList;
		foreach(TalentData curTalent in curDodgeTalentSkillList)
		{
			if(curTalent.curTalentType == TalentType.Dodge)
				TaltentDodgeValue += (int)curTalent.TalentValue_0;
		}
		DodgeRate += TaltentDodgeValue;
		
		// The buff adds DamageRate/1000 of AttackValue plus DamageValue; the truncation to int
		// happens before DamageValue is added.
		if(IsHaveBuffAttributeType(Attacker,AttributeType.AttackRate))
		{
			SkillAbility ability = GetAbilityByAttributeType(Attacker,AttributeType.AttackRate);
			float ratevalue = 0;
			ratevalue = ability.curAbilityDef.DamageRate/1000.0f * AttackValue;
			AttackRate = (int)ratevalue + ability.curAbilityDef.DamageValue;
		}
		if(IsHaveBuffAttributeType(Targeter,AttributeType.Dodge))
		{
			SkillAbility ability = GetAbilityByAttributeType(Targeter,AttributeType.Dodge);
			float ratevalue = 0;
			ratevalue = ability.curAbilityDef.DamageRate/1000.0f * DodgeValue;
			DodgeRate += (int)ratevalue + ability.curAbilityDef.DamageValue;
		}
		
		AttackRate += AttackValue;
		DodgeRate += DodgeValue;
		int ret = AttackRate - DodgeRate;
		
		
		return ret;
	}
}
