/// <summary>
/// Game global.主要程序的全局数据存储
/// </summary>
using System;
using System.Collections.Generic;
using Robot;
using Common;
using UnityEngine;

/// <summary>
///游戏全局
/// </summary>
public static partial class GameGlobal
{
	/// <summary>
	/// 载入机器id
	/// </summary>
	/// <param name="index"></param>
	public static void LoadMachine(int index, bool IsCanUse = true, string posName = "RobotPos")
	{
		// 选择同一号机器
		GameObject pos = GameObject.Find(posName);
		// Without the named anchor object there is nowhere to place a model, so nothing is changed
		// and no loader is opened.
		if (pos == null)
			return;
		// This skips the reload when the anchor already holds a model whose
		// CharacterStatus.MachineData equals the list entry at index. The shortcut applies only
		// outside picture mode, when the anchor has a child, when IsBreatchUp is false and when
		// the index is in range.
		if (!isInPicture && pos.transform.GetChildCount() != 0 && !IsBreatchUp && index >= 0 && index < Hero.playerData.MachineDataList.Count) {
			GameObject machine = pos.transform.GetChild (0).gameObject;
			if (machine.GetComponent<CharacterStatus> ().MachineData == Hero.playerData.MachineDataList [index]) {
				return;
			}
		}
		// IsBreatchUp forces one rebuild past the shortcut above. It is cleared here, so the next
		// call with the same machine takes the shortcut again.
		IsBreatchUp = false;
		// 删除机器
		Common.Helper.DestroyChildren(pos);

		// 如果没有机器在此位置，就不用做什么事情（机器销毁结束）
		if(pos == null)
			return;
		// The old model is destroyed before the index checks. An index of -1, or any out-of-range
		// index, therefore leaves the anchor empty.
		if (index == -1)
			return;
		if(index<0 || index>=Hero.playerData.MachineDataList.Count)
			return;

		// The data source is chosen in order: picture mode uses the selected picture definition,
		// then a pending piece definition ID, and otherwise the player's list entry. The index
		// must pass the range check even when it is not used to pick the data.
		MachineData curMachineData = null;

		if(GameGlobal.isInPicture)
		{
			curMachineData = GlobalFunc.GetMachine(CurrPictureMachineDefs[curSelectPictureMachineIndex].DefID);
			
		}
		else if(GameGlobal.SelectPieceMachineDefID != -1)
		{
			curMachineData = GlobalFunc.GetMachine(GameGlobal.SelectPieceMachineDefID);
		}
		else
		{
			curMachineData = Hero.playerData.MachineDataList[index];
		}
		// isInPicture is cleared before the definition check, so it resets even when the call
		// returns early. SelectPieceMachineDefID is reset only once a known definition is found.
		GameGlobal.isInPicture = false;
		if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
			return;
		GameGlobal.SelectPieceMachineDefID = -1;

		// 机器进行呼出，转到预览界面
		GameGlobal.WillChangeScene = "PictureItem";
		GameGlobal.SelectMachineDefID = curMachineData.MachineDefID;
		GameGlobal.LoadMachine_Index = index;
		GameGlobal.LoadMachine_CanUse = IsCanUse;
		GameGlobal.LoadMachine_PosName = posName;
		GameGlobal.LoadMachine_MachineData = curMachineData;
		
		GameGlobal.OpenLoader (AfterLoadMachine, false);

	}

