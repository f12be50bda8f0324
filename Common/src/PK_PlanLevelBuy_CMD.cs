namespace Common
{
    using System;

	/// <summary> 
    /// 计划升级LV.10后购买 
    /// </summary>
	[global::System.Serializable]
	public class PK_PlanLevelBuy_CMD : IUserPacket
	{
        /// <summary>
        /// 购买计划启动时间
        /// </summary>
        public DateTime Plan_BuyTime = DateTime.MinValue;
	}

}
