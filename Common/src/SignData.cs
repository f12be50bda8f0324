/*
 * Serializable monthly sign-in record in which index 0 to 30 of SignList stands for day 1 to 31.
 * Reset marks the days before today as signed, and ClearAll zeroes every day.
 */
namespace Common
{
	using System;

	/// <summary>
	/// 签到数据类
	/// </summary>
	[global::System.Serializable]
	public class SignData : IData
	{
		public DateTime LastTime = System.DateTime.Now;//最后一次签到时间
        public int RepairSignNum = 0;//补签次数
        public byte[] SignList = new byte[31];//签到列表，0没签，1签了，最多添加31项

        /// <summary> 返回已签到次数 </summary>
        public int GetSignNum()
        {
            int ReSignNum = 0;
            // Counts only bytes equal to 1.
            foreach (byte b in SignList)
            {
                if (b == 1)
                    ReSignNum++;
            }
            return ReSignNum;
        }
        /// <summary> 重置，前面日期设置为签到，当天记录为未签到 </summary>
        public void Reset()
        {
            LastTime = System.DateTime.Now;
            RepairSignNum = 0;
            // On the 5th, indexes 0 to 3 become 1 and 4 to 30 become 0, so GetSignNum then returns
            // 4.
            int day = System.DateTime.Now.Day;
            for (int i = 0; i < SignList.Length; i++)
            {
                if (i < day - 1)
                {
                    SignList[i] = 1;
                }
                else
                {
                    SignList[i] = 0;
                }
            }
        }
        /// <summary> 清空所有签到 </summary>
        public void ClearAll()
        {
            LastTime = System.DateTime.Now;
            RepairSignNum = 0;
            for (int i = 0; i < SignList.Length; i++)
            {
                SignList[i] = 0;
            }
        }
        /// <summary> 是否已重置 </summary>
        public bool HaveReset()
        {
            // True when more days are signed than today's day number, e.g. 20 signed on the 3rd;
            // directly after Reset it is false.
            if (System.DateTime.Now.Day < GetSignNum())
            {
                return true;
            }
            return false;
        }
        /// <summary> 转换到本地时间 </summary>
        public void ToLocalTime()
        {
            LastTime = LastTime.ToLocalTime();
        }
	}
}
