/*
 * Serializable guild state with members, event log and texts. Helpers look up or remove members by
 * id and sum their power. AddExp levels the guild using GuildExpParser's table. MaxMemberNum
 * starts at GlobalDefine.GuildMaxNum and grows by 10 per level gained.
 */
namespace Common
{
	using System;
	using System.Collections.Generic;

	[global::System.Serializable]
	public class GuildData : IData
	{
		public string Name = "";
		public int Level = 1;
		public int Exp = 0;//公会经验
		public int MaxMemberNum = GlobalDefine.GuildMaxNum;

		public List<string> EventList = new List<string>();//公会事件记录
		public List<GuildMemberData> MemberList = new List<GuildMemberData>();//公会成员列表
		public string Declaration = "";//公会宣言
		public string Notice = "";//公会公告

		public int JoinFightPowerLimit = 0;//加入战力限制

		/// <summary>
		/// Linear search returning the first match, or null.
		/// </summary>
		public GuildMemberData GetMember(int UserID)
		{
			foreach (GuildMemberData member in MemberList)
			{
				if(UserID == member.UserID)
					return member;
			}
			return null;
		}

		/// <summary>
		/// Removes only the first member with this id; no match does nothing.
		/// </summary>
		public void Remove(int UserID)
		{
			for(int i=0;i<MemberList.Count;i++)
			{
				GuildMemberData member = MemberList[i];
				if(member.UserID == UserID)
				{
					MemberList.Remove(member);
					return;
				}
			}
		}


		/// <summary> 增加经验 </summary>
		public void AddExp(int AddExp)
		{
			// With no table row for the current level, the experience is not added at all.
			if(GuildExpParser.ExpDefInfos.ContainsKey(Level) == false)
				return;
			ExpDef temp = GuildExpParser.ExpDefInfos[Level];
			Exp += AddExp;
			// Example with threshold 100 at levels 1 and 2, Exp 90, add 150: 240 becomes 140 at
			// level 2, then 40 at level 3. A missing row for the new level stops with the leftover
			// kept.
			while(Exp >= temp.maxExp)
			{
				Exp -= (int)temp.maxExp;
				Level ++;
                MaxMemberNum += 10;
				if(GuildExpParser.ExpDefInfos.ContainsKey(Level) == false)
					return;
				temp = GuildExpParser.ExpDefInfos[Level];
			}
		}

		public int GetAllAttackPower()
		{
			int num = 0;
			foreach(GuildMemberData member in MemberList)
			{
				num += member.AttackPower;
			}
			return num;
		}
	}
}
