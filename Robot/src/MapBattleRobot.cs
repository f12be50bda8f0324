/*
 * Serializable packets for battles: PVE entry and finish, PVP matchmaking, leave and reconnect,
 * quick-challenge results, locally pre-rolled reward reports, damage broadcasts and card pickups.
 * The PVP matchmaking, leave, ready and damage packets are map packets, and the rest are user
 * packets. Reply classes carry the same BattleID field as their requests, and quick challenges
 * also carry BattleNum.
 */
namespace Robot
{
	using System.Collections.Generic;
	using Common;
	using System;
	#region ---PVE----
	//通知服务器启动战斗
	[Serializable]
	public class PK_PVE_BattleEnter_SYN:IUserPacket
	{
		public int BattleID = 0;		//战斗ID
	}

	//通知服务器启动战斗的返回
	[Serializable]
	public class PK_PVE_BattleEnter_ACK:IUserPacket
	{
		public int BattleID = 0;		//战斗ID
	}
	#endregion
	
	#region ----PVP----
	//通知服务器开始匹配对手
	[Serializable]
	public class PK_BattleEnter_SYN:IMapPacket
	{
		//此处暂时无需任何字段，当客户端成功发送后，通知服务器添加此用户到等待队列
	}
	
	//通知客户端开始匹配对手的返回,只有成功发送次条指令后,服务器才会添加用户到等待队列
	[Serializable]
	public class PK_BattleEnter_ACK:IMapPacket
	{
		public string OtherPlayerName = "";//对手的名称
		public string OtherTeamName = "";//对手的团队名称
		
		public int WinNum = 0;//胜利排名
		public int LoseNum = 0;//失败排名
		
		public int WinScore = 0;//胜利获加的积分
		
		public List<MachineData> OtherMachineDataList = new List<MachineData>();
		/// <summary>
		/// Integer positions for the opponent's machines, sent as a separate list next to
		/// OtherMachineDataList.
		/// </summary>
		public List<int> OtherMachinePosList = new List<int>();
	}
	
	//离开积分赛PVP
	[Serializable]
	public class PK_BattleLeave_CMD:IMapPacket
	{
		public PK_BattleLeave_CMD()
		{
			
		}
	}
	
	[Serializable]
	/// <summary>
	/// 用于在途中掉线的重新加载
	/// </summary>
	public class PK_BattleReady_CMD:IMapPacket
	{
		public int WaitBattleIndex = 0;
	}
	
	//对战结束
	[Serializable]
	public class PK_BattleFinish_SYN:IUserPacket
	{
		public int BattleID = 0;//战斗ID,
		
		//用于通知service器限制刷级点
		public int BattleTestingNum = 0;		//试验次数,
		public int StarNum = 0;                 //获得的星数

	}
	
	//对战结束的返回
	[Serializable]
	public class PK_BattleFinish_ACK:IUserPacket
	{
		public int BattleID = 0;			//战斗ID
		public int Money = 0;				//获得的金钱
		
		//用于通知client器限制刷级点
		public int BattleTestingNum = 0;		//试验次数
		
		/// <summary>
		/// Constructed empty by default, so a fresh reply holds an object rather than null.
		/// </summary>
		public MachineData GiveMachine = new MachineData();
	}
	
	//抹除回合结束奖励
	//快速挑战结束通知
	[Serializable]
	public class PK_BattleFinish_Quick_SYN:IUserPacket
	{
		public int BattleID = 0;			//战斗ID
		/// <summary>
		/// The number of quick-challenge runs in the request. The ACK carries the same field next
		/// to Money and ItemList.
		/// </summary>
		public int BattleNum = 0;			//次数
	}
	
	//快速挑战结束通知的返回
	[Serializable]
	public class PK_BattleFinish_Quick_ACK:IUserPacket
	{
		public int BattleID = 0;			//战斗ID
		public int BattleNum = 0;			//次数
		
		public int Money = 0;				//奖励的钱
		public List<ItemData> ItemList = new List<ItemData>();
	}
	#endregion

	#region 本地Item预掉落
	//通知服务器掉落的道具
	[Serializable]
	public class PK_BattleTesting_GetReward_CMD:IUserPacket
	{
		public int BattleID = 0;			//战斗ID
		public int Money = 0;				//获得的金钱
		/// <summary>
		/// Mirrors BattleID, Money and GiveMachine from PK_BattleFinish_ACK, but this packet is
		/// sent toward the server.
		/// </summary>
		public MachineData GiveMachine = new MachineData();
	}
	#endregion
	
	#region 战斗类道具环节
	//通知服务器对战信息
	[Serializable]
	public class PK_Damage_BRD:IMapPacket
	{
		public int AttackType = 0;				//攻击类型
		public int AttackMachineID = 0;			//攻击方的机体ID
		public int AttackMachineWeaponEquipPos = -1;			//攻击方当前武器的位置，用来计算几率飞弹,Reflesh的时候调用
		
		public int SkillID = 0;					//技能ID
		
		/// <summary>
		/// AttackPartIndex, AttackMachineWeaponEquipPos and MovePos start at -1, while both machine
		/// ids start at 0.
		/// </summary>
		public int AttackPartIndex = -1;		//攻击判定
		public int TargetMachineID = 0;			//受攻击的机体ID
		
		public int MovePos = -1;				//移动位置，如果用来冲撞
		
		//通知对方机体的伤害，默认是2个伤害机体。0是主动对自己的伤害，1是主动对对方的伤害
		public List<int> DamageList = new List<int>();
	}
	
	//拾取新内存条(Cookie非机体)
	[Serializable]
	public class PK_CardGet_SYN:IUserPacket
	{
		public int  GetCardIndex = -1;//获取的cookei类型,
		public int GetNum = 1;//获取的数量
	}
	[Serializable]
	public class PK_CardGet_ACK:IUserPacket
	{
		public List<CardPlayData_Finish> CardPlayData_FinishList = new List<CardPlayData_Finish>();//已获取的cookie
	}
	
	#endregion
}
