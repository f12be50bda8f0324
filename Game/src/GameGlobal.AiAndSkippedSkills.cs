/*
 * Resolves turn order, targets, new-turn rollover and skill effects for a battle laid out as
 * twelve position slots in the shared AttackPosList, with slots 0–5 forming one side and 6–11 the
 * other. The live battle reads each slot's CameraPos.MyObj and its CharacterStatus, while the
 * skipped/test path reads SkipTestingData on the slot objects themselves, so turn checks exist in
 * both forms. Shared static state ties the calls together: CalcSpeedList gives acting order, and
 * TargetObj and Nextattackindex receive the chosen slot object or index. RoundEnd flags on each
 * character drive BattleRound, SkipRound and the AllMachineList counters. Skill resolution rolls
 * hit chance, fires talent triggers, then builds one SkillAbility per target and applies it
 * through UpdateItem.
 */
using System.Collections.Generic;
using Robot;
using UnityEngine;

public static partial class GameGlobal 
{
	/// <summary>
	/// Appends three AItype entries chosen by AIConfig to the object's CharacterStatus.AITypeList.
	/// Nothing clears the list first, so calling this twice on one object leaves six entries. Some
	/// configs, such as 0 and 1, add exactly the same three entries.
	/// </summary>
	public static void SetObjAIByConfig(GameObject Obj, int AIConfig)
	{
		switch (AIConfig) 
		{
		case 0://好用的AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfBaseAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 1://弓箭手AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfBaseAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 2://近战前排AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 3://近战后排AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsPhyDamageBig); 
			break;
		}
		case 4://群控AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfBaseAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.DOT);
			break;
		}
		case 5://精神输出AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AttackObject); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfMagicAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsHPThanHalf); 
			break;			
		}
		case 6://治疗师
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfBaseAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 7:
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.FireTrick); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.DOT); 
			break;	
		}
		case 8:
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsBackRow); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Dark); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.DOT); 
			break;	
		}
		case 9://近战物论AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsBackRow); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfMagicAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 10://召唤魔法师AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityLessHalf); 
			break;
		}
		case 11://近战物论AI(targeted)
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsPhyDamageBig); 
			break;
		}
		case 12://強攻AI
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.CriticalAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.PowerUP); 
			break;	
		}
		case 13://近战后排AI(targeted)
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.PowerUP); 
			break;	
		}
		case 14://近战后排AI(targeted)
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.CriticalAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AllPowerUP); 
			break;	
		}
		case 15://近战魔攻支援
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.AllPowerUP); 
			break;	
		}
		case 16://近战物攻支援
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.SelfMagicAttack); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsHPThanHalf); 
			break;	
		}
		case 17://远程后排物理
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsBackRow); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.FireTrick); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMagDamageBig); 
			break;	
		}
		case 18://远程后排魔法
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.DeBuff); 
			break;	
		}
		case 19://远程改良魔法
		{
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.BuffTarget); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.Str_PowerUP_30); 
			Obj.GetComponent<CharacterStatus>().AITypeList.Add(AItype.IsMobilityThanHalf); 
			break;	
		}
		// Config values outside 0–19 land here and leave the AI list unchanged.
		default:
			break;
		}
	}
	/// <summary>
	/// Scans all twelve slots and stores the slot object equal to EnemyObj in the shared TargetObj;
	/// if no slot holds it, TargetObj keeps whatever value it had before.
	/// </summary>
	public static void AttackEnemyIndex(GameObject EnemyObj)
	{
		for (int i = 0;i < 12; ++i)
		{
			GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if (Obj == null)
				continue;
				
			if (EnemyObj == Obj)
			{
				TargetObj = Obj;
			}
		}
	}
	/// <summary>
	/// Looks for the slot holding MachineIndex, stores that slot in Nextattackindex and returns
	/// true, or returns false when no slot matches. When the matching object is dead, the turn
	/// passes to the next RobotIndex in CalcSpeedList order, wrapping from the last entry to the
	/// first, and the slot scan restarts. Example: speed order [5,3,8] with machine 3 dead
	/// continues with 8, and if 8 is also dead, with 5.
	/// </summary>
	public static bool IsFindNextIndex(int MachineIndex)
	{
		for (int i = 0; i < 12; ++i)
		{
			GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
			if (Obj == null)
				continue;
			if (Obj.GetComponent<CharacterStatus>().IsDead() && MachineIndex == Obj.GetComponent<CharacterStatus>().MachineIndex)
			{
				for (int j = 0; j < CalcSpeedList.Count; ++j)
				{
					if (CalcSpeedList[j].RobotIndex == MachineIndex)
					{
						// Slot 0 is checked here directly because resetting i to 0 lets the loop's
						// ++i resume at slot 1, so slot 0 is not revisited by the scan.
						GameObject FObj = AttackPosList[0].GetComponent<CameraPos>().MyObj;
						if (j + 1 <= CalcSpeedList.Count - 1)
						{
							MachineIndex = CalcSpeedList[j + 1].RobotIndex;
							i = 0;
							if (FObj != null && !FObj.GetComponent<CharacterStatus>().IsDead())
							{
								if (MachineIndex == FObj.GetComponent<CharacterStatus>().MachineIndex)
								{
									Nextattackindex = 0;
									return true;
								}
							}
							break;
						}
						else
						{
							// The dead machine was last in speed order, so the search wraps to the
							// first entry.
							MachineIndex = CalcSpeedList[0].RobotIndex;
							i = 0;
							if (FObj != null && !FObj.GetComponent<CharacterStatus>().IsDead())
							{
								if (MachineIndex == FObj.GetComponent<CharacterStatus>().MachineIndex)
								{
									Nextattackindex = 0;
									return true;
								}
							}
							break;
						}
					}
				}
			}
			// If the dead machine's index is not in CalcSpeedList, MachineIndex is unchanged and
			// the dead object's own slot is returned here.
			if (MachineIndex == Obj.GetComponent<CharacterStatus>().MachineIndex)
			{
				Nextattackindex = i;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Mirrors IsNewTurn for the skipped battle, reading SkipTestingData on each slot object and
	/// treating Hp &lt;= 0 as dead.
	/// </summary>
	public static bool IsNewTurnTest()
	{
		if (IsGoTestingBattle)
		{
			#region 己方
			bool HasMyEnd = true;
			
			for (int i = 0; i < 6; ++i)
			{
				GameObject Obj = AttackPosList[i];
				
				// Empty and dead slots are ignored, so a side with no living member counts as
				// finished.
				if (Obj == null || Obj.GetComponent<SkipTestingData>().Hp <= 0)
					continue;
				
				if (!Obj.GetComponent<SkipTestingData>().RoundEnd)
				{
					HasMyEnd = false;
				}
			}
			if (HasMyEnd)
			{
				for (int i = 0; i < 6; ++i)
				{
					GameObject Obj = AttackPosList[i];
					if (Obj == null || Obj.GetComponent<SkipTestingData>().Hp <= 0)
						continue;
					
					Obj.GetComponent<SkipTestingData>().RoundEnd = false;
				}
				// Only the first side's rollover advances SkipRound and decides the return value.
				// The second side's flags are reset below without being reported.
				SkipRound++;
			}
			#endregion
			
			#region 敌方
			bool HasTargetEnd = true;
			
			for (int i = 6; i < 12; ++i)
			{
				GameObject Obj = AttackPosList[i];
				
				if (Obj == null || Obj.GetComponent<SkipTestingData>().Hp <= 0)
					continue;
				
				if (!Obj.GetComponent<SkipTestingData>().RoundEnd)
				{
					HasTargetEnd = false;
				}
			}
			if (HasTargetEnd)
			{
				for (int i = 6; i < 12; ++i)
				{
					GameObject Obj = AttackPosList[i];
					if (Obj == null || Obj.GetComponent<SkipTestingData>().Hp <= 0)
						continue;
					
					Obj.GetComponent<SkipTestingData>().RoundEnd = false;
				}
				
			}
			#endregion
			
			return HasMyEnd;
		}
		else
		{
			// Collects the living characters so their count can be compared with
			// AllMachineListTest.
			List<GameObject>TestingAttackerList = new List<GameObject>();
			bool HasEnd = true;
			
			for (int i = 0; i < 12; ++i)
			{
				GameObject Obj = AttackPosList[i];
				
				if (Obj == null || Obj.GetComponent<SkipTestingData>().Hp <= 0)
					continue;
				
				if (!Obj.GetComponent<SkipTestingData>().RoundEnd)
				{
					HasEnd = false;
				}
				TestingAttackerList.Add(Obj);
			}
			// A new turn needs every living character to have RoundEnd set and AllMachineListTest
			// to hold at least one entry per living character. Example: with 7 alive and all
			// ended, a list of 7 starts the turn, while a list of 6 returns false and resets
			// nothing.
			if (AllMachineListTest.Count >= TestingAttackerList.Count && HasEnd)
			{
				AllMachineListTest.Clear();
				for (int i = 0; i < 12; ++i)
				{
					GameObject Obj = AttackPosList[i];
					
					if (Obj == null)
						continue;
					
					// Here flags are cleared for every occupied slot, dead ones included, unlike
					// the side-by-side branch above.
					Obj.GetComponent<SkipTestingData>().RoundEnd = false;
				}
				// The next turn's first attacker is chosen only after the list and flags have been
				// reset.
				FindNewTurnFirstAttackerTest(Attack_S);
				return true;
			}	
		}	
		return false;
	}
	/// <summary>
	/// Live-battle turn check that reads CharacterStatus through each slot's CameraPos.MyObj and
	/// uses IsDead() instead of Hp. Otherwise it follows the same side-by-side and all-slots rules
	/// as IsNewTurnTest.
	/// </summary>
	public static bool IsNewTurn()
	{
		if (IsGoTestingBattle)
		{
			#region 己方
			bool HasMyEnd = true;
			
			for (int i = 0; i < 6; ++i)
			{
				GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
				
				if (Obj == null || Obj.GetComponent<CharacterStatus>().IsDead())
					continue;
				
				if (!Obj.GetComponent<CharacterStatus>().RoundEnd)
				{
					HasMyEnd = false;
				}
			}
			if (HasMyEnd)
			{
				for (int i = 0; i < 6; ++i)
				{
					GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
					if (Obj == null || Obj.GetComponent<CharacterStatus>().IsDead())
						continue;
					
					Obj.GetComponent<CharacterStatus>().RoundEnd = false;
				}
				// BattleRound advances once per first-side rollover, and the round label below
				// reads it after ResetBattleRound has run.
				BattleRound++;
				ResetBattleRound();
				
				#region 波数图片
				if (!IsSkipBattle)
				{
					int B = BattleRound;
					int BTest = 0;
					
					// BTest is the testing battle ID taken relative to a base that depends on
					// TestingType. For example, TesingBattleID 101002 with a TestingType other
					// than 1 gives 2.
					if (TestingType == 1)
						BTest = TesingBattleID - Common.GlobalDefine.BattleTestingBeginID;
					else
						BTest = TesingBattleID - 101000;	
					
					if (IsGoTestingBattle)
					{
						GameObject Obj = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
						if (Obj != null)
						{
							// With BTest 2 and BattleRound 3, the label reads "波数:2回合:3/30". It is
							// updated only when RoundCount is set.
							Obj.GetComponent<UILabel>().text = "波数:" + BTest + "回合:" + B + "/30";
						}
					}
					else
					{
						GameObject Obj = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
						if (Obj != null)
						{
							Obj.GetComponent<UILabel>().text = "回合:" + B + "/30";
						}
					}	
				}
				#endregion
			}
			#endregion
			
			#region 敌方
			bool HasTargetEnd = true;
			
			for (int i = 6; i < 12; ++i)
			{
				GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
				
				if (Obj == null || Obj.GetComponent<CharacterStatus>().IsDead())
					continue;
				
				if (!Obj.GetComponent<CharacterStatus>().RoundEnd)
				{
					HasTargetEnd = false;
				}
			}
			if (HasTargetEnd)
			{
				for (int i = 6; i < 12; ++i)
				{
					GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
					if (Obj == null || Obj.GetComponent<CharacterStatus>().IsDead())
						continue;
					
					Obj.GetComponent<CharacterStatus>().RoundEnd = false;
				}

			}
			#endregion
			
			return HasMyEnd;
		}
		else
		{
			List<GameObject>NowAttackerList = new List<GameObject>();
			bool HasEnd = true;
			for (int i = 0; i < 12; ++i)
			{
				GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
				
				if (Obj == null || Obj.GetComponent<CharacterStatus>().IsDead())
					continue;
				
				if (!Obj.GetComponent<CharacterStatus>().RoundEnd)
				{
					HasEnd = false;
				}
				NowAttackerList.Add(Obj);
			}
			// Uses the same rule as the skipped branch, but with AllMachineList. On success,
			// FindNewTurnFirstAttacker picks who opens the next turn.
			if (AllMachineList.Count >= NowAttackerList.Count && HasEnd)
			{
				AllMachineList.Clear();
				for (int i = 0; i < 12; ++i)
				{
					GameObject Obj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
					
					if (Obj == null)
						continue;
					
					Obj.GetComponent<CharacterStatus>().RoundEnd = false;
				}
				FindNewTurnFirstAttacker();
				return true;
			}	
		}
		return false;
	}
	/// <summary>
	/// For each speed-list entry, counts dead characters with that MachineIndex on slots not marked
	/// IsAI and adds them to the shared MachineDeadNum. The counter is not reset here, so repeated
	/// calls keep adding. A RobotIndex listed twice in CalcSpeedList is counted twice.
	/// </summary>
	public static void MachineAndBodyDeadNum()
	{
		for (int i = 0; i < CalcSpeedList.Count; ++i)
		{
			for (int j = 0; j < 12; ++j)
			{
				GameObject Obj = AttackPosList[j].GetComponent<CameraPos>().MyObj;
				
				if (Obj == null || Obj.GetComponent<CharacterStatus>().MachineIndex != CalcSpeedList[i].RobotIndex )
					continue;
				
				CharacterStatus SC = Obj.GetComponent<CharacterStatus>();
				
				if (AttackPosList[j].GetComponent<CameraPos>().IsAI)
				{
					continue;
				}
				if (SC.IsDead())
				{
					MachineDeadNum++;
				}
			}	
		}
	}
	/// <summary>
	/// Finds the SkillAbility components present in the scene and re-runs UpdateItem only on those
	/// whose ability type equals curAbilityType.
	/// </summary>
	public static void UpdateAllAbility (AbilityType curAbilityType)
	{
		SkillAbility[] SkillAbilityList= GameObject.FindObjectsOfType<SkillAbility>();
		foreach (SkillAbility item in SkillAbilityList)
		{
			if (item.curAbilityDef.curAbilityType != curAbilityType)
				continue;
			
			item.UpdateItem();
		}		
	}
	/// <summary>
	/// Resolves one skill use on the skipped path. It returns without effect when either object is
	/// null, the skill ID is unknown, or the user's MachineDefID has no MachineDef.
	/// </summary>
	public static void DoSkillTest(int curSkillID, GameObject UseSkillObj, GameObject SkillTarget)
	{
		if (UseSkillObj == null || SkillTarget == null)
		{
			return;
		}
		
		if (!SkillParser.SkillDefInfos.ContainsKey(curSkillID))
		{
			return;
		}
		
		SkillDef curSkillDef = SkillParser.SkillDefInfos[curSkillID];
		
		//技能命中的技能，按序执行技能数组中定义的所有子技能
		int AttackRate = CalcAttackRateTest(UseSkillObj, SkillTarget);
		
		bool IsAttacked = false;
		bool CanGetAngry = false;
		
		if (!MachineParser.MachineDefInfos.ContainsKey(UseSkillObj.GetComponent<SkipTestingData>().curData.MachineDefID))
		{
			return;
		}
		
		MachineDef curMachineDef = MachineParser.MachineDefInfos
			[UseSkillObj.GetComponent<SkipTestingData>().curData.MachineDefID];
		
		// The machine's second initial skill counts as its normal attack, so InitSkillID needs at
		// least two entries.
		int NormalAttackSkillID = curMachineDef.InitSkillID[1];
		
		if (Random.Range(0, 100) <= AttackRate)
		{
            //计算没有被闪避，则被闪避指示设为false
			IsAttacked = true;
			
            //对普工特殊处理，MP置空
			if (curSkillID == NormalAttackSkillID)
			{
				UseSkillObj.GetComponent<SkipTestingData>().Mp = 0;
				CanGetAngry = true;
			}
		}
        else
		{
			//仍然需要判断普工技能
			if (curSkillID == NormalAttackSkillID)
			{
				UseSkillObj.GetComponent<SkipTestingData>().Mp = 0; 
				
				CanGetAngry = true;
			}
			
			//触发包含闪避触发的天赋性格
			List<TalentData> TalentSkillList = SkillTarget.GetComponent<SkipTestingData>().TalentSkillList;
			
			//计算总伤害
			AbilityDef curAD = curSkillDef.AbilityDefList[0];
			
			// On a miss, the damage the first ability would have dealt is still computed and
			// passed to the target's DodgeTrigger talents, with the target as the acting object.
			int AbilityHurt = CalcAllHurtTest(UseSkillObj, SkillTarget, curSkillID, curAD);
			//闪避意味着目标一定存活，目标存活则只需要判断闪避触发器
			foreach (TalentData tD in TalentSkillList)
			{
				if (tD.curTalentType != TalentType.DodgeTrigger)
					continue;
				
				TalentSkillTrigger(tD, AbilityHurt, SkillTarget, UseSkillObj, true);
			}
			
			IsAttacked = false;
		}
		
		GameObject FirstAbilityTarget = null;
		int FirstAbilityDamage = 0;
		
		if (IsAttacked)
		{
			for (int i = 0; i < curSkillDef.AbilityDefList.Count; ++i)
			{
				AbilityDef curAD = curSkillDef.AbilityDefList[i];
				
				// UsedLimiting abilities produce no effect here and are skipped before any target
				// search.
				if (curAD.curAbilityType == AbilityType.UsedLimiting)
					continue;
				
				//根据技能定义的AI选择技能目标
				List<GameObject> TargetList = FindSkillTargetsTest(curSkillID, curAD.curAbilityTargetType, UseSkillObj, SkillTarget);
				
				if (TargetList.Count == 0)
					continue; 
				
				// Abilities are identified by reference against AbilityDefList[0], [1] and [2].
				// Every iteration reads [1], so the list needs two entries, and [2] is read
				// whenever the current ability is not the second.
				if (curAD == curSkillDef.AbilityDefList[0])
				{
					if (TargetList.Count == 1)
					{
						FirstAbilityTarget = TargetList[0];
					}
					// FirstAbilityDamage is taken from the first target even when several are hit,
					// while FirstAbilityTarget is kept only for a single target.
					int FAD = CalcAllHurtTest(UseSkillObj, TargetList[0], curSkillID, curAD);
					FirstAbilityDamage = FAD;
				}
				
				if (curAD == curSkillDef.AbilityDefList[1])
				{
					// The whole second ability is skipped when both abilities resolve to single
					// targets that differ and the second uses Target_I, Target_B, Target_A or
					// Target_C. For example, if the first hits enemy A and the second resolves to
					// enemy B with Target_A, the second does nothing.
					if (TargetList.Count == 1 && FirstAbilityTarget != null 
						&& FirstAbilityTarget != TargetList[0])
					{
						if (curAD.curAbilityTargetType == AbilityTargetType.Target_I 
							|| curAD.curAbilityTargetType == AbilityTargetType.Target_B
							|| curAD.curAbilityTargetType == AbilityTargetType.Target_A
							|| curAD.curAbilityTargetType == AbilityTargetType.Target_C)
						{	
							continue;
						}
					}
				}
				
				foreach (GameObject TarGetObj in TargetList)
				{
					int tempAbilityValue = 0;
					
					tempAbilityValue = CalcAllHurtTest(UseSkillObj, TarGetObj, curSkillID, curAD);
					
					// Each target gets a separate roll in thousandths: Random.Range(0, 1000)
					// yields 0–999 and the target is skipped above curAD.AttackRate. So a rate of
					// 250 applies on 251 of 1000 rolls, and 999 or more always applies.
					int Percentage = Random.Range(0, 1000);
					
					if (Percentage > curAD.AttackRate)
						continue;
					
					// Only a normal attack sets CanGetAngry, so only it fires the user's
					// SkillAttackTrigger talents, once per target that passes the roll.
					if(CanGetAngry)
					{
						List<TalentData> TalentSkillList = UseSkillObj.GetComponent<SkipTestingData>().TalentSkillList;
						foreach (TalentData tTD in TalentSkillList)
						{
							if (tTD.curTalentType == TalentType.SkillAttackTrigger)
							{
								if(tTD.curTalentType == TalentType.SkillAttackTrigger)
								{
									TalentSkillTrigger(tTD, tempAbilityValue, UseSkillObj, TarGetObj, 
									true);
								}
							}
						}
					}
					
					//命中后，执行具体每一个技能
					SkillAbility SA = new SkillAbility();
					SA.AttackPos = UseSkillObj;
					SA.Damage = tempAbilityValue;
					SA.SkillID = curSkillID;
					SA.curAbilityDef = curAD;
					
					// A second or third ability of Buff type receives the first ability's damage.
					// When that damage is zero, FristAbilityDamage is left unset.
					if(curAD == curSkillDef.AbilityDefList[1] || curAD == curSkillDef.AbilityDefList[2])
					{
						if(curAD.curAbilityType == AbilityType.Buff && FirstAbilityDamage != 0)
						{
							SA.FristAbilityDamage = FirstAbilityDamage;
						}
					}
					
					SA.TargetPos = TarGetObj;
					// UpdateItem applies the effect at once, using the attacker, target, damage
					// and ability set above.
					SA.UpdateItem();
				}
			}
		}
	}
	/// <summary>
	/// Computes attack power from SkipTestingData when IsSkip is set and from CharacterStatus
	/// otherwise, and returns 0 for a null object. The base is GetAttack for the team plus
	/// TeamRankAttackPower. Attack buffs then scale it, and flat talent bonuses are added last.
	/// </summary>
	public static int CalcAttackObjAttack(GameObject AttackObj, bool IsSkip)
	{
		if (AttackObj == null)
			return 0;
			
		List<TalentData>TalentSkillList = new List<TalentData>();
		List<SkillAbility> ConditionBuff = new List<SkillAbility>();
		TalentAttributeData TalentPowerUP;
		TalentPowerUP = new TalentAttributeData();
		int AttackValue = 0;
		
		if (IsSkip)
		{
            AttackValue = AttackObj.GetComponent<SkipTestingData>().curData.GetAttack(Hero.playerData.TeamManager);
			AttackValue += AttackObj.GetComponent<SkipTestingData>().TeamRankAttackPower;
			
			TalentSkillList = AttackObj.GetComponent<SkipTestingData>().TalentSkillList;
			ConditionBuff = AttackObj.GetComponent<SkipTestingData>().curBuff;
			
			// TalentAttributeList is indexed directly by Str_HeroAttack_A, so that entry must
			// exist for the object.
			TalentPowerUP = AttackObj.GetComponent<SkipTestingData>().TalentAttributeList
				[AttributeType.Str_HeroAttack_A];	
				
		}
		else
		{
			AttackValue = AttackObj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);
			AttackValue += AttackObj.GetComponent<CharacterStatus>().TeamRankAttackPower;
			
			TalentSkillList = AttackObj.GetComponent<CharacterStatus>().TalentSkillList;
			ConditionBuff = AttackObj.GetComponent<CharacterStatus>().BuffList;
			
			TalentPowerUP = AttackObj.GetComponent<CharacterStatus>().TalentAttributeList
				[AttributeType.Str_HeroAttack_A];	
		}
		
		//天赋攻防加班		
		int TalentAP = 0;
		
		foreach (TalentData tD in TalentSkillList)
		{
			if (tD.curTalentType == TalentType.AttackPower)
			{
				// Each talent value is truncated before summing, so two talents of 2.7 add 4, not
				// 5.
				TalentAP += (int)tD.TalentValue_0;
			}
		}
		
		foreach (SkillAbility CB in ConditionBuff)
		{		
			if (CB.curAbilityDef.curAttributeType == AttributeType.Str_HeroAttack_A)
			{
				// Each matching buff scales the running total, so buffs compound, with DamageRate
				// in thousandths. Example: 1000 with rate 100 and value 50 becomes 1150, and a
				// second identical buff adds 115 + 50, giving 1315.
				AttackValue += 
				(int)((float)AttackValue * (float)CB.curAbilityDef.DamageRate / 1000 + CB.curAbilityDef.DamageValue);
			}
		}
		
		// Talent attack power is added after the buff loop, so buff rates never scale it.
		AttackValue += TalentAP;
		
		// The Str_HeroAttack_A talent attribute adds its TalentAbilityValue only when its Count is
		// positive.
		if (TalentPowerUP.Count > 0)
		{
			AttackValue += TalentPowerUP.TalentAbilityValue;
		}
		return AttackValue;
	}
	/// <summary>
	/// Linear scan using GameObject equality. An empty list returns false.
	/// </summary>
	public static bool IsInTargetList(GameObject curObj, List<GameObject> curList)
	{
		foreach (GameObject Obj in curList)
		{
			if (Obj == curObj)
			{
				return true;
			}
		}
		return false;
	}
}
