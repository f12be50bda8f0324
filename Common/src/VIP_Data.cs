/*
 * Serializable VIP level and experience; ToLocalTime does nothing.
 */
namespace Common
{
	using System;

	/// <summary>
	/// VIP数据类
	/// </summary>
	[global::System.Serializable]
	public class VIP_Data : IData
	{
		public int Level = 0;//VIP等级
        public int Exp = 0;//VIP经验

        public void ToLocalTime()
        {

        }

        /// <summary> 增加经验 </summary>
        public void AddExp(int AddExp)
        {
            // Levels up from VIP_ExpParser's table without the guild's member cap change. With
            // threshold 100 at levels 0 and 1, adding 250 at 0 gives level 2 and Exp 50, kept if
            // level 2 has no row.
            if (VIP_ExpParser.VIP_ExpDefInfos.ContainsKey(Level) == false)
                return;
            ExpDef temp = VIP_ExpParser.VIP_ExpDefInfos[Level];
            Exp += AddExp;
            while (Exp >= temp.maxExp)
            {
                Exp -= (int)temp.maxExp;
                Level++;
                if (VIP_ExpParser.VIP_ExpDefInfos.ContainsKey(Level) == false)
                    return;
                temp = VIP_ExpParser.VIP_ExpDefInfos[Level];
            }
        }
	}
}
