/*
 * Parses skill table rows into SkillDef objects held in a static dictionary keyed by skill id.
 * Each row is read strictly left to right: first the header strings, then the numeric settings,
 * then three fixed groups of nine effect columns that become AbilityDef entries. OnReset clears
 * the dictionary.
 */
namespace Robot
{
	using System.Collections.Generic;
	
	//技能表解析
	public class SkillParser:Common.ConfigParserBase
	{
		static public Dictionary<int, SkillDef> SkillDefInfos = new Dictionary<int, SkillDef>();
		
		public override void ReadOneLine()
		{
			SkillDef skillDef = new SkillDef();
			int id = ReadNumber(); //技能id
			skillDef.SkillName = ReadString();
			// The value is read and thrown away so that the reads after it stay aligned with their
			// columns.
			ReadString(); //未使用的列
			skillDef.Desc = ReadString();
			skillDef.ImageName = ReadString();
			skillDef.SkillPrefab_Begin = ReadString();
			skillDef.SkillPrefab_Fly = ReadString();
			skillDef.SkillPrefab_Hit = ReadString();
			skillDef.SkillSound = ReadString();
			skillDef.CurLevel = ReadNumber();
			skillDef.MaxLevel = ReadNumber();
			skillDef.skillType = (SkillType)ReadNumber();
			skillDef.skillAttackType = (SkillAttackType)ReadNumber();
			skillDef.TriggerBeiDongRate = ReadNumber();
			skillDef.rangeType = (RangeType)ReadNumber();
			skillDef.skillShowType = (SkillShowType)ReadNumber();
			skillDef.skillDamageType = (SkillDamageType)ReadNumber();
			skillDef.skillDistanceType = (SkillDistanceType)ReadNumber();
			// The loop always runs three times, so every row must supply all 27 effect columns,
			// even for a skill with fewer effects.
			for(int i = 0; i < 3; i++)
			{
				AbilityDef abilityDef = new AbilityDef();
				abilityDef.SkillID = id;
				abilityDef.curAbilityType = (AbilityType)ReadNumber();
				abilityDef.RoundCount = ReadNumber();
				abilityDef.curAttributeType = (AttributeType)ReadNumber();
				abilityDef.curAbilityTargetType = (AbilityTargetType)ReadNumber();
				abilityDef.AttackRate = ReadNumber();
				abilityDef.DamageRate = ReadNumber();
				abilityDef.DamageValue = ReadNumber();
				abilityDef.curAbilityState = (AbilityState)ReadNumber();
				abilityDef.DoSkillID = ReadNumber();
				skillDef.AbilityDefList.Add(abilityDef);
			}
			
			// This is checked only after every column is read, so a repeated id keeps the first
			// row and the later one is discarded.
			if(SkillDefInfos.ContainsKey(id))
				return;
			
			SkillDefInfos[id] = skillDef;
		}
		
		public override void OnReset()
		{
			SkillDefInfos.Clear();
		}
	}
}
