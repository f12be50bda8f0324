namespace Common
{
    using System;
	using System.Collections.Generic;

	/// <summary> 等待时间排行榜 </summary>
	[global::System.Serializable]
	public class PK_CardTime_RankingList_CMD : IUserPacket
	{
        /// <summary>
        /// 排行榜列表
        /// </summary>
        public List<string> RankingList = new List<string>();
	}

}
