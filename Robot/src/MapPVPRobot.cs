/*
 * Serializable user packets for the PVP modes: snatch battles, the offline ranking ladder, online
 * score results and unlimited challenges. A snatch select reply describes two candidate opponents
 * side by side in fields ending in _1 and _2. Ladder packets exchange SportID ranking values and
 * team choices. Online score packets carry three-slot kill and death arrays in both directions.
 */
namespace Robot
{
	using System.Collections.Generic;
	using Common;
	using System;
	
	//-----------抢夺-------------
	//选择抢夺ID通知
	[Serializable]
	public class PK_BattleSnatchSelect_SYN:IUserPacket
	{
		//选择道具id
		public int ItemDefID = 0;
		/// <summary>
		/// The select ACK carries ItemDefID but no compose id. The finish SYN has its own
		/// ComposeItemDefID field.
		/// </summary>
		public int ComposeDefID = 0;
	}
	
	//选择抢夺ID通知的返回
	[Serializable]
	public class PK_BattleSnatchSelect_ACK:IUserPacket
	{
		//选择道具id
		public int ItemDefID = 0;
		
		//玩家1的id
		public int TargetUserID_1 = 0;
		//被选中玩家，用于对战的全部攻击力
		public int AttackPower_1 = 0;
		//被选中玩家的机体类型，用于对战
		public List<MachineData> UserMachineList_1 = new List<MachineData>();
		//冲撞位置
		public List<int> OtherMachinePosList_1 = new List<int>();
		
		//玩家2的id
		public int TargetUserID_2 = 0;
		//被选中玩家，用于对战的全部攻击力
		public int AttackPower_2 = 0;
		//被选中玩家的机体类型，用于对战
		public List<MachineData> UserMachineList_2 = new List<MachineData>();
		//冲撞位置
		public List<int> OtherMachinePosList_2 = new List<int>();
	}
	
	//抢夺完毕通知
	[Serializable]
	public class PK_BattleSnatchFinish_SYN:IUserPacket
	{
		//目标用户ID
		public int TargetUserID = 0;
		//道具ID
		public int ComposeItemDefID = 0;
		//道具ID
		public int ItemDefID = 0;
		//物品数量
		public byte SnatchNum = 1;
	}
	
	//抢夺完毕通知的返回
	[Serializable]
	public class PK_BattleSnatchFinish_ACK:IUserPacket
	{
		public bool bFinish = false;				//是否可以使用
		/// <summary>
		/// Defaults to 0 alongside bFinish false, so an unfilled reply reads as unfinished with no
		/// wins.
		/// </summary>
		public int WinNum = 0;						//胜利数量
	}
	
	#region ----挑战积分赛----
	//选择队伍开始挑战通知,这个是传给全局服务器的
	[Serializable]
	public class PK_SelectUnLineSports_SYN:IUserPacket
	{
		public int TeamID = 0;//选择的队伍ID
	}
	
	//选择队伍开始挑战通知的返回
	[Serializable]
	public class PK_SelectUnLineSports_ACK:IUserPacket
	{
		//用于客户端跳转到跳转到选择队伍界面
		public int SportID = -1;
		/// <summary>
		/// Starts as an empty list, so a reply with no rankings still holds a list rather than
		/// null.
		/// </summary>
		public List<UnLineSportsData> UnLineSportsDataList = new List<UnLineSportsData>();//积分赛名次
	}
	
	//挑战某用户通知
	[Serializable]
	public class PK_PVP_UnLineSports_BattleBegin_SYN:IUserPacket
	{
		public int TargetSportID = 0;	//需要挑战的排名通知
		public int TargetUserID = 0;	//挑战的玩家id
	}
	
	//挑战某用户通知的返回
	[Serializable]
	public class PK_PVP_UnLineSports_BattleBegin_ACK:IUserPacket
	{
		public int SportID = 0;
		public List<MachineData> OtherMachineDataList = new List<MachineData>();
		public List<int> OtherMachinePosList = new List<int>();
	}

	//挑战某用户完成通知
	[Serializable]
	public class PK_PVP_UnLineSports_BattleFinish_SYN:IUserPacket
	{
		public int TargetSportID = 0;	//需要挑战的排名通知
		public int SelectTeamID = 0;	//选择的队伍Index
	}

	//挑战某用户完成通知的返回
	[Serializable]
	public class PK_PVP_UnLineSports_BattleFinish_ACK:IUserPacket
	{
		public int OldSportID = 0;
		public int NewSportID = 0;
	}
	#endregion
	
	#region ----在线战斗比分----
	//在线对战完成通知
	[Serializable]
	public class PK_PVP_OnLineScore_BattleFinish_SYN:IUserPacket
	{
		public bool IsWin = false;//是否胜利
		/// <summary>
		/// Fixed three-slot arrays. The reply uses arrays of the same length, so writers must keep
		/// indices within 0 to 2.
		/// </summary>
		public int[] KillNum = new int[3];//杀死数量
		public int[] DeadNum = new int[3];//死亡数量
	}
	
	//在线对战完成通知
	[Serializable]
	public class PK_PVP_OnLineScore_BattleFinish_ACK:IUserPacket
	{
		public int WinNum = 0;//胜利排名
		public int LoseNum = 0;//失败排名
		
		public int WinScore = 0;//胜利获加的积分
		
		public int[] KillNum = new int[3];//杀死数量
		public int[] DeadNum = new int[3];//死亡数量
	}
	#endregion
	
	#region ----无限挑战PVP----
	//挑战某用户通知
	[Serializable]
	public class PK_PVP_UnLine_SYN:IUserPacket
	{
		/// <summary>
		/// Names the opponent by player name rather than by id. The reply carries the same name
		/// together with that opponent's machines and positions.
		/// </summary>
		public string OtherPlayerName = "";
	}

	//挑战某用户通知的返回
	[Serializable]
	public class PK_PVP_UnLine_ACK:IUserPacket
	{
		public string OtherPlayerName = "";
		public List<MachineData> OtherMachineDataList = new List<MachineData>();
		public List<int> OtherMachinePosList = new List<int>();
	}
	#endregion
}
