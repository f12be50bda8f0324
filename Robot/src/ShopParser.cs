namespace Robot
{
	using System;
	using System.Collections.Generic;
	
	//商店表解析
	public class ShopParser:Common.ConfigParserBase
	{
		static public Dictionary<int, List<ShopDef>> ShopDefInfos = new Dictionary<int, List<ShopDef>>();
		
		public override void ReadOneLine()
		{
			ShopDef shopDef = new ShopDef();
			int shopIndex = ReadNumber();
			shopDef.DefId = ReadNumber();
			shopDef.CurStack = ReadNumber();
			for(int i = 0; i < shopDef.BuyPrice.Length; i++)
			{
				shopDef.BuyPrice[i] = ReadNumber();
			}
			shopDef.GuildLimitLevel = ReadNumber();
			shopDef.VIP_Lv = ReadNumber();
			shopDef.BuyNum = ReadNumber();
			// Only the value 1 marks a real-money item; any other value means not.
			int isRmb = ReadNumber();
			if(isRmb == 1)
			{
				shopDef.IsRMB = true;
			}
			else
			{
				shopDef.IsRMB = false;
			}
			
			// Rows naming an item missing from the item table are dropped, so the item table must
			// be loaded before the shop table.
			if(!ItemParser.ItemDefInfos.ContainsKey(shopDef.DefId))
				return;
			
			if(!ShopDefInfos.ContainsKey (shopIndex))
			{
				ShopDefInfos[shopIndex] = new List<ShopDef>();
			}
			ShopDefInfos[shopIndex].Add(shopDef);
		}
		
		public override void OnReset()
		{
			ShopDefInfos.Clear();
		}
		
		/// <summary>
		/// Picks up to ShowNum positions by drawing without replacement. Each returned number indexes
		/// the shrinking copy, not the original shop list: with items A,B,C, picks 2 then 0 mean C
		/// then A. Returns null when the shop index is unknown.
		/// </summary>
		public static List<int> GetSecretShop(int ShopIndex, int ShowNum)
		{
			if(!ShopDefInfos.ContainsKey(ShopIndex))
				return null;
			
			// Works on a copy so removals never touch the shared table.
			List<ShopDef> curList = new List<ShopDef>();
			curList.AddRange(ShopDefInfos[ShopIndex]);
			
			List<int> returnList = new List<int>();
			for(int i = 0; i < ShowNum && curList.Count > 0; i++)
			{
				// If ShowNum exceeds the shop's item count, picking stops once the list empties.
				int returnIndex = Common.GlobalDefine.rand.Next(0, curList.Count);
				returnList.Add (returnIndex);
				
				curList.RemoveAt(returnIndex);
			}
			
			return returnList;
		}
	}
}
