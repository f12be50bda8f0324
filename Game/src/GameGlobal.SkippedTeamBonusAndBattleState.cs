/*
 * Static battle helpers on the shared GameGlobal state: team formation bonuses, damage per active
 * skill, achievement ordering, slot swaps from the other client, and team editing. AttackPosList
 * holds twelve slots; slots 0 to 5 are read as the local side and 6 to 11 as the other side.
 * Several methods look up a slot's occupant and store it in the shared AttackObj and TargetObj
 * fields instead of returning it. CalcAllHurt changes state as it runs: it uses up per-attack
 * talent counters, removes buff icons and fires talent triggers. GetBelongToTeamIndex must set
 * OtherTeamIndex before UpdateOtherTeamMember reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using Robot;

public static partial class GameGlobal
{
	/*
	 * 队伍属性加成
	 * attackPower,life,magicDef,def,dodgeRate;
	 */
	public static void AddTeamAttributeTest()
	{
		// Living units go into a front row and a back row by slot: the first three slots of a side
		// form the front row and the next three form the back row.
		List<GameObject> FrontRowList = new List<GameObject>();
		List<GameObject> BackRowList = new List<GameObject>();
		// Stays -1 when there is no team kind, and the method then returns before any bonus is
		// applied.
		int CurrTeamKindID=-1;
		if(!IsVsOtherPlayer)
		{
			CurrTeamKindID = Hero.playerData.TeamManager.TeamDataList[0].TeamKindID;
			// Bonuses are set, not added, so each living unit's team-rank fields are zeroed first;
			// otherwise a bonus from an earlier call or another team kind would stay in place.
			// Units at 0 HP or below are skipped here and in the row split.
			for(int i = 0; i < 6; i++)
			{
				GameObject obj = AttackPosList[i];
				if(obj.GetComponent<SkipTestingData>().Hp<=0)
					continue;
				obj.GetComponent<SkipTestingData>().TeamRankDef = 0;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = 0;
				obj.GetComponent<SkipTestingData>().TeamRankCriticalRate = 0;
				obj.GetComponent<SkipTestingData>().TeamRankDodgeRate = 0;
				obj.GetComponent<SkipTestingData>().TeamRankMagicDef = 0;
			}
			if(CurrTeamKindID==-1)
				return;
            for(int p = 0; p < 6; p++)
            {
                GameObject obj = AttackPosList[p];
                if(obj.GetComponent<SkipTestingData>().Hp<=0)
                    continue;
                if(p<3)
                {
                    FrontRowList.Add(obj);
                }
                else
                {
                    BackRowList.Add(obj);
                }
            }
		}
		else
		{
			//1V1
			CurrTeamKindID = GetOtherPlayerTeamKindID();
            // In the 1v1 branch this check runs before the reset loop, so a -1 kind leaves the
            // other side's old team-rank values as they were.
            if(CurrTeamKindID==-1)
                return;
			for(int i = 6; i < 12; i++)
			{
				GameObject obj = AttackPosList[i];
				if(obj.GetComponent<SkipTestingData>().Hp<=0)
					continue;
				obj.GetComponent<SkipTestingData>().TeamRankDef = 0;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = 0;
				obj.GetComponent<SkipTestingData>().TeamRankCriticalRate = 0;
				obj.GetComponent<SkipTestingData>().TeamRankDodgeRate = 0;
				obj.GetComponent<SkipTestingData>().TeamRankMagicDef = 0;
			}
			//制造前排和坦克仲裁
			for(int p = 6; p < 12; p++)
			{
				GameObject obj = AttackPosList[p];
				if(obj.GetComponent<SkipTestingData>().Hp<=0)
					continue;
				if(p<9)
				{
					FrontRowList.Add(obj);
				}
				else
				{
					BackRowList.Add(obj);
				}
			}
		}
		// Each kind and its Other counterpart share one case, so both sides get the same formula.
		// Every bonus is a share of the unit's own stat, truncated to int; for example, Attack
		// kind with attack 1234 gives TeamRankAttackPower (int)246.8 = 246.
		switch(CurrTeamKindID)
		{
		case (int)TeamTurn.Dodge:
		case (int)TeamTurn.OtherDodge:
			foreach(GameObject obj in FrontRowList)
			{
				int DodgeRate = obj.GetComponent<SkipTestingData>().curData.GetDodgeRate();
				double AddAttribute = DodgeRate * 0.15;
				obj.GetComponent<SkipTestingData>().TeamRankDodgeRate = (int)AddAttribute;
			}
			foreach(GameObject obj in BackRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack * 0.2;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			break;
		case (int)TeamTurn.Life:
		case (int)TeamTurn.OtherLife:
			foreach(GameObject obj in FrontRowList)
			{
				// The bonus is 30% of the unit's current Hp, not its MaxHp, and it is added to
				// both Hp and MaxHp. For example, Hp 800 of MaxHp 1000 becomes Hp 1040 and MaxHp
				// 1240.
				int Life = obj.GetComponent<SkipTestingData>().Hp;
				double AddAttributeValue = Life * 0.30;
				obj.GetComponent<SkipTestingData>().Hp += (int)AddAttributeValue;
				obj.GetComponent<SkipTestingData>().MaxHp += (int)AddAttributeValue;
			}
			foreach(GameObject obj in BackRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack* 0.10;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			break;
		case (int)TeamTurn.Attack:
		case (int)TeamTurn.OtherAttack:
			foreach(GameObject obj in FrontRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack * 0.20;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			foreach(GameObject obj in BackRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack * 0.20;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			break;
		case (int)TeamTurn.Tank:
		case (int)TeamTurn.OtherTank:
			// The front row gets 30% of both physical and magic defence; the back row gets 15% of
			// attack.
			foreach(GameObject obj in FrontRowList)
			{
				int Def = obj.GetComponent<SkipTestingData>().curData.GetDef(Hero.playerData.TeamManager);
				double AddAttributeValue = Def * 0.30;
				obj.GetComponent<SkipTestingData>().TeamRankDef = (int)AddAttributeValue;

				int MagicDef = obj.GetComponent<SkipTestingData>().curData.GetDefMagic(Hero.playerData.TeamManager);
				double AddMagicDefAttributeValue = MagicDef * 0.30;
				obj.GetComponent<SkipTestingData>().TeamRankMagicDef = (int)AddMagicDefAttributeValue;
			}
			foreach(GameObject obj in BackRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack * 0.15;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			break;
		case (int)TeamTurn.Wizard:
		case (int)TeamTurn.OtherWizard:
			foreach(GameObject obj in FrontRowList)
			{
				int Life = obj.GetComponent<SkipTestingData>().Hp;
				double AddAttributeValue = Life * 0.10;
				obj.GetComponent<SkipTestingData>().Hp += (int)AddAttributeValue;
				obj.GetComponent<SkipTestingData>().MaxHp += (int)AddAttributeValue;
			}
			foreach(GameObject obj in BackRowList)
			{
				int Attack = obj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
				double AddAttributeValue = Attack * 0.30;
				obj.GetComponent<SkipTestingData>().TeamRankAttackPower = (int)AddAttributeValue;
			}
			break;
		case (int)TeamTurn.Assassin:
		case (int)TeamTurn.OtherAssassin:
			// The back row gets the only critical-rate bonus in this switch: 20% of its base rate,
			// so a rate of 12 gives (int)2.4 = 2.
			foreach(GameObject obj in FrontRowList)
			{
				int Def = obj.GetComponent<SkipTestingData>().curData.GetDef(Hero.playerData.TeamManager);
				double AddAttributeValue = Def * 0.20;
				obj.GetComponent<SkipTestingData>().TeamRankDef = (int)AddAttributeValue;

				int MagicDef = obj.GetComponent<SkipTestingData>().curData.GetDefMagic(Hero.playerData.TeamManager);
				double AddMagicDefAttributeValue = MagicDef * 0.20;
				obj.GetComponent<SkipTestingData>().TeamRankMagicDef = (int)AddMagicDefAttributeValue;
			}
			foreach(GameObject obj in BackRowList)
			{
				int CriticalRate = obj.GetComponent<SkipTestingData>().curData.GetCriticalRate();
				double AddAttributeValue = CriticalRate * 0.20;
				obj.GetComponent<SkipTestingData>().TeamRankCriticalRate = (int)AddAttributeValue;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Adds up the first talent value of every talent of the given type found by AddTalentValue.
	/// For AllDef, IsDef chooses TalentValue_0 (physical) or TalentValue_1 (magic), which matches
	/// how CalcAllHurt reads AllDef. The result is 0 when no talent matches.
	/// </summary>
	public static int GetTalentAddValue(MachineData curData,TalentType curTalentType, bool IsDef = true)
	{
		List<TalentData> curTalentDataList;
		// The talent list is rebuilt from the definition tables on each call, so a newly unlocked
		// passive skill shows up right away.
		curTalentDataList = AddTalentValue(curData);
		int AddValue = 0;
		foreach(var curTalentData in curTalentDataList)
		{
			if(curTalentType != TalentType.AllDef)
			{
				if(curTalentData.curTalentType == curTalentType)
					AddValue+= (int)curTalentData.TalentValue_0;
			}
			else
			{
				//技能  
				if(curTalentData.curTalentType == curTalentType)
				{
					if(IsDef)
						AddValue+= (int)curTalentData.TalentValue_0;
					else
						AddValue+= (int)curTalentData.TalentValue_1;
				}
			}
		}
		return AddValue;
	}
	/*计算主动技能所造成的伤害【通过技能ID】*/
	public static int CalcAllHurt(GameObject AttackObj,GameObject TargetObj,int SkillID,AbilityDef curAbilityDef)
	{
		// The result is 0 in any of these cases: unknown skill, an ability that is not Positive or
		// not in the Normal state, a null attacker or target, a dead target, or a missing machine
		// definition for either side.
		if(SkillParser.SkillDefInfos.ContainsKey(SkillID))
		{
			//_主动技能
			if(curAbilityDef.curAbilityType == AbilityType.Positive && curAbilityDef.curAbilityState == AbilityState.Normal)
			{
				if(AttackObj ==null || TargetObj == null || TargetObj.GetComponent<CharacterStatus>().IsDead())
					return 0;
				//攻击方  装备
				int MachineDefID1 = AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
				//被攻击方  装备
				int MachineDefID2 = TargetObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
				if(!MachineParser.MachineDefInfos.ContainsKey(MachineDefID1) || !MachineParser.MachineDefInfos.ContainsKey(MachineDefID2))
					return 0;
				int AttackValue=0;
				int DefValue=0;
				//攻击方攻击属性【攻击力】				
				AttackValue = AttackObj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
				// Attack is built in this order: base attack plus the team-rank bonus, then
				// passive buffs, then flat AttackPower talents, then a one-shot talent amount.
				AttackValue += AttackObj.GetComponent<CharacterStatus>().TeamRankAttackPower;
				List<TalentData> TalentDataList;
				TalentDataList = AttackObj.GetComponent<CharacterStatus>().TalentSkillList;
				int AddValue=0;
				foreach(var curTalentData in TalentDataList)
				{
					//技能  
					if(curTalentData.curTalentType == TalentType.AttackPower)
						AddValue+= (int)curTalentData.TalentValue_0;
				}
				//被动技能计算
				List<SkillAbility> ListTemp = AttackObj.GetComponent<CharacterStatus>().BuffList;
				foreach(SkillAbility curSkill in ListTemp)
				{
					if(curSkill.curAbilityDef.curAttributeType == AttributeType.Attack)
					{
						// Each attack buff scales the running value, so buffs compound. For
						// example, 1000 with a buff of rate 200 and value 50 gives 1000 + 200 + 50
						// = 1250; a second identical buff gives 1250 + 250 + 50 = 1550.
						AttackValue += (int)((float)AttackValue* curSkill.curAbilityDef.DamageRate/1000f + curSkill.curAbilityDef.DamageValue);
					}
				}
				//天赋计算
				AttackValue += AddValue;
				//计算当前次数buff修改技能
				TalentAttributeData curTalentAttributeData = AttackObj.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.Attack];
				// This temporary definition is just a key that RemoveBuffIcon uses to find the
				// icon for an attribute. The same object is reused for the Def, DefMagic and
				// Critical cases further down.
				AbilityDef curTempAbilityDef = new AbilityDef();
				curTempAbilityDef.curAbilityType = AbilityType.Buff;
				if(curTalentAttributeData.Count>0)
				{
					curTalentAttributeData.Count--;
					AttackValue += curTalentAttributeData.TalentAbilityValue;
				}
				else
				{
					curTempAbilityDef.curAttributeType = AttributeType.Attack;
					curTempAbilityDef.DamageRate = curTalentAttributeData.DamageRate;
					curTempAbilityDef.DamageValue = curTalentAttributeData.DamageValue;
					curTalentAttributeData.Count = 0;
					curTalentAttributeData.TalentAbilityValue = 0;
					RemoveBuffIcon(AttackObj,curTempAbilityDef);
				}
				//攻击===>残血触发
				int curMachineHp = AttackObj.GetComponent<CharacterStatus>().HP;
				int curMachineMaxHp = AttackObj.GetComponent<CharacterStatus>().MaxHP;
				int TatgetHp = TargetObj.GetComponent<CharacterStatus>().HP;
				int TatgetMaxHp = TargetObj.GetComponent<CharacterStatus>().MaxHP;
				// Compares the attacker's HP fraction with the target's. With MaxHP of 0, float
				// division gives Infinity or NaN instead of throwing, and any comparison with NaN
				// is false.
				float HpPercentage = (float)curMachineHp/(float)curMachineMaxHp;
				float TargetHpPercentage = (float)TatgetHp/(float)TatgetMaxHp;
				float BePercentage =(float)AttackValue;
				float AddValue1 = 0;
				// When the attacker has the lower HP fraction, every HpLessThenTrigger talent
				// fires, using the attack value reached so far.
				if(HpPercentage < TargetHpPercentage)
				{
					foreach(TalentData curTalentData in TalentDataList)
					{
						if(curTalentData.curTalentType == TalentType.HpLessThenTrigger)
						{
							TalentSkillTrigger(curTalentData,BePercentage,AttackObj,TargetObj,false);
						}
					}
				}
				AttackValue += (int)AddValue1;
				//获取被攻击方的防御属性
				MachineDef MDef = MachineParser.MachineDefInfos[MachineDefID2];
				SkillDef SDef = SkillParser.SkillDefInfos[SkillID];
				//防御技能的计算
				List<TalentData> TalentDataList1;
				TalentDataList1 = TargetObj.GetComponent<CharacterStatus>().TalentSkillList;
				int AddValue11=0;
				int AddValue12=0;
				// AllDef talents on the target add TalentValue_0 to physical defence and
				// TalentValue_1 to magic defence.
				foreach(var curTalentData in TalentDataList1)
				{
					//技能  
					if(curTalentData.curTalentType == TalentType.AllDef)
					{
						AddValue11+= (int)curTalentData.TalentValue_0;
						AddValue12+= (int)curTalentData.TalentValue_1;
					}
				}
				//被击方的防御属性
				if(SDef.skillDamageType == SkillDamageType.Physical)
				{
					//物理
					DefValue = TargetObj.GetComponent<CharacterStatus>().MachineData.GetDef(Hero.playerData.TeamManager);
					DefValue += TargetObj.GetComponent<CharacterStatus>().TeamRankDef;
					DefValue += AddValue11;
					//计算当前次数buff修改技能
					TalentAttributeData curTalentAttributeData1 = TargetObj.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.Def];
					if(curTalentAttributeData1.Count>0)
					{
						curTalentAttributeData1.Count--;
						DefValue += curTalentAttributeData1.TalentAbilityValue;
					}
					else
					{
						curTempAbilityDef.curAttributeType = AttributeType.Def;
						curTempAbilityDef.DamageRate = curTalentAttributeData1.DamageRate;
						curTempAbilityDef.DamageValue = curTalentAttributeData1.DamageValue;
						RemoveBuffIcon(TargetObj,curTempAbilityDef);
						curTalentAttributeData1.Count = 0;
						curTalentAttributeData1.TalentAbilityValue = 0;
					}
					//被击方受技能影响
					if(IsHaveBuffAttributeType(TargetObj,AttributeType.Def))
					{
						SkillAbility curSkill = GetAbilityByAttributeType(TargetObj,AttributeType.Def);
						float BuffDefValue = 0;
						// A defence buff replaces the defence value instead of adding to it. For
						// example, Def 400 with rate 1200 and value 30 becomes 480 + 30 = 510, and
						// a rate below 1000 lowers defence. Only the ability that
						// GetAbilityByAttributeType returns is used.
						BuffDefValue = ((float)curSkill.curAbilityDef.DamageRate/1000f) * DefValue;
						DefValue = (int)BuffDefValue + curSkill.curAbilityDef.DamageValue;
					}
				}
				else
				{
					//魔法
					DefValue = TargetObj.GetComponent<CharacterStatus>().MachineData.GetDefMagic(Hero.playerData.TeamManager);
					DefValue += TargetObj.GetComponent<CharacterStatus>().TeamRankMagicDef;
					DefValue += AddValue12;
					//计算当前次数buff修改技能
					TalentAttributeData curTalentAttributeData2 = TargetObj.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.DefMagic];
					if(curTalentAttributeData2.Count>0)
					{
						curTalentAttributeData2.Count--;
						DefValue += curTalentAttributeData2.TalentAbilityValue;
					}
					else
					{
						curTempAbilityDef.curAttributeType = AttributeType.DefMagic;
						curTempAbilityDef.DamageRate = curTalentAttributeData2.DamageRate;
						curTempAbilityDef.DamageValue = curTalentAttributeData2.DamageValue;
						RemoveBuffIcon(TargetObj,curTempAbilityDef);
						curTalentAttributeData2.Count = 0;
						curTalentAttributeData2.TalentAbilityValue = 0;
					}

					if(IsHaveBuffAttributeType(TargetObj,AttributeType.DefMagic))
					{
						SkillAbility curSkill = GetAbilityByAttributeType(TargetObj,AttributeType.DefMagic);
						float BuffDefValue = 0;
						BuffDefValue = ((float)curSkill.curAbilityDef.DamageRate/1000f) * DefValue;
						DefValue = (int)BuffDefValue + curSkill.curAbilityDef.DamageValue;
					}
				}
				//攻击技能造成的攻击属性和影响
				double HurtFinalValue = AttackValue * ((float)curAbilityDef.DamageRate/1000f) + curAbilityDef.DamageValue;
				//怪物攻击加成
				string formName = UnityEngine.Object.FindObjectOfType<GameCtrl>().StateName;
				GameObject CameraPosgameObj = AttackObj.transform.parent.gameObject;
				// The monster bonus applies only in a known battle, in the Battle, Testing or
				// Snatch state, and only when the attacker's slot is AI. In Snatch it also needs
				// IsSnatchMonster.
				if(BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
				{
					if(formName=="Battle" || formName == "Testing" || formName == "Snatch")
					{
						if(formName == "Snatch")
						{
							if(IsSnatchMonster)
							{
								if(CameraPosgameObj.GetComponent<CameraPos>().IsAI)
								{
									BattleDef Def = BattleParser.BattleDefInfos[EnterBattleID];
									BattleMonster[] curMonsterItemIDList = Def.BattleMonsterList;
									// The slot's PosIndex selects the BattleMonsterList entry, so
									// it has to be a valid index into that array.
									int monster_pos = CameraPosgameObj.GetComponent<CameraPos>().PosIndex;
									double Monster_Add = (double)curMonsterItemIDList[monster_pos].MonsterAddAttack;
									// MonsterAddAttack is read as a multiplier over 1000. For
									// example, 1300 adds 30% (2345 gives 3048.5). Values of 1000
									// or less give a result of zero or below, and that is skipped,
									// so a monster's hit is never reduced by this step.
									double MonsterHurtAdd = HurtFinalValue*(Monster_Add/1000.0-1);
									if(MonsterHurtAdd>0)
									HurtFinalValue+=MonsterHurtAdd;
								}
							}
						}
						else
						{
							if(CameraPosgameObj.GetComponent<CameraPos>().IsAI)
							{
								BattleDef Def = BattleParser.BattleDefInfos[EnterBattleID];
								BattleMonster[] curMonsterItemIDList = Def.BattleMonsterList;
								int monster_pos = CameraPosgameObj.GetComponent<CameraPos>().PosIndex;
								double Monster_Add = (double)curMonsterItemIDList[monster_pos].MonsterAddAttack;
								double MonsterHurtAdd = HurtFinalValue*(Monster_Add/1000.0-1);
								if(MonsterHurtAdd>0)
									HurtFinalValue+=MonsterHurtAdd;
							}
						}
					}
				}
				double LastValue = 0;
				// Defence is subtracted as a flat amount, so this can be zero or negative; the Max
				// with 1 at the end keeps every hit at 1 or more.
				LastValue = HurtFinalValue - DefValue;
				//计算攻击方对不同类型的额外伤害
				int AddValue0 = 0;
				// The bonus against a race is chosen by the target's machine type. Each matching
				// talent adds TalentValue_0 times the damage after defence, truncated. For
				// example, 0.1 × 2000 adds 200, and a negative LastValue makes the bonus negative
				// as well.
				if(MDef.machineType == MachineType.Human)
				{
					foreach(TalentData curTalentData in TalentDataList)
					{
						if(curTalentData.curTalentType == TalentType.AddRenDamage)
						{
							AddValue0 += (int)(curTalentData.TalentValue_0*LastValue);
						}
					}
				}
				else if(MDef.machineType == MachineType.Yao)
				{
					foreach(TalentData curTalentData in TalentDataList)
					{
						if(curTalentData.curTalentType == TalentType.AddYaoDamage)
						{
							AddValue0 += (int)(curTalentData.TalentValue_0*LastValue);
						}
					}
				}
				else if(MDef.machineType == MachineType.Immortal)
				{
					foreach(TalentData curTalentData in TalentDataList)
					{
						if(curTalentData.curTalentType == TalentType.AddXianDamage)
						{
							AddValue0 += (int)(curTalentData.TalentValue_0*LastValue);
						}
					}
				}
				LastValue += AddValue0;

				//计算攻击方的是否会造成暴击伤害
				int CriticalRateValue = AttackObj.GetComponent<CharacterStatus>().MachineData.GetCriticalRate() + AttackObj.GetComponent<CharacterStatus>().TeamRankCriticalRate;
				//计算被动技能
				foreach(SkillAbility curSkill in ListTemp)
				{
					if(curSkill.curAbilityDef.curAttributeType == AttributeType.Critical)
					{
						// Critical buffs compound the same way attack buffs do, and critical
						// talents plus any remaining critical charge are added after them.
						CriticalRateValue += (int)((float)CriticalRateValue * curSkill.curAbilityDef.DamageRate/1000f + curSkill.curAbilityDef.DamageValue);
					}
				}
				int AddValue13 =0;
				foreach(var curTalentData in TalentDataList)
				{
					if(curTalentData.curTalentType == TalentType.Critical)
						AddValue13+= (int)curTalentData.TalentValue_0;
				}
				CriticalRateValue += AddValue13;
				//计算当前次数buff修改技能
				TalentAttributeData curTalentAttributeData3 = AttackObj.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.Critical];
				if(curTalentAttributeData3.Count>0)
				{
					curTalentAttributeData3.Count--;
					CriticalRateValue += curTalentAttributeData3.TalentAbilityValue;
				}
				else
				{
					curTempAbilityDef.curAttributeType = AttributeType.Critical;
					curTempAbilityDef.DamageRate = curTalentAttributeData3.DamageRate;
					curTempAbilityDef.DamageValue = curTalentAttributeData3.DamageValue;
					RemoveBuffIcon(AttackObj,curTempAbilityDef);
					curTalentAttributeData3.Count = 0;
					curTalentAttributeData3.TalentAbilityValue = 0;
				}
				// Random.Range with int bounds returns 0 to 99. Because the test uses <=, a rate
				// of 0 still crits on a roll of 0, and a rate of 99 or more always crits.
				if(UnityEngine.Random.Range(0,100) <= CriticalRateValue)
				{
					LastValue *=2;
					// A crit doubles the damage, and the target's crit-resist percentage then
					// reduces it. For example, 1000 becomes 2000, and a resist of 25 gives 1500.
					LastValue = LastValue*(100 - TargetObj.GetComponent<CharacterStatus>().MachineData.GetCriticalNotRate())/100d;
					//计算被击方的状态
					int AddValue2 =0;
					float BePercentage2 =(float)LastValue;
					foreach(TalentData curTalentData in TalentDataList)
					{
						if(curTalentData.curTalentType == TalentType.CriticalTrigger)
						{
							TalentSkillTrigger(curTalentData,BePercentage2,AttackObj,TargetObj,false);
						}
					}
					//在符合暴击的情况下玩家【吃符】
					if(!AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
					{
						PlayerCanUseMagic(MagicItemTriggerType.AttackCritical);
					}
					if(!TargetObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
					{
						PlayerCanUseMagic(MagicItemTriggerType.DefendCritical);
					}
				}
				int HurtValue = Mathf.Max(1,(int)LastValue);
				return HurtValue;
			}

			return 0;
		}
		return 0;
	}
	/// <summary>
	/// Rebuilds CouldGetAchieveIDs in three groups. First come achievements whose count reaches
	/// their limit but which are not in the player's AchievementList. Next come achievements still
	/// short of their limit, whether or not they are in that list. Last come achievements that
	/// reached their limit and are in that list.
	/// </summary>
	public static void GetCouldHaveAchieveItemID()
	{
		List<int>			CouldNotGetList = new List<int>();
		List<int>			CouldGetList = new List<int>();
		List<int>			CouldHaveList = new List<int>();
		foreach(int curID in AchievementParser.AchievementInfos.Keys)
		{
			int needcount=0;
			int needdefinecount=0;
			AchievementDef curDef = AchievementParser.AchievementInfos[curID];
			// Basic achievements use lifetime counters and EveryDay achievements use daily
			// counters, both indexed by the limit type. Any other type leaves both numbers at 0,
			// so 0 >= 0 puts it in the reached group.
			switch(curDef.achievementType)
			{
			case AchievementType.Basic:
				needcount = Hero.playerData.MyAchevementInfo.AchievementNum[(int)curDef.LimitDef.LimitType];
				needdefinecount = curDef.LimitDef.MaxNum;
				
				break;
			case AchievementType.EveryDay:
				needcount = Hero.playerData.MyAchevementInfo.AchievementNum_EveryDay[(int)curDef.LimitDef.LimitType];
				needdefinecount = curDef.LimitDef.MaxNum;
				break;
			}
			if(needcount>=needdefinecount)
			{
				CouldHaveList.Add(curID);
			}
			else
			{
				CouldNotGetList.Add(curID);
			}
		}
		// An ID that is in AchievementList and has reached its limit moves from the first group to
		// the last.
		foreach(AchievementData curDef in Hero.playerData.MyAchevementInfo.AchievementList)
		{
			if(CouldHaveList.Contains(curDef._id))
			{
				CouldGetList.Add(curDef._id);
				CouldHaveList.Remove(curDef._id);
			}
		}
		CouldGetAchieveIDs.Clear();
		CouldGetAchieveIDs.AddRange(CouldHaveList);
		CouldGetAchieveIDs.AddRange(CouldNotGetList);
		CouldGetAchieveIDs.AddRange(CouldGetList);
	}
	/*对方换人*/
	public static void ChangeOtherPlayerPos(int MovePos,int TargetID)
	{
		Vector3 vctFristPos;
		vctFristPos.x = 0;
		vctFristPos.y = 0;
		vctFristPos.z = 0;
		TargetObj = GetOtherClientChangePosByIndex(MovePos);
		int index = 0;
		for(int i = 0; i < 12; i++)
		{
			GameObject newobj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(newobj == null || newobj.GetComponent<CharacterStatus>().IsDead())
				continue;
			if(newobj.GetComponent<CharacterStatus>().MachineData._id == TargetID)
			{
				AttackObj = newobj;
				index = i;
				break;
			}
		}
		/*脱离 自身的控制*/
		AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().MyObj = null;
		Common.Helper.Bind(TargetObj.transform,AttackObj,false);
		// Bind leaves the unit in its old local offset, so the position is reset to the new slot's
		// origin.
		AttackObj.transform.localPosition = vctFristPos;
		TargetObj.GetComponent<CameraPos>().MyObj = AttackObj;
	}
	/*对方攻击【自己身上】*/
	public static void OtherPlayerAttack(int WeaponPos,int AttackMahineID,int TargetMahineID)
	{
		// Neither search stops at the first match, so the last live match in slot order wins.
		// TargetObj keeps its earlier value when nothing matches; the null and dead check below
		// only covers that case.
		for(int i = 0; i < 12; i++)
		{
			GameObject newobj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(newobj == null || newobj.GetComponent<CharacterStatus>().IsDead())
				continue;
			if(newobj.GetComponent<CharacterStatus>().MachineData._id == AttackMahineID)
			{
				AttackObj = newobj;
			}
		}
		for(int i = 0; i < 12; i++)
		{
			GameObject newobj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(newobj == null || newobj.GetComponent<CharacterStatus>().IsDead())
				continue;
			if(newobj.GetComponent<CharacterStatus>().MachineData._id == TargetMahineID)
			{
				TargetObj = newobj;
			}
		}
		if(TargetObj == null || TargetObj.GetComponent<CharacterStatus>().IsDead())
			return;
		int flag = WeaponPos;
		// WeaponPos 4 selects the first item in the attacker's equipment bag as its weapon; any
		// other value changes nothing.
		if(flag == 4)
		{
			//普通攻击
			ItemData curItemData = AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items [0];
			AttackObj.GetComponent<CharacterStatus>().WeaponSelect = curItemData;
		}
	}
	/*设置战斗状态*/
	public static void SetGameState(string State)
	{
		// FightState is stored before the state machine changes. The top state is popped and the
		// new one pushed, so the new state replaces the current one instead of stacking on it.
		FightState = State;
		UnityEngine.Object.FindObjectOfType<GameCtrl>().machine.Pop();
		UnityEngine.Object.FindObjectOfType<GameCtrl>().machine.Push(State);

	}
	/*得到战斗状态*/
	public static string GetGameState()
	{
		return FightState;
	}
	/*返回换位运算 byte*/
	public static int SendChangePosIndex(GameObject ChangePos)
	{
		// Maps the six local RobotPos slot names to the other side's slot indices 6 to 11, the
		// range GetOtherClientChangePosByIndex accepts, and returns -1 for any other name.
		if(ChangePos.name == "RobotPos_0")
		{
			return 6;
		}
		if(ChangePos.name == "RobotPos_1")
		{
			return 7;
		}
		if(ChangePos.name == "RobotPos_2")
		{
			return 8;
		}
		if(ChangePos.name == "RobotPos_3")
		{
			return 9;
		}
		if(ChangePos.name == "RobotPos_4")
		{
			return 10;
		}
		if(ChangePos.name == "RobotPos_5")
		{
			return 11;
		}
		return -1;
	}
	/*返回替换的GameObject*/
	public static GameObject GetOtherClientChangePosByIndex(int PosIndex)
	{
		// Any index outside 6 to 11 returns null, so local slots can never be picked through this
		// method.
		if(PosIndex<6 || PosIndex>11)
			return null;
		return AttackPosList[PosIndex];
	}
	/*是否有身体崩溃*/
	public static int IsHaveBodyBreak(GameObject TargetObj)
	{
		// The check does not depend on i, so the result is 2 when the target's HP is 0 or below
		// and -1 otherwise.
		for(int i=2;i<6;i++)
		{
			if (TargetObj.GetComponent<CharacterStatus>().HP<=0)
				return i;
		}
		return -1;
	}
	/*更新队伍*/
	public static void UpdateMachineGroup()
	{
		// Shows one page of the player's machines. For example, ShowRobotCount 3 and ShowGroupNum
		// 2 start at machine 6, and with 7 machines only index 6 is drawn, because later indexes
		// fail the range check.
		int CurPos = 0;
		//计算当前队伍的pos计算的个数
		if (ShowGroupNum <= 0)
		{
			CurPos = 0;
		}
		else
		{
			CurPos = ShowRobotCount * ShowGroupNum;
		}
		int MachineCount = 0;
		// MachineCount is based on the total list size, not on what remains after CurPos, so the
		// range check in the loop handles a short last page.
		if (Hero.playerData.MachineDataList.Count <= ShowRobotCount)
		{
			MachineCount = Hero.playerData.MachineDataList.Count;
		}
		else
		{
			MachineCount = ShowRobotCount;
		}
		//清除 pos结点
		for (int i = 0; i < 3; i++)
		{
			if(GameObject.Find("Pos_" + i)==null)
				continue;
			GameObject PosObj = GameObject.Find("Pos_" + i);
			Helper.DestroyChildren(PosObj);
		}
		for (int i = 0; i < MachineCount; i++)
		{
			if(GameObject.Find("Pos_" + i)==null)
				continue;
			GameObject PosObj = GameObject.Find("Pos_" + i);
			Helper.DestroyChildren(PosObj);
			if(i+CurPos>Hero.playerData.MachineDataList.Count-1)
				continue;
			MachineData curMachineData = Hero.playerData.MachineDataList[i+CurPos];
			if(!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
				continue;
			MachineDef Machine = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
			//修改模型的使用
			GameObject MachineObj = (GameObject)GameObject.Instantiate(Resources.Load(GameNpcPrefabPath + Machine.PrefabName,typeof(GameObject)));
			Helper.Bind(PosObj.transform,MachineObj,false);
			MachineObj.GetComponent<CharacterStatus>().MachineData = curMachineData;
			MachineObj.GetComponent<CharacterStatus>().EquipAllItem();
			MachineObj.AddComponent<MachineClick>();
			// The stored index is the absolute position in MachineDataList, not the slot on the
			// page.
			MachineObj.GetComponent<CharacterStatus>().MachineIndex = i+CurPos;
		}				
	}
	public static void Explode(GameObject TargetObj,float Radius)
	{
	}
	/*天赋技能信息处理*/
	public static List<TalentData> AddTalentValue(MachineData curData)
	{
		// A passive skill becomes a talent only when the machine definition lists it, the skill
		// table has it, and this machine has unlocked it; talents of type NULL are dropped. The
		// list keeps the order of the definition, and an unknown machine definition gives an empty
		// list.
		List<TalentData> ListTalentData = new List<TalentData>();
		ListTalentData.Clear();
		int MachineID = curData.MachineDefID;
		if(!MachineParser.MachineDefInfos.ContainsKey(MachineID))
			return ListTalentData;
		MachineDef curDef = MachineParser.MachineDefInfos[MachineID];
		/*天赋*/
		foreach(int PassiveSkillID in curDef.PassiveSkillID)
		{
			if(!SkillParser.SkillDefInfos.ContainsKey(PassiveSkillID))
				continue;
			if(curData.PassiveSkillID_List.Contains(PassiveSkillID))
			{
				//增加天赋属性
				TalentData curTalentData = GetTalentData(curData,PassiveSkillID);
				if(curTalentData.curTalentType!=TalentType.NULL)
					ListTalentData.Add(curTalentData);
			}
		}
		
		return ListTalentData;
	}
	/*设置hp和dhp*/
	public static void SetMachineHpAndDHp(GameObject curMachine)
	{
		if(curMachine == null)
			return;
		// HP and MaxHP both start from GetLife, and HP talents then raise only HP. For example,
		// life 5000 with a 500 talent gives HP 5500 and MaxHP 5000. TalentSkillList has to be
		// filled before this call for talents to count.
		curMachine.GetComponent<CharacterStatus>().HP = curMachine.GetComponent<CharacterStatus>().MachineData.GetLife(Hero.playerData.TeamManager);
		curMachine.GetComponent<CharacterStatus>().MaxHP = curMachine.GetComponent<CharacterStatus>().MachineData.GetLife(Hero.playerData.TeamManager);
		List<TalentData> curTalentTempList = curMachine.GetComponent<CharacterStatus>().TalentSkillList;
		foreach(TalentData curTalentData in curTalentTempList)
		{
			//如果是天赋技能
			if(curTalentData.curTalentType == TalentType.HP)
			{
				curMachine.GetComponent<CharacterStatus>().HP+=(int)(curTalentData.TalentValue_0);
			}
		}
	}
	public static void ChangeDefult(GameObject AttackObj,ItemData AttackItem,ItemData AttackItem_2)
	{
		// The first item that is not null wins. If both are null, the current WeaponSelect stays
		// as it is.
		if(AttackItem != null)
		{
			AttackObj.GetComponent<CharacterStatus>().WeaponSelect = AttackItem;
			return;
		}
		if(AttackItem_2 != null)
		{
			AttackObj.GetComponent<CharacterStatus>().WeaponSelect = AttackItem_2;
		}
	}
	/*是否是当前机甲*/
	public static bool IsMyHeroMachine(int MachineIndex)
	{
		// Checks only slots 0 to 5 and ignores empty slots and dead units, so a dead machine with
		// this index returns false.
		for(int i=0;i<6;i++)
		{
			GameObject newobj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if(newobj == null || newobj.GetComponent<CharacterStatus>().IsDead())
				continue;
			if(newobj.GetComponent<CharacterStatus>().MachineIndex!=MachineIndex)
				continue;
			else	return true;
		}
		return false;
	}
	/*获取属于哪一队*/
	public static void GetBelongToTeamIndex()
	{
		// Teams 0, 1 and 2 are checked in turn and a later match overwrites an earlier one, so the
		// highest team index containing the machine wins; the result is -1 when none does.
		// TeamDataList needs at least three entries.
		OtherTeamIndex = -1;
		if(Hero.playerData.TeamManager.TeamDataList[0].IsHave(ChangeOtherMachineIndex))
		{
			OtherTeamIndex=0;
		}
		if(Hero.playerData.TeamManager.TeamDataList[1].IsHave(ChangeOtherMachineIndex))
		{
			OtherTeamIndex=1;
		}
		if(Hero.playerData.TeamManager.TeamDataList[2].IsHave(ChangeOtherMachineIndex))
		{
			OtherTeamIndex=2;
		}

	}
	/*更新对应的队伍*/
	public static void UpdateOtherTeamMember()
	{
		// OtherTeamIndex must be a valid team index, which means GetBelongToTeamIndex has found
		// the machine. The command is applied to local data through Game_RecvState before it is
		// sent.
		PK_EditTeam_CMD Cmd = new PK_EditTeam_CMD();
		Cmd.TeamID = Hero.playerData.TeamManager.TeamDataList[OtherTeamIndex].TeamID;
		int PosKind = Hero.playerData.TeamManager.TeamDataList[OtherTeamIndex].TeamPosList.Count;
		for(int i = 0;i < PosKind; i++)
		{
			TeamPos pos = Hero.playerData.TeamManager.TeamDataList[OtherTeamIndex].TeamPosList[i];
			// The swapped-out machine is replaced by ChangeCurrMachineIndex, and empty positions
			// (-1) are left out of the command.
			if(ChangeOtherMachineIndex == pos.MachineIndex)
				pos.MachineIndex = ChangeCurrMachineIndex;
			if(pos.MachineIndex == -1)
				continue;
			Cmd.TeamPosList.Add(pos);
		}
		Game_RecvState.EditTeam_CMD(Cmd);
		Global.Send (Cmd, false);
	}
	public static void SetChangePosBtnState()
	{
		// Every entry is reset to -1 first, so a slot with no team position reads as empty.
		for(int i = 0; i < ChangePosArray.Length; i++)
		{
			ChangePosArray[i] = -1;
		}
		int teamID = -1;
		// Outside ranked play the selected team is used; in ranked play the first team's ID is
		// used. Either ID is passed to GetOtherTeam.
		if(!isRank)
		{
			teamID = Hero.playerData.TeamManager.SelectTeamID;
		}
		else
		{
			teamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID;
		}
		TeamData data = Hero.playerData.TeamManager.GetOtherTeam(teamID);
		for(int i = 0;i < data.TeamPosList.Count; i++)
		{
			TeamPos  pos = new TeamPos();
			pos = data.TeamPosList[i];
			// Only positions 0 to 5 are copied, so ChangePosArray needs at least six entries; each
			// entry holds the MachineIndex placed at that position.
			if(pos.pos > 5)
				continue;
			ChangePosArray[pos.pos] = pos.MachineIndex;
		}
	}

}
