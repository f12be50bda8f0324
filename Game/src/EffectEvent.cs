/*
 * Resolves a flying skill effect's hit once per batch, either when the effect touches
 * GameGlobal.TargetObj or when its countdown runs out without a touch. Each path checks whether
 * the battle has ended, then applies the skill through GameGlobal.DoSkill for each entry of the
 * UiCtrl FlyEffctList, and then moves the battle state on. That shared list keeps the hit from
 * being applied twice: the first EffectEvent to resolve clears it, and every other instance then
 * finds it empty and returns. IsTrigger marks this instance as resolved so that Update stops its
 * fallback timer, and both paths end by destroying the effect object.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class EffectEvent : MonoBehaviour
{
	/// <summary>
	/// Key into SkillParser.SkillDefInfos; an unknown ID makes both paths return before any DoSkill
	/// call.
	/// </summary>
	[HideInInspector]
	public int SkillID=0;
	/// <summary>
	/// Set true just before destruction; while it is true, OnTriggerEnter ignores further touches
	/// and Update only rearms the countdown.
	/// </summary>
	[HideInInspector]
	public bool IsTrigger=false;
	/// <summary>
	/// For a skill that is not the machine's ultimate, true sets BackOriginalPos, while false plays
	/// A_Attack_03 and moves to TurnNextPlayer.
	/// </summary>
	[HideInInspector]
	public bool IsNearSkill=false;
	/// <summary>
	/// Seconds left before Update resolves the hit without a collision; it is reset to 1.7 each
	/// time it expires, so an early return there retries 1.7 seconds later.
	/// </summary>
	public float countdown=1.7f;
	void OnTriggerEnter(Collider other)
	{
		if(GameGlobal.AttackObj==null
            ||GameGlobal.TargetObj==null)
			return;
		// An empty list means another instance already resolved and cleared it, or nothing was
		// queued; either way there is nothing to apply.
		List<GameObject> flyEffectList=GameObject.FindObjectOfType<UiCtrl>().FlyEffctList;
		if(flyEffectList.Count==0)
			return;
		// Only contact with the current target counts; any other collider is ignored.
		if(other.gameObject==GameGlobal.TargetObj)
		{
			if(IsTrigger)
				return;
			
			// In skill-test mode every battle-end check is skipped. Otherwise the checks run
			// before this hit's DoSkill calls, so they reflect the results of earlier hits.
			if(!GameGlobal.IsTestSkill())
			{
				if(GameGlobal.IsPlayerAllDead())
				{
					GameGlobal.BattleLose();
					Destroy(gameObject);
					return;
				}		
				
				if(GameGlobal.IsTargetAllDead()&&!GameGlobal.IsGoTestingBattle)
				{
					GameGlobal.BattleWin();
					Destroy(gameObject);
					return;
				}
				
				// In a testing battle the win depends on TestingType: type 1 and all other types
				// compare TesingBattleID against different thresholds, and either one wins once
				// BattleRound is exactly 30.
				if(GameGlobal.IsGoTestingBattle)
				{
					int CurBattleRound=GameGlobal.BattleRound;
					if(GameGlobal.TestingType==1)
					{
						if(GameGlobal.TesingBattleID > 100119 || CurBattleRound == 30)
                        {
                            GameGlobal.ResetCameraPos();
                            GameGlobal.BattleWin();
                            Destroy(gameObject);
                            return;
                        }
					}
					else if(GameGlobal.TesingBattleID > 101029 || CurBattleRound == 30)
					{
						GameGlobal.ResetCameraPos();
						GameGlobal.BattleWin();
						Destroy(gameObject);
						return;
					}
				}
			}
			if(!SkillParser.SkillDefInfos.ContainsKey(SkillID))
				return;
			SkillDef mSkillInfo=SkillParser.SkillDefInfos[SkillID];
			// Cast to int for the comparison with 1 in the ultimate-skill branch below.
			int SkillType=(int)mSkillInfo.skillDistanceType;
			
			foreach(GameObject EffectPost in flyEffectList)
			{
				//如果攻击类型为群体攻击只有第一个攻击有伪像 其他加伪像会伤害两次
				if(mSkillInfo.SkillPrefab_Hit=="Effect_P_1110_skill"||mSkillInfo.SkillPrefab_Hit=="Effect_P_4180_skill"||mSkillInfo.SkillPrefab_Hit == "Effect_P_5140_skill" || mSkillInfo.SkillPrefab_Hit=="Effect_P_4050_skill")		
				{  
					// DoSkill's last argument is true only for the first entry, so three entries
					// receive true, false, false; the final else branch passes true for every
					// entry.
					if(EffectPost==flyEffectList[0])
						GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
					else
						GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,false);
				}
				else if(mSkillInfo.AbilityDefList[1].curAbilityType==AbilityType.ChangeLife
                    || mSkillInfo.AbilityDefList[2].curAbilityType == AbilityType.ChangeLife)
				{
					// Skills with ChangeLife at ability index 1 or 2 get the same first-only
					// treatment; reading index 2 needs at least three entries whenever index 1 is
					// not ChangeLife.
					if(EffectPost==flyEffectList[0])
						GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
					else
						GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,false);
				}	
				else 
				{
					GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
				}
			};
			// 技能是否为必杀技.判断依据为技能ID和机甲的拥有的技能ID List.下标1的那个技能ID
			int mMachineID=GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
			if(!MachineParser.MachineDefInfos.ContainsKey(mMachineID))
				return;
			MachineDef mMachineDef=MachineParser.MachineDefInfos[mMachineID];
			// The machine def needs at least two InitSkillID entries for this index to be valid.
			int UltraSkillID=mMachineDef.InitSkillID[1];
			if(SkillID==UltraSkillID)
			{
				GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
				GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = 0;
				// For the ultimate, SkillType 1 sets BackOriginalPos; any other type goes to
				// TurnNextPlayer unless the battle is being skipped.
				if(SkillType==1)
				{
					GameGlobal.SetGameState("BackOriginalPos");
				}
				else
				{
					if(!GameGlobal.IsSkipBattle)
						GameGlobal.SetGameState("TurnNextPlayer");
				}
			}
			else
			{
				if(IsNearSkill)
				{
					GameGlobal.SetGameState("BackOriginalPos");
				}
				else
				{
					GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
					if(!GameGlobal.IsSkipBattle)
						GameGlobal.SetGameState("TurnNextPlayer");
				}
			}
			
            // Clearing the shared list makes every other pending EffectEvent return at its Count
            // check, so the skill is applied once for the whole batch.
            GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Clear();
			IsTrigger=true;
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
		// Counts down every frame, even after resolution, but the IsTrigger branch rearms it at
		// once.
		countdown -= Time.deltaTime;
		if(IsTrigger)
		{
			countdown=1.7f;
			return;
		}
		// Fallback for an effect that never touches the target: it repeats the OnTriggerEnter
		// resolution without the collider test, and its ultimate branch tests skillDistanceType
		// against Distance_Attack instead of the integer 1.
		if(countdown <= 0)
        {
			countdown=1.7f;
			if(!IsTrigger)
			{
				if(GameGlobal.AttackObj==null
	            ||GameGlobal.TargetObj==null)
					return;
				List<GameObject> flyEffectList=GameObject.FindObjectOfType<UiCtrl>().FlyEffctList;
				if(flyEffectList.Count==0)
					return;
				if(!GameGlobal.IsTestSkill())
				{
					if(GameGlobal.IsPlayerAllDead())
					{
						GameGlobal.BattleLose();
						Destroy(gameObject);
						return;
					}		
					
					if(GameGlobal.IsTargetAllDead()&&!GameGlobal.IsGoTestingBattle)
					{
						GameGlobal.BattleWin();
						Destroy(gameObject);
						return;
					}
					
					if(GameGlobal.IsGoTestingBattle)
					{
						int CurBattleRound=GameGlobal.BattleRound;
						if(GameGlobal.TestingType==1)
						{
							if(GameGlobal.TesingBattleID > 100119 || CurBattleRound == 30)
	                        {
	                            GameGlobal.ResetCameraPos();
	                            GameGlobal.BattleWin();
	                            Destroy(gameObject);
	                            return;
	                        }
						}
						else if(GameGlobal.TesingBattleID > 101029 || CurBattleRound == 30)
						{
							GameGlobal.ResetCameraPos();
							GameGlobal.BattleWin();
							Destroy(gameObject);
							return;
						}
					}
				}
				if(!SkillParser.SkillDefInfos.ContainsKey(SkillID))
					return;
				SkillDef mSkillInfo=SkillParser.SkillDefInfos[SkillID];

				foreach(GameObject EffectPost in flyEffectList)
				{
					if(mSkillInfo.SkillPrefab_Hit=="Effect_P_1110_skill"||mSkillInfo.SkillPrefab_Hit=="Effect_P_4180_skill"
						||mSkillInfo.SkillPrefab_Hit == "Effect_P_5140_skill" || mSkillInfo.SkillPrefab_Hit=="Effect_P_4050_skill")		
					{                    
						if(EffectPost==flyEffectList[0])
							GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
						else
							GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,false);
					}
					else if(mSkillInfo.AbilityDefList[1].curAbilityType==AbilityType.ChangeLife 
	                    || mSkillInfo.AbilityDefList[2].curAbilityType == AbilityType.ChangeLife)
					{
						if(EffectPost==flyEffectList[0])
							GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
						else
							GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,false);
					}	
					else 
					{
						GameGlobal.DoSkill(SkillID,GameGlobal.AttackObj,EffectPost,true,true);
					}
				};
				
				// 技能是否为必杀技.判断依据为技能ID和机甲的拥有的技能ID List.下标1的那个技能ID
				int mMachineID=GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
				if(!MachineParser.MachineDefInfos.ContainsKey(mMachineID))
					return;
				MachineDef mMachineDef=MachineParser.MachineDefInfos[mMachineID];
				int UltraSkillID=mMachineDef.InitSkillID[1];
				if(SkillID==UltraSkillID)
				{
					GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);
					GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = 0;
					if(mSkillInfo.skillDistanceType==SkillDistanceType.Distance_Attack)
					{
						GameGlobal.SetGameState("BackOriginalPos");
					}
					else
					{
						if(!GameGlobal.IsSkipBattle)
							GameGlobal.SetGameState("TurnNextPlayer");
					}
				}
				else
				{
					if(IsNearSkill)
					{
						GameGlobal.SetGameState("BackOriginalPos");
					}
					else
					{
						GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
						if(!GameGlobal.IsSkipBattle)
							GameGlobal.SetGameState("TurnNextPlayer");
					}
				}
				
	            GameObject.FindObjectOfType<UiCtrl>().FlyEffctList.Clear();
				IsTrigger=true;
				Destroy(gameObject);
			}
		}
	}
	
}
