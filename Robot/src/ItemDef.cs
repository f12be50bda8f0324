/*
 * Holds one item table row and derives display and snatch values from its level and type. ItemName
 * puts a bracketed hex color tag chosen by level in front of the raw name. GetSnatchTxt returns a
 * likelihood label, and CanSnatchFinish rolls against a per-level threshold. Both of these handle
 * only Book and Magic items at levels 2 to 5. IsPieceItem groups the three Piece item types.
 */
namespace Robot
{
	using System;
	
	[Serializable]
	public class ItemDef:Common.IData
	{
		public string itemName = "";
		public string Desc = "";//物品描述
		public string Desc_2 = "";//物品描述
		public string ImageName = "";//图片名称
		public string PrefabName = "";//特效名称
		public ItemLevel itemLevel = ItemLevel.NullType;//物品等级
		public ItemType itemType = ItemType.NullType;//物品类型
		public EquipPos EquipPos = EquipPos.EquipPos_Null;//可镶嵌的位置
		public string AttackEffect = ""; //攻击时候显示的特效
		public string HurtEffect = "";	//受击时候显示的特效
		public string FlyEffect = "";	//飞行时候显示的特效
		public string AttackSound = "";	//攻击时候播放的声音
		public string HitSound = "";	//命中时候播放的声音
		public int MaxStack = 0;//最大叠加数量
		public WeaponType weaponType = WeaponType.NullType;//武器类型
		public int Attack = 0;//攻击
		public double Attack_Add = 0;
		public int Life = 0;//生命
		public double Life_Add = 0;
		public int Def = 0;//物抗
		public double Def_Add = 0;
		public int DefMagic = 0;//法抗
		public double DefMagic_Add = 0;
		public int AttackRate = 0;//命中
		public double AttackRate_Add = 0;
		public int DodgeRate = 0;//闪避
		public double DodgeRate_Add = 0;
		public int Speed = 0;//速度
		public double Speed_Add = 0;
		public int CriticalRate = 0;//暴击
		public double CriticalRate_Add = 0;
		public int CriticalNotRate = 0;//抗暴
		public double CriticalNotRate_Add = 0;
		public int SellPrice = 0;	//价格
		/// <summary>
		/// ItemParser reads three ItemNewBattleID entries and then, near the end of the row, two
		/// AddSkillID entries. The length of each array sets how many columns are consumed.
		/// </summary>
		public int[] AddSkillID = new int[2];//附加的的技能ID
		public int[] ItemNewBattleID = new int[3]; //可以进化的模块Newbattle表的ID
		public int PhaseUpAddRate = 0;//进化成功后新模块的附加几率
		public int AnalyzeMoney = 0;//分解金币的基础数量(*模块等级)
		public MagicItemTriggerType magicItemTriggerType = MagicItemTriggerType.NullType;//法衣的品质发动类型
		
		public string ItemName
		{
			get
			{
				string preStr = "";
				// Levels 1 and NullType get the same white tag. ItemLevel_6 gets no prefix, and a
				// level outside these cases also leaves preStr empty, so the bare name is
				// returned.
				switch(itemLevel)
				{
				case ItemLevel.NullType:
					preStr = "[ffffff]";
					break;
				case ItemLevel.ItemLevel_1:
					preStr = "[ffffff]";
					break;
				case ItemLevel.ItemLevel_2:
					preStr = "[00ea2c]";
					break;
				case ItemLevel.ItemLevel_3:
					preStr = "[2a43ff]";
					break;
				case ItemLevel.ItemLevel_4:
					preStr = "[fc45ff]";
					break;
				case ItemLevel.ItemLevel_5:
					preStr = "[fff600]";
					break;
				case ItemLevel.ItemLevel_6:
					preStr = "";
					break;
				}
				return preStr + itemName;
			}
		}
		
		//获取装备的品质的几率
		public string GetSnatchTxt()
		{
			// Stays empty for any item type other than Book or Magic, and for any level outside 2
			// to 5.
			string retStr = "";
			switch(itemType)
			{
			case ItemType.Book:
				switch(itemLevel)
				{
				case ItemLevel.ItemLevel_2:
					retStr = "高几率";
					break;
				case ItemLevel.ItemLevel_3:
					retStr = "一般几率";
					break;
				case ItemLevel.ItemLevel_4:
					retStr = "小几率";
					break;
				case ItemLevel.ItemLevel_5:
					retStr = "极小几率";
					break;
				}
				break;
			case ItemType.Magic:
				switch(itemLevel)
				{
				case ItemLevel.ItemLevel_2:
					retStr = "一般几率";
					break;
				case ItemLevel.ItemLevel_3:
					retStr = "小几率";
					break;
				case ItemLevel.ItemLevel_4:
					retStr = "极小几率";
					break;
				case ItemLevel.ItemLevel_5:
					retStr = "极小几率";
					break;
				}
				break;
			}
			
			
			return retStr;
		}
		
		//是否可以抢夺成功
		public bool CanSnatchFinish()
		{
			// Stays 0 for any type or level with no case, so such items can never succeed, because
			// the roll is at least 1.
			int snatchRate = 0;
			switch(itemType)
			{
			case ItemType.Book:
				switch(itemLevel)
				{
				case ItemLevel.ItemLevel_2:
					snatchRate = 3000;
					break;
				case ItemLevel.ItemLevel_3:
					snatchRate = 1500;
					break;
				case ItemLevel.ItemLevel_4:
					snatchRate = 350;
					break;
				case ItemLevel.ItemLevel_5:
					snatchRate = 150;
					break;
				}
				break;
			case ItemType.Magic:
				switch(itemLevel)
				{
				case ItemLevel.ItemLevel_2:
					snatchRate = 2000;
					break;
				case ItemLevel.ItemLevel_3:
					snatchRate = 1000;
					break;
				case ItemLevel.ItemLevel_4:
					snatchRate = 250;
					break;
				case ItemLevel.ItemLevel_5:
					snatchRate = 100;
					break;
				}
				break;
			}
			
			// Next(1, 10000) excludes the upper bound, so the roll is 1 to 9999. A Book at
			// ItemLevel_2 has threshold 3000, so rolls 1 to 3000 succeed, about 30%. A Magic item
			// at ItemLevel_5 needs a roll of 100 or less, about 1%.
			int curRate = Common.GlobalDefine.rand.Next(1, 10000);
			if(curRate > snatchRate)
				return false;
			else
				return true;
		}
		
		//是否是灵魂碎片道具
		public bool IsPieceItem()
		{
			if(itemType == ItemType.Piece_Machine ||
				itemType == ItemType.Piece_Item ||
				itemType == ItemType.Piece_BookMagic)
			{
				return true;
			}
			
			return false;
		}
	}
}
