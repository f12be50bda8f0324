/*
 * Fills the machine detail, weapon selection, decomposition and fusion screens by finding scene
 * objects by name and writing text, sprites and child items into them. Most methods read
 * Hero.playerData and the parsed definition tables. They return quietly when an index is out of
 * range, a definition is missing or a named object is absent. UpdateSelectedRoleInfo and
 * UpdateSelectedMachine both resolve a MachineData to its MachineDef. The second of these folds in
 * formation bonuses from GetAddValue and equipment totals from GetFinallyDamage, then calls
 * MoveToOtherPos. Shared static state such as curOpenMachineInfoType, curSelectIndex,
 * AllMachineIndexs, MoveToPosIndex and curItemsDict decides which buttons, arrows and items
 * appear, so it must be set before these methods run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Robot;
using Common;

public static partial class GameGlobal
{
	/// <summary>
	/// 更新完整角色信息
	/// </summary>
	/// <param name="SelectMachineIndex">机械在背包中的索引</param>
	public static void UpdateSelectedRoleInfo(int SelectMachineIndex, bool isLoad = true)
	{
		// Any negative or too-large index leaves the screen untouched.
		if (SelectMachineIndex < 0 || SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
			return;

		// The button block runs only when a UI_PlayerPhaseUp is in the scene; the label updates
		// further down do not depend on it.
		UI_PlayerPhaseUp ui_PlayerPhaseUp = UnityEngine.Object.FindObjectOfType<UI_PlayerPhaseUp>();
		if(ui_PlayerPhaseUp)
		{
			if(curOpenMachineInfoType == "SelectMachineInfoInTeam")
			{
				// Index 0 shows the breach button in place of the level-up button, and every other
				// index gets the reverse; the bag and phase-up branch below repeats the same rule.
				if(SelectMachineIndex == 0)
				{
					ui_PlayerPhaseUp.LevelUpBtn.SetActive(false);
					ui_PlayerPhaseUp.BreachBtn.SetActive(true);
				}
				else
				{
					ui_PlayerPhaseUp.LevelUpBtn.SetActive(true);
					ui_PlayerPhaseUp.BreachBtn.SetActive(false);
				}
				// Phase-up, role info and eat buttons are shown for every index in both modes.
				ui_PlayerPhaseUp.PhaseUpBtn.SetActive(true);
				ui_PlayerPhaseUp.RoleInfoBtn.SetActive(true);	
				ui_PlayerPhaseUp.EatBtn.SetActive(true);
				
				// Collects the distinct machine indexes placed in the team that GetOtherTeam
				// returns for SelectTeamID; a machine found in several positions is added once.
				List<int> showIndexs = new List<int>();
					
				//获取另一队伍中的机械索引
				TeamData curTeamData = Hero.playerData.TeamManager.GetOtherTeam(Hero.playerData.TeamManager.SelectTeamID);
				for(int i = 0; i < curTeamData.TeamPosList.Count; i++)
				{
					if(!showIndexs.Contains(curTeamData.TeamPosList[i].MachineIndex))
						showIndexs.Add(curTeamData.TeamPosList[i].MachineIndex);
				}	
			}
			else if(curOpenMachineInfoType == "MachinePhaseUp" || curOpenMachineInfoType == "MachineLevelUp" || 
					 curOpenMachineInfoType == "MachineLevelUpInBag" || curOpenMachineInfoType == "MachineEatXianDanInBag"||
					 curOpenMachineInfoType == "SelectMachineInfoInMachineBag")
			{
				if(SelectMachineIndex == 0)
				{
					ui_PlayerPhaseUp.LevelUpBtn.SetActive(false);
					ui_PlayerPhaseUp.BreachBtn.SetActive(true);
				}
				else
				{
					ui_PlayerPhaseUp.LevelUpBtn.SetActive(true);
					ui_PlayerPhaseUp.BreachBtn.SetActive(false);
				}
				ui_PlayerPhaseUp.PhaseUpBtn.SetActive(true);
				ui_PlayerPhaseUp.RoleInfoBtn.SetActive(true);	
				ui_PlayerPhaseUp.EatBtn.SetActive(true);
			}
		}
		
		//获取当前机械的信息
		MachineData selMachineInfo = Hero.playerData.MachineDataList[SelectMachineIndex];		
		// A machine whose definition ID is not in MachineDefInfos stops here, after the buttons
		// are set but before any label changes.
		if(!MachineParser.MachineDefInfos.ContainsKey(selMachineInfo.MachineDefID))
			return;
		MachineDef selMachineDef = MachineParser.MachineDefInfos[selMachineInfo.MachineDefID];
		
		//补充描述
		{
			GameObject descLabel_2 = GameObject.Find("DescLabel_2");
			if(descLabel_2 != null)
			{
				//第二描述
				descLabel_2.GetComponent<UILabel>().text = selMachineDef.Desc_2;
				// A Desc_2 of "0" means there is no second description, so the label is blanked
				// instead of showing the digit.
				if(selMachineDef.Desc_2 == "0") descLabel_2.GetComponent<UILabel>().text = string.Empty;
			}
		}
		
		//武器类型
		{
			GameObject weaponTypeObj = GameObject.Find("WeaponTypeLabel");
			if(weaponTypeObj != null)
			{
				weaponTypeObj.GetComponent<UILabel>().text = GetWeaponTypeInfo(selMachineDef);
			}
		}
		
		//机械名称
		{
			if(GameObject.Find("MecaineNameLabel"))
				GameObject.Find("MecaineNameLabel").GetComponent<UILabel>().text = selMachineInfo.GetName();
		}
		
		//设置角色等级
		{
			GameObject lvLabelObj = GameObject.Find("MachineLV");
			if(lvLabelObj != null)
			{
				lvLabelObj.GetComponent<UILabel>().text = "Lv：" + selMachineInfo.Level.ToString();
			}
		}
		
		//角色类型
		{
			GameObject armyClassObj = GameObject.Find("RoleType");
			if(armyClassObj != null)
			{
				armyClassObj.GetComponent<UILabel>().text = GetRoleType(selMachineDef);
			}
		}
		
		//武器等级进度条
		{
			GameObject expericeObj = GameObject.Find("MachineExperice");
			if(expericeObj != null)
			{
				// The experience row looks up ExpDefInfos by the current level and shows Exp
				// against that level's maxExp, for example 40 and 200 as "40/200"; the slider gets
				// Exp divided by maxExp.
				ExpDef curMachineExpDef = ExpParser.ExpDefInfos[selMachineInfo.Level];
				expericeObj.transform.FindChild("Num").GetComponent<UILabel>().text = selMachineInfo.Exp.ToString() + "/" + curMachineExpDef.maxExp;
				expericeObj.transform.FindChild("ExpericeBar").GetComponent<UISlider>().value = selMachineInfo.Exp / curMachineExpDef.maxExp;
			}
		}
		
		//进阶等级
		{
			if(GameObject.Find("PhaseLabel"))
			{
				// A PhaseUpNum of 0 clears the label; 3 shows as "+3".
				string str = selMachineInfo.PhaseUpNum == 0 ? string.Empty : "+" + selMachineInfo.PhaseUpNum.ToString();
				GameObject.Find("PhaseLabel").GetComponent<UILabel>().text = str;
			}
		}
		
		// The parameter shadows the static SelectMachineIndex field, so the model is loaded with
		// GameGlobal.SelectMachineIndex, the field, not the index passed in; passing false for
		// isLoad refreshes the labels only.
		if(isLoad)
			LoadMachine(GameGlobal.SelectMachineIndex, false, "RobotPos");
	}
	
	/// <summary>
	/// 更新机械信息
	/// </summary>
	/// <param name="SelectMachineIndex">机械在背包中的索引</param>
	public static void UpdateSelectedMachine(int SelectMachineIndex)
	{	
		// Same range guard as UpdateSelectedRoleInfo: an invalid index changes nothing, not even
		// the arrows.
		if(SelectMachineIndex < 0 || SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
			return;
		
		{
			PlayerInfo playInfo = UnityEngine.Object.FindObjectOfType<PlayerInfo>();
			if(playInfo)
			{
				// Both arrows are hidden first and re-enabled only in the browsing modes listed;
				// the bag-based phase-up, level-up and info modes also need IsOpenMachineBag.
				playInfo.LeftMark.SetActive(false);
				playInfo.RightMark.SetActive(false);
				
				if(curOpenMachineInfoType == "SelectMachineInfoInTeam" ||
				   curOpenMachineInfoType == "MachineLevelUpInBag" ||
				   curOpenMachineInfoType == "MachineEatXianDanInBag" ||
				   (curOpenMachineInfoType == "SelectMachineInfoInMachineBag" && IsOpenMachineBag) ||
				   (curOpenMachineInfoType == "MachinePhaseUp" && IsOpenMachineBag) ||
				   (curOpenMachineInfoType == "MachineLevelUp" && IsOpenMachineBag))
				{
					// curSelectIndex is a position in AllMachineIndexs. With 4 entries, position 0
					// shows only the right arrow, 3 only the left, and 1 or 2 both; a single entry
					// shows neither.
					if(AllMachineIndexs.Count > 1)
					{
						if(curSelectIndex < AllMachineIndexs.Count - 1)
						{
							playInfo.RightMark.SetActive(true);
						}
						if(curSelectIndex > 0)
						{
							playInfo.LeftMark.SetActive(true);
						}
					}	
				}
			}
		}
		
		//获取当前机械的信息
		MachineData selMachineInfo = Hero.playerData.MachineDataList[SelectMachineIndex];
		
		if(!MachineParser.MachineDefInfos.ContainsKey(selMachineInfo.MachineDefID)) 
			return;
		
		MachineDef selMachineDef = MachineParser.MachineDefInfos[selMachineInfo.MachineDefID];
		

		//更新技能
		{
			// The first two InitSkillID entries become two skill lines, each tagged magic or
			// physical by its skillDamageType. These lookups run even when the panels are missing,
			// so the definition must list at least two skills present in SkillDefInfos.
			GameObject Panel_skillone = GameObject.Find("Skill_1");
			//获取技能相关信息 
			SkillDef skill_one = SkillParser.SkillDefInfos[selMachineDef.InitSkillID[0]];
			string str = string.Empty;
			if(Panel_skillone != null)
			{
				str = skill_one.skillDamageType == SkillDamageType.Magic ? "【法术】" : "【物理】";
				Panel_skillone.GetComponentInChildren<UILabel>().text = "(普)" + skill_one.SkillName + str + " : " +skill_one.Desc;
			}
			GameObject Panel_skillsecond = GameObject.Find("Skill_2");
			//获取技能相关信息 
			SkillDef skill_second = SkillParser.SkillDefInfos[selMachineDef.InitSkillID[1]];
			if(Panel_skillsecond != null)
			{
				str = skill_second.skillDamageType == SkillDamageType.Magic ? "【法术】" : "【物理】";
				Panel_skillsecond.GetComponentInChildren<UILabel>().text = "(怒)" + skill_second.SkillName + str + " : " + skill_second.Desc;
			}
			
			//武器描述
			GameObject MachineText = GameObject.Find("MachineText");
			if(MachineText!=null)
			{
				// Two ideographic spaces (U+3000) indent the start of the description.
				MachineText.GetComponent<UILabel>().text = "\u3000\u3000" +selMachineDef .Desc ;
			}
		}
		
		//更新属性
		{
			// basicStr is the prefix written before every stat value below.
			string basicStr         = "                  :  ";
			// GetAddValue gives fractional bonuses keyed by stat name; a missing key leaves the
			// multiplier at 1.
			Dictionary<string,float> addDic = GetAddValue(SelectMachineIndex);
		
			float curValue = 1;

			//攻击力
			{
				// Each stat is the talent bonus plus the base stat scaled by 1 + bonus and
				// truncated: with an Attack bonus of 0.2 and GetAttack returning 153, the scaled
				// part is (int)(1.2 * 153) = 183.
				curValue = addDic.ContainsKey("Attack")?1f+addDic["Attack"]:1;
				int curMachineAttackPower = GetTalentAddValue(selMachineInfo, TalentType.AttackPower, true) + (int)(curValue * selMachineInfo.GetAttack(Hero.playerData.TeamManager));
				GameObject Info_1 = GameObject.Find("Info_1");
				Info_1.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = basicStr + curMachineAttackPower;
				// AddLabel shows the definition's Attack_Add value as stored, without formation or
				// talent bonuses.
				Info_1.transform.FindChild("AddLabel").GetComponent<UILabel>().text = basicStr + selMachineDef.Attack_Add.ToString();
			}
			//物防
			{
				curValue = addDic.ContainsKey("Def")?1f+addDic["Def"]:1;
				// Physical and magic defence both query TalentType.AllDef and differ only in the
				// last argument.
				int curMachinePhDef      = GetTalentAddValue(selMachineInfo, TalentType.AllDef, true) + (int)(curValue * selMachineInfo.GetDef(Hero.playerData.TeamManager));
				GameObject Info_2 = GameObject.Find("Info_2");
				Info_2.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = basicStr + curMachinePhDef;
				Info_2.transform.FindChild("AddLabel").GetComponent<UILabel>().text = basicStr + selMachineDef.Def_Add.ToString();
			}
			//法防
			{
				curValue = addDic.ContainsKey("DefMagic")?1f + addDic["DefMagic"]:1;
				int curMachineDefMagic   = GetTalentAddValue(selMachineInfo, TalentType.AllDef, false) + (int)(curValue * selMachineInfo.GetDefMagic(Hero.playerData.TeamManager));
				GameObject Info_3 = GameObject.Find("Info_3");
				Info_3.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = basicStr + curMachineDefMagic;
				Info_3.transform.FindChild("AddLabel").GetComponent<UILabel>().text = basicStr + selMachineDef.DefMagic_Add.ToString();
			}
			//生命
			{
				curValue = addDic.ContainsKey("Life")?1f+addDic["Life"]:1;
				int curMachineHp         = GetTalentAddValue(selMachineInfo, TalentType.HP, true) + (int)(curValue * selMachineInfo.GetLife(Hero.playerData.TeamManager));
				GameObject Info_4 = GameObject.Find("Info_4");
				Info_4.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = basicStr + curMachineHp;
				Info_4.transform.FindChild("AddLabel").GetComponent<UILabel>().text = basicStr + selMachineDef.Life_Add.ToString();
			}
			//速度
			{
				GameObject Info_6 = GameObject.Find("Info_6");
				// Speed takes no formation or talent bonus, and the shown value is GetSpeed
				// itself.
				Info_6.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = basicStr + selMachineInfo.GetSpeed();
				Info_6.transform.FindChild("AddLabel").GetComponent<UILabel>().text = basicStr + selMachineDef.Speed_Add.ToString();
			}
			//攻速度
			{
				GameObject attackSpeedObj = GameObject.Find("Info_5");
				curValue = addDic.ContainsKey("AttackRate")?1f+addDic["AttackRate"]:1;
				// GetAddValue never sets an "AttackRate" key, so this multiplier stays 1 and only
				// the talent bonus changes the value.
				int curMachineAttSpeed   = GetTalentAddValue(selMachineInfo, TalentType.AttackRate, true) + (int)(curValue * selMachineInfo.GetAttackRate());
				attackSpeedObj.transform.FindChild("AttackRateLabel").GetComponent<UILabel>().text = basicStr + curMachineAttSpeed;
				
				int displayCritNo = selMachineInfo.GetCriticalNotRate();
				attackSpeedObj.transform.FindChild("CriticalNotRateLabel").GetComponent<UILabel>().text = basicStr + displayCritNo.ToString();
				// The damage and damage-not lines are equipment smelting totals from
				// GetFinallyDamage.
				attackSpeedObj.transform.FindChild("DamageLabel").GetComponent<UILabel>().text = basicStr + GetFinallyDamage(selMachineInfo,true).ToString();
				attackSpeedObj.transform.FindChild("DamageNotLabel").GetComponent<UILabel>().text = basicStr + GetFinallyDamage(selMachineInfo,false).ToString();

				curValue = addDic.ContainsKey("DodgeRate")?1f+addDic["DodgeRate"]:1;
				int displayDodge = 0;
				// Dodge and critical are not scaled: any team bonus adds a flat 15 to dodge or 20
				// to critical, whatever its size. For example, team kind 0 in front gives
				// DodgeRate 0.15, so displayDodge = talent + 15 + GetDodgeRate().
				if(curValue > 1f)
				{
					displayDodge = GetTalentAddValue(selMachineInfo, TalentType.Dodge, true) + 15 + selMachineInfo.GetDodgeRate();
				}
				else
				{
					displayDodge = GetTalentAddValue(selMachineInfo, TalentType.Dodge, true) + selMachineInfo.GetDodgeRate();
				}
				attackSpeedObj.transform.FindChild("dodgeLabel").GetComponent<UILabel>().text = basicStr + displayDodge;

				curValue = addDic.ContainsKey("CriticalRate")?1f+addDic["CriticalRate"]:1;
				int displayCrit = 0;
				if(curValue > 1f)
				{
					displayCrit = GetTalentAddValue(selMachineInfo, TalentType.Critical, true) + 20 + selMachineInfo.GetCriticalRate();
				}
				else
				{
					displayCrit = GetTalentAddValue(selMachineInfo, TalentType.Critical, true) + selMachineInfo.GetCriticalRate();
				}
				attackSpeedObj.transform.FindChild("CriticalRateLabel").GetComponent<UILabel>().text = basicStr + displayCrit;
			}
			
			//羁绊
			{
				GameObject JiBanTxt = GameObject.Find("JiBanTxt");
				int[] fetterArray = selMachineDef.FettersArray;
				// The fetter text is rebuilt from empty on every call, so lines never pile up
				// across selections.
				JiBanTxt.GetComponent<UILabel>().text = string.Empty;
				if(fetterArray.Length == 0)
				{
					JiBanTxt.GetComponent<UILabel>().text =string.Empty;
				}
				else
				{
					for (int i = 0; i < fetterArray.Length; i++)
					{
						// Zero entries are empty slots, and IDs missing from FettersDefInfos are
						// skipped.
						if(fetterArray[i] == 0)
							continue;
						
						int curFettersId = fetterArray[i];
						if(!FettersParser.FettersDefInfos.ContainsKey(curFettersId))
							continue;
						
						// A non-null result from GetFetters for slot i is shown in green; on null
						// the definition from FettersDefInfos is shown in grey.
						FettersDef curFettersDef = selMachineInfo.GetFetters(Hero.playerData.TeamManager,i);
						
						string colorStr = "[909090]";
						if(curFettersDef != null)
						{
							colorStr = "[00ff00]";
						}
						else
						{
							curFettersDef = FettersParser.FettersDefInfos[curFettersId];
						}
						// The bracketed hex is NGUI colour markup, and each fetter adds one line.
						JiBanTxt.GetComponent<UILabel>().text +=  colorStr + curFettersDef.Name + " : " + curFettersDef.Desc + "\n";
					}
				}
			}
			//天赋
			{
				GameObject TianFuTxt 	= GameObject.Find("TianFuTxt");
				if(TianFuTxt != null)
				{
					TianFuTxt.GetComponent<UILabel>().text = string.Empty;
					int[] skillArray = selMachineDef.PassiveSkillID;
					// With no passive skills, the talent box falls back to the machine
					// description.
					if(skillArray.Length == 0)
					{
						TianFuTxt.GetComponent<UILabel>().text = "    " +selMachineDef .Desc ;
					}
					else
					{
						for (int i = 0; i < skillArray.Length; i++)
						{
							if(skillArray[i] == 0)
								continue;
							
							int curSkillId = skillArray[i];
							if(!SkillParser.SkillDefInfos.ContainsKey(curSkillId))
								continue;
							
							string colorStr = "[909090]";
							// The passive skill at array position i is labelled as unlocking at
							// phase-up i+1, so position 0 reads 1. Once its ID is in
							// PassiveSkillID_List, the note is dropped and the line turns green.
							string str = "(进阶 " + (i+1).ToString() + " 可激活)";
							if(selMachineInfo.PassiveSkillID_List.Count != 0 &&
							   selMachineInfo.PassiveSkillID_List.Contains(curSkillId))
							{
								colorStr = "[00ff00]";
								str = string.Empty;
							}
							
							SkillDef curskillDef = SkillParser.SkillDefInfos[curSkillId];
							TianFuTxt.GetComponent<UILabel>().text +=  colorStr + curskillDef.SkillName + " : " + str + curskillDef.Desc + "\n";		
						}
					}
				}
			}
		}
		
		//移动视野，使相应界面能位于视线可见中心
		MoveToOtherPos(MoveToPosIndex);
	}
	
	/// <summary>
	/// Scrolls the MahineDec panel so that the marker MovePos_&lt;PosIndex&gt; takes the place of
	/// MovePos_0.
	/// </summary>
	public static void MoveToOtherPos(int PosIndex)
	{
		UI_PlayerPhaseUp ui_PlayerPhaseUp = UnityEngine.Object.FindObjectOfType<UI_PlayerPhaseUp>();
		if(ui_PlayerPhaseUp == null)
			return;
		

		GameObject offset = GameObject.Find("MahineDec");
		if (offset == null || offset.GetComponent<UIPanel>() == null)
			return;
			
		GameObject MovePos_0 = GameObject.Find("MovePos_0");
		if(MovePos_0 == null)
		{
			return;
		}	
		
		GameObject MovePos_1 = GameObject.Find("MovePos_" + PosIndex);
		if(MovePos_1 == null)
		{
			return;
		}				
		
		Vector3 point1 = offset.transform.InverseTransformPoint(MovePos_0.transform.position);
		Vector3 point2 = offset.transform.InverseTransformPoint(MovePos_1.transform.position);
		
		// Both markers are converted into the panel's local space, so deofset is their local y
		// gap. Raising the panel by deofset while lowering clipOffset by the same amount moves the
		// content and keeps the clip area steady. Starting from StartLocalPos and StartOffset each
		// time stops repeated calls from adding up, and PosIndex 0 gives 0, which restores the
		// start.
		float deofset = point1.y - point2.y;
		offset.transform.localPosition = ui_PlayerPhaseUp.StartLocalPos + new Vector3(0f,deofset,0f);
		offset.GetComponent<UIPanel>().clipOffset = ui_PlayerPhaseUp.StartOffset - new Vector2(0f,deofset);
	}
	
	/// <summary>
	/// 获取当前阵容的小队增加属性信息
	/// </summary>
	/// <returns>属性列表</returns>
	public static Dictionary<string,float> GetAddValue(int curCouldAddMachineIndex)
	{
		//判断处于前面或后面
		bool isFrontPos = true;
		// Only the first team in TeamDataList is checked, and a team with fewer than four
		// positions gives no bonus.
		bool isInTeam = false;
		Dictionary<string,float> curAddValueDic = new Dictionary<string, float>();
		
		int curTeamKindId = Hero.playerData.TeamManager.TeamDataList[0].TeamKindID;		
		int count = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
		if(count < 4)
			return curAddValueDic;
		
		for(int i = 0;i < count ;i++)
		{
			if(Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex == curCouldAddMachineIndex)
			{
				// Positions above 2 count as back row. A robot that is not in the team gets
				// no bonus.
				isInTeam = true;
				if(Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].pos > 2)
				{
					isFrontPos = false;
				}
				break;
			}
		}
		if(!isInTeam)
			return curAddValueDic;
		
		// Team kinds 0–5 and 6–11 pair up with identical bonuses, and any other kind returns an
		// empty dictionary. For example, kind 9 in front gives Def and DefMagic 0.3 each, which
		// UpdateSelectedMachine turns into a 1.3 multiplier.
		switch (curTeamKindId) 
		{
			case 0:
			case 6:
				if(isFrontPos)
				{
					curAddValueDic["DodgeRate"] = 0.15f;
				}
				else
				{
					curAddValueDic["Attack"] = 0.2f;
				}
				break;
			case 1:
			case 7:
				if(isFrontPos)
				{
					curAddValueDic["Life"] = 0.3f;
				}
				else
				{
					curAddValueDic["Attack"] = 0.1f;
				}
				break;
			case 2:
			case 8:
				if(isFrontPos)
				{
					curAddValueDic["Attack"] = 0.15f;
				}
				else
				{
					curAddValueDic["Attack"] = 0.2f;
				}
				break;
			case 3:
			case 9:
				if(isFrontPos)
				{
					curAddValueDic["Def"] = 0.3f;
					curAddValueDic["DefMagic"] = 0.3f;
				}
				else
				{
					curAddValueDic["Attack"] = 0.15f;
				}
				break;
			case 4:
			case 10:
				if(isFrontPos)
				{
					curAddValueDic["Life"] = 0.1f;
				}
				else
				{
					curAddValueDic["Attack"] = 0.3f;
				}
				break;
			case 5:
			case 11:
				if(isFrontPos)
				{
					curAddValueDic["Def"] = 0.2f;
					curAddValueDic["DefMagic"] = 0.2f;
				}
				else
				{
					curAddValueDic["CriticalRate"] = 0.2f;
				}
				break;
		}	
		
		return curAddValueDic;
	}	
	
	/// <summary>
	/// Sums one smelting value over equipment slots 0 to 5, skipping empty ones. isDamage picks the
	/// Type_Damage entry, otherwise Type_DamageNot is used. Two items holding 5 and 8 give 13, and
	/// a null machine gives 0.
	/// </summary>
	public static float GetFinallyDamage(MachineData curMachineData, bool isDamage)
	{
		float damageAdd = 0;
		if(curMachineData == null)
			return damageAdd;
				
		for (int i = 0; i < 6; i++) {
			if(curMachineData.EquipBag.items[i] == null)
				continue;
			
			ItemData curEquipData = curMachineData.EquipBag.items[i];
			
			if(isDamage)
			{
				damageAdd += curEquipData.SmeltUpNum[(int)Robot.SmeltUpType.Type_Damage];
			}
			else
			{
				damageAdd += curEquipData.SmeltUpNum[(int)Robot.SmeltUpType.Type_DamageNot];
			}
		}		
		return damageAdd;
	}
	
	/// <summary>
	/// 按等级排序机械定义
	/// </summary>
	public static List<MachineDef> SortMachineDefs(List<MachineDef> CurMachineDefs)
	{
		// Groups definitions by itemLevel, drops any with a DefID below 2000, and returns the
		// groups from highest level down. Within a level the input order is kept: A, B, C at
		// levels 2, 5, 2 come out as B, A, C.
		List<MachineDef> NewMachineDefs = new List<MachineDef>();
		Dictionary<int,List<MachineDef>> machineDefDict = new Dictionary<int, List<Robot.MachineDef>>();
		foreach(MachineDef curMachineDef in CurMachineDefs)
		{
			if(curMachineDef.DefID < 2000)
				continue;
			
			if(machineDefDict.ContainsKey((int)curMachineDef.itemLevel))
			{
				machineDefDict[(int)curMachineDef.itemLevel].Add(curMachineDef);
			}
			else
			{
				List<MachineDef> subMachineDef = new List<MachineDef>();
				subMachineDef.Add(curMachineDef);
				machineDefDict.Add((int)curMachineDef.itemLevel,subMachineDef);
			}
		}

		List<int> levelIndexs = new List<int>();		
		levelIndexs.AddRange(machineDefDict.Keys);		
		levelIndexs.Sort();
		levelIndexs.Reverse();
		foreach(int level in levelIndexs)
		{
			NewMachineDefs.AddRange(machineDefDict[level]);
		}
		
		return NewMachineDefs;
	}
	
	/// <summary>
	/// Rebuilds the WeaponOffset list for the machine at the static SelectMachineIndex field,
	/// discarding all earlier entries.
	/// </summary>
	public static void LoadWeapon(List<ItemType> curItemTypeList ,EquipPos curEquipPos, bool IsLoadMachineWeapon)
	{
		if(SelectMachineIndex < 0 || SelectMachineIndex >= Hero.playerData.MachineDataList.Count)
			return;
		
		//获取当前机械的信息
		MachineData selMachineInfo = Hero.playerData.MachineDataList[SelectMachineIndex];
		
		if(!MachineParser.MachineDefInfos.ContainsKey(selMachineInfo.MachineDefID)) 
			return;
		
		GameObject weaponOffsetObj = GameObject.Find("WeaponOffset");
		if(weaponOffsetObj == null)
			return;
		
		//清除已有项
		Helper.DestroyChildren(weaponOffsetObj);
		
		int itemCount = 0;
		
		// When IsLoadMachineWeapon is set, items of the requested types already equipped on other
		// machines come first. They are read from EquipBag slots 6 and up, and the selected
		// machine itself is skipped.
		if(IsLoadMachineWeapon)
		{
			//加载其他机械上装备的武器
			foreach(ItemType type1 in curItemTypeList)
			{
				// ItemType.None entries in curItemTypeList are skipped in both passes.
				if(type1 == ItemType.None)
					continue;
				
				for(int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
				{
					if(SelectMachineIndex == i)
						continue;
					
					MachineData machineData= Hero.playerData.MachineDataList[i];
					//判断机械身上装备的武器
					for (int j = 6; j < selMachineInfo.EquipBag.items.Length; j++) 
					{
						if(machineData.EquipBag.items[j] == null)
							continue;
						
						ItemData curItemData = machineData.EquipBag.items[j];
						
						if(!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
							continue;
						
						ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
						
						if(curItemDef.itemType != type1)
							continue;
						
						GameObject itemLabelObj = GameObject.Instantiate(Resources.Load(GameUIPath + "WeaponItem", typeof(GameObject))) as GameObject;
						if(itemLabelObj == null)
							return;
						
						Helper.Bind(weaponOffsetObj.transform,itemLabelObj, false);
						
						WeaponItem weaponItem = itemLabelObj.GetComponent<WeaponItem>();
						
						if(weaponItem == null)
							return;
						
						// Equipped entries point at their owning machine and slot and carry
						// TargetEquipmentIndex -1.
						weaponItem.TargetMachineIndex = i;
						weaponItem.TargetEquipPos = (EquipPos)j;
						weaponItem.TargetEquipmentIndex = -1;
						weaponItem.UpdateItem();
						
						itemCount ++;
					}				
				}
			}			
		}
		
		//加载背包里匹配的武器装备
		foreach(ItemType type in curItemTypeList)
		{
			// Inventory entries follow, listed type by type in curItemTypeList order and then in
			// bag order.
			if(type == ItemType.None)
				continue;
			
			for(int i = 0; i < Hero.playerData.InventoryBag.items.Count; i++)
			{
				
				ItemData curItemInfo = Hero.playerData.InventoryBag.items[i];
				
				if(curItemInfo == null)
					continue;
				
				if(!ItemParser.ItemDefInfos.ContainsKey(curItemInfo.DefId))
					continue;
				
				ItemDef curItemDef = ItemParser.ItemDefInfos[curItemInfo.DefId];
				
				if(curItemDef.itemType != type)
					continue;
				
				//副武器不做装备格子限制
				if(type != ItemType.Weapon && 
				   curItemDef.EquipPos != curEquipPos)	
					continue;

				GameObject itemLabelObj = GameObject.Instantiate(Resources.Load(GameUIPath + "WeaponItem", typeof(GameObject))) as GameObject;
				if(itemLabelObj == null)
					return;
				
				Helper.Bind(weaponOffsetObj.transform,itemLabelObj, false);
				
				WeaponItem weaponItem = itemLabelObj.GetComponent<WeaponItem>();
				
				if(weaponItem == null)
					return;
				
				// Inventory entries reverse the convention: machine index -1, EquipPos cast from
				// -1, and the bag index in TargetEquipmentIndex.
				weaponItem.TargetMachineIndex = -1;
				weaponItem.TargetEquipPos = (EquipPos)(-1);
				weaponItem.TargetEquipmentIndex = i;
				weaponItem.UpdateItem();
				
				itemCount ++;
			}
		}
		
		// repositionNow makes the UITable lay out the new children on its next update.
		weaponOffsetObj.GetComponent<UITable>().repositionNow = true;
		
		//根据武器个数判断箭头图标
		if(itemCount > 2)
		{
			// More than two entries set both arrows to "jiantou2"; two or fewer set the "jiantou2
			// D" sprite.
			GameObject.Find("WeaponLeftMark").GetComponent<UISprite>().spriteName = "jiantou2";
			GameObject.Find("WeaponRightMark").GetComponent<UISprite>().spriteName = "jiantou2";
		}
		else
		{
			GameObject.Find("WeaponLeftMark").GetComponent<UISprite>().spriteName = "jiantou2 D";
			GameObject.Find("WeaponRightMark").GetComponent<UISprite>().spriteName = "jiantou2 D";
		}
	}
	
	/// <summary>
	/// Replaces the contents of SelectWeapon with one WeaponItem showing what the given machine
	/// holds in curEquipPos.
	/// </summary>
	public static void SelectWeapon(int machineIndex, EquipPos curEquipPos)
	{
		//清除原来
		GameObject offsetObj = GameObject.Find("SelectWeapon");
		if(offsetObj == null)
			return;
		
		Helper.DestroyChildren(offsetObj);
		
		MachineData machineData= Hero.playerData.MachineDataList[machineIndex];
		
		if(machineData == null)
			return;
		
		if(curEquipPos == default(EquipPos) && machineData.EquipBag.items[0] != null && machineData.EquipBag.items[(int)curEquipPos] == null)
		{
			ItemData itemDataData = machineData.EquipBag.items[0];
			if(!ItemParser.ItemDefInfos.ContainsKey(itemDataData.DefId))
				return;
		}
		else if(machineData.EquipBag.items[(int)curEquipPos] == null)
			return;
		
		//实例化武器控件
		GameObject itemLabelObj = GameObject.Instantiate(Resources.Load(GameUIPath + "WeaponItem", typeof(GameObject))) as GameObject;
		if(itemLabelObj == null)
			return;
		
		itemLabelObj.name = "MyWeaponItem";
		itemLabelObj.transform.position = Vector3.zero;
		Helper.Bind(offsetObj.transform,itemLabelObj, false);
		
		// Removing the BoxCollider stops NGUI from delivering clicks to this copy.
		GameObject.Destroy(itemLabelObj.GetComponent<BoxCollider>());
		
		WeaponItem weaponItem = itemLabelObj.GetComponent<WeaponItem>();
		
		weaponItem.TargetMachineIndex = machineIndex;
		weaponItem.TargetEquipPos = curEquipPos;
		
		weaponItem.UpdateItem();
	}
	
	/// <summary>
	/// Writes the machine name into the decomposition prompt in red NGUI markup and empties
	/// DecomposeItemsOffset. Each named object must exist, or the method stops before clearing.
	/// </summary>
	public static void UpdateDecomposeMachine(int machineIndex)
	{
		if(machineIndex < 0 || machineIndex >= Hero.playerData.MachineDataList.Count)
			return;

		//获取当前机械的信息
		MachineData machineData = Hero.playerData.MachineDataList[machineIndex]; 
		if(machineData == null)
			return;
		
		if(!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
			return;
		
		GameObject decomposeLabelObj = GameObject.Find("DecomposeTxt");
		if(decomposeLabelObj == null)
			return;
			
		decomposeLabelObj.GetComponent<UILabel>().text = "分解 [FF0000]" + machineData.name + "[-]，您将得到以下物品";
		
		GameObject decVieObj = GameObject.Find("DecomposeItemsView");
		
		if(decVieObj == null)
			return;
		
		GameObject offsetObj = GameObject.Find("DecomposeItemsOffset");
		if(offsetObj == null)
			return;
		
		//清除已有项
		Helper.DestroyChildren(offsetObj);
		
		offsetObj.GetComponent<UITable>().repositionNow = true;
	}
	
	/// <summary>
	/// Sets the previous and next arrow sprites from the incoming index, then steps within curList:
	/// direction 1 moves back, 2 moves forward, and any other value stays put. With curList {3, 5,
	/// 8} and curIndex 5, direction 1 returns 3 and direction 2 returns 8; at either end the index
	/// is returned unchanged. curList must not be empty.
	/// </summary>
	public static int UpdateOtherInfo(List<int> curList, int curIndex, GameObject lastObj, GameObject nextObj, int direction = 0)
	{
		
		if(curIndex == curList[0])
		{
			lastObj.GetComponent<UISprite>().spriteName = "jiantou2 D";
		}
		else
		{
			lastObj.GetComponent<UISprite>().spriteName = "jiantou2";
		}
		
		if(curIndex == curList[curList.Count - 1])
		{
			nextObj.GetComponent<UISprite>().spriteName = "jiantou2 D";
		}
		else
		{
			nextObj.GetComponent<UISprite>().spriteName = "jiantou2";
		}

		switch(direction)
		{
			case 1:
				// If curIndex is not in curList, the search ends at Count, so direction 1 returns
				// the last entry and direction 2 leaves the index as it was.
				int i = 0;
				for(;i < curList.Count;i++)
				{
					if(curIndex != curList[i])
						continue;
					
					break;
				}		
				if(i > 0)
					curIndex = curList[--i];
				break;
			case 2:
				int j = 0;
				for(;j < curList.Count;j++)
				{
					if(curIndex != curList[j])
						continue;
					
					break;
				}		
				if(j < curList.Count - 1)
					curIndex = curList[++j];
				break;
		}

		return curIndex;
	}
	
	/// <summary>
	/// Rebuilds the fusion material list under ComponentsOffset, one ComponentItem per def ID from
	/// 5101 to 5105.
	/// </summary>
	public static void LoadMachineFuseUseItems()
	{
		GameObject componentsObj = GameObject.Find("ComponentsOffset");
		if(componentsObj == null)
			return;
		
		Helper.DestroyChildren(componentsObj);
		
		
		// curItemsDict is shared static state; clearing it first keeps Add from throwing on keys
		// left from an earlier call.
		curItemsDict.Clear();
		
		//加入合成道具	
		for(int i = 5101; i <= 5105; i++)
		{
			// The count sums CurStack over every inventory stack with this def ID, so split stacks
			// add up, and a missing item is stored as 0.
			int num = 0;
			foreach(ItemData itemData in Hero.playerData.InventoryBag.items)
			{
				if(itemData == null || i != itemData.DefId)
					continue;
				
				num += itemData.CurStack;
			}
			curItemsDict.Add(i,num);
		}
	
		if(curItemsDict.Count <= 0)
			return;
		
		foreach(KeyValuePair<int,int> kvp in curItemsDict)
		{
			GameObject obj = GameObject.Instantiate(Resources.Load(GameUIPath + "ComponentItem", typeof(GameObject))) as GameObject;		
			
			Helper.Bind(componentsObj.transform, obj, false);
			
			ComponentItem item = obj.GetComponent<ComponentItem>();
			
			item.DefId = kvp.Key; 
			
			item.UpdateItem(kvp.Value);
			
			// The entry whose def ID equals BodyPartUseItemDefId gets OnClick as it is created.
			if(BodyPartUseItemDefId == kvp.Key)
			{
				item.OnClick();
			}
		}
			
		componentsObj.GetComponent<UITable>().repositionNow = true;
	}
}
