/*
 * Serializable guild member: id, name, position, contribution, level, power and machine card id.
 */
namespace Common
{
	using System;

	[global::System.Serializable]
	public class GuildMemberData : IData
	{
		public int UserID = 0;
		public string Name = "";//公会成员名字
		public GuildMemberType memberType = GuildMemberType.NullType;//公会成员职位
		public int Exp = 0;//个人贡献度
		public int Level = 1;
		public int AttackPower = 1;
		public int MachineDefID= 0;

    public string GetMemberTypeName()
    {
      string Type = "";
      // Maps the position to its display label; NullType and any value not listed give an empty
      // string.
      switch (memberType)
      {
        case GuildMemberType.Master:
          Type = "会长";
          break;
        case GuildMemberType.Member_1:
          Type = "长老";
          break;
        case GuildMemberType.Member_2:
          Type = "会员";
          break;

      }
      return Type;
    }
	}
}
