/*
 * Parses item table rows into ItemDef objects held in a static dictionary keyed by the row's first
 * column. Each ReadOneLine call consumes columns strictly in order: the strings, then the enums,
 * then each stat as an integer followed by a double for its _Add value. This sequence of reads is
 * therefore the table's column layout. OnReset empties the dictionary.
 */
namespace Robot
{
	using System.Collections.Generic;
	
	//物品表解析
	public class ItemParser:Common.ConfigParserBase
	{
		static public Dictionary<int, ItemDef> ItemDefInfos = new Dictionary<int, ItemDef>();
		
		public override void ReadOneLine()
		{
			ItemDef itemDef = new ItemDef();
			int id = ReadNumber(); //物品id
			itemDef.itemName = ReadString();
			itemDef.Desc = ReadString();
			itemDef.Desc_2 = ReadString();
			itemDef.ImageName = ReadString();
			itemDef.PrefabName = ReadString();
			itemDef.itemLevel = (ItemLevel)ReadNumber();
			itemDef.itemType = (ItemType)ReadNumber();
			itemDef.EquipPos = (EquipPos)ReadNumber();
			itemDef.AttackEffect = ReadString();
			itemDef.HurtEffect = ReadString();
			itemDef.FlyEffect = ReadString();
			itemDef.AttackSound = ReadString();
			itemDef.HitSound = ReadString();
			itemDef.MaxStack = ReadNumber();
			itemDef.weaponType = (WeaponType)ReadNumber();
			itemDef.Attack = ReadNumber();
			itemDef.Attack_Add = ReadDouble();
			itemDef.Life = ReadNumber();
			itemDef.Life_Add = ReadDouble();
			itemDef.Def = ReadNumber();
			itemDef.Def_Add = ReadDouble();
			itemDef.DefMagic = ReadNumber();
			itemDef.DefMagic_Add = ReadDouble();
			itemDef.AttackRate = ReadNumber();
			itemDef.AttackRate_Add = ReadDouble();
			itemDef.DodgeRate = ReadNumber();
			itemDef.DodgeRate_Add = ReadDouble();
			itemDef.Speed = ReadNumber();
			itemDef.Speed_Add = ReadDouble();
			itemDef.CriticalRate = ReadNumber();
			itemDef.CriticalRate_Add = ReadDouble();
			itemDef.CriticalNotRate = ReadNumber();
			itemDef.CriticalNotRate_Add = ReadDouble();
			itemDef.SellPrice = ReadNumber();
			// The row supplies three evolution ids, then PhaseUpAddRate, AnalyzeMoney and the
			// trigger type, and then two skill ids. This differs from the field order in ItemDef.
			for(int i = 0; i < itemDef.ItemNewBattleID.Length; i++)
			{
				itemDef.ItemNewBattleID[i] = ReadNumber();
			}
			itemDef.PhaseUpAddRate = ReadNumber();
			itemDef.AnalyzeMoney = ReadNumber();
			
			itemDef.magicItemTriggerType = (MagicItemTriggerType)ReadNumber();
			for(int i = 0; i < itemDef.AddSkillID.Length; i++)
			{
				itemDef.AddSkillID[i] = ReadNumber();
			}

				
			
			// Every column is consumed before the duplicate check, so a repeated id keeps the
			// first row's definition and the later row is dropped.
			if(ItemDefInfos.ContainsKey(id))
				return;
			
			ItemDefInfos[id] = itemDef;
		}
		
		public override void OnReset()
		{
			ItemDefInfos.Clear();
		}
	}
}
