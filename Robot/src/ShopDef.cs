namespace Robot
{
	using System;
	
	[Serializable]
	public class ShopDef:Common.IData
	{
		public int DefId = 0; //引用物品id
		public int CurStack = 0; //单次购买数量
		/// <summary>
		/// Eight price slots; the shop table supplies one column for each.
		/// </summary>
		public int[] BuyPrice = new int[8]; //购买价格
		public int GuildLimitLevel = 0; //商会等级限制
		public int VIP_Lv = 0;//购买VIP限制
		public int BuyNum = 0; //限购数量
		public bool IsRMB = false; //是否为RMB购买
	}
}
