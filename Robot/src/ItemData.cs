/*
 * Holds the data for a player's items and computes values from them. ItemData stores one item's
 * state and looks up its static definition by DefId in ItemParser.ItemDefInfos. From that
 * definition, its level-up and awakening counts, its smelt values and its inlaid gems, it derives
 * stats, upgrade and smelt checks, upgrade costs and breakdown rewards. Level-up checks and costs
 * also read ItemLevelUpParser.ItemLevelUpDefInfos, so both tables must be loaded first. If DefId
 * has no definition, the getters return 0 and the checks return false.
 */
namespace Robot
{
	using System;
	using System.Collections.Generic;
	using Common;
	
	//道具表数据结构
	[Serializable]
	public class ItemLevelUpDef:IData
	{
		public int CurLevel = 0;					//当前等级
		/// <summary>
		/// Five cost slots, one per upgrade level.
		/// </summary>
		public int[] CostMoney = new int[5];		//升级所需金币
	}
	
	//道具宝石栏数据结构
	[Serializable]
	public class ItemInlayDef:IData
	{
		public int GemItemID = 0;					//嵌入的ID
	}
	
	//道具数量结构
	[Serializable]
	public class ItemArrayDef:IData
	{
		public int ItemID = 0;						//道具ID
		public int ItemNum = 0;						//道具数量
	}
	
	//玩家拥有的一个道具
	[Serializable]
	public class ItemData:IData
	{
		public int _id = 0;
		public int DefId = 0;						//道具表ID
		public int CurStack = 1;					//当前叠加数量
		public int LevelUpNum = 1;					//强化等级
		public int PhaseUpNum = 0;					//觉醒等级
		/// <summary>
		/// Indices 0-3 add to attack, defence, magic defence and life. Indices 4 and 5 are only
		/// capped by GetSmeltUpLimitNum.
		/// </summary>
		public int[] SmeltUpNum = new int[6];		//洗练值，按SmeltUpType排列
		public List<int> InlayList = new List<int>();	//镶嵌的宝石ID
		
		//复制全部数据(数组和列表也复制一份)
		public void Copy(ItemData curItemData)
		{
			_id = curItemData._id;
			DefId = curItemData.DefId;
			CurStack = curItemData.CurStack;
			LevelUpNum = curItemData.LevelUpNum;
			PhaseUpNum = curItemData.PhaseUpNum;
			// The array and list are cloned so the two items never share them, and later edits to
			// one leave the other unchanged.
			SmeltUpNum = (int[])curItemData.SmeltUpNum.Clone();
			InlayList = new List<int>(curItemData.InlayList);
		}
		
		ItemDef FindDef()
		{
			ItemDef curDef = null;
			ItemParser.ItemDefInfos.TryGetValue(DefId, out curDef);
			return curDef;
		}
		
		//属性 = 基础 + 成长*强化等级 + 基础*2*觉醒等级(同机体) + 洗练值 + 所镶宝石的基础值
		int GetValue(Func<ItemDef, int> Base, Func<ItemDef, double> Add, int Smelt)
		{
			ItemDef curDef = FindDef();
			if (curDef == null)
				return 0;
			// Example: Base 100, Add 5.5, LevelUpNum 3, PhaseUpNum 1 and Smelt 10 give 100 + 16.5
			// + 200 + 10 = 326.5 before any gems are added.
			double iValue = Base(curDef) + Add(curDef) * LevelUpNum + Base(curDef) * PhaseUpNum * 2f + Smelt;
			foreach (int GemID in InlayList)
			{
				// Gem IDs that are not in the item table add nothing.
				if (ItemParser.ItemDefInfos.ContainsKey(GemID))
					iValue += Base(ItemParser.ItemDefInfos[GemID]);
			}
			// The cast truncates, so 326.5 becomes 326.
			return (int)iValue;
		}
		
		public int GetAttack() { return GetValue(d => d.Attack, d => d.Attack_Add, SmeltUpNum[0]); }
		public int GetDef() { return GetValue(d => d.Def, d => d.Def_Add, SmeltUpNum[1]); }
		public int GetDefMagic() { return GetValue(d => d.DefMagic, d => d.DefMagic_Add, SmeltUpNum[2]); }
		public int GetLife() { return GetValue(d => d.Life, d => d.Life_Add, SmeltUpNum[3]); }
		public int GetAttackRate() { return GetValue(d => d.AttackRate, d => d.AttackRate_Add, 0); }
		public int GetDodgeRate() { return GetValue(d => d.DodgeRate, d => d.DodgeRate_Add, 0); }
		public int GetSpeed() { return GetValue(d => d.Speed, d => d.Speed_Add, 0); }
		public int GetCriticalRate() { return GetValue(d => d.CriticalRate, d => d.CriticalRate_Add, 0); }
		public int GetCriticalNotRate() { return GetValue(d => d.CriticalNotRate, d => d.CriticalNotRate_Add, 0); }
		
