/*
 * Serializable player and mail records that the server sends whole and the client keeps as
 * Hero.playerData. Money arrays are sized by GlobalDefine.MoneyMaxKind, and index 0 is the
 * currency that item level-ups spend.
 */
namespace Robot
{
	using System;
	using System.Collections.Generic;
	using Common;
	
	//玩家数据(登录时服务器发来，存在Hero.playerData)
	[Serializable]
	public class PlayerData:IData
	{
		public int _id = 0;
		public string playername = "";
		public int Camp = 1;						//阵营
		public int[] Money = new int[GlobalDefine.MoneyMaxKind];	//货币，按MoneyType排列
		public int VIT = 0;							//活力
		public int GuildID = 0;						//公会ID，0为没有公会
		public int NewPlayerTeachID = 0;			//新手教学进度
		public BagData_Item InventoryBag = new BagData_Item();				//道具背包
		public BagData_Item InventoryBag_PieceItem = new BagData_Item();	//碎片背包
		public List<MachineData> MachineDataList = new List<MachineData>();	//第0个是玩家本人
		public TeamManagerData TeamManager = new TeamManagerData();
		public List<MailData> MyMailList = new List<MailData>();
		public List<FriendData> MyFriendList = new List<FriendData>();
		public OreData MyOreData = new OreData();
		public AchievementBaseInfo MyAchevementInfo = new AchievementBaseInfo();
		public BattleData battleData = new BattleData();
		public SignData signData = new SignData();
		public VIP_Data vipData = new VIP_Data();
		public ActivityData activityData = new ActivityData();
		
		//玩家本人的机体(列表第0个)，没有时为null
		public MachineData GetPlayerMachineData()
		{
			return GlobalFunc.GetMachineData(MachineDataList, 0);
		}
		
		//当前队伍的总战力
		public int GetAttackPower()
		{
			// Sums each current-team machine's power, computed with the team manager. Positions
			// whose index maps to no machine are skipped, and no current team gives 0.
			int AttackPower = 0;
			TeamData CurTeamData = TeamManager.GetCurTeam();
			if (CurTeamData == null)
				return 0;
			foreach (TeamPos cur_TeamPos in CurTeamData.TeamPosList)
			{
				MachineData curMachineData = GlobalFunc.GetMachineData(MachineDataList, cur_TeamPos.MachineIndex);
				if (curMachineData != null)
					AttackPower += curMachineData.GetAttackPower(TeamManager);
			}
			return AttackPower;
		}
	}
	
	//邮件
	[Serializable]
	public class MailData:IData
	{
		public int _id = 0;
		public MailType mailType = MailType.NullType;
		public string MailName = "";				//标题
		public string MailStringInfo = "";			//内容
		public List<ItemData> MailItems = new List<ItemData>();		//附件道具
		public int[] Money = new int[GlobalDefine.MoneyMaxKind];	//附件货币，按MoneyType排列
		/// <summary>
		/// Keeps the creating machine's local time unless deserialization supplies a value.
		/// </summary>
		public DateTime BornTime = DateTime.Now;	//发送时间
		public bool IsRead = false;
	}
}
