namespace Common
{
    using System;

	/// <summary> 
    /// 计划摇摇树玩4次，领取钻石位置6
    /// </summary>
	[global::System.Serializable]
	public class PK_PlayTree_CMD : IUserPacket
	{
        /// <summary>
        /// 计划玩过次数
        /// </summary>
        public int PlayTreeNum = 1;
        /// <summary>
        /// 计划时间
        /// </summary>
        public DateTime PlanTreeTime = DateTime.MinValue;
	}

}
