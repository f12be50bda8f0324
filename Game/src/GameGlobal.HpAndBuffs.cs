/*
 * Static battle helpers that read and change the shared GameGlobal state. They adjust HP and MP on
 * CharacterStatus components, and they find attacker and target objects in the twelve
 * AttackPosList slots: 0–5 are the side checked by IsPlayerAllDead and 6–11 the side checked by
 * IsTargetAllDead. They also move an attack along: Fight requires FightState "WaitMyAttack" and
 * requests "AttackTargetBefore", AttackTargetBefore starts the jump or ranged animation, and
 * StopOrContinueFarAttackAnima ends the ranged one through UpdateShootRound. Buff lookups come in
 * pairs, one reading CharacterStatus.BuffList and a "Test"/"Testing" one reading
 * SkipTestingData.curBuff. The icon helpers share one set of texture names between
 * GetBuffIconImgName, SetBuffIconState and RemoveBuffIcon.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Robot; 

public static partial class GameGlobal 
{	
		/// <summary>
		/// Adds CostMp to the object's MP, so a negative argument spends MP, and clamps the result
		/// at zero; a null object is ignored.
		/// </summary>
		public static void CostObjMP(GameObject obj, int CostMp)
		{
				if(obj == null)
				{
						return;
				}
				int curMp = obj.GetComponent<CharacterStatus>().MP; 
				obj.GetComponent<CharacterStatus>().MP += CostMp;
				// Clamp: with MP 10 and CostMp -25 the sum is -15, which is stored as 0.
				if(obj.GetComponent<CharacterStatus>().MP < 0)
				{
						obj.GetComponent<CharacterStatus>().MP = 0;
				}		
		}
		
		/// <summary>
		/// Adds Damage to HP (negative values reduce it) only while HP is above zero, so an object
		/// already at zero or below is left alone. It calls Dead() when the new HP is zero or less
		/// and shows Damage as white floating text either way.
		/// </summary>
		public static void ManageFanShang(GameObject Obj,int Damage)
		{			
				if(Obj == null)
				{
						return;
				}
				bool IsHaveFuXie = false;
				if(Obj.GetComponent<CharacterStatus>().HP > 150)
				{
 						IsHaveFuXie = true;
				}
				if(Obj.GetComponent<CharacterStatus>().HP > 0)
				{	
						Obj.GetComponent<CharacterStatus>().HP += Damage;
						if(Obj.GetComponent<CharacterStatus>().HP <= 150 && Obj.GetComponent<CharacterStatus>().HP > 0)
						{
								float AlphaNum = 0.2f;
						}else if(Obj.GetComponent<CharacterStatus>().HP <= 0)
						{
								// Dead() is reached only when this hit takes HP from positive to
								// zero or below, so it runs once per death through this path.
								Obj.GetComponent<CharacterStatus>().Dead();				
						}	
						Obj.GetComponent<CharacterStatus>().AddFloatingText(Damage, new Color(1, 1, 1, 1));				
				}			
		}
		
		/// <summary>
		/// Fills the battle reward panel from the BattleScoreDef chosen by EnterBattleID and
		/// ScoreIndex. It writes the three pass limits, experience and money labels, then rebuilds
		/// one reward entry for each listed item.
		/// </summary>
		public static void UpdateDifficultyLevelReward()
		{
				BattleScoreDef battleScoreDef = BattleParser.GetBattleScoreDef(EnterBattleID, ScoreIndex);
				if(battleScoreDef == null)
				{
						return;
				}
				string ConditionTxt = "";
		 
				// Called before any label is written, so the panel starts moving even if a later
				// lookup returns early.
				TweenPositionLeft();
				// The three limits are joined into one string with fixed spacing and written to
				// the single ConditionTxt label.
				ConditionTxt +="最大回合数:"+battleScoreDef.RoundPassMaxNum+"     ";
				ConditionTxt +="最大机体死亡数:  "+battleScoreDef.MachineDeadPassMaxNum+"     ";
				ConditionTxt +="最大断肢体数:  "+battleScoreDef.BodyDeadPassMaxNum+"     ";
				
				GameObject.Find("ConditionTxt").GetComponent<UILabel>().text = ConditionTxt.ToString();
			 
				GameObject.Find("ExpLabel_2").GetComponent<UILabel>().text = battleScoreDef.AddExp.ToString();
				// Only the first AddMoney entry is shown; an empty array would throw here.
				GameObject.Find("MoneyLabel_2").GetComponent<UILabel>().text = battleScoreDef.AddMoney[0].ToString(); 

				GameObject RewardRoot = GameObject.Find("RewardRoot");
				if(RewardRoot == null)
				{
						return;
				}
				GameObject RewardsOffset = RewardRoot.transform.FindChild("RewardsOffset").gameObject;
				if(RewardsOffset == null)
				{
						return;
				}
				// Old entries are destroyed before the new ones are added, so calling this again
				// does not pile up rewards; with an empty item list the panel is left cleared.
				Common.Helper.DestroyChildren(RewardsOffset);
				if(battleScoreDef.BattleItemList.Length <=0)
				{
						return;					
				}
				var RewList = "";
				for(int i =0; i < battleScoreDef.BattleItemList.Length; i++)
				{
						// Entries with a non-positive id, or an id missing from
						// ItemParser.ItemDefInfos, are skipped without creating an entry.
						if(battleScoreDef.BattleItemList[i].AddItemID <=0)
						{
								continue;
						}
						if(!ItemParser.ItemDefInfos.ContainsKey(battleScoreDef.BattleItemList[i].AddItemID))
						{
								continue;
						}
						// Each reward is a fresh copy of the UI_RewardItems prefab under
						// GameUIPath, parented to RewardsOffset, with its RewardL label and
						// RewardIcon sprite filled from the item definition.
						GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GameUIPath+"UI_RewardItems",typeof(GameObject)));						  
						Helper.Bind(RewardsOffset.transform,obj,false);
						GameObject RewardL = obj.transform.FindChild("RewardL").gameObject;
						GameObject RewardIcon = obj.transform.FindChild("RewardIcon").gameObject;
						RewardL.GetComponent<UILabel>().text = ItemParser.ItemDefInfos[battleScoreDef.BattleItemList[i].AddItemID].ItemName;
						RewardIcon.GetComponent<UISprite>().spriteName = ItemParser.ItemDefInfos[battleScoreDef.BattleItemList[i].AddItemID].ImageName;
				}
		}
		
		/// <summary>
		/// Resolves AttackObj and TargetObj by machine _id among live objects in all twelve slots.
		/// Empty and dead slots are skipped. If several slots match, the highest index wins, and if
		/// none match the previous value is kept.
		/// </summary>
		public static void FindAttackobjAndTargetobj(int AttackObjID,int TargetObjID)
		{
				for(int i =0; i < 12; i++)
				{
						GameObject IterAttackTempObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
						if(IterAttackTempObj == null)
						{
								continue;
						}		
						if(IterAttackTempObj.GetComponent<CharacterStatus>().IsDead())
						{
								continue;
						}
						if(IterAttackTempObj.GetComponent<CharacterStatus>().MachineData._id == AttackObjID)
						{
								AttackObj = IterAttackTempObj;	
						}
				}
			
				// The target search runs over the same slots separately, so attacker and target
				// may come from either side and could even be the same object.
				for(int i =0; i < 12; i++)
				{
						GameObject IterDefendTempObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
						if(IterDefendTempObj == null)
						{
								continue;
						}		
						if(IterDefendTempObj.GetComponent<CharacterStatus>().IsDead())
						{
								continue;
						}
						if(IterDefendTempObj.GetComponent<CharacterStatus>().MachineData._id == TargetObjID)
						{
								TargetObj = IterDefendTempObj;	
						}					
				}	
		}		
		
		/// <summary>
		/// Sets RobotSpeed for every CalcSpeedList entry whose MachienID matches; id 0 is treated
		/// as "no machine" and ignored.
		/// </summary>
		public static void ResetMachineRealSpeed(double RealSpeed,int MachineID)
		{
				if(MachineID == 0)
				{
						return;
				}
				for(int i =0; i< CalcSpeedList.Count; i++)
				{							 
						if(CalcSpeedList[i].MachienID ==  MachineID)
						{ 
								if(CalcSpeedList[i].RobotSpeed != RealSpeed)
								{ 
										CalcSpeedList[i].RobotSpeed = RealSpeed;
								}
						}
				}				
		}
		
		/// <summary>
		/// Adds ChangeSpeedNum to the current speed instead of replacing it, e.g. 100 with -20
		/// gives 80; every matching entry changes and id 0 is ignored.
		/// </summary>
		public static void ReSetMachineSpeed(int ReSetMachineID,int ChangeSpeedNum)
		{			 
				if(ReSetMachineID == 0)
				{
						return;
				}
				for(int i =0; i< CalcSpeedList.Count; i++)
				{							 
						if(CalcSpeedList[i].MachienID ==  ReSetMachineID)
						{ 
								 CalcSpeedList[i].RobotSpeed += ChangeSpeedNum;	
						}
				}
		}
		
		/// <summary>
		/// Checks the SkipTestingData Hp of slots 6–11 rather than CharacterStatus; the result is
		/// true only if no slot there has Hp above zero.
		/// </summary>
		public static bool IsTargetAllDeadTest()
		{
				bool IsDead = true;
				for(int i = 6; i < 12; i++)
				{						
						if(AttackPosList[i].GetComponent<SkipTestingData>().Hp > 0)
						{
								IsDead = false;							
						}
				}
				return IsDead;
		}	
		
		/// <summary>
		/// Same check as IsTargetAllDeadTest, over slots 0–5.
		/// </summary>
		public static bool IsPlayerAllDeadTest()
		{
				bool IsDead = true;
				for(int i = 0; i < 6; i++)
				{						
						if(AttackPosList[i].GetComponent<SkipTestingData>().Hp> 0)
						{
								IsDead = false;							
						}
				}
				return IsDead;
		}
		
		/// <summary>
		/// Empty slots are skipped and count as dead, so a side with no objects at all reports
		/// true.
		/// </summary>
		public static bool IsTargetAllDead()
		{
				bool IsDead = true;
				for(int i = 6; i < 12; i++)
				{	
						if(AttackPosList[i].GetComponent<CameraPos>().MyObj == null)
						{
								continue;
						}						
						if(!AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
						{
								IsDead = false;							
						}
				}
				return IsDead;
		}	
		
		/// <summary>
		/// Same rule as IsTargetAllDead, over slots 0–5.
		/// </summary>
		public static bool IsPlayerAllDead()
		{
				bool IsDead = true;
				for(int i = 0; i < 6; i++)
				{		
						if(AttackPosList[i].GetComponent<CameraPos>().MyObj == null)
						{
								continue;
						}					
						if(!AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
						{
								IsDead = false;							
						}
				}
				return IsDead;
		}
		
		/// <summary>
		/// Shows the head arrow of the live object in the given slot. The arrow is placed at the
		/// slot's local x and z at a fixed height of 5, and the enemy or friend variant is chosen
		/// by the parent CameraPos's IsAI flag.
		/// </summary>
		public static void SetObjHeadArrow(int index)
		{
				GameObject tempCurrObj = AttackPosList[index].GetComponent<CameraPos>().MyObj;
				if(tempCurrObj == null || tempCurrObj.GetComponent<CharacterStatus>().IsDead())
				{
						return;
				}
				GameObject myHeadArrow = tempCurrObj.GetComponent<CharacterStatus>().MyObjArrow;
				Vector3 vecMachinePosotion = new Vector3();
				vecMachinePosotion.x = AttackPosList[index].transform.localPosition.x;	
				vecMachinePosotion.z = AttackPosList[index].transform.localPosition.z;
				vecMachinePosotion.y = 5f;
				
				// The side is read from the object's parent, so the object must still be parented
				// under its CameraPos slot.
				if(tempCurrObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
				{
						tempCurrObj.GetComponent<CharacterStatus>().SetEnemyHeadArrow(myHeadArrow,vecMachinePosotion);						
				}else
				{
						tempCurrObj.GetComponent<CharacterStatus>().SetFriendHeadArrow(myHeadArrow,vecMachinePosotion);						
				}
				myHeadArrow.SetActive(true);					
		}
		
		public static void SetPlayerClick()
		{
		}
		
		public static void SetTargetClick()
		{
		}
		
		/// <summary>
		/// Requires AttackObj to be set and parented under a slot; it throws otherwise.
		/// </summary>
		public static CameraPos GetCurCameraPos()
		{						 
				return AttackObj.transform.parent.gameObject.GetComponent<CameraPos>();
		}
		
		/// <summary>
		/// Starts the current attack only while FightState is "WaitMyAttack" and TargetObj is
		/// alive. It first hides the head arrows on slots 6–11 and the UiCtrl position arrow so no
		/// selection markers stay visible.
		/// </summary>
		public static void Fight()
		{	
				if(FightState !="WaitMyAttack")
				{
						return;
				}  
				if(TargetObj == null || TargetObj.GetComponent<CharacterStatus>().IsDead())
				{ 
						return;
				}       
				for(int i =6; i < 12; i++)
				{ 
						GameObject IterAttackTempObj = AttackPosList[i].GetComponent<CameraPos>().MyObj;
						if(IterAttackTempObj == null)
						{
								continue;
						} 
						if(IterAttackTempObj.GetComponent<CharacterStatus>().IsDead())
						{
								continue;
						}
						Vector3 vecMachiePos = new Vector3(0,0,0);
						// The arrow is moved to the world origin as well as deactivated.
						IterAttackTempObj.GetComponent<CharacterStatus>().MyObjArrow.transform.position = vecMachiePos;
						IterAttackTempObj.GetComponent<CharacterStatus>().MyObjArrow.SetActive(false); 
				}		
				UiCtrl tempUiCtrl = GameObject.FindObjectOfType(typeof(UiCtrl)) as UiCtrl; 
				tempUiCtrl.MyPosArrow.SetActive(false);
				
				// A target with IsIntervening set sends the battle to "ProtectedMode" instead of
				// the normal attack. Otherwise "AttackTargetBefore" is requested, except during a
				// skipped battle, where no state is set here.
				if(TargetObj.GetComponent<CharacterStatus>().IsIntervening)
				{ 
						SetGameState("ProtectedMode");
						return;
				}
				else
				{	if(!IsSkipBattle)
					{
							SetGameState("AttackTargetBefore");				
					}
				}				
				
				if(!AttackObj.transform.parent.GetComponent<CameraPos>().IsAI)
				{
						if(!IsCanClickPlayer)
						{
								
						}
				} 		
				
		}
		 
		/// <summary>
		/// Ends whichever ranged attack animation AttackObj is playing; A_Attack_03 is checked
		/// first, so LeftHandFarAttack is handled only when it is not playing. It does nothing if
		/// neither is playing.
		/// </summary>
		public static void StopOrContinueFarAttackAnima()
		{	
			  if(AttackObj == null)
			  {
					  return ;
			  }		
			  
				if(AttackObj.GetComponent<CharacterStatus>().GetAnimation("A_Attack_03"))
				{	 
						UpdateShootRound("A_Attack_03");	
				}else if(AttackObj.GetComponent<CharacterStatus>().GetAnimation("LeftHandFarAttack"))
				{					
						UpdateShootRound("LeftHandFarAttack");			
				}	
		}
		
		/// <summary>
		/// Maps the machine type to a one-character label; a null definition or any other type
		/// gives an empty string.
		/// </summary>
		public static string GetRoleType(MachineDef machineDef)
		{
				if(machineDef == null)
				{
						return string.Empty;
				}
				string MachineTypeName = string.Empty;
		    switch (machineDef.machineType)
	      {
		        case MachineType.Human:
		            MachineTypeName = "人";
		            break;
		        case MachineType.Monster:
		            MachineTypeName = "妖";
		            break;
		        case MachineType.Fairy:
		            MachineTypeName = "仙";
		            break;
	     }   
	     return MachineTypeName;
		}
	
		/// <summary>
		/// Stops the given animation on AttackObj and resets AttackCount. If any live object in
		/// slots 0–5 is playing "ProtectedHurt", AttackCdTime becomes 0.6 divided by BattleSpeed,
		/// e.g. 0.3 at speed 2; otherwise AttackCdTime is left unchanged.
		/// </summary>
		public static void UpdateShootRound(string animation)
		{
				bool IsStopFanShang = true;
				AttackCount = 0;
				AttackObj.GetComponent<CharacterStatus>().SetAnimation(animation, false);
				for(int i = 0;i < 6; i ++)
				{
						if(AttackPosList[i].GetComponent<CameraPos>().MyObj == null)
						{
								continue;
						}	
						if(AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
						{
								continue;
						}						
						if(AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().GetAnimation("ProtectedHurt"))
						{							  
								IsStopFanShang = false;
						}					
				}
				if(!IsStopFanShang)
				{
						AttackCdTime = (float)(0.6/BattleSpeed);
				}							
		}
		
		/// <summary>
		/// Remembers TargetObj as the previous target for the attacker's side, chosen by the IsAI
		/// flag on AttackObj's parent slot.
		/// </summary>
		public static void PreTargetObj()
		{		
				if(AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI) 
				{
						GameGlobal.EnemyPreTargetObj = TargetObj;	
				}else
				{
						GameGlobal.PlayerPreTargetObj = TargetObj;
				}		
		}	
		
		/// <summary>
		/// Returns the object's current HP.
		/// </summary>
		private static int CalcAllArmourValue(GameObject MachineObj)
		{
				int AllValue = 0;
					 
				return MachineObj.GetComponent<CharacterStatus>().HP;
		}
		
		/// <summary>
		/// Returns the object's current HP, the same value as CalcAllArmourValue.
		/// </summary>
		private static int CalcAllLimbsValue(GameObject MachineObj)
		{
				int AllValue = 0; 

				return MachineObj.GetComponent<CharacterStatus>().HP;
		}
		 
		/// <summary>
		/// Second step of an attack after Fight. It returns without action while AttackObj is
		/// already in Jump or A_Attack_03, which keeps repeated calls from restarting the
		/// animation. A dead attacker hands the turn on with "TurnNextPlayer" unless the battle is
		/// skipped.
		/// </summary>
		public static void AttackTargetBefore() 
		{
				if(AttackObj == null || TargetObj == null) 
				{
						return;
				}  
				if(AttackObj.GetComponent<CharacterStatus>().GetAnimation("Jump") || 
				   AttackObj.GetComponent<CharacterStatus>().GetAnimation("A_Attack_03")
				)
				{	
						return;		
				} 				
				// A dead target simply stops here without changing the game state.
				if(TargetObj.GetComponent<CharacterStatus>().IsDead() || TargetObj == null)
				{		 
						 return ;  
				}
				else if(AttackObj.GetComponent<CharacterStatus>().IsDead())
				{
						if(!IsSkipBattle)
						{
								SetGameState("TurnNextPlayer");
						}
						return;
				} 
				else if(TargetObj == null || TargetObj.GetComponent<CharacterStatus>().IsDead())
				{
						return;
				}
				int machineID = AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
				// The indexer throws if MachineDefID has no entry in
				// MachineParser.MachineDefInfos.
				MachineDef machineDef = MachineParser.MachineDefInfos[machineID]; 
				// A melee machine faces the target and starts the looping Jump animation.
				if(!machineDef.IsRangeItem())
				{ 
						LookAtTarget();	
						AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump",true); 						 		
						return;
				}
				// A ranged machine starts the looping A_Attack_03 animation and requests
				// "GamePause" before turning to face the target. That animation is later stopped
				// by StopOrContinueFarAttackAnima.
				if(machineDef.IsRangeItem())
				{ 
						AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03",true); 
						SetGameState("GamePause"); 
						LookAtTarget();	

				}else	
				{		if(!IsSkipBattle)
						{
								SetGameState("TurnNextPlayer");							
						}
						return;
				}
		}	
		
		/// <summary>
		/// True if any buff in SkipTestingData.curBuff has the given ability state; a null object
		/// or an empty list gives false.
		/// </summary>
		public static bool IsHaveBuffInTesting(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAbilityState == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// True if any buff in CharacterStatus.BuffList has the given ability state; a null object
		/// or an empty list gives false.
		/// </summary>
		public static bool IsHaveBuffState(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<CharacterStatus>().BuffList.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<CharacterStatus>().BuffList.Count; i++)
				{
						if(Obj.GetComponent<CharacterStatus>().BuffList[i].curAbilityDef.curAbilityState == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// Same check as IsHaveBuffInTesting, on SkipTestingData.curBuff.
		/// </summary>
		public static bool IsHaveBuffStateTest(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAbilityState == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// True if any buff in SkipTestingData.curBuff has the given attribute type.
		/// </summary>
		public static bool IsHaveBuffAttributeTypeTest(GameObject Obj,AttributeType State)
		{
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAttributeType == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// True if any buff in CharacterStatus.BuffList has the given attribute type.
		/// </summary>
		public static bool IsHaveBuffAttributeType(GameObject Obj,AttributeType State)
		{
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<CharacterStatus>().BuffList.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<CharacterStatus>().BuffList.Count; i++)
				{
						if(Obj.GetComponent<CharacterStatus>().BuffList[i].curAbilityDef.curAttributeType == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// Picks the icon texture name for a buff. Passive buffs map each of four states to its own
		/// name. Attribute buffs use a pair per attribute: the name ending in "2" when DamageRate
		/// or DamageValue is negative, and the one ending in "1" otherwise, including when both are
		/// zero. Anything unmatched returns an empty string, which SetBuffIconState treats as "no
		/// icon".
		/// </summary>
		public static string GetBuffIconImgName(AbilityDef curDef)
		{ 
				if(curDef.curAbilityType == AbilityType.Passive)
				{
						if(curDef.curAbilityState == AbilityState.Stealth)
						{
								return "81";
						}else if(curDef.curAbilityState == AbilityState.Locked)
						{
								return "71";
						}else if(curDef.curAbilityState == AbilityState.NotSelect)
						{
								return "91";
						}else if(curDef.curAbilityState == AbilityState.NotBeSelect)
						{
								return "61";
						}
				}else if(curDef.curAbilityType == AbilityType.Attribute)
				{
						switch(curDef.curAttributeType)
						{
							case AttributeType.Damage:
									if(curDef.DamageRate < 0 || curDef.DamageValue < 0)
									{															
											return "12";
									}else
									{
											return "11";
									}
								// DefenceA and DefenceB share the same pair of icon names.
								case AttributeType.DefenceA:
						case AttributeType.DefenceB:
									if(curDef.DamageRate < 0 || curDef.DamageValue < 0)
									{															
											return "22";
									}else
									{
											return "21";
									}
								case AttributeType.Dodge:
									 if(curDef.DamageRate < 0 || curDef.DamageValue < 0)
									{															
											return "32";
									}else
									{
											return "31";
									}
								case AttributeType.MP:
						       if(curDef.DamageRate < 0 || curDef.DamageValue < 0)
									{															
											return "42";
									}else
									{
											return "41";
									} 
						}
				}
				return string.Empty;
		}
		
		/// <summary>
		/// Returns the buff icon list of the first Hp_barContrl whose curMachine is this object.
		/// The list is the bar's own object, so changes to it affect the bar. An empty new list is
		/// returned when no bar matches.
		/// </summary>
		public static List<GameObject> GetBuffIconList(GameObject curobj)
		{
				List<GameObject> curList = new List<GameObject>();				
				Hp_barContrl[] hpbarCtrlList = GameObject.FindObjectsOfType<Hp_barContrl>();
				if(hpbarCtrlList.Length == 0)
				{
						return curList;
				}				
				foreach(Hp_barContrl hpbarctrl in hpbarCtrlList)
				{
						if(hpbarctrl.curMachine == curobj)
						{								 
								curList = hpbarctrl.BuffIconList;		
								return curList;
						}
				}
				return curList;
		}
		
		/// <summary>
		/// Returns the index of the first active icon whose texture is named Name, or -1. Icons
		/// without a texture are skipped before their name is read.
		/// </summary>
		public static int GetBuffIconIndex(List<GameObject> curObjBuffIcon, string Name)
		{ 
				if(curObjBuffIcon.Count == 0)
				{
						return -1;
				}
				for(int i =0; i < curObjBuffIcon.Count; i ++)
				{
						GameObject tempObj = curObjBuffIcon[i];
						if(tempObj.GetComponent<UITexture>().mainTexture == null)
						{
								continue;
						}		
						if(tempObj.activeSelf && tempObj.GetComponent<UITexture>().mainTexture.name == Name)
						{
								return i;
						}	
				}
				return -1;
		}
		
		/// <summary>
		/// Hides the icon that belongs to curDef, but only when that exact definition object is
		/// still in the object's BuffList. The icon's texture is cleared as well, so
		/// GetBuffIconIndex and SetBuffIconState no longer see it.
		/// </summary>
		public static void RemoveBuffIcon(GameObject curobj, AbilityDef curDef)
		{
				List<SkillAbility> curBuff = curobj.GetComponent<CharacterStatus>().BuffList;
				bool IsHasBuff = false; 
				foreach(SkillAbility ability in curBuff)
				{
						if(ability.curAbilityDef == curDef)
						{
								IsHasBuff = true;
						}
				}
				if(!IsHasBuff)
				{
						return;
				}					
				List<GameObject> BuffIconList = GetBuffIconList(curobj);
				// Passive buffs with state None have no icon and fall through without change.
				if(curDef.curAbilityType == AbilityType.Passive)
				{
						if(curDef.curAbilityState != AbilityState.None)
						{
								if(curDef.curAbilityState == AbilityState.Stealth)
								{
										int index = GetBuffIconIndex(BuffIconList,"81");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}
								}else if(curDef.curAbilityState == AbilityState.NotSelect)
								{
										int index = GetBuffIconIndex(BuffIconList,"91");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}else if(curDef.curAbilityState == AbilityState.NotBeSelect)
								{
										int index = GetBuffIconIndex(BuffIconList,"61");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}											
								}else if(curDef.curAbilityState == AbilityState.Locked)
								{
										int index = GetBuffIconIndex(BuffIconList,"71");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}											
								}
						}
				}else if(curDef.curAbilityType == AbilityType.Attribute)
				{
						if(curDef.curAttributeType == AttributeType.Damage)
						{
								// The sign rule here differs from GetBuffIconImgName: the "1" name
								// is chosen when either value is positive and the "2" name
								// otherwise. For example, rate 0 and value 0 gives "11" on display
								// but "12" here.
								if(curDef.DamageRate > 0 || curDef.DamageValue > 0)
								{															
										int index = GetBuffIconIndex(BuffIconList,"11");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}else
								{
										int index = GetBuffIconIndex(BuffIconList,"12");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}
						}else if(curDef.curAttributeType == AttributeType.DefenceA || 
						         curDef.curAttributeType == AttributeType.DefenceB)
						{
								if(curDef.DamageRate > 0 || curDef.DamageValue > 0)
								{															
										int index = GetBuffIconIndex(BuffIconList,"21");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}else
								{
													int index = GetBuffIconIndex(BuffIconList,"22");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}								
						}else if(curDef.curAttributeType == AttributeType.Dodge)
						{		
								if(curDef.DamageRate > 0 || curDef.DamageValue > 0)
								{															
										int index = GetBuffIconIndex(BuffIconList,"31");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}else
								{
										int index = GetBuffIconIndex(BuffIconList,"32");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}							
						}else if(curDef.curAttributeType == AttributeType.MP)
						{									
								if(curDef.DamageRate > 0 || curDef.DamageValue > 0)
								{															
										int index = GetBuffIconIndex(BuffIconList,"41");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}else
								{
										int index = GetBuffIconIndex(BuffIconList,"42");
										if(index != -1)
										{ 
												BuffIconList[index].GetComponent<UITexture>().mainTexture = null;
												BuffIconList[index].SetActive(false);
										}										
								}							
						} 
				}  
		} 
		
		/// <summary>
		/// Shows curDef's icon in the next free slot of the object's health bar. The slot index is
		/// the number of currently active icons, e.g. two active icons put the new one in slot 2.
		/// Nothing changes when no bar matches, four or more icons are active, or the buff has no
		/// icon name.
		/// </summary>
		public static void SetBuffIconState(GameObject curobj,AbilityDef curDef)
		{				
				Hp_barContrl[] hpbarCtrlList = GameObject.FindObjectsOfType<Hp_barContrl>();
				if(hpbarCtrlList.Length == 0)
				{
						return;
				}				
				int index =0;				
				List<GameObject> curList = new List<GameObject>();
				foreach(Hp_barContrl hpbarctrl in hpbarCtrlList)
				{
						if(hpbarctrl.curMachine == curobj)
						{						
								curList = hpbarctrl.BuffIconList;
								// The count assumes active icons occupy the leading slots. If a
								// middle icon was hidden by RemoveBuffIcon, the chosen slot may
								// already be showing an icon.
								foreach(GameObject tempObj in curList)
								{
										if(tempObj.activeSelf)
										{
												index ++;
										}
								}
						}
				}
				if(curList.Count == 0 || index >=4)
				{
						return;
				}				
				string Name = GetBuffIconImgName(curDef);
				if(Name == string.Empty)
				{
						return;
				}				
				// Only indexes 0–3 are handled; the check above has already returned for larger
				// counts.
				switch(index)
				{
					case 0:							
							curList[0].SetActive(true);
							 SetItemIcon(curList[0],Name);
							break;
						case 1:
							curList[1].SetActive(true);						
							SetItemIcon(curList[1],Name);
							break;
						case 2:
							curList[2].SetActive(true);						
							SetItemIcon(curList[2],Name);
							break;
						case 3:
							curList[3].SetActive(true);				
							SetItemIcon(curList[3],Name);
							break;
				} 		 
		}
		
		/// <summary>
		/// True if any buff in SkipTestingData.curBuff has the given attribute type, the same test
		/// as IsHaveBuffAttributeTypeTest.
		/// </summary>
		public static bool IsHaveBuffAttributeInTesting(GameObject Obj,AttributeType State)
		{				
				if(Obj == null)
				{
						return false;
				}						
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return false;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAttributeType == State)
						{
								return true;
						}
				}
				return false;			
		}
		
		/// <summary>
		/// Removes every buff with the given attribute type from BuffList; it does not touch the
		/// buff icons.
		/// </summary>
		public static void RemoveAbilityByAttributeType(GameObject Obj,AttributeType State)
		{						
				if(Obj == null)
				{
						return;
				}					
				if(Obj.GetComponent<CharacterStatus>().BuffList.Count == 0)
				{
						return;
				} 
				for(int i =0; i < Obj.GetComponent<CharacterStatus>().BuffList.Count; i++)
				{
						if(Obj.GetComponent<CharacterStatus>().BuffList[i].curAbilityDef.curAttributeType == State)
						{
								Obj.GetComponent<CharacterStatus>().BuffList.RemoveAt(i);
								// Stepping back re-reads the index the next buff shifted into.
								// With matches at 1 and 2, removing 1 moves the second one to 1,
								// and the decrement makes the loop check 1 again.
								i--;
						}
				}				
		} 
		
		/// <summary>
		/// Same removal as RemoveAbilityByAttributeType, applied to SkipTestingData.curBuff.
		/// </summary>
		public static void RemoveAbilityByAttributeTypeTest(GameObject Obj,AttributeType State)
		{						
				if(Obj == null)
				{
						return;
				}					
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAttributeType == State)
						{
								Obj.GetComponent<SkipTestingData>().curBuff.RemoveAt(i);
								i--;
						}
				}			
		}
		
		/// <summary>
		/// Returns the first BuffList entry with the given ability state, or null for a null
		/// object, an empty list or no match.
		/// </summary>
		public static SkillAbility GetAbilityByType(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return null;
				}				
				if(Obj.GetComponent<CharacterStatus>().BuffList.Count == 0)
				{
						return null;
				}
				for(int i =0; i < Obj.GetComponent<CharacterStatus>().BuffList.Count; i++)
				{
						if(Obj.GetComponent<CharacterStatus>().BuffList[i].curAbilityDef.curAbilityState == State)
						{
								return Obj.GetComponent<CharacterStatus>().BuffList[i];
						}
				}
				return null;			
		}
		
		/// <summary>
		/// Returns the first SkipTestingData.curBuff entry with the given ability state, or null.
		/// </summary>
		public static SkillAbility GetAbilityByTypeTest(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return null;
				}				
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return null;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAbilityState == State)
						{
								return Obj.GetComponent<SkipTestingData>().curBuff[i];
						}
				}
				return null;			
		}
		
		/// <summary>
		/// Same lookup as GetAbilityByTypeTest.
		/// </summary>
		public static SkillAbility GetAbilityTesting(GameObject Obj,AbilityState State)
		{
				if(Obj == null)
				{
						return null;
				}				
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return null;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAbilityState == State)
						{
								return Obj.GetComponent<SkipTestingData>().curBuff[i];
						}
				}
				return null;			
		} 
		
		/// <summary>
		/// Returns the first BuffList entry with the given attribute type, or null.
		/// </summary>
		public static SkillAbility GetAbilityByAttributeType(GameObject Obj,AttributeType State)
		{
				if(Obj == null)
				{
						return null;
				}				
				if(Obj.GetComponent<CharacterStatus>().BuffList.Count == 0)
				{
						return null;
				}
				for(int i =0; i < Obj.GetComponent<CharacterStatus>().BuffList.Count; i++)
				{
						if(Obj.GetComponent<CharacterStatus>().BuffList[i].curAbilityDef.curAttributeType == State)
						{
								return Obj.GetComponent<CharacterStatus>().BuffList[i];
						}
				}
				return null;			
		}
		
		/// <summary>
		/// Returns the first SkipTestingData.curBuff entry with the given attribute type, or null.
		/// </summary>
		public static SkillAbility GetAbilityByAttributeTypeTest(GameObject Obj,AttributeType State)
		{
				if(Obj == null)
				{
						return null;
				}				
				if(Obj.GetComponent<SkipTestingData>().curBuff.Count == 0)
				{
						return null;
				}
				for(int i =0; i < Obj.GetComponent<SkipTestingData>().curBuff.Count; i++)
				{
						if(Obj.GetComponent<SkipTestingData>().curBuff[i].curAbilityDef.curAttributeType == State)
						{
								return Obj.GetComponent<SkipTestingData>().curBuff[i];
						}
				}
				return null;			
		}
		
		/// <summary>
		/// Maps the slot names "RobotPos_0" to "RobotPos_5" to indexes 0–5, which are only the
		/// first six AttackPosList slots. Any other name, including an empty one, gives -1.
		/// </summary>
		public static int FindAttackerPos(string name)
		{ 
				if(name == string.Empty)
				{
						return -1;
				}
				switch(name)
				{
						case "RobotPos_0":
								return 0;
						case "RobotPos_1":
								return 1;
						case "RobotPos_2":
								return 2;
						case "RobotPos_3":
								return 3;
						case "RobotPos_4":
								return 4;
						case "RobotPos_5":
								return 5; 
						 
				}
				return -1;
		}					
}
