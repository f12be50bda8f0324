/*
 * Packets for room-based PVP: a create request carrying RoomData and answered with a map name, and
 * a list request answered with the rooms the server holds.
 */
namespace Robot
{
	using System.Collections.Generic;
	using Common;
	
	#region ----新增PVP----
	//创建房间
	public class PK_FPS_BattleCreate_SYN:IUserPacket
	{
		public RoomData roomData = new RoomData();
	}
	
	//创建房间的返回
	public class PK_FPS_BattleCreate_ACK:IUserPacket
	{
		public string MapName = "";//地图名称
	}
	
	//获取房间列表
	public class PK_FPS_BattleGetList_SYN:IMapPacket
	{
		//此处暂时无需任何字段，当客户端成功发送后，通知服务器添加此用户到等待队列
	}
	
	//获取房间列表返回
	public class PK_FPS_BattleGetList_ACK:IMapPacket
	{
		public List<RoomData> RoomDataList = new List<RoomData>();//服务器所有房间
	}
	#endregion
}