		//能否连升AddNum级：不超过玩家等级和强化上限，每级在强化表里都有
		public bool CanLevelUp(int Level, byte AddNum)
		{
			int NewLevel = LevelUpNum + AddNum;
			// NewLevel is computed as an int, so adding the byte cannot wrap. Example: LevelUpNum
			// 5 and AddNum 3 need table rows 5, 6 and 7, and a player Level of at least 8.
			if (AddNum == 0 || FindDef() == null || NewLevel > Level || NewLevel > GlobalDefine.LeveUpMaxNum)
				return false;
			for (int i = LevelUpNum; i < NewLevel; i++)
			{
				if (!ItemLevelUpParser.ItemLevelUpDefInfos.ContainsKey(i))
					return false;
			}
			return true;
		}
		
		//连升AddNum级的总花费：每级取强化表当前等级那行，按品质取一格
		public int GetLevelUpCostMoney(byte AddNum)
		{
			ItemDef curDef = FindDef();
			int CostMoney = 0;
			for (int i = LevelUpNum; i < LevelUpNum + AddNum; i++)
			{
				// Missing rows are skipped and add nothing, so the total only covers every level
				// after CanLevelUp has passed.
				if (curDef == null || !ItemLevelUpParser.ItemLevelUpDefInfos.ContainsKey(i))
					continue;
				int[] CostList = ItemLevelUpParser.ItemLevelUpDefInfos[i].CostMoney;
				// Quality is clamped to the array: itemLevel 3 takes slot 2, itemLevel 0 or below
				// takes slot 0, and values past the end take the last slot.
				CostMoney += CostList[Math.Min(Math.Max((int)curDef.itemLevel - 1, 0), CostList.Length - 1)];
			}
			return CostMoney;
		}
		
		//分解得到的金币：基础数量*强化等级
		public int GetAnalyzeMoney_1()
		{
			ItemDef curDef = FindDef();
			return curDef == null ? 0 : curDef.AnalyzeMoney * LevelUpNum;
		}
		
		//分解得到的精魂：同机体，(觉醒+1)*基础数量，1级以上再加等级
		public int GetAnalyzeMoney()
		{
			ItemDef curDef = FindDef();
			if (curDef == null)
				return 0;
			// Example: PhaseUpNum 1, AnalyzeMoney 50 and LevelUpNum 4 give 2*50 + 4 = 104. At
			// level 1 the level bonus is 0.
			return (PhaseUpNum + 1) * curDef.AnalyzeMoney + (LevelUpNum != 1 ? LevelUpNum : 0);
		}
		
		//洗练上限：四项属性为不含洗练值的一半，两项减伤(百分比)为品质*2
		public int GetSmeltUpLimitNum(SmeltUpType Type)
		{
			int Index = (int)Type;
			ItemDef curDef = FindDef();
			if (curDef == null || Index < 0 || Index >= SmeltUpNum.Length)
				return 0;
			if (Index >= 4)
				return (int)curDef.itemLevel * 2;
			int[] ValueList = { GetAttack(), GetDef(), GetDefMagic(), GetLife() };
			// Each getter already includes its smelt value, so subtracting it first halves only
			// the rest.
			return (ValueList[Index] - SmeltUpNum[Index]) / 2;
		}
		
		//熔炼方式1-3分别花Money[0](金币)、Money[1](钻石)、Money[2]，每次单价如下
		static int[] SmeltUpCost = { 1000, 10, 10 };
		public bool CanSmeltUp(int Type, byte Num, int[] Money)
		{
			if (FindDef() == null || Num == 0 || Type < 1 || Type > SmeltUpCost.Length)
				return false;
			// Money must have at least Type entries. Example: Type 1 with Num 3 needs Money[0] of
			// at least 3000.
			return Money[Type - 1] >= SmeltUpCost[Type - 1] * Num;
		}
		
		//宝石栏没满才能镶嵌
		public bool CanInlay()
		{
			return FindDef() != null && InlayList.Count < GlobalDefine.InlayMaxNum;
		}
	}
}
