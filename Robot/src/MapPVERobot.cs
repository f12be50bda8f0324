namespace Robot
{
	using Common;
	using System;
	
	//进入PVE地图成功
	public class PK_FPS_BattleEnter_SYN:IMapPacket
	{
		public int EnterMapID = 0;//进入地图的原始code
		public string Password = "";
	}
	//通知客户端的地图
	public class PK_FPS_BattleEnter_ACK:IMapPacket
	{
		public string MapName = "";//地图名称
	}
	
	//离开PVE,
	public class PK_FPS_BattleLeave_CMD:IMapPacket
	{
		public int _id = 0;
	}
	
	//断线重连
	/// <summary>
	/// 用于在途中掉线的重新加载
	/// </summary>
	public class PK_FPS_BattleReady_CMD:IMapPacket
	{
		public int WaitBattleIndex = 0;
	}
	
	//对战结束
	public class PK_FPS_BattleFinish_SYN:IUserPacket
	{
		public int BattleID = 0;//战斗ID,
		public int RoundNum = 0;//杀死敌人的波数或者轮数
		public int MachineDeadNum = 0;//机体死亡次数
		public int BodyDeadNum = 0;//部件死亡次数
	}
	
	//对战结束的返回
	public class PK_FPS_BattleFinish_ACK:IUserPacket
	{
		public int BattleID = 0;			//战斗ID
		public int Money = 0;				//获得的金钱
	}
	
	//受伤广播
	[Serializable]
	public class PK_FPS_Damage_BRD:IUserPacket
	{
		/// <summary>
		/// Either a player or an NPC id.
		/// </summary>
		public int _id = 0;//造成伤害的玩家或者NPC,建立NPC会关注遍历到的第一个玩家,也会造成伤害
		public int Damage = 0;//伤害值
		public string TargetPrefabName = "";//受伤的角色ObjKey
	}
	
	
	//更新刷怪速度
	[Serializable]
	public class PK_FPS_UpdateSpawnerTime_CMD:IUserPacket
	{
		public float SpawnTime = 0;//新的刷怪速度
	}
}
