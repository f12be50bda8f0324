/*
 * Parses achievement table rows into AchievementDef objects, stored in a static dictionary keyed
 * by the row's first column. ReadOneLine consumes columns strictly in order through the base class
 * readers, so its sequence of reads is the table layout. OnReset empties the dictionary.
 */
namespace Robot
{
	using System.Collections.Generic;
	
	//成就表解析
	public class AchievementParser:Common.ConfigParserBase
	{
		static public Dictionary<int, AchievementDef> AchievementInfos = new Dictionary<int, AchievementDef>();
		
		public override void ReadOneLine()
		{
			AchievementDef achievementDef = new AchievementDef();
			
			int id = ReadNumber();
			achievementDef.name = ReadString();
			achievementDef.achievementType = (AchievementType)ReadNumber();
			// Only the value 1 marks the achievement as shown; 0 or any other number leaves IsShow
			// false.
			int isShow = ReadNumber();
			if(isShow == 1)
				achievementDef.IsShow = true;
			else
				achievementDef.IsShow = false;
			
			achievementDef.LimitDef.LimitType = (AchievementLimitType)ReadNumber();
			achievementDef.LimitDef.MaxNum = ReadNumber();
			achievementDef.Rewards_Money1 = ReadNumber();
			achievementDef.Rewards_Money2 = ReadNumber();
			achievementDef.Rewards_Money3 = ReadNumber();
			achievementDef.Rewards_Money4 = ReadNumber();
			for(int i = 0; i < achievementDef.RewardsItemArray.Length; i++)
			{
				achievementDef.RewardsItemArray[i] = new ItemArrayDef();
				achievementDef.RewardsItemArray[i].ItemID = ReadNumber();
				achievementDef.RewardsItemArray[i].ItemNum = ReadNumber();
			}
			achievementDef.RewardsMachineID = ReadNumber();
			
			// The whole row is read before this check, so a repeated id keeps the first definition
			// and the later row is dropped without error.
			if(AchievementInfos.ContainsKey(id))
				return;
			
			AchievementInfos[id] = achievementDef;
		}
		
		public override void OnReset()
		{
			AchievementInfos.Clear();
		}
	}
}
