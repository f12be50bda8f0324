namespace Common
{
    using System;

	/// <summary> 通知客户端月卡时间 </summary>
	[global::System.Serializable]
	public class PK_UpdateMonthCardTime_CMD : IUserPacket
	{
        /// <summary>
        /// 购买月卡时间
        /// </summary>
        public DateTime MonthCard_BuyTime = DateTime.MinValue;
	}

}
