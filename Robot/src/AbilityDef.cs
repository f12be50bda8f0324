/*
 * Serializable record of one skill effect. SkillParser builds three of these for each skill row
 * and appends them to SkillDef.AbilityDefList.
 */
namespace Robot
{
	using System;
	
	//一个效果定义
	[Serializable]
	public class AbilityDef:Common.IData
	{
		/// <summary>
		/// SkillParser sets this to the id of the skill row that produced this effect.
		/// </summary>
		public int SkillID = 0;
		public AbilityType curAbilityType = AbilityType.NullType;
		public int RoundCount = 1;//持续回合数
		public AttributeType curAttributeType = AttributeType.NullType;
		public AbilityTargetType curAbilityTargetType = AbilityTargetType.NullType;
		public int AttackRate = 0;//攻击率
		public int DamageRate = 0;//打击率
		public int DamageValue = 0;//判定值
		public AbilityState curAbilityState = AbilityState.NullType;
		public int DoSkillID = 0; //发动技能ID
	}
}
