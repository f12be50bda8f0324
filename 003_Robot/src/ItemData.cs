namespace Robot
{
	using System;
	using Common;
	
	//道具表数据结构
	[Serializable]
	public class ItemLevelUpDef:IData
	{
		public int CurLevel = 0;					//当前等级
		/// <summary>
		/// Five cost slots, one per upgrade level.
		/// </summary>
		public int[] CostMoney = new int[5];		//升级所需金币
	}
	
	//道具宝石栏数据结构
	[Serializable]
	public class ItemInlayDef:IData
	{
		public int GemItemID = 0;					//嵌入的ID
	}
	
	//道具数量结构
	[Serializable]
	public class ItemArrayDef:IData
	{
		public int ItemID = 0;						//道具ID
		public int ItemNum = 0;						//道具数量
	}
}
