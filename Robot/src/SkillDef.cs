/*
 * Holds one skill table row: display strings, level and type enums, and the list of effects that
 * SkillParser attaches. GetSkillType returns the active label only for ZhuDongType; every other
 * value, including NullType, gets the passive label.
 */
namespace Robot
{
	using System.Collections.Generic;
	using System;
	
	[Serializable]
	//技能表
	public class SkillDef:Common.IData
	{
		public string SkillName = "";				
		public string Desc = "";//描述
		public string ImageName = "";
		
		public string SkillPrefab_Begin = ""; //释放技能开始时候的特效
		public string SkillPrefab_Fly = ""; //技能飞行时候的特效
		public string SkillPrefab_Hit = ""; //技能攻击特效
		public string SkillSound = ""; //技能释放声音
		
		public int CurLevel = 0;
		public int MaxLevel = 0;
		public SkillType skillType = SkillType.NullType;
		public SkillAttackType skillAttackType = SkillAttackType.AllType; //技能攻击方式
		public int TriggerBeiDongRate = 0; //被动触发几率
		public RangeType rangeType = RangeType.NullType;
		public SkillShowType skillShowType = SkillShowType.NullType;	//技能显示类型,显示特效时候发送过来
		public SkillDamageType skillDamageType = SkillDamageType.NullType; //伤害不会改变，只是为了显示用，伤害数值使用状态值类型进行计算
		public SkillDistanceType skillDistanceType = SkillDistanceType.NullType;
		/// <summary>
		/// SkillParser adds exactly three AbilityDef entries per row, with no check for empty
		/// effect columns.
		/// </summary>
		public List<AbilityDef> AbilityDefList = new List<AbilityDef>();
		
		//获取技能类型
		public string GetSkillType()
		{
			switch(skillType)
			{
			case SkillType.ZhuDongType:
				return "主动";
			default:
				return "被动";
			}
		}
	}
}
