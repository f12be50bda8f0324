/*
 * Two item containers for the player. The first is a growing list where several slots may share a
 * DefId, so counts are summed across them and deductions drain them. The second is a fixed array
 * of positions where null marks an empty slot. Both update existing items in place, matched by
 * _id, from a list the server sends.
 */
namespace Robot
{
	using System;
	using System.Collections.Generic;
	using Common;
	
	//道具背包(列表)
	[Serializable]
	public class BagData_Item:IData
	{
		public List<ItemData> items = new List<ItemData>();
		
		//该道具的总数量(各格叠加数相加)
		public int GetItemNum(int DefId)
		{
			int Num = 0;
			foreach (ItemData cur_ItemData in items)
			{
				if (cur_ItemData.DefId == DefId)
					Num += cur_ItemData.CurStack;
			}
			return Num;
		}
		
		public bool IsHave(int DefId)
		{
			return items.Exists(i => i.DefId == DefId);
		}
		
		//背包上限200格(界面显示x/200)，满了不能做会得到道具的事
		public bool CanDoSomething()
		{
			return items.Count < 200;
		}
		
		//从后往前扣除Num个，扣空的格子移除；数量不够时不扣，返回false
		public bool DelItemByCode(int DefId, int Num)
		{
			// The total is checked first, so a shortfall changes nothing. For example, slots
			// holding 5 and then 3 of one DefId with Num 4 lose 3 from the later slot, which is
			// removed, and then 1 from the earlier one, leaving 4.
			if (GetItemNum(DefId) < Num)
				return false;
			for (int i = items.Count - 1; i >= 0 && Num > 0; i--)
			{
				if (items[i].DefId != DefId)
					continue;
				int DelNum = Math.Min(Num, items[i].CurStack);
				items[i].CurStack -= DelNum;
				Num -= DelNum;
				if (items[i].CurStack <= 0)
					items.RemoveAt(i);
			}
			return true;
		}
		
		//按_id用新数据覆盖背包里的道具(已在背包里的同一对象跳过)
		public void UpdateItemList(List<ItemData> ItemList)
		{
			foreach (ItemData cur_ItemData in ItemList)
			{
				if (items.Contains(cur_ItemData))
					continue;
				ItemData old_ItemData = items.Find(i => i._id == cur_ItemData._id);
				if (old_ItemData != null)
					old_ItemData.Copy(cur_ItemData);
			}
		}
	}
	
	//道具栏(固定格子，按EquipPos排列，空格为null)
	[Serializable]
	public class BagDataConst_Item:IData
	{
		public ItemData[] items;
		
		public BagDataConst_Item(int Num)
		{
			items = new ItemData[Num];
		}
		
		//在Pos格放一个新道具
		public bool AddItem(int Pos, int DefId)
		{
			if (Pos < 0 || Pos >= items.Length)
				return false;
			// Overwrites whatever item was at Pos. The new item has only DefId set.
			items[Pos] = new ItemData();
			items[Pos].DefId = DefId;
			return true;
		}
		
		public bool IsHave(int DefId)
		{
			return Array.Exists(items, i => i != null && i.DefId == DefId);
		}
		
		//按_id用新数据覆盖格子里的道具(已在格子里的同一对象跳过)
		public void UpdateItemList(List<ItemData> ItemList)
		{
			foreach (ItemData cur_ItemData in ItemList)
			{
				if (Array.IndexOf(items, cur_ItemData) >= 0)
					continue;
				ItemData old_ItemData = Array.Find(items, i => i != null && i._id == cur_ItemData._id);
				if (old_ItemData != null)
					old_ItemData.Copy(cur_ItemData);
			}
		}
	}
}
