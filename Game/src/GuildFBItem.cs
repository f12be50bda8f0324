/*
 * Shows one guild dungeon entry: its name, the guild level that unlocks it and its reward items,
 * with a cover over it while the guild level is too low. GuildFBBattle checks a shared daily limit
 * before starting the PVE battle set in BattleID.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
using Common;

public class GuildFBItem : MonoBehaviour {
	public GameObject FBName;
	public GameObject OpenCondition;
	public GameObject Cover;
	/// <summary>
	/// UpdateItem draws from BattleData, while GuildFBBattle enters BattleID; the two are set
	/// separately.
	/// </summary>
	public BattleDef BattleData;
	public int BattleID;
	public List<GameObject> RewardItemList = new List<GameObject>();
	
	void Start () 
	{
		
	}
	
	public void UpdateItem()
	{   
		// Does nothing until the battle definition and all three display objects are assigned.
		if(null == BattleData 
		 || FBName == null 
		 || OpenCondition == null 
		 || Cover == null)
		{
		   return;
		}
		FBName.GetComponent<UILabel>().text = BattleData.BattleName;
		OpenCondition.GetComponent<UILabel>().text = "开启条件：公会等级" + BattleData.LimitLevel + "级";
		// Fills reward slots in order and skips items with no definition. For example, rewards [A,
		// unknown, B] with two slots fill slot 0 with A and slot 1 with B.
		int index = 0;
		foreach(BattleItem item in BattleData.BattleItemList)
		{
			if(index >= RewardItemList.Count)
			{
				break;
			}
			if(!ItemParser.ItemDefInfos.ContainsKey(item.AddItemID))
			{
				continue;
			}
			ItemDef itemDef = ItemParser.ItemDefInfos[item.AddItemID];
			RewardItemList[index].SetActive(true);			
			RewardItemList[index].GetComponent<ItemInfo>().ItemDefID = item.AddItemID;			
			RewardItemList[index].GetComponent<ItemInfo>().UpdateInfo();	
			index++;
		}	
		// The cover is removed once the guild level is at least LimitLevel.
		if(Hero.MyGuildData.Level >= BattleData.LimitLevel)
		{
			Cover.SetActive(false);
		}
		else
		{
			Cover.SetActive(true);
		}
	}
	
	public void GuildFBBattle()
	{		
		GameGlobal.EnterBattleID = BattleID;
		
		// Sets EnterBattleID first, because CanGoBattle and GoBattle work on that global.
		if(!GameGlobal.CanGoBattle())
		{
			return;
		}
		// Adds up today's counts for the ten battle IDs 103000 to 103009, so they share a single
		// limit. For example, counts of 2 and 3 make 5, which blocks entry.
		int FubenNum = 0;
		for(int i = 103000;i < 103010;i++)
		{
			if(Hero.playerData.MyAchevementInfo.BattleList_EveryDay.ContainsKey(i))
			{
				FubenNum+=Hero.playerData.MyAchevementInfo.BattleList_EveryDay[i];
			}
		}
		if(FubenNum >= 5)
		{
			GameGlobal.Remind("副本次数已达到上限");
			return;
		}
			
		GameGlobal.IsGoTestingBattle = false;
		GameGlobal.isQuickBattle = false;
		GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
		GameGlobal.GoBattle();
        
	}
}