	/// <summary>
	/// This is the loader callback for LoadMachine. It rebuilds the model from the LoadMachine_*
	/// fields and SelectMachineDefID.
	/// </summary>
	public static void AfterLoadMachine()
	{
		// The anchor is looked up again by the stored name and is not null-checked. The object
		// must still exist when the loader finishes.
		GameObject pos = GameObject.Find(LoadMachine_PosName);
		var machineDef =  MachineParser.MachineDefInfos[GameGlobal.SelectMachineDefID];
		// The bundle path is persistentDataPath, a slash, the prefab name and ".assetbundle". For
		// example, PrefabName "Hero01" gives ".../Hero01.assetbundle".
		string assetbundleName = Application.persistentDataPath+"/"+machineDef.PrefabName+".assetbundle";
		AssetBundle tempBundle = AssetBundle.CreateFromFile(assetbundleName);
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(tempBundle.mainAsset);
		// The bundle's main asset is instantiated before the bundle is unloaded with false, so the
		// loaded assets stay in place for the new instance.
		tempBundle.Unload(false);
		Common.Helper.Bind(pos.transform, gameObject);
		ClearMemory();

		gameObject.name = "Player";
		// The stored data object is attached, not the list entry. This lets a picture or piece
		// selection display its own data, while MachineIndex still records the caller's index.
		gameObject.GetComponent<CharacterStatus>().MachineData = LoadMachine_MachineData; // 读取职业
		gameObject.GetComponent<CharacterStatus>().EquipAllItem(); // 读取装备
		gameObject.AddComponent<MachineClick>();
		gameObject.GetComponent<MachineClick>().IsCanUse = GameGlobal.LoadMachine_CanUse;
		gameObject.GetComponent<CharacterStatus>().MachineIndex = GameGlobal.LoadMachine_Index;
		ChangeShaderValue(gameObject);

		// While the team-edit or phase-up screen exists, the model's BoxCollider is turned off so
		// the model takes no hits from clicks.
		if (GameObject.FindObjectOfType<UI_TeamEdit>() || GameObject.FindObjectOfType<UI_PlayerPhaseUp>())
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// The outline float is written on the first SkinnedMeshRenderer found on the object or its
	/// children. A null object, or no such renderer, changes nothing.
	/// </summary>
	public static void ChangeShaderValue(GameObject curObj, float colorValue = 0.008F)
	{
		if (curObj == null)
			return;
		var skin = curObj.GetComponentInChildren<SkinnedMeshRenderer>();
		if (skin != null)
			skin.renderer.material.SetFloat("_Outline", colorValue);
	}

	/// <summary>
	/// Each lookup is checked, so a missing UI_Back or BG child is a silent no-op. BG must carry a
	/// BoxCollider.
	/// </summary>
	public static void HideUIBackBoxCollider()
	{
		GameObject curObj = GameObject.Find("UI_Back");
		if (curObj == null)
			return;

		GameObject childObj = Common.Helper.FindChild(curObj, "BG");
		if (childObj == null)
			return;

		childObj.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Children are destroyed first, so an unknown definition leaves the position empty. Unlike
	/// AfterLoadMachine, the prefab comes from Resources under GameNpcPrefabPath and appears at
	/// once on the UI layer, with no loader and no click component.
	/// </summary>
	public static void LoadTargetMachine(MachineData curMachineData, GameObject robotPos)
	{
		Common.Helper.DestroyChildren(robotPos);
		if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
			return;
		var machineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
		var pre = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameNpcPrefabPath + machineDef.PrefabName, typeof(GameObject)));
		Common.Helper.Bind(robotPos.transform, pre);
		pre.GetComponent<CharacterStatus>().MachineData = curMachineData; // 读取职业
		pre.GetComponent<CharacterStatus>().EquipAllItem(); // 读取装备
		GameGlobal.SetLayer(pre, "UI");
	}

