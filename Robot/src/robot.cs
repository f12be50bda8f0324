/*
 * Serializable player-state records built on IData: achievement and battle counters, card and
 * machine data, furnace (stove) and mine (ore) data, mine selection, ranking and skill entries.
 * Machine getters combine instance fields such as Level, trained stats and EquipBag slots with
 * definition tables looked up by ID in MachineParser, FettersParser, ItemParser and ExpParser, and
 * they return 0, null or "" when a definition is missing. Ore income adds up the per-stove amounts
 * from StoveData, using machines placed in the third team. The time rules compare stored DateTime
 * fields with DateTime.Now, and each ToLocalTime method converts its stored times with
 * DateTime.ToLocalTime.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Common;

namespace Robot
{
	#region Achievement // 成就

	[Serializable]
	public class AchievementData : IData
	{
		public void ToLocalTime()
		{
			// Returns a converted value, so the result must be assigned back to the field.
			GetRewardsTime = GetRewardsTime.ToLocalTime();
		}
		/// <summary>
		/// Achievement definition ID; ClearEveryDay looks it up in
		/// AchievementParser.AchievementInfos.
		/// </summary>
		public int				_id = 0;
		public DateTime			GetRewardsTime = DateTime.Now;
	}

	[Serializable]
	public class AchievementBaseInfo : IData
	{
		// 增加累积次数
		public void AddBattleNum(int BattleID, int AddNum)
		{
			// The first call for an ID stores AddNum, and later calls add to it; for example,
			// adding 2 and then 3 leaves 5.
			if (!BattleList_EveryDay.ContainsKey(BattleID))
				BattleList_EveryDay[BattleID] = AddNum;
			else
				BattleList_EveryDay[BattleID] = BattleList_EveryDay[BattleID] + AddNum;
		}

		public void AddShopItemNum(int ItemDefID)
		{
			// Counts one purchase per call, keyed by item definition ID.
			if (!ShopList_EveryDay.ContainsKey(ItemDefID))
				ShopList_EveryDay[ItemDefID] = 1;
			else
				ShopList_EveryDay[ItemDefID] = ShopList_EveryDay[ItemDefID] + 1;
		}

		public void ToLocalTime()
		{
			// Converts each achievement entry before LastTime, so every stored time in this object
			// ends up in local time.
			foreach (AchievementData curData in AchievementList)
				curData.ToLocalTime();

			LastTime = LastTime.ToLocalTime();
		}

		/// <summary>
		/// 检查并且清空每日数据
		/// </summary>
		public void TestClearEveryDay()
		{
			// Compares only the day of the month. LastTime on the 5th and now on the 6th triggers
			// a clear, while two times with the same day number leave the data untouched. LastTime
			// is updated before clearing.
			DateTime NowTime = DateTime.Now;
			if (NowTime.Day == LastTime.Day)
				return;

			LastTime = NowTime;
			ClearEveryDay();
		}

		/// <summary>
		/// 清空每日数据
		/// </summary>
		public void ClearEveryDay()
		{
			// Zeroes the daily counters but keeps the array length of 126; AchievementNum, the
			// cumulative counter, is left alone.
			Array.Clear(AchievementNum_EveryDay, 0, AchievementNum_EveryDay.Length);
			// 只清空奖励信息，成就完成次数信息不能清空
			for (int i = AchievementList.Count - 1; i >= 0; --i)
			{
				// The loop walks backwards so that RemoveAt(i) does not shift entries that have
				// not been visited yet.
				AchievementData data = AchievementList[i];
				// 没有该成就数据
				if (!AchievementParser.AchievementInfos.ContainsKey(data._id))
					continue;

				// Entries whose ID has no definition were kept by the check above; only
				// definitions of type EveryDay are removed.
				var curDef = AchievementParser.AchievementInfos[data._id];
				if (curDef.achievementType != AchievementType.EveryDay)
					continue;

				AchievementList.RemoveAt(i);
			}

			BattleList_EveryDay.Clear();
			ShopList_EveryDay.Clear();
		}

		/// <summary>
		/// Both counter arrays have a fixed length of 126, so any index used with them must stay
		/// below 126.
		/// </summary>
		public int[]								AchievementNum = new int[126];
		public int[]								AchievementNum_EveryDay = new int[126];
		public List<AchievementData>				AchievementList = new List<AchievementData>();
		public Dictionary<int, int>					BattleList_EveryDay = new Dictionary<int, int>();
		public Dictionary<int, int>					ShopList_EveryDay = new Dictionary<int, int>();
		public DateTime								LastTime = DateTime.Now;
	}

	#endregion

	#region BattleData // 战斗数据

	[Serializable]
	public class BattleData : IData
	{
		public void Reset()
		{
			// Clears only the testing counters; CanAttackBattleIDList and BattleList keep their
			// contents.
			BattleTestingDay = 0;
			BattleTestingNum = 0;
		}

		public int							BattleTestingDay = 0;
		public int							BattleTestingNum = 0;
		public List<int>					CanAttackBattleIDList = new List<int>();
		public Dictionary<int, int>			BattleList = new Dictionary<int, int>();
	}

	#endregion

	#region MachineData // 机兵管理器

	#region CardPlayData // 卡牌类型数据

	// 卡牌数据
	[Serializable]
	public class CardPlayData : IData
	{
		public void Copy(CardPlayData curCardPlayData)
		{
			// Copies all seven fields of the source, so the source must not be null.
			CardType = curCardPlayData.CardType;
			CoolDownTime = curCardPlayData.CoolDownTime;
			CostMoney_1 = curCardPlayData.CostMoney_1;
			CostMoney_2 = curCardPlayData.CostMoney_2;
			CostMoney_3 = curCardPlayData.CostMoney_3;
			CostMoney_4 = curCardPlayData.CostMoney_4;
			ObjRandomNum = curCardPlayData.ObjRandomNum;
		}

		public CardPlayType					CardType = CardPlayType.CardPlayType_Null;
		public int							CoolDownTime = 0;
		public int							CostMoney_1 = 0;
		public int							CostMoney_2 = 0;
		public int							CostMoney_3 = 0;
		public int							CostMoney_4 = 0;
		public int							ObjRandomNum = 0;
	}

	[Serializable]
	public class CardPlayData_Finish : IData
	{
		/// <summary>
		/// Pairs the card that was played with the machine data it produced; both start as fresh
		/// default objects.
		/// </summary>
		public CardPlayData					curCardPlayData = new CardPlayData();
		public MachineData					newMachineData = new MachineData();
	}
	#endregion CardPlayData

	#region MachineData // 机兵类型数据

	// 机兵数据
	[Serializable]
	public class MachineData : IData
	{
		/// <summary>
		/// 复制非配置部分
		/// </summary>
		public void Copy(MachineData curMachineData)
		{
			// Copies identity, growth, trained stats, counters and both bags. BreachUpLevel,
			// BreachUpNum and PassiveSkillID_List are not copied.
			_id = curMachineData._id;
			MachineDefID = curMachineData.MachineDefID;
			name = curMachineData.name;
			PhaseUpNum = curMachineData.PhaseUpNum;
			Level = curMachineData.Level;
			Exp = curMachineData.Exp;
			Life = curMachineData.Life;
			Def = curMachineData.Def;
			DefMagic = curMachineData.DefMagic;
			Speed = curMachineData.Speed;
			Attack = curMachineData.Attack;
			KillNum = curMachineData.KillNum;
			DeadNum = curMachineData.DeadNum;
			EquipBag = curMachineData.EquipBag;
			SkillBag = curMachineData.SkillBag;
		}

		/// <summary>
		/// 复制道具栏
		/// </summary>
		public void CopyItem(MachineData curMachineData)
		{
			EquipBag = curMachineData.EquipBag;
		}

		/// <summary>
		/// 获得指定羁绊
		/// </summary>
		public FettersDef GetFetters(TeamManagerData teamManager, int FetterIndex)
		{
			// A fetter is returned only if the machine definition exists, FetterIndex is within
			// FettersArray, and the fetter ID exists in FettersParser. Otherwise the result is
			// null.
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return null;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			if (FetterIndex >= curMachineDef.FettersArray.Length)
				return null;

			// 获取羁绊Def
			int FettersDefID = curMachineDef.FettersArray[FetterIndex];
			if (!FettersParser.FettersDefInfos.ContainsKey(FettersDefID))
				return null;

			// 生效
			var curFettersDef = FettersParser.FettersDefInfos[FettersDefID];

			// 是否可以激活羁绊[当前仅支持一次指定的规则]
			bool CanFetter = true;
			// Every limit machine ID that has a definition must appear in
			// teamManager.MachineDefID_List. IDs without a definition are skipped and do not block
			// the fetter.
			int[] LimitMachine = curFettersDef.LimitMachine;
			for (int i = 0; i < LimitMachine.Length; ++i)
			{
				int machineDefID = LimitMachine[i];

				if (!MachineParser.MachineDefInfos.ContainsKey(machineDefID))
					continue;

				if(!teamManager.MachineDefID_List.Contains(machineDefID))
					CanFetter = false;
			}

			// 羁绊装备是否符合要求
			if (curFettersDef.LimitItemDefID != 0)
			{
				// An item limit that is set but has no item definition makes the fetter
				// unavailable; otherwise EquipBag.IsHave decides CanFetter.
				if (!ItemParser.ItemDefInfos.ContainsKey(curFettersDef.LimitItemDefID))
					return null;

				CanFetter = EquipBag.IsHave(curFettersDef.LimitItemDefID);
			}

			if (CanFetter)
				return curFettersDef;

			return null;
		}

		/// <summary>
		/// 技能羁绊加成属性
		/// </summary>
		public int AddFettersValue(TeamManagerData teamManager, int iValue, FettersAttributeType type)
		{
			// Applies each active fetter of the requested type in turn, so multipliers compound.
			// With AddRate 1200 and then 1100, a value of 500 becomes 600 and then 660, truncated
			// to an integer after each step.
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			for (int i = 0; i < curMachineDef.FettersArray.Length; ++i)
			{
				// 继续找
				if (curMachineDef.FettersArray[i] == 0)
					continue;

				// 该羁绊是否满足条件
				var checkFetters = GetFetters(teamManager, i);
				if (checkFetters == null)
					continue;

				if (checkFetters.type != type)
					continue;

				// AddRate is in thousandths: 1000 leaves the value unchanged, 1500 multiplies it
				// by 1.5, and values below 1000 reduce it.
				iValue = (int)(iValue * (checkFetters.AddRate / 1000f));
			}

			return iValue;
		}

		#region GetAttribute // 获取属性值
		/// <summary>
		/// 获取攻击
		/// </summary>
		public int GetAttack(TeamManagerData teamManager)
		{
			// The stat is built in a fixed order: definition base plus growth, then flat bonuses
			// from slots 0, 1, 3 and 4, then slot 2 as a percentage multiplier, then fetters, then
			// slot 5, the trained Attack, and phase-ups. Example: Attack 100, Attack_Add 10, Level
			// 5 gives 150; slot bonuses of 50 give 200; slot 2 at 20 gives 240; a 1100 fetter
			// gives 264; slot 5 at 10 gives 274; trained 5 gives 279; PhaseUpNum 1 adds 200, for
			// 479.
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			int iValue = (int)(curMachineDef.Attack_Add * Level + curMachineDef.Attack);
			// 装备加成
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetAttack();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetAttack();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetAttack();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetAttack();
			if (EquipBag.items[2] != null)
				iValue = (int)(iValue * Math.Max(1f, EquipBag.items[2].GetAttack() / 100f + 1f));
			// 羁绊加成
			iValue = AddFettersValue(teamManager, iValue, FettersAttributeType.FettersType_Attack);
			// 宝箱加成
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetAttack();
			iValue += Attack;
			// Each phase-up adds twice the definition's base Attack, without level growth.
			iValue += (int)(curMachineDef.Attack * PhaseUpNum * 2f);

			return iValue;
		}

		/// <summary>
		/// 获取防御
		/// </summary>
		public int GetDef(TeamManagerData teamManager)
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Follows the same order as GetAttack, using the Def values of the definition and
			// equipment.
			int iValue = (int)(curMachineDef.Def_Add * Level + curMachineDef.Def);
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetDef();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetDef();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetDef();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetDef();
			if (EquipBag.items[2] != null)
				iValue = (int)(iValue * Math.Max(1f, EquipBag.items[2].GetDef() / 100f + 1f));
			iValue = AddFettersValue(teamManager, iValue, FettersAttributeType.FettersType_Def);
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetDef();
			iValue += Def;
			iValue += (int)(curMachineDef.Def * PhaseUpNum * 2f);

			return iValue;
		}

		/// <summary>
		/// 获取魔防
		/// </summary>
		public int GetDefMagic(TeamManagerData teamManager)
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Follows the same order as GetAttack, using the DefMagic values of the definition and
			// equipment.
			int iValue = (int)(curMachineDef.DefMagic_Add * Level + curMachineDef.DefMagic);
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetDefMagic();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetDefMagic();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetDefMagic();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetDefMagic();
			if (EquipBag.items[2] != null)
				iValue = (int)(iValue * Math.Max(1f, EquipBag.items[2].GetDefMagic() / 100f + 1f));
			iValue = AddFettersValue(teamManager, iValue, FettersAttributeType.FettersType_Def);
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetDefMagic();
			iValue += DefMagic;
			iValue += (int)(curMachineDef.DefMagic * PhaseUpNum * 2f);

			return iValue;
		}

		/// <summary>
		/// 获取生命
		/// </summary>
		public int GetLife(TeamManagerData teamManager)
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Follows the same order as GetAttack, using the Life values of the definition and
			// equipment.
			int iValue = (int)(curMachineDef.Life_Add * Level + curMachineDef.Life);
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetLife();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetLife();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetLife();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetLife();
			if (EquipBag.items[2] != null)
				iValue = (int)(iValue * Math.Max(1f, EquipBag.items[2].GetLife() / 100f + 1f));
			iValue = AddFettersValue(teamManager, iValue, FettersAttributeType.FettersType_HP);
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetLife();
			iValue += Life;
			iValue += (int)(curMachineDef.Life * PhaseUpNum * 2f);

			return iValue;
		}

		/// <summary>
		/// 物理闪避增强
		/// </summary>
		public int GetAttackRate()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// A flat sum of the definition value and the item values in slots 0, 1, 3, 4 and 5;
			// slot 2 is not included, and neither level nor fetters play a part.
			int iValue = curMachineDef.AttackRate;
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetAttackRate();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetAttackRate();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetAttackRate();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetAttackRate();
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetAttackRate();

			return iValue;
		}

		/// <summary>
		/// 技能闪避增强
		/// </summary>
		public int GetDodgeRate()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// A flat sum of the definition value and slots 0, 1, 3, 4 and 5, in the same way as
			// GetAttackRate.
			int iValue = curMachineDef.DodgeRate;
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetDodgeRate();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetDodgeRate();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetDodgeRate();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetDodgeRate();
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetDodgeRate();

			return iValue;
		}

		/// <summary>
		/// 物理暴击增强
		/// </summary>
		public int GetCriticalRate()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// A flat sum of the definition value and slots 0, 1, 3, 4 and 5.
			int iValue = curMachineDef.CriticalRate;
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetCriticalRate();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetCriticalRate();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetCriticalRate();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetCriticalRate();
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetCriticalRate();

			return iValue;
		}

		/// <summary>
		/// 技能暴击增强
		/// </summary>
		public int GetCriticalNotRate()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// A flat sum of the definition value and slots 0, 1, 3, 4 and 5.
			int iValue = curMachineDef.CriticalNotRate;
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].GetCriticalNotRate();
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].GetCriticalNotRate();
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].GetCriticalNotRate();
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].GetCriticalNotRate();
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetCriticalNotRate();

			return iValue;
		}

		/// <summary>
		/// 获取速度
		/// </summary>
		public int GetSpeed()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Speed uses level growth, the slot 5 item and the trained Speed only; other slots and
			// phase-ups are not counted.
			int iValue = (int)(curMachineDef.Speed_Add * Level + curMachineDef.Speed);
			if (EquipBag.items[5] != null)
				iValue += EquipBag.items[5].GetSpeed();
			iValue += Speed;

			return iValue;
		}

		/// <summary>
		/// 获取暴击倍率
		/// </summary>
		public int GetCriticalDamage()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Starts from the same base as GetAttack (growth times Level plus base Attack) and
			// adds element 4 of each equipped item's SmeltUpNum in slots 0, 1, 3 and 4.
			int iValue = (int)(curMachineDef.Attack_Add * Level + curMachineDef.Attack);
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].SmeltUpNum[4];
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].SmeltUpNum[4];
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].SmeltUpNum[4];
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].SmeltUpNum[4];

			return iValue;
		}

		/// <summary>
		/// 获取技能暴击位移
		/// </summary>
		public int GetCriticalNotDamage()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

			// Same base as GetCriticalDamage, but adds element 5 of SmeltUpNum from the same four
			// slots.
			int iValue = (int)(curMachineDef.Attack_Add * Level + curMachineDef.Attack);
			if (EquipBag.items[0] != null)
				iValue += EquipBag.items[0].SmeltUpNum[5];
			if (EquipBag.items[1] != null)
				iValue += EquipBag.items[1].SmeltUpNum[5];
			if (EquipBag.items[3] != null)
				iValue += EquipBag.items[3].SmeltUpNum[5];
			if (EquipBag.items[4] != null)
				iValue += EquipBag.items[4].SmeltUpNum[5];

			return iValue;
		}

		/// <summary>
		/// 获取战力值
		/// </summary>
		public int GetAttackPower(TeamManagerData teamManager)
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			// The definition's itemLevel picks the weight for the DefMagic term only. Levels 1 to
			// 3 use 0.8, level 5 uses 1.25 and level 6 uses 1.55; level 4 and any other value keep
			// 1.0.
			float fLevel = 1.0f;
			switch (curMachineDef.itemLevel)
			{
				case ItemLevel.ItemLevel_1:
				case ItemLevel.ItemLevel_2:
				case ItemLevel.ItemLevel_3:
					fLevel = 0.8f;
					break;
				case ItemLevel.ItemLevel_4:
					fLevel = 1.0f;
					break;
				case ItemLevel.ItemLevel_5:
					fLevel = 1.25f;
					break;
				case ItemLevel.ItemLevel_6:
					fLevel = 1.55f;
					break;
			}

			// A weighted sum of six stats, scaled by the definition's RoleRate and truncated. This
			// calls every attribute getter, including the fetter checks, so it costs more than the
			// individual getters.
			int iValue = (int)((GetLife(teamManager) * 0.15f 
				+ GetAttack(teamManager) * 2.55f
				+ GetDef(teamManager) * 0.95f
				+ GetDefMagic(teamManager) * 1.12f * fLevel
				+ GetCriticalDamage() * 2.0f
				+ GetCriticalNotDamage() * 1.20f) * curMachineDef.RoleRate);

			return iValue;
		}

		/// <summary>
		/// 获取名字
		/// </summary>
		public string GetName()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return "";

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			// Prefixes the name with a bracketed hex colour tag chosen by itemLevel; a level not
			// listed leaves the name without a prefix.
			string Head = "";
			switch (curMachineDef.itemLevel)
			{
				case ItemLevel.NullType:
				case ItemLevel.ItemLevel_1:
					Head = "[ffffff]";
					break;
				case ItemLevel.ItemLevel_2:
					Head = "[00ea2c]";
					break;
				case ItemLevel.ItemLevel_3:
					Head = "[2a43ff]";
					break;
				case ItemLevel.ItemLevel_4:
					Head = "[fc45ff]";
					break;
				case ItemLevel.ItemLevel_5:
					Head = "[fff600]";
					break;
				case ItemLevel.ItemLevel_6:
					Head = "[ff9000]";
					break;
			}

			return Head + name;
		}

		/// <summary>
		/// 获取突破上限
		/// </summary>
		public int GetBreachUpMaxNum()
		{
			// Breach levels 0 to 3 map to 10, 210, 800 and 1500, and any other level maps to 0.
			switch (BreachUpLevel)
			{
				case 0:
					return 10;
				case 1:
					return 210;
				case 2:
					return 800;
				case 3:
					return 1500;
				default:
					return 0;
			}
		}
		#endregion

		/// <summary>
		/// 领悟突破
		/// </summary>
		public void UnderstandBreachUp()
		{
			// Each call adds 5 to BreachUpNum and raises the trained stats by one point, or two
			// for Life. There is no check against GetBreachUpMaxNum here.
			BreachUpNum += 5;
			Def += 1;
			DefMagic += 1;
			Attack += 1;
			Life += 2;
		}

		/// <summary>
		/// 突破
		/// </summary>
		public void BreachUp()
		{
			// Raises the level and resets the accumulated breach value to 0. Callers are expected
			// to check the value against the limit first, because this method does not.
			BreachUpLevel += 1;
			BreachUpNum = 0;
		}

		/// <summary>
		/// 制定强化心得
		/// </summary>
		public void AddPoint(int ItemDefID, int ItemNum)
		{
			// -1 means no item and returns at once; item IDs outside the five handled below are
			// ignored without error.
			if (ItemDefID == -1)
				return;

			switch (ItemDefID)
			{
				case 3003:
					Life += ItemNum;
					break;
				case 3001:
					Def += ItemNum;
					break;
				case 3002:
					DefMagic += ItemNum;
					break;
				case 3004:
					Speed += ItemNum;
					break;
				case 3000:
					Attack += ItemNum;
					break;
			}
		}

		/// <summary>
		/// 增加经验增加经验
		/// </summary>
		public void AddExp(int AddExp)
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return;

			MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			// Needs an ExpDefInfos entry for the current Level; without one, nothing is added, not
			// even to Exp.
			if (!ExpParser.ExpDefInfos.ContainsKey(Level))
				return;
			ExpDef curExpDef = ExpParser.ExpDefInfos[Level];
			Exp += AddExp;
			// Can level up several times in one call. Example: Level 1 with maxExp 100, Exp 30,
			// and 250 added gives 280. That becomes 180 at Level 2; with maxExp 150 at level 2, it
			// becomes 30 at Level 3.
			while (Exp >= curExpDef.maxExp)
			{
				Exp -= (int)curExpDef.maxExp;
				Level++;

				// When the new Level has no table entry, the method stops and keeps the leftover
				// Exp, which may be at or above the previous maxExp.
				if (!ExpParser.ExpDefInfos.ContainsKey(Level))
					return;

				curExpDef = ExpParser.ExpDefInfos[Level];
			}
		}

		/// <summary>
		/// 获取分析的钱
		/// </summary>
		public int GetAnalyzeMoney()
		{
			if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
				return 0;

			var curMachineDef = MachineParser.MachineDefInfos[MachineDefID];
			int iExpMoney = 0;
			// A level-1 machine adds nothing for experience; higher levels add their level number.
			if (Level != 1)
				iExpMoney = Level;

			// Example: PhaseUpNum 2, AnalyzeMoney 50 and Level 10 give 3 × 50 + 10 = 160.
			int iMoney = (PhaseUpNum + 1) * curMachineDef.AnalyzeMoney + iExpMoney;
			return iMoney;
		}

		/// <summary>
		/// 获取经验的道具个数
		/// </summary>
		public int GetAnalyzeExpItemNum()
		{
			int iUpExp = 0;
			int iItemNum = 0;

			// Adds up maxExp for every level below the current one, then the current Exp. A gap in
			// the table for any of those levels makes the result 0.
			for (int i = 1; i < Level; ++i)
			{
				if (!ExpParser.ExpDefInfos.ContainsKey(i))
					return 0;

				var curExpDef = ExpParser.ExpDefInfos[i];
				iUpExp += (int)curExpDef.maxExp;
			}

			iUpExp += Exp;
			// Integer division, one item per full 1000 experience. Example: maxExp 400 and 700 for
			// levels 1 and 2, Exp 150 at Level 3, gives 1250 and so 1 item.
			iItemNum = iUpExp / 1000;

			return iItemNum;
		}

		public int							_id = 0;
		public int							MachineDefID = 0;
		public string						name = "";
		public int							PhaseUpNum = 0;
		public int							Level = 1;
		public int							Exp = 0;
		public int							Life = 0;
		public int							Def = 0;
		public int							DefMagic = 0;
		public int							Speed = 0;
		public int							Attack = 0;
		public int							KillNum = 0;
		public int							DeadNum = 0;
		public int							BreachUpLevel = 0;			// 突破等级，每次突破都可以升一个等级[系统强加]
		public int							BreachUpNum = 0;			// 突破值，每次突破都需要消耗一定的突破值，大于0才能升级
		/// <summary>
		/// Equipment bag with six slots, indexed 0 to 5 by the attribute getters. Slot 2 acts as a
		/// percentage multiplier, and slot 5 is added after fetters.
		/// </summary>
		public BagDataConst_Item			EquipBag = new BagDataConst_Item(6);
		public BagData_Skill				SkillBag = new BagData_Skill();
		public List<int>					PassiveSkillID_List = new List<int>();
	}
	#endregion MachineData

	#region StoveData // 熔炉数据

	/// <summary>
	/// 熔炉数据
	/// </summary>
	[Serializable]
	public class StoveData : IData
	{
		/// <summary>
		/// 获取等级升级所需的钱
		/// </summary>
		public int GetLevelUpCostMoney()
		{
			// The price depends on moneyType and the current Level. TypeMoney_3 and TypeMoney_4
			// cost ten times TypeMoney_1; for example, Level 3 costs 700000 or 7000000. Levels
			// outside 1 to 9 cost 1000, and other money types return 0.
			int CastLife = 0;
			switch (moneyType)
			{
				case MoneyType.TypeMoney_1:
					switch (Level)
					{
						case 1:
							CastLife = 100000;
							break;
						case 2:
							CastLife = 400000;
							break;
						case 3:
							CastLife = 700000;
							break;
						case 4:
							CastLife = 1000000;
							break;
						case 5:
							CastLife = 1300000;
							break;
						case 6:
							CastLife = 1600000;
							break;
						case 7:
							CastLife = 1900000;
							break;
						case 8:
							CastLife = 2200000;
							break;
						case 9:
							CastLife = 2500000;
							break;
						default:
							CastLife = 1000;
							break;
					}
					break;
				case MoneyType.TypeMoney_3:
				case MoneyType.TypeMoney_4:
					switch (Level)
					{
						case 1:
							CastLife = 1000000;
							break;
						case 2:
							CastLife = 4000000;
							break;
						case 3:
							CastLife = 7000000;
							break;
						case 4:
							CastLife = 10000000;
							break;
						case 5:
							CastLife = 13000000;
							break;
						case 6:
							CastLife = 16000000;
							break;
						case 7:
							CastLife = 19000000;
							break;
						case 8:
							CastLife = 22000000;
							break;
						case 9:
							CastLife = 25000000;
							break;
						default:
							CastLife = 1000;
							break;
					}
					break;
			}

			return CastLife;
		}

		/// <summary>
		/// 获取分钟时长
		/// </summary>
		public int GetRewardNum(DateTime ResetTime, int MachineLevel)
		{
			DateTime NowTime = DateTime.Now;
			// TimeSpan since ResetTime; both counts are truncated to whole minutes or hours.
			TimeSpan NeedTime = DateTime.Now - ResetTime;
			int NeedMinute = (int)NeedTime.TotalMinutes;
			int NeedHour = (int)NeedTime.TotalHours;
			int AddValue = 0;
			switch (moneyType)
			{
				case MoneyType.TypeMoney_1:
					switch (Level)
					{
						case 1:
							// TypeMoney_1 pays per whole minute. Example: Level 2 with 90 minutes
							// elapsed gives 30 × 90 = 2700.
							AddValue = 20 * NeedMinute;
							break;
						case 2:
							AddValue = 30 * NeedMinute;
							break;
						case 3:
							AddValue = 40 * NeedMinute;
							break;
						case 4:
							AddValue = 50 * NeedMinute;
							break;
						case 5:
							AddValue = 60 * NeedMinute;
							break;
						case 6:
							AddValue = 70 * NeedMinute;
							break;
						case 7:
							AddValue = 80 * NeedMinute;
							break;
						case 8:
							AddValue = 90 * NeedMinute;
							break;
						case 9:
							AddValue = 100 * NeedMinute;
							break;
						case 10:
							AddValue = 110 * NeedMinute;
							break;
						default:
							AddValue = 1;
							break;
					}
					break;
				case MoneyType.TypeMoney_3:
				case MoneyType.TypeMoney_4:
					switch (Level)
					{
						case 1:
							// TypeMoney_3 and TypeMoney_4 pay per whole hour. Example: Level 3
							// with 5.5 hours elapsed counts 5 hours and gives 50.
							AddValue = 2 * NeedHour;
							break;
						case 2:
							AddValue = 4 * NeedHour;
							break;
						case 3:
							AddValue = 10 * NeedHour;
							break;
						case 4:
							AddValue = 16 * NeedHour;
							break;
						case 5:
							AddValue = 22 * NeedHour;
							break;
						case 6:
							AddValue = 28 * NeedHour;
							break;
						case 7:
							AddValue = 34 * NeedHour;
							break;
						case 8:
							AddValue = 40 * NeedHour;
							break;
						case 9:
							AddValue = 46 * NeedHour;
							break;
						case 10:
							AddValue = 52 * NeedHour;
							break;
						// Levels outside 1 to 10 yield a flat 1, and money types other than the
						// three handled yield 0.
						default:
							AddValue = 1;
							break;
					}
					break;
			}

			return AddValue;
		}

		/// <summary>
		/// Selects both the cost table and the reward table, and indexes the money arrays in
		/// OreData.LevelUp.
		/// </summary>
		public MoneyType					moneyType = MoneyType.NullType;
		public int							Level = 1;
	}
	#endregion StoveData

	#region OreData // 矿山数据

	/// <summary>
	/// 矿山数据
	/// </summary>
	[Serializable]
	public class OreData : IData
	{
		/// <summary>
		/// 熔炉第N级的升级
		/// </summary>
		public bool LevelUp(int[] MyMoney, int StoveIndex, int[] CostMoney)
		{
			
			// Only the upper bound of StoveIndex is checked here, so callers must pass an index of
			// 0 or more.
			if (StoveIndex >= StoveDataList.Count)
				return false;
			var curStoveData = StoveDataList[StoveIndex];

			if (curStoveData.Level >= GlobalDefine.StoveMaxLevel)
				return false;

			int NeedMoney = curStoveData.GetLevelUpCostMoney();
			// MyMoney and CostMoney are indexed by the integer value of the stove's money type, so
			// both arrays must be long enough for that value.
			if (MyMoney[(int)curStoveData.moneyType] < NeedMoney)
				return false;

			// MyMoney is not changed. The cost is written as a negative amount into CostMoney for
			// the caller to apply, and other CostMoney entries are left as they were.
			CostMoney[(int)curStoveData.moneyType] = -NeedMoney;
			curStoveData.Level += 1;

			return true;;
		}

		/// <summary>
		/// 可以领取**把金钥匙
		/// </summary>
		public bool CanGet()
		{
			DateTime NowTime = DateTime.Now;
			TimeSpan NeedTime = DateTime.Now - ResetTime;
			// Despite its name, NeedSecond holds whole minutes; collection is allowed once 60
			// minutes have passed since ResetTime.
			int NeedSecond = (int)NeedTime.TotalMinutes;
			if (NeedSecond < 60)
				return false;
			
			return true;
		}

		/// <summary>
		/// 是否可以掠夺
		/// </summary>
		public bool CanSnatch()
		{
			DateTime NowTime = DateTime.Now;
			TimeSpan NeedTime = NowTime - ResetTime;
			// Whole minutes since ResetTime; fewer than 2 blocks snatching.
			int NeedSecond = (int)NeedTime.TotalMinutes;
			if (NeedSecond < 2)
			{
				return false;
			}

			if (ProtectedTimeNum > 0)
			{
				TimeSpan ProtectedTime = NowTime - ProtectedBeginTime;
				// Protection is counted in whole hours, so a protection of 8 that began 7.9 hours
				// ago counts 7 and still blocks. A ProtectedTimeNum of 0 or less disables the
				// check.
				int NeedProtectedSecond = (int)ProtectedTime.TotalHours;
				if (NeedProtectedSecond < ProtectedTimeNum)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 获取可掠夺的钱
		/// </summary>
		public int GetSnatchMoney(MoneyType moneyType, TeamManagerData teamManager, List<MachineData> MachineDataList)
		{
			int iBaseMoney = GetAddMoney(moneyType, teamManager, MachineDataList);
			// One fifth of the accumulated amount, truncated; 1000 gives 200.
			return (int)(iBaseMoney * 0.2f);
		}

		/// <summary>
		/// 获取累计产出的钱
		/// </summary>
		public int GetAddMoney(MoneyType moneyType, TeamManagerData teamManager, List<MachineData> MachineDataList)
		{
			int AddValue = 0;

			// Output depends on the third team (index 2); with fewer than three teams, the method
			// returns 0, including any snatched money.
			if (teamManager.TeamDataList.Count < 3)
				return AddValue;

			TeamData curTeamDataList = teamManager.TeamDataList[2];
			// Stove i is paired with position i of the third team. A position whose MachineIndex
			// is out of range skips that stove's output entirely, while a stove with no matching
			// position still produces, with machine level 0.
			for (int i = 0; i < StoveDataList.Count; ++i)
			{
				var curStoveData = StoveDataList[i];
				if (moneyType != curStoveData.moneyType)
					continue;

				int iMachineLevel = 0;
				if (i < curTeamDataList.TeamPosList.Count)
				{
					TeamPos curTeamPos = curTeamDataList.TeamPosList[i];
					if (curTeamPos.MachineIndex >= MachineDataList.Count)
						continue;

					var curMachineData = MachineDataList[curTeamPos.MachineIndex];
					iMachineLevel = curMachineData.Level;
				}

				AddValue += curStoveData.GetRewardNum(ResetTime, iMachineLevel);
			}

			// Snatched money stored for the type is added on top of the stove output; other money
			// types add nothing.
			switch (moneyType)
			{
				case MoneyType.TypeMoney_1:
					AddValue += SnatchMoney_1;
					break;
				case MoneyType.TypeMoney_3:
					AddValue += SnatchMoney_3;
					break;
				case MoneyType.TypeMoney_4:
					AddValue += SnatchMoney_4;
					break;
			}

			return AddValue;
		}

		/// <summary>
		/// 设置免战保护
		/// </summary>
		public void OpenProtected(int TimeNum)
		{
			// Starts the protection window now; CanSnatch measures its length in hours from this
			// time.
			ProtectedBeginTime = DateTime.Now;
			ProtectedTimeNum = TimeNum;
		}

		public void ToLocalTime()
		{
			ResetTime = ResetTime.ToLocalTime();
			ProtectedBeginTime = ProtectedBeginTime.ToLocalTime();
			ProtectedCooldownBeginTime = ProtectedCooldownBeginTime.ToLocalTime();
		}

		/// <summary>
		/// Extra amounts per money type, added to the output by GetAddMoney.
		/// </summary>
		public int							SnatchMoney_1 = 0;
		public int							SnatchMoney_3 = 0;
		public int							SnatchMoney_4 = 0;
		public DateTime						ResetTime = DateTime.Now;			// 重置收取时间
		public DateTime						ProtectedBeginTime = DateTime.Now;	// 免战开始时间
		public int							ProtectedTimeNum = 0;				// 免战小时数量
		public DateTime						ProtectedCooldownBeginTime = DateTime.Now;// 使用机关进入免战的冷却时间

		/// <summary>
		/// The order matters: stove index i is matched to team position i in GetAddMoney and is
		/// addressed by index in LevelUp.
		/// </summary>
		public List<StoveData>				StoveDataList = new List<StoveData>();
	}
	#endregion OreData

	#region OreSelect // 选矿状态

	[Serializable]
	public class OreSelectData : IData
	{
		public int							SelectUserID = 0;
		public OreState						state = OreState.Type_Select;
		public DateTime						SelectTime = DateTime.Now;
	}
	#endregion OreSelect

	#region RankingData // 排行榜

	[Serializable]
	public class RankingData : IData
	{
		public int							ID = 0;
		public string						Name = "";
		public int							Level = 0;
		public int							AttackPower = 0;
		public int							MachineDefID = 0;
	}
	#endregion RankingData

	#region SkillData // 技能

	[Serializable]
	public class SkillData : IData
	{
		public int							DefId = 0;
	}
	#endregion SkillData
	#endregion Global
}
