/*
 * Map packets for the shared world: players joining and leaving, NPC creation at a position,
 * gathering, movement, next-wave requests, skill actions and teleporting. Positions travel as
 * separate float fields. Only PK_FPS_Move_BRD is marked Serializable.
 */
namespace Robot
{
	using Common;
	using System;
	
	//当玩家发送过来进入一个新地图，服务器广播添加的玩家
	public class PK_FPS_AddPlayer_CMD:IMapPacket
	{
		public int _id = 0;	//编号
		public string PlayerName = "";//姓名
	}
	
	//创建NPC
	public class PK_FPS_CreateNPC_CMD:IMapPacket
	{
		public int sendTargetId = 0;	//目的发送目标ID
		public int ObjKey = 0;//编号
		public string prefabName = "";//Prefab名字
		
		public float PosX = 0.0f;//位置
		public float PosY = 0.0f;//位置
		public float PosZ = 0.0f;//位置
	}

	//查找地图的对象
	public class PK_FPS_EnterMap_CMD:IMapPacket
	{
		//此处暂时无需任何字段，当客户端成功发送后，通知服务器添加此用户到等待队列
	}
	
	#region 收集
	//通知更新收集,如果ObjKey为0则表随机
	public class PK_FPS_Gather_BRD:IMapPacket
	{
		public int ObjKey = 0;
		public int Num = 0;
		public string prefabName = "";//ItemPrefab名字
	}
	#endregion
	
	//通知移动
	[Serializable]
	public class PK_FPS_Move_BRD:IMapPacket
	{
		public int _id = 0;//编号
		public bool IsMove = false;	//是否移动
		
		public float Pos_X = 0;
		public float Pos_Y = 0;
		public float Pos_Z = 0;
		/// <summary>
		/// Rotation is sent as four floats X, Y, Z and W, the components of a quaternion, while
		/// position uses three.
		/// </summary>
		public float Rot_X = 0;
		public float Rot_Y = 0;
		public float Rot_Z = 0;
		public float Rot_W = 0;
	}
	
	//通知服务器开启下一轮的敌人
	public class PK_FPS_OpenAI_CMD:IMapPacket
	{
	}
	
	//玩家通知Server离开的默认处理
	public class PK_FPS_RemovePlayer_CMD:IMapPacket
	{
		public int _id = 0;//编号
	}
	
	//通知技能行为
	//行为技能机制
	public class PK_FPS_Skill_Action_BRD:IMapPacket
	{
		/// <summary>
		/// Identifies the acting object by ObjKey, the same key NPC creation uses, rather than by
		/// _id.
		/// </summary>
		public int ObjKey = 0;//编号
		
		public int actionIndex = 0;//技能行为索引
	}
	#region 传送地图
	//玩家通知传送
	public class PK_FPS_TeleportMap_SYN:IMapPacket
	{
	}
	
	//传送到其他地图
	public class PK_FPS_TeleportMap_ACK:IMapPacket
	{
		public int MapCode = 0;//要传送的地图
	}
}
#endregion
