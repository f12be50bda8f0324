/*
 * Fast-forwards a battle to its recorded outcome, loads character models from asset bundles into
 * scene anchors, switches to the login scene, opens the loader UI, checks whether a battle may be
 * entered and applies money changes. Several methods share one pattern: they build a path from
 * Application.persistentDataPath, a prefab name and ".assetbundle", instantiate the bundle's main
 * asset, then call Unload(false), which frees the bundle but keeps the spawned object. They read
 * and write shared static state such as FightResult, AttackPosList, EnterBattleID, EnterBattleType
 * and Hero.playerData, so that state must be filled before these are called.
 */
using System;
using System.Collections.Generic;
using Common;
using Robot;
using UnityEngine;

public static partial class GameGlobal
{
	/// <summary>
	/// Kind of battle being entered, stored in EnterBattleType; LoadLevelLogin sets it to Login.
	/// </summary>
	public enum BattleType
	{
		NULL,
		PVE,
		Testing,
		TestSkill,
		Login,
		PVP_OnLine,
		PVP_UnLine,
		PVP_Ore,
		Snatch,
		City,
		Guild,
		Cave,
		ChangePos
	}

	/// <summary>
	/// FightResult and AttackPosList must each already hold at least twelve entries, because both
	/// are indexed directly from 0 to 11.
	/// </summary>
	public static void SkipBattleResult()
	{
		for (int i = 0; i < 12; i++)
		{
			GameGlobal.FightResult[i] = GameGlobal.AttackPosList[i].GetComponent<SkipTestingData>().Hp;
		}
		// Positions 0–5 change only when their HP is at most zero. Positions 6 and up are rebuilt
		// with positive HP and killed otherwise.
		for (int j = 0; j < GameGlobal.FightResult.Count; j++)
		{
			// For example, j = 3 with HP 0 gets HP 0 and every death animation, while j = 3 with
			// HP 50 is left exactly as it is in the scene.
			if (j < 6)
			{
				GameObject myObj = GameGlobal.AttackPosList[j].GetComponent<CameraPos>().MyObj;
				if (GameGlobal.FightResult[j] <= 0)
				{
					if (myObj != null)
					{
						myObj.GetComponent<CharacterStatus>().HP = 0;
						myObj.GetComponent<CharacterStatus>().SetAnimation("Dead", true);
						myObj.GetComponent<CharacterStatus>().SetAnimation("JumpDead", true);
						myObj.GetComponent<CharacterStatus>().SetAnimation("FarAttackDead", true);
						myObj.GetComponent<CharacterStatus>().SetAnimation("AttackDead", true);
					}
				}
			}
			else if (GameGlobal.FightResult[j] > 0)
			{
				// Bars are numbered from zero for these positions, so j = 8 clears HpBar_2 and
				// RobotPos_8.
				Helper.DestroyChildren(GameObject.Find("HpBar_" + (j - 6)));
				Helper.DestroyChildren(GameObject.Find("RobotPos_" + j));
				Robot.MachineData curData = GameGlobal.AttackPosList[j].GetComponent<SkipTestingData>().curData;
				// This check comes after the old bar and model are destroyed, so an unknown
				// machine definition leaves that slot empty.
				if (!MachineParser.MachineDefInfos.ContainsKey(curData.MachineDefID))
				{
					continue;
				}
				string prefabName = MachineParser.MachineDefInfos[curData.MachineDefID].PrefabName;
				string path = Application.persistentDataPath + "/" + prefabName + ".assetbundle";
				AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
				GameObject gameObject2 = UnityEngine.Object.Instantiate(assetBundle.mainAsset) as GameObject;
				assetBundle.Unload(false);
				Helper.Bind(GameObject.Find("RobotPos_" + j).transform, gameObject2, false);
				// The rebuilt model starts with the HP recorded in FightResult, not with its
				// prefab default.
				gameObject2.GetComponent<CharacterStatus>().HP = GameGlobal.FightResult[j];
				GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "HpBar", typeof(GameObject))) as GameObject;
				GameObject gameObject4 = GameObject.Find("UI_Root");
				// If UI_Root is missing, the new bar is created but never bound or added to
				// HpBarList.
				if (gameObject4 != null)
				{
					Helper.Bind(gameObject4.transform, gameObject3, false);
					gameObject3.GetComponent<Hp_barContrl>().curMachine = gameObject2;
					GameGlobal.curUictrl.HpBarList.Add(gameObject3);
				}
			}
			else
			{
				// Reached only for positions 6 and up whose recorded HP is zero or less.
				GameObject myObj2 = GameGlobal.AttackPosList[j].GetComponent<CameraPos>().MyObj;
				if (!(myObj2 == null))
				{
					myObj2.GetComponent<CharacterStatus>().HP = 0;
					myObj2.GetComponent<CharacterStatus>().SetAnimation("Dead", true);
					myObj2.GetComponent<CharacterStatus>().SetAnimation("JumpDead", true);
					myObj2.GetComponent<CharacterStatus>().SetAnimation("FarAttackDead", true);
					myObj2.GetComponent<CharacterStatus>().SetAnimation("AttackDead", true);
				}
			}
		}
	}

	/// <summary>
	/// Whatever is already under RobotPos is destroyed before the new instance is bound there.
	/// </summary>
	public static void LoadDynamicModel(MachineDef curMachineDef, GameObject RobotPos)
	{
		string path = Application.persistentDataPath + "/" + curMachineDef.PrefabName + ".assetbundle";
		AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
		GameObject gameObject = UnityEngine.Object.Instantiate(assetBundle.mainAsset) as GameObject;
		assetBundle.Unload(false);
		Helper.DestroyChildren(RobotPos);
		Helper.Bind(RobotPos.transform, gameObject, false);
		GameGlobal.ChangeShaderValue(gameObject, 0.008f);
	}

	/// <summary>
	/// These flags are set before LoadLevel so that the login scene sees them when it starts.
	/// </summary>
	public static void LoadLevelLogin()
	{
		GameGlobal.BackToCreatRole = true;
		GameGlobal.ExhibitionTurn = 0;
		GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
		Application.LoadLevel("Login");
	}

	public static void LoadRoleInSkillBG(int MachineID)
	{
		// The panel is activated before the lookups below, because GameObject.Find only returns
		// active objects.
		UnityEngine.Object.FindObjectOfType<UiCtrl>().UI_MaxSkill.SetActive(true);
		GameObject gameObject = GameObject.Find("SkillBG");
		if (gameObject == null)
		{
			return;
		}
		if (!MachineParser.MachineDefInfos.ContainsKey(MachineID))
		{
			return;
		}
		MachineDef machineDef = MachineParser.MachineDefInfos[MachineID];
		// Any machine type other than People, Yao or Machine leaves the background icon unchanged.
		if (machineDef.machineType == MachineType.People)
		{
			GameGlobal.SetItemIcon(gameObject, "SkillBG_160");
		}
		else if (machineDef.machineType == MachineType.Yao)
		{
			GameGlobal.SetItemIcon(gameObject, "SkillBG_Cave");
		}
		else if (machineDef.machineType == MachineType.Machine)
		{
			GameGlobal.SetItemIcon(gameObject, "SkillBG_180");
		}
		GameObject uI_MaxSkill = UnityEngine.Object.FindObjectOfType<UiCtrl>().UI_MaxSkill;
		if (uI_MaxSkill == null)
		{
			return;
		}
		GameObject gameObject2 = null;
		if (machineDef.machineType == MachineType.People)
		{
			gameObject2 = (UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "SkillBgRenEffect", typeof(GameObject))) as GameObject);
		}
		else if (machineDef.machineType == MachineType.Yao)
		{
			gameObject2 = (UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "SkillBgYaoEffect", typeof(GameObject))) as GameObject);
		}
		else if (machineDef.machineType == MachineType.Machine)
		{
			gameObject2 = (UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "SkillBgEffect", typeof(GameObject))) as GameObject);
		}
		Helper.Bind(uI_MaxSkill.transform, gameObject2, false);
		string path = Application.persistentDataPath + "/" + machineDef.PrefabName + ".assetbundle";
		AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
		GameObject gameObject3 = UnityEngine.Object.Instantiate(assetBundle.mainAsset) as GameObject;
		assetBundle.Unload(false);
		GameObject gameObject4 = GameObject.Find("SkillRolePos");
		if (gameObject4 == null)
		{
			return;
		}
		// Turns off the death effect for this display copy of the model.
		gameObject3.GetComponent<CharacterStatus>().IsShowDeathEffect = false;
		Helper.DestroyChildren(gameObject4);
		Helper.Bind(gameObject4.transform, gameObject3, false);
		// The anchor's tween is played only after the model is bound, so the tween moves the new
		// model.
		gameObject4.GetComponent<TweenPosition>().Play();
	}

	/// <summary>
	/// Loader is told to check for downloads and that the scene has not changed yet. func is stored
	/// on the Loader for its own later use.
	/// </summary>
	public static void OpenLoader(ConfirmFunc func = null, bool IsHide = false)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Loader")) as GameObject;
		gameObject.name = "UI_Loader";
		Loader component = gameObject.GetComponent<Loader>();
		component.NeedCheckDownload = true;
		component.HaveChangeScene = false;
		component.func = func;
		gameObject.SetActive(true);
		if (IsHide)
		{
			GameObject.Find("Camer_Loader").SetActive(false);
		}
	}

	/// <summary>
	/// strTalk is used as the bundle name. The talk type is written to the first UI_TalkList found
	/// in the children.
	/// </summary>
	public static void CreateTalk(TalkItemType talkType, string strTalk)
	{
		string path = Application.persistentDataPath + "/" + strTalk + ".assetbundle";
		AssetBundle assetBundle = AssetBundle.CreateFromFile(path);
		GameObject gameObject = UnityEngine.Object.Instantiate(assetBundle.mainAsset) as GameObject;
		gameObject.GetComponentInChildren<UI_TalkList>().type = talkType;
		assetBundle.Unload(false);
	}

	/// <summary>
	/// Returns true only for the ten IDs 103000 through 103009.
	/// </summary>
	private static bool IsGuildBattle(int BattleID)
	{
		return BattleID == 103000 || BattleID == 103001 || BattleID == 103002 || BattleID == 103003 || BattleID == 103004 || BattleID == 103005 || BattleID == 103006 || BattleID == 103007 || BattleID == 103008 || BattleID == 103009;
	}

	/// <summary>
	/// The checks run in a fixed order, and the first one that fails shows its reminder and returns
	/// false. An unknown EnterBattleID returns false with no reminder.
	/// </summary>
	public static bool CanGoBattle()
	{
		if (!BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID))
		{
			return false;
		}
		BattleDef battleDef = BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];
		if (!Hero.playerData.InventoryBag.CanDoSomething())
		{
			GameGlobal.Remind("背包已满请速度清理");
			return false;
		}
		// A VIT of 2 fails and a VIT of 3 passes.
		if (Hero.playerData.VIT < 3)
		{
			GameGlobal.Remind("玩家体力不足");
			return false;
		}
		// Guild battle IDs skip the check that the battle is already in BattleList or unlocked.
		if (!GameGlobal.IsGuildBattle(GameGlobal.EnterBattleID) && !Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID) && !Hero.playerData.battleData.CanAttackBattleIDList.Contains(GameGlobal.EnterBattleID))
		{
			GameGlobal.Remind("此副本不能打");
			return false;
		}
		// A LimitAttackNum of 0 means no limit. With a limit of 3, a daily count of 3 blocks
		// entry, and a battle with no daily entry is allowed.
		if (battleDef.LimitAttackNum != 0 && Hero.playerData.MyAchevementInfo.BattleList_EveryDay.ContainsKey(GameGlobal.EnterBattleID) && Hero.playerData.MyAchevementInfo.BattleList_EveryDay[GameGlobal.EnterBattleID] >= battleDef.LimitAttackNum)
		{
			GameGlobal.Remind("副本次数已达到上限");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each amount in Money is added to the matching slot of playerData.Money, so Money must have
	/// at least as many entries. The copied list is also queued on UI_ItemGive, when one exists,
	/// for its update effect.
	/// </summary>
	public static void MoneyChange(int[] Money)
	{
		List<int> list = new List<int>();
		list.AddRange(Money);
		for (int i = 0; i < Hero.playerData.Money.Length; i++)
		{
			Hero.playerData.Money[i] += list[i];
		}
		UI_ItemGive uI_ItemGive = UnityEngine.Object.FindObjectOfType<UI_ItemGive>();
		if (uI_ItemGive != null)
		{
			uI_ItemGive.AllMoneyChange.Add(list);
			uI_ItemGive.StartUpdateItemEffect();
		}
	}

	/// <summary>
	/// Clearing MagicCDList resets every stored magic cooldown for the new round.
	/// </summary>
	public static void ResetBattleRound()
	{
		GameGlobal.MagicCDList.Clear();
	}

	/// <summary>
	/// Settings for one talent: its TalentType, rates and values, and the ability, attribute,
	/// target and skill it refers to.
	/// </summary>
	public struct TalentData
	{
		public GameGlobal.TalentType curTalentType;

		public int AttackRate;

		public float TalentValue_0;

		public float TalentValue_1;

		public AbilityType TalentAbilityType;

		public int AttributeCount;

		public AttributeType TalentAttributeType;

		public AbilityTargetType TalenTargetType;

		public int TalentSkill;
	}

	public struct TalentAttributeData
	{
		public int TalentAbilityValue;

		public int DamageValue;

		public int DamageRate;

		public int Count;
	}

	/// <summary>
	/// Kinds of talent, stored in TalentData.curTalentType.
	/// </summary>
	public enum TalentType
	{
		NULL,
		HP,
		AllDef,
		Dodge,
		Critical,
		AttackPower,
		AttackRate,
		CureUp,
		AddXianDamage,
		AddYaoDamage,
		AddRenDamage,
		SkillAttackTrigger,
		CriticalTrigger,
		FirstAttack,
		FinalAttack,
		FinalNotDamage,
		AttackTrigger,
		HpLessThenTrigger,
		HpMoreThenTrigger,
		KillTrigger,
		DodgeTrigger,
		ImmunityAll,
		JianShang_Trigger,
		Death_Trigger
	}
}
