/*
 * Serializable guild summary: id, name, level, member counts, master details, declaration, join
 * power limit and total power.
 */
namespace Common
{
using System;

	[global::System.Serializable]
	public class GuildShowData : IData
	{
		public int _id = 0;//公会ID
		public string Name = "";
		public int Level = 1;
		public int CurMemberNum = 0;
		public int MaxMemberNum = 0;
		public string MasterName = "";
        public int MasterLevel = 1;
        public int MasterMachineDefID = 0;
		public string Declaration = "";//公会宣言
		public int JoinFightPowerLimit = 0;//加入战力限制
        public int AllAttackPower = 1;//所有人战力之和
	}
}