	public static void UpdateWarehouseMachine()
	{
		if(AllMachine.Count <=  0)
			return;
		int totalNum = 0;
		// totalNum is the page count rounded up. For example, 10 machines at 4 per page gives 2
		// full pages plus 1.
		if (AllMachine.Count % ShowRobotCount == 0)
			totalNum = AllMachine.Count / ShowRobotCount;
		else
			totalNum = AllMachine.Count / ShowRobotCount + 1;

		int currPageNum = 0;
		// ShowGroupNum is the zero-based page, and currPageNum is the number of slots that page
		// fills. With 10 machines, 4 per page and page 2, 10 - 8 = 2 slots are used; on page 0, 10
		// exceeds 4, so the page gets the full 4.
		if (( AllMachine.Count- ShowRobotCount*ShowGroupNum) <= ShowRobotCount)
			currPageNum = AllMachine.Count - ShowRobotCount * ShowGroupNum;
		else
			currPageNum = ShowRobotCount;

		// Every slot Pos_0 to Pos_(ShowRobotCount-1) is emptied first, so slots past the end of a
		// short page stay blank.
		for(int i = 0; i < ShowRobotCount; i ++)
		{
			GameObject robotObj = GameObject.Find("Pos_" + i);
			if(robotObj == null)
				continue;
			
			Common.Helper.DestroyChildren(robotObj);
			
		}

		int moneyID = -1;

		// moneyID counts the entries in enumeration order. Entries before the page offset are
		// skipped, and the method returns once the page is full. The slot is moneyID minus the
		// offset: with offset 8, entry 9 goes to Pos_1.
		foreach (var key in AllMachine.Keys)
		{
			moneyID++;
			if (moneyID < ShowRobotCount*ShowGroupNum)
				continue;
			if (moneyID >= (ShowRobotCount*ShowGroupNum + currPageNum))
				return;
			MachineData curMachineData = AllMachine[key];
			// A null entry still uses up its position, leaving its slot empty.
			if(curMachineData == null)
				continue;
			GameObject robotObj = GameObject.Find("Pos_" + (moneyID - ShowRobotCount*ShowGroupNum));
			if(robotObj == null)
				continue;
			
			Common.Helper.DestroyChildren(robotObj);
			// The key doubles as the index into the player's machine list and becomes
			// MachineIndex. Keys at or beyond the list length are not shown.
			if(key >= Hero.playerData.MachineDataList.Count)
				continue;
			if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
				continue;
			var machineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
			var pre = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameNpcPrefabPath + machineDef.PrefabName, typeof(GameObject)));
			Common.Helper.Bind(robotObj.transform, pre);
			pre.GetComponent<CharacterStatus>().MachineData = curMachineData; // 读取职业
			pre.GetComponent<CharacterStatus>().EquipAllItem(); // 读取装备
			// Warehouse models get a MachineClick component, but IsCanUse is left at its default
			// here.
			pre.AddComponent<MachineClick>();
			pre.GetComponent<CharacterStatus>().MachineIndex = key;

		}
	}

	/// <summary>
	/// Only the definition ID is set before the loader opens. The panel itself is filled in
	/// AfterUpdateSelectPictureMachine.
	/// </summary>
	public static void UpdateSelectPictureMachine()
	{
		if (curSelectPictureMachineIndex < 0 || curSelectPictureMachineIndex >= GameGlobal.CurrPictureMachineDefs.Count)
			return;

		var machineDef = GameGlobal.CurrPictureMachineDefs[curSelectPictureMachineIndex];
		if (machineDef == null)
			return;

		GameGlobal.WillChangeScene = "PictureItem";
		GameGlobal.SelectMachineDefID = machineDef.DefID;
		GameGlobal.OpenLoader (AfterUpdateSelectPictureMachine, false);
	}

	/// <summary>
	/// The range is checked again because the selection may change while the loader runs.
	/// </summary>
	public static void AfterUpdateSelectPictureMachine()
	{
		if (curSelectPictureMachineIndex < 0 || curSelectPictureMachineIndex >= GameGlobal.CurrPictureMachineDefs.Count)
			return;
		
		var machineDef = GameGlobal.CurrPictureMachineDefs[curSelectPictureMachineIndex];
		if (machineDef == null)
			return;

		PlayerInfo curText = GameObject.FindObjectOfType<PlayerInfo>();
		if(curText != null)
		{

			// The arrows show only where a neighbour exists. With 3 definitions and index 0, only
			// the right arrow shows; at index 2, only the left.
			curText.LeftMark.SetActive(false);
			curText.RightMark.SetActive(false);
			if(GameGlobal.curSelectPictureMachineIndex < GameGlobal.CurrPictureMachineDefs.Count - 1)
				curText.RightMark.SetActive(true);
			if(GameGlobal.curSelectPictureMachineIndex > 0)
				curText.LeftMark.SetActive(true);
		}
		
		GameObject skill_1 = GameObject.Find("Skill_1");
		// The definition must list at least two initial skill IDs, and both must be keys in
		// SkillDefInfos. These lookups are not guarded.
		var skillDef = Robot.SkillParser.SkillDefInfos[machineDef.InitSkillID[0]];
		string typeInfo = string.Empty;
		if(skill_1 != null)
		{
			// One of two tags is chosen, depending on whether the damage type is Skill.
			typeInfo = skillDef.skillDamageType == Robot.SkillDamageType.Skill?"【法术】":"【物理】";
			skill_1.GetComponentInChildren<UILabel>().text = "(普)" + skillDef.SkillName + typeInfo + ":" + skillDef.Desc;
		}

		GameObject skill_2 = GameObject.Find("Skill_2");
		var skillDef_2 = Robot.SkillParser.SkillDefInfos[machineDef.InitSkillID[1]];
		if(skill_2 != null)
		{
			typeInfo = skillDef_2.skillDamageType == Robot.SkillDamageType.Skill?"【法术】":"【物理】";
			skill_2.GetComponentInChildren<UILabel>().text = "(怒)" + skillDef_2.SkillName + typeInfo + ":" + skillDef_2.Desc;
		}
		
		GameObject curText_2 = GameObject.Find("MachineText");
		if(curText_2 != null)
			curText_2.GetComponent<UILabel>().text = "　　" + machineDef.Desc;

		GameObject addText_2 = GameObject.Find("DescLabel_2");
		if(addText_2 != null)
		{
			addText_2.GetComponent<UILabel>().text = machineDef.Desc_2;
			// A Desc_2 of "0" is shown as an empty label.
			if(machineDef.Desc_2 == "0")
				addText_2.GetComponent<UILabel>().text = string.Empty;
		}
		
		GameObject curRoleType = GameObject.Find("RoleType");
		if(curRoleType != null)
			curRoleType.GetComponent<UILabel>().text = GetRoleType(machineDef);
		
		GameObject weaponTypeObj = GameObject.Find("WeaponTypeLabel");
		if(weaponTypeObj != null)
			weaponTypeObj.GetComponent<UILabel>().text = GetWeaponTypeInfo(machineDef);
		
		if(GameObject.Find("MecaineNameLabel"))
			GameObject.Find("MecaineNameLabel").GetComponent<UILabel>().text = machineDef.MachineName;

		// Level and experience come from GlobalFunc.GetMachine for this definition, and its Level
		// must be a key in ExpDefInfos. The bar fills as a float ratio: 50 of 200 gives 0.25.
		MachineData curData = GlobalFunc.GetMachine(machineDef.DefID);
		GameObject machineExpericeObj = GameObject.Find("MachineExperice");
		if(machineExpericeObj != null)
		{
			var expDef = Common.ExpParser.ExpDefInfos[curData.Level];
			machineExpericeObj.transform.FindChild("Num").GetComponent<UILabel>().text = curData.Exp + "/" + expDef.maxExp;
			machineExpericeObj.transform.FindChild("ExpericeBar").GetComponent<UISlider>().value = (float)curData.Exp/expDef.maxExp;
		}
		
		if(GameObject.Find("MachineLV"))
			GameObject.Find("MachineLV").GetComponent<UILabel>().text = "Lv：" + curData.Level;
		
		if(GameObject.Find("PhaseLabel"))
		{
			// Zero advancement shows nothing; otherwise the label shows "+N", such as "+3".
			string phaseInfo = curData.PhaseUpNum == 0 ? string.Empty: "+"+curData.PhaseUpNum;
			GameObject.Find("PhaseLabel").GetComponent<UILabel>().text = phaseInfo;
		}
		
		// Each stat scales its base value by 1 plus the stored bonus for that key, truncates to an
		// int and adds the talent bonus. For example, an Attack bonus of 0.1 and a base of 200
		// give about 220, plus the talent value.
		var curTempValue = GameGlobal.GetAddValue(GameGlobal.curSelectPictureMachineIndex);
		float rate = 1f;
		rate = curTempValue.ContainsKey("Attack")?(1f + curTempValue["Attack"]):1f;
		int attackValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.AttackPower,true) + (int)(rate * curData.GetAttack(Hero.playerData.TeamManager));
		// Every value label uses this same padding-and-colon prefix before its number.
		string addValueStr = "                  :  ";
		GameObject curObj = GameObject.Find("Info_1");
		// Info_1 to Info_6, and their named children, are used without null checks, so they must
		// exist in the scene.
		curObj.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = addValueStr + attackValue;
		curObj.transform.FindChild("AddLabel").GetComponent<UILabel>().text = addValueStr + machineDef.Attack_Add;
		
		curObj = GameObject.Find("Info_2");
		rate = curTempValue.ContainsKey("Def")?(1f + curTempValue["Def"]):1f;
		int defValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.AllDef,true) + (int)(rate * curData.GetDef(Hero.playerData.TeamManager));
		curObj.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = addValueStr + defValue;
		curObj.transform.FindChild("AddLabel").GetComponent<UILabel>().text = addValueStr + machineDef.Def_Add;
		
		curObj = GameObject.Find("Info_3");
		rate = curTempValue.ContainsKey("DefMagic")?(1f + curTempValue["DefMagic"]):1f;
		// Magic defence adds the same AllDef talent bonus as physical defence in Info_2.
		int defMagicValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.AllDef,true) + (int)(rate * curData.GetDefMagic(Hero.playerData.TeamManager));
		curObj.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = addValueStr + defMagicValue;
		curObj.transform.FindChild("AddLabel").GetComponent<UILabel>().text = addValueStr + machineDef.DefMagic_Add;
		
		curObj = GameObject.Find("Info_4");
		rate = curTempValue.ContainsKey("Life")?(1f + curTempValue["Life"]):1f;
		int lifeValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.HP,true) + (int)(rate * curData.GetLife(Hero.playerData.TeamManager));
		curObj.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = addValueStr + lifeValue;
		curObj.transform.FindChild("AddLabel").GetComponent<UILabel>().text = addValueStr + machineDef.Life_Add;
		
		// Speed is shown raw, with no bonus rate and no talent value. Info_6 is filled before
		// Info_5.
		curObj = GameObject.Find("Info_6");
		curObj.transform.FindChild("BasicLabel").GetComponent<UILabel>().text = addValueStr + curData.GetSpeed();
		curObj.transform.FindChild("AddLabel").GetComponent<UILabel>().text = addValueStr + machineDef.Speed_Add;
		
		curObj = GameObject.Find("Info_5");
		rate = curTempValue.ContainsKey("AttackRate")?(1f + curTempValue["AttackRate"]):1f;
		int mAttackRate = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.AttackRate,true) + (int)(rate * curData.GetAttackRate());
		curObj.transform.FindChild("AttackRateLabel").GetComponent<UILabel>().text = addValueStr + mAttackRate;
		
		rate = curTempValue.ContainsKey("DodgeRate")?(1f + curTempValue["DodgeRate"]):1f;
		int mDodgeValue = 0;
		// Dodge does not scale by the rate. Any positive DodgeRate bonus (rate > 1) adds a flat
		// 15, so a bonus of 0.05 and a bonus of 0.5 both add 15. A bonus of zero or less adds
		// nothing.
		if (rate > 1)
			mDodgeValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.Dodge,true) + 15 + curData.GetDodgeRate();
		else
			mDodgeValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.Dodge,true) + curData.GetDodgeRate();
		curObj.transform.FindChild("dodgeLabel").GetComponent<UILabel>().text = addValueStr + mDodgeValue;
		
		rate = curTempValue.ContainsKey("CriticalRate")?(1f + curTempValue["CriticalRate"]):1f;
		int mCriticalValue = 0;
		// Critical follows the same rule as dodge, but adds a flat 20 when a positive CriticalRate
		// bonus is present.
		if (rate > 1)
			mCriticalValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.Critical,true) + 20 + curData.GetCriticalRate();
		else
			mCriticalValue = GameGlobal.GetTalentAddValue(curData,GameGlobal.TalentType.Critical,true) + curData.GetCriticalRate();

		curObj.transform.FindChild("CriticalRateLabel").GetComponent<UILabel>().text = addValueStr + mCriticalValue;
		
		curObj.transform.FindChild("CriticalNotRateLabel").GetComponent<UILabel>().text = addValueStr + machineDef.CriticalNotRate;
		
		// The same damage helper is called with true and with false to fill the two damage labels.
		curObj.transform.FindChild("DamageLabel").GetComponent<UILabel>().text = addValueStr + GetFinallyDamage(curData,true);
		
		curObj.transform.FindChild("DamageNotLabel").GetComponent<UILabel>().text = addValueStr + GetFinallyDamage(curData,false);
		
		// This builds the passive-skill list. With no entries, the machine description is shown
		// instead. Zero or unknown IDs are skipped. Each remaining skill gets a line marked with
		// its advancement step i+1, coloured [00ff00] when the machine's PassiveSkillID_List has
		// it and [909090] otherwise.
		GameObject tianFuTxt = GameObject.Find("TianFuTxt");
		if(tianFuTxt != null)
		{
			tianFuTxt.GetComponent<UILabel>().text = string.Empty;
			int[] passIndex = machineDef.PassiveSkillID;
			if(passIndex.Length == 0)
				tianFuTxt.GetComponent<UILabel>().text = "    " + machineDef.Desc;
			for(int i = 0; i < passIndex.Length; i ++)
			{
				if(passIndex[i] == 0)
					continue;
				int skillID = passIndex[i];
				if (!Robot.SkillParser.SkillDefInfos.ContainsKey(skillID))
					continue;
				string colorStr = "[909090]";
				string advanceInfo = "(进阶 " + (i+1) +" 可激活)";
				if(curData.PassiveSkillID_List.Count != 0 && curData.PassiveSkillID_List.Contains(skillID))
					colorStr = "[00ff00]";
				// skillDef is reused here, so it no longer refers to the first skill.
				skillDef = Robot.SkillParser.SkillDefInfos[skillID];
				tianFuTxt.GetComponent<UILabel>().text += colorStr + skillDef.SkillName + " : " + advanceInfo + skillDef.Desc + "\n";
			}
		}
		
		// JiBanTxt is not null-checked. For each nonzero known fetter ID, GetFetters with the slot
		// index returns data when the fetter is active, and that data is shown in [00ff00].
		// Otherwise the definition from FettersDefInfos is shown in [909090].
		GameObject jiBanTxt = GameObject.Find("JiBanTxt");
		int[] fetterIDs = machineDef.FettersArray;
		jiBanTxt.GetComponent<UILabel>().text = string.Empty;
		if(fetterIDs.Length == 0)
			jiBanTxt.GetComponent<UILabel>().text = string.Empty;
		else
		{
			for(int i = 0 ; i < fetterIDs.Length; i++)
			{
				if(fetterIDs[i] == 0)
					continue;
				int defID = fetterIDs[i];
				if (!Robot.FettersParser.FettersDefInfos.ContainsKey(defID))
					continue;
				var fetterData = curData.GetFetters(Hero.playerData.TeamManager,i);
				string advanceInfo = string.Empty;
				string colorStr = "[909090]";
				if(fetterData !=  null)
				{
					colorStr = "[00ff00]";
				}
				else
					fetterData = Robot.FettersParser.FettersDefInfos[defID];
				jiBanTxt.GetComponent<UILabel>().text += colorStr + fetterData.Name + " : " + fetterData.Desc + "\n";
			}
		}

		// isInPicture is set just before LoadMachine, so LoadMachine skips its same-machine
		// shortcut and takes the picture definition. It then clears the flag and opens the loader
		// again with AfterLoadMachine. If SelectMachineIndex is out of range, LoadMachine returns
		// before clearing, and the flag stays set.
		GameGlobal.isInPicture = true;
		GameGlobal.LoadMachine(GameGlobal.SelectMachineIndex, false);
	}

	/// <summary>
	/// 获取武器类型
	/// </summary>
	/// <param name="curSelectMachineDef"></param>
	/// <returns></returns>
	public static string GetWeaponTypeInfo(Robot.MachineDef curSelectMachineDef)
	{
		// A null definition gives an empty string. So does any weapon type outside the six listed.
		if (curSelectMachineDef == null)
			return string.Empty;

		string retValue = string.Empty;
		if(curSelectMachineDef.weaponType == Robot.WeaponType.AnQi)
			retValue = "暗器";
		else if(curSelectMachineDef.weaponType == Robot.WeaponType.BiShou)
			retValue = "匕首";
		else if(curSelectMachineDef.weaponType == Robot.WeaponType.FaQi)
			retValue = "法器";
		else if(curSelectMachineDef.weaponType == Robot.WeaponType.DanBing)
			retValue = "短兵";
		else if(curSelectMachineDef.weaponType == Robot.WeaponType.ChangBing)
			retValue = "长兵";
		else if(curSelectMachineDef.weaponType == Robot.WeaponType.FaZhang)
			retValue = "法杖";
		return retValue;
	}

	/// <summary>
	/// 武器类型是否相同
	/// </summary>
	/// <returns><c>true</c>, if weapon type same was ised, <c>false</c> otherwise.</returns>
	/// <param name="curIndex">Current index.</param>
	/// <param name="changeIndex">Change index.</param>
	public static bool IsWeaponTypeSame(int curIndex,int changeIndex)
	{
		// The result is true when either index is out of range. Otherwise it is true only when
		// both definitions have the same weaponType. Both definition IDs must be keys in
		// MachineDefInfos.
		bool retValue = true;
		if(curIndex < 0 || curIndex >=  Robot.Hero.playerData.MachineDataList.Count)
			return retValue;
		var curMachineData = Robot.Hero.playerData.MachineDataList[curIndex];
		var curMachineDef = Robot.MachineParser.MachineDefInfos[curMachineData.MachineDefID];
		
		if(changeIndex < 0 || changeIndex >= Robot.Hero.playerData.MachineDataList.Count)
			return retValue;
		var changeMachineData = Robot.Hero.playerData.MachineDataList[changeIndex];
		var changeMachineDef = Robot.MachineParser.MachineDefInfos[changeMachineData.MachineDefID];
		
		if(curMachineDef.weaponType != changeMachineDef.weaponType)
			retValue = false;
		return retValue;
	}
	
	
	/// <summary>
	/// 获取武器类型
	/// </summary>
	/// <param name="curSelectItemDef"></param>
	/// <returns></returns>
	public static string GetWeaponTypeInfo(Robot.ItemDef curSelectItemDef)
	{
		// This uses the same mapping as the MachineDef overload, applied to an item's weaponType.
		// Null or an unlisted type gives an empty string.
		if (curSelectItemDef == null)
			return string.Empty;
		
		string retValue = string.Empty;
		if(curSelectItemDef.weaponType == Robot.WeaponType.AnQi)
			retValue = "暗器";
		else if(curSelectItemDef.weaponType == Robot.WeaponType.BiShou)
			retValue = "匕首";
		else if(curSelectItemDef.weaponType == Robot.WeaponType.FaQi)
			retValue = "法器";
		else if(curSelectItemDef.weaponType == Robot.WeaponType.DanBing)
			retValue = "短兵";
		else if(curSelectItemDef.weaponType == Robot.WeaponType.ChangBing)
			retValue = "长兵";
		else if(curSelectItemDef.weaponType == Robot.WeaponType.FaZhang)
			retValue = "法杖";
		return retValue;
	}	
	
	public static void UpdateCurrShowItemDefIDs()
	{
		// A pending ID leaves the shown list only when the bag holds none of it. The pending list
		// is cleared either way, so IDs still held stay shown and are not checked again.
		foreach(var value in GameGlobal.CurRemoveItemDefIDs)
		{
			if(Hero.playerData.InventoryBag.GetItemNum(value) == 0 && GameGlobal.CurShowItemDefIDs.Contains(value))
			{
				GameGlobal.CurShowItemDefIDs.Remove(value);
			}
		}
		GameGlobal.CurRemoveItemDefIDs.Clear();
	}	
	
	public static void UpdateCurrShowMachineDatas()
	{
		// Every pending machine found in the shown list is removed, one occurrence each. The
		// pending list is then cleared.
		foreach(var value in GameGlobal.CurRemoveMachineDatas)
		{
			if(GameGlobal.CurShowMachineDatas.Contains(value))
			{
				GameGlobal.CurShowMachineDatas.Remove(value);
			}
		}
		GameGlobal.CurRemoveMachineDatas.Clear();
	}
	
	/// <summary>
	/// 获取金钱的纹理索引和名称 传入的参数为当前的金币为第几组货币
	/// </summary>
	/// <param name="moneyIndex"></param>
	/// <returns></returns>
	public static string GetMoneyImgName(int moneyIndex,bool isMoneyName = false)
	{
		string reText = string.Empty;
		string imgName = string.Empty;
		// Indexes 0 to 7 are mapped. 6 and 7 have a name but no image, and 7 shares its name with
		// 0. Any other index returns an empty string for both image and name.
		switch(moneyIndex)
		{
		case 0:
			imgName = "Money_1";
			reText = "金币";
			break;
		case 1:
			imgName = "Money_2";
			reText = "灵石";
			break;
		case 2:
			imgName = "Money_3";
			reText = "精魂";
			break;
		case 3:
			imgName = "Money_4";
			reText = "将魂";
			break;
		case 4:
			imgName = "Money_5";
			reText = "荣誉";
			break;
		case 5:
			imgName = "Money_6";
			reText = "贡献度";
			break;
		case 6:
			imgName = string.Empty;
			reText = "建设度";
			break;
		case 7:
			imgName = string.Empty;
			reText = "金币";
			break;
		}
		if(isMoneyName)
			return reText;
		return imgName;
	}
	
	public static void UpdateAllMachineIndexs()
	{
		// AllMachineDatas is narrowed to machines still in the player's list, and AllMachineIndexs
		// is filled in parallel with their list positions. For example, [A,B,C] with B gone and C
		// at position 2 gives [A,C] and [0,2]. curSelectIndex then becomes the selected machine's
		// position among them, or -1 if it is absent.
		List<MachineData> tempLists = new List<MachineData>();
		GameGlobal.AllMachineIndexs.Clear();
		foreach(var value in GameGlobal.AllMachineDatas)
		{
			if(Hero.playerData.MachineDataList.IndexOf(value) == -1)
				continue;
			tempLists.Add(value);
			GameGlobal.AllMachineIndexs.Add(Hero.playerData.MachineDataList.IndexOf(value));
		}
		AllMachineDatas.Clear();
		AllMachineDatas.AddRange(tempLists);
		GameGlobal.curSelectIndex = GameGlobal.AllMachineDatas.IndexOf(Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex]);
		
	}
	
	public static void UpdatePhaseUpInfo()
	{
		// PhaseMachine must exist in the scene. isFirst is set before UpdatePhaseInfo runs. The
		// arrows compare curSelectIndex with AllMachineIndexs, so UpdateAllMachineIndexs must have
		// kept both current, and neither arrow shows with one machine.
		PhaseMachine curObj = GameObject.FindObjectOfType<PhaseMachine>();
		curObj.curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
		GameGlobal.IsPhaseUpItem = false;
		curObj.isFirst = true;
		curObj.UpdatePhaseInfo();
		UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex,true);
		curObj.LeftMark.SetActive(false);
		curObj.RightMark.SetActive(false);
		if(GameGlobal.AllMachineIndexs.Count > 1)
		{
			if(GameGlobal.curSelectIndex < GameGlobal.AllMachineIndexs.Count - 1)
				curObj.RightMark.SetActive(true);
			if(GameGlobal.curSelectIndex > 0)
				curObj.LeftMark.SetActive(true);
		}
	}

	public static void UpdateLevelUpInfo()
	{
		UI_PlayerPhaseUp curUI = GameObject.FindObjectOfType<UI_PlayerPhaseUp>();
		// Machine index 0 gets the breach-up panel and UpdateBreachUp, while every other index
		// gets the level-up panel and UpdateLevelUpInfo. The arrow rule matches UpdatePhaseUpInfo.
		if(GameGlobal.SelectMachineIndex == 0)
		{
			curUI.UILevelUp.SetActive(false);
			curUI.UIBreachUp.SetActive(true);
		} else
		{
			curUI.UILevelUp.SetActive(true);
			curUI.UIBreachUp.SetActive(false);
		}

		PhaseMachine curObj = GameObject.FindObjectOfType<PhaseMachine>();
		curObj.curMachineData = Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
		GameGlobal.IsPhaseUpItem = false;
		if(GameGlobal.SelectMachineIndex == 0)
		{
			curObj.UpdateBreachUp();
		} else
			curObj.UpdateLevelUpInfo();
		UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex,true);
		curObj.LeftMark.SetActive(false);
		curObj.RightMark.SetActive(false);
		if(GameGlobal.AllMachineIndexs.Count > 1)
		{
			if(GameGlobal.curSelectIndex < GameGlobal.AllMachineIndexs.Count - 1)
				curObj.RightMark.SetActive(true);
			if(GameGlobal.curSelectIndex > 0)
				curObj.LeftMark.SetActive(true);
		}
	}
	
	/// <summary>
	/// Updates the add point U.
	/// </summary>
	public static void UpdateAddPointUI()
	{
		UI_AddPoint curObj = GameObject.FindObjectOfType<UI_AddPoint>();
		// OnEnable is called directly to refresh the panel without toggling the object. The arrows
		// follow the same rule as the phase-up view.
		curObj.OnEnable();
		UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex,true);
		curObj.LeftMark.SetActive(false);
		curObj.RightMark.SetActive(false);
		if(GameGlobal.AllMachineIndexs.Count > 1)
		{
			if(GameGlobal.curSelectIndex < GameGlobal.AllMachineIndexs.Count - 1)
				curObj.RightMark.SetActive(true);
			if(GameGlobal.curSelectIndex > 0)
				curObj.LeftMark.SetActive(true);
		}
	}

}
