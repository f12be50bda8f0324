/*
 * Serializable user packets for item evolution, upgrading, gem inlay, composition, shop purchases
 * and chest use. Requests and replies come in SYN/ACK pairs where a reply exists. Most of them
 * name the target with MachineIndex and ItemIndex, which both default to -1.
 */
namespace Robot
{
	using System.Collections.Generic;
	using Common;
	using System;
	#region 道具进化
	//通知角色进化成功
	[Serializable]
	public class PK_ItemPhaseUp_CMD:IUserPacket
	{
		public int MachineIndex = -1;	//机体ID
		public int ItemIndex = -1;	//装备ItemIndex
	}
	#endregion

	#region 道具强化
	//通知角色强化道具
	[Serializable]
	public class PK_ItemLevelUp_CMD:IUserPacket
	{
		public int MachineIndex = -1;	//机体ID
		public int ItemIndex = -1;	//装备ItemIndex
		/// <summary>
		/// This is a byte, so one request can ask for at most 255 upgrades.
		/// </summary>
		public byte AddNum = 1;		//设备强化次数
	}
	#endregion
	
	#region 强化宝石
	//通知角色强化道具
	[Serializable]
	public class PK_ItemInlay_SYN:IUserPacket
	{
		public int MachineIndex = -1;	//机体ID
		public int ItemIndex = -1;	//装备ItemIndex
		
		public int InlayItemID = -1;	//镶嵌的道具ItemDefID
	}
	[Serializable]
	public class PK_ItemInlay_ACK:IUserPacket
	{
		public int MachineIndex = -1;	//机体ID
		public int ItemIndex = -1;	//装备ItemIndex
		
		public int InlayItemID = -1;	//镶嵌的道具ItemDefID
		
		public List<ItemData> ItemList = new List<ItemData>();//回退的宝石
	}
	#endregion
	
	#region 道具合成
	//道具合成
	[Serializable]
	public class PK_ItemCompose_SYN:IUserPacket
	{
		public int ComposeID = 0;
		public int MachineIndex = -1;
	}
	
	[Serializable]
	public class PK_ItemCompose_ACK:IUserPacket
	{
		public int ComposeID = 0;
		public int MachineIndex = -1;
		
		/// <summary>
		/// Constructed empty by default, so a fresh reply holds an object rather than null.
		/// </summary>
		public MachineData newMachineData = new MachineData();
	}
	#endregion
	
	#region 商店购买
	//通知购买物品
	[Serializable]
	public class PK_Buy_SYN:IUserPacket
	{
		public int ShopIndex = 0;
		public int BuyItemIndex = 0;
		public string PlatformType = "";
		/// <summary>
		/// Carries the purchase transaction details next to PlatformType. It is constructed with
		/// the packet, so it is not null on a fresh instance.
		/// </summary>
		public StoreKitTransaction StoreInfo = new StoreKitTransaction();
	}
	
	[Serializable]
	public class PK_Buy_ACK:IUserPacket
	{
		public int ShopIndex = 0;
		public int BuyItemIndex = 0;
	}
	#endregion
	
	#region 道具使用
	//通知角色使用宝箱道具
	[Serializable]
	public class PK_ItemUse_SYN:IUserPacket
	{
		public int ItemIndex = 0;	//使用的道具ItemIndex
	}
	#endregion
}
