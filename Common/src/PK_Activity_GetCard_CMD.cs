namespace Common
{
    using System;

	/// <summary> 抽牌 </summary>
	[global::System.Serializable]
	public class PK_Activity_GetCard_CMD : IUserPacket
	{
        /// <summary>
        /// false表示免2小时,true表示付费
        /// </summary>
        public bool IsCostMoney = false;
        /// <summary>
        /// 计时器
        /// </summary>
        public DateTime GetCardTime = DateTime.MinValue;
	}

}
