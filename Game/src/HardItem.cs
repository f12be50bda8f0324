/*
 * Shows one hard-mode battle entry: earned stars, a lock cover, rewards, attacks left today and
 * the sweep count. It starts the battle, or sends a quick-sweep request. UpdateItem(int) sets
 * BattleID, and the sweep count it stores in SaoDangNum is what QuickBattle2 later sends, so
 * UpdateItem must run before QuickBattle2.
 */
using UnityEngine;
using System.Collections.Generic;

public class HardItem : MonoBehaviour {

	public List<GameObject> StarList = new List<GameObject>();
	public GameObject Cover;
	public GameObject SaoDang_2;
	public List<GameObject> RewardItemList = new List<GameObject>();
	public UILabel Exp;
	public UILabel Money;
	public UILabel BattleAttackNum;
	public UILabel SaoDang_txt;
	private int BattleID = 0;
	/// <summary>
	/// Sweep count from the last UpdateItem, clamped to 0..10, read by QuickBattle2.
	/// </summary>
	private int SaoDangNum;
	
	public void UpdateItem(int battleID)
	{  
		this.BattleID = battleID;
		UpdateItem();
	}
	
	public void UpdateItem()
	{     
		// Hides the whole entry if the battle ID has no definition.
		if(!Robot.BattleParser.BattleDefInfos.ContainsKey(BattleID))
		{   
		    this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);
		Robot.BattleDef battleDef = Robot.BattleParser.BattleDefInfos[BattleID];
		Exp.text = ":" + battleDef.AddExp;
		Money.text = ":" + battleDef.AddMoney_Min + "-" + battleDef.AddMoneyMax;
		// The stored value for a cleared battle is its star count; 1, 2 or 3 turns on that many
		// stars from the left, and other values turn on none.
		if(Robot.Hero.playerData.battleData.BattleList.ContainsKey(BattleID))
		{
			int r = 0;
			r = Robot.Hero.playerData.battleData.BattleList[BattleID];
			if(r == 1) 
			{
				StarList[0].SetActive(true);
			}
			else if(r == 2)
		    {
		        StarList[0].SetActive(true);
		        StarList[1].SetActive(true);
		    }
			else if(r == 3)
		    {
		        StarList[0].SetActive(true);
		        StarList[1].SetActive(true);
		        StarList[2].SetActive(true);
		    }
  
		}
		
		// The cover shows only when the battle is neither cleared nor in the attackable list.
		if(!Robot.Hero.playerData.battleData.BattleList.ContainsKey(BattleID)
		 &&!Robot.Hero.playerData.battleData.CanAttackBattleIDList.Contains(BattleID))
		{
		   Cover.SetActive(true);
		}
		else
		{
		   Cover.SetActive(false);
		}
		
		// The sweep button appears only for cleared battles.
		if(Robot.Hero.playerData.battleData.BattleList.ContainsKey(BattleID))
		{
		   SaoDang_2.SetActive(true);
		}
		else
		{
		   SaoDang_2.SetActive(false);
		}


		// Reward slots are filled in order, and items with no definition are skipped without using
		// a slot.
		int Index = 0;
		foreach (Robot.BattleItem item in battleDef.BattleItemList)
		{
			if(Index >= RewardItemList.Count)
			{
				break;
			}
			if(!Robot.ItemParser.ItemDefInfos.ContainsKey(item.AddItemID))
			{
				continue;
			}
			Robot.ItemDef itemDef = Robot.ItemParser.ItemDefInfos[item.AddItemID];
			RewardItemList[Index].SetActive(true);			
			RewardItemList[Index].GetComponent<ItemInfo>().ItemDefID = item.AddItemID;			
			RewardItemList[Index].GetComponent<ItemInfo>().UpdateInfo();	
			Index++;
		}
		int haveTime = 0;
		if(Robot.Hero.playerData.MyAchevementInfo.BattleList_EveryDay.ContainsKey(BattleID))
		{
			haveTime = Robot.Hero.playerData.MyAchevementInfo.BattleList_EveryDay[BattleID];
		}
		// Remaining attacks equal the daily limit minus today's count, floored at 0. For example,
		// a limit of 15 with 3 used gives 12, shown as "12/15".
		SaoDangNum = battleDef.LimitAttackNum - haveTime; 
		if(SaoDangNum < 0)
		{
		    SaoDangNum = 0;
		}
		BattleAttackNum.text = SaoDangNum + "/" + battleDef.LimitAttackNum;
		if(SaoDangNum == 0)
		{
			SaoDang_txt.text = "扫荡x0";
			return;
		}
		// Sweep runs are capped at 10, so the 12 left above give "扫荡x10".
		SaoDangNum = SaoDangNum > 10 ? 10 : SaoDangNum;
		SaoDang_txt.text = "扫荡x"+ SaoDangNum;
		
	}
	
	
	/// <summary>
	/// Enters this battle as single-run PVE. A battle that has not been cleared and has a first
	/// TalkList entry other than "0" starts that talk with JumpBattle instead of the battle.
	/// </summary>
	public void GoBattle()
	{
		GameGlobal.EnterBattleID = this.BattleID;
		
		if(!GameGlobal.CanGoBattle())
		{
			return;
		}
		GameGlobal.SportID = 0;
		GameGlobal.BattleNums = 1;
		GameGlobal.IsGoTestingBattle = false;
		GameGlobal.isQuickBattle = false;
		GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
		// The talk check applies only to battles that have not been cleared.
		if(!Robot.Hero.playerData.battleData.BattleList.ContainsKey(GameGlobal.EnterBattleID))
		{
			if(!Robot.BattleParser.BattleDefInfos.ContainsKey(GameGlobal.EnterBattleID))
			{
				return;
			}
			Robot.BattleDef battleDef = Robot.BattleParser.BattleDefInfos[GameGlobal.EnterBattleID];
			if(battleDef.TalkList[0] != "0")
			{
				GameGlobal.CreateTalk(TalkItemType.JumpBattle,battleDef.TalkList[0]);
				return;
			}
		}
		GameGlobal.GoBattle();
       
		
	}
	/// <summary>
	/// Sweeps this battle SaoDangNum times at 2 VIT per run, so 10 runs need 20 VIT.
	/// </summary>
	public void QuickBattle2()
	{
	    int SaoDangNumTemp = SaoDangNum;
		int needCost = SaoDangNumTemp * 2; 
		// Checks VIT, then whether the battle is cleared, then whether the inventory has space,
		// before setting any global flags.
		if(Robot.Hero.playerData.VIT < needCost)
		{
			GameGlobal.Remind("玩家体力不足");
			return;
		}
		if(!Robot.Hero.playerData.battleData.BattleList.ContainsKey(BattleID))
		{
			return;
		}
		if(!Robot.Hero.playerData.InventoryBag.CanDoSomething())
		{
		    GameGlobal.Remind("背包已满请速度清理");
			return;
		}
		
		GameGlobal.isSaoDang = true;
		GameGlobal.isQuickBattle = true;
		// The same count goes into GameGlobal.BattleNums and into the request's BattleNum.
		GameGlobal.BattleNums = SaoDangNumTemp;
		Robot.PK_BattleFinish_Quick_SYN Content = new Robot.PK_BattleFinish_Quick_SYN();
		Content.BattleID = BattleID;
		Content.BattleNum = SaoDangNumTemp;
		Global.Send(Content);
		
	}
}
