/*
 * Serializable per-player state for timed activities: timestamps, counters and the secret shop
 * index list, with every DateTime defaulting to DateTime.MinValue.
 */
namespace Common
{
    using System;
    using System.Collections.Generic;

    [global::System.Serializable]
    public class ActivityData : IData
    {
        public DateTime EatPeachTime = DateTime.MinValue;//吃蟠桃时间

        public int SecretShopRenewNum = 0;//神秘商店刷新次数
        public DateTime SecretShopTime = DateTime.MinValue;//神秘商店刷新时间
        public List<int> SecretShopIndexList = new List<int>();//神秘商店列表

        public DateTime MonthCard_BuyTime = DateTime.MinValue;//购买月卡时间

        public DateTime Plan_BuyTime = DateTime.MinValue;//计划购买时间
        public DateTime PlanTreeTime = DateTime.MinValue;//计划摇钱树时间

        public int GetCardTime_Num = 0;//0张，1张，2张，
        public DateTime GetCardTime = DateTime.MinValue;//抽牌时间

        /// <summary>
        /// Converts each DateTime field in place; results have Kind Local, so a repeat call leaves
        /// them unchanged.
        /// </summary>
        public void ToLocalTime()
        {
            EatPeachTime = EatPeachTime.ToLocalTime();

            SecretShopTime = SecretShopTime.ToLocalTime();

            MonthCard_BuyTime = MonthCard_BuyTime.ToLocalTime();

            Plan_BuyTime = Plan_BuyTime.ToLocalTime();
            PlanTreeTime = PlanTreeTime.ToLocalTime();

            GetCardTime = GetCardTime.ToLocalTime();
        }
    }
}
