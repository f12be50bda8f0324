namespace Common
{
    using System;

	/// <summary> 通知客户端修改活动加成的值 </summary>
	[global::System.Serializable]
	public class PK_Activity_GetExpMoneyVIT_AddNum_CMD : IUserPacket
	{
        /// <summary>
        /// 经验加成
        /// </summary>
        public float Exp_Add = 1.0f;
        /// <summary>
        /// 金钱加成
        /// </summary>
        public float Money_Add = 1.0f;
        /// <summary>
        /// 活力加成
        /// </summary>
        public float VIT_Add = 1.0f;
	}

}
