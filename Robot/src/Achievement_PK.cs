/*
 * Serializable user packets for the achievement flow: a selection request answered with
 * AchievementBaseInfo, an update carrying that info, and a reward claim naming one achievement id.
 */
namespace Robot
{
	using System;
	using Common;
	
	#region 成就
	//选择成就通知
	[Serializable]
	public class PK_SelectAchievement_SYN:IUserPacket
	{
		
	}
	
	//选择成就通知的返回
	[Serializable]
	public class PK_SelectAchievement_ACK:IUserPacket
	{
		public AchievementBaseInfo data = new AchievementBaseInfo();
	}
	
	//自己更新成就数据
	[Serializable]
	public class PK_UpdateAchievement_CMD:IUserPacket
	{
		public AchievementBaseInfo BaseInfo = new AchievementBaseInfo();
	}
	
	//通知服务器请求领取成就通知
	[Serializable]
	public class PK_GetAchievementRewards_CMD:IUserPacket
	{
		public int AchievementID = 0;
	}
	#endregion
}
