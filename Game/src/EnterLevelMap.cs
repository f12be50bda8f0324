/*
 * Drives one level-map entry button. On enable it shows the battle's name and picks one of two
 * backgrounds depending on whether the player's BattleList holds the battle. On click, if the
 * battle is in BattleList or CanAttackBattleIDList, it records GameGlobal.EnterBattleID and
 * toggles the listed interfaces. It then fills a briefing found by object name: experience, money,
 * reward names, description, the enemy lineup and the player's own team slots.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class EnterLevelMap : MonoBehaviour {
	public int EnterBattleID;
	public List<GameObject> CloaseInterfaces=new List<GameObject>();//关闭的界面
	public List<GameObject> OpenInterfaces=new List<GameObject>();//开启的界面
	
	public UILabel  MapName;
	public GameObject bg_Enable;
	public GameObject bg_UnEnable;
	public EnterLevelMap(int battleID)
	{
		EnterBattleID=battleID;

	}
	public void OnEnable()
	{
		if(!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
			return;
		BattleDef oneBattleDef=BattleParser.BattleDefInfos[EnterBattleID];
		MapName.text = oneBattleDef.BattleName;
		// Only presence in BattleList selects bg_Enable; a battle listed only as attackable still
		// shows bg_UnEnable, even though OnClick accepts it.
		if(Hero.playerData.battleData.BattleList.ContainsKey(EnterBattleID))
		{
			bg_Enable.SetActive(true);
			bg_UnEnable.SetActive(false);
		}
		else
		{
			bg_UnEnable.SetActive(true);
			bg_Enable.SetActive(false);
		}
	}
	//Unity方法。
	public void OnClick()
    {
		if(!Hero.playerData.battleData.BattleList.ContainsKey(EnterBattleID)
            && !Hero.playerData.battleData.CanAttackBattleIDList.Contains(EnterBattleID))
		{
			return;
		}
		// EnterBattleID is stored before the definition check, so a battle with no BattleDef still
		// updates GameGlobal but changes no interface.
		GameGlobal.EnterBattleID=EnterBattleID;
		if(!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
			return;
		if(CloaseInterfaces.Count>0)
		{
			// Null entries are skipped in both lists, so empty or destroyed slots are tolerated.
			foreach(GameObject tCloaseInterface in CloaseInterfaces)
			{
				if(tCloaseInterface==null)
					continue;
				tCloaseInterface.SetActive(false);
			}
		}
		if(OpenInterfaces.Count>0)
		{
			foreach(GameObject tOpenInterface in OpenInterfaces)
			{
				if(tOpenInterface==null)
					continue;
				tOpenInterface.SetActive(true);
			}
		}
		BattleDef oneBattleDef=BattleParser.BattleDefInfos[EnterBattleID];
		// These labels are looked up by name across the scene, so they must be active when the
		// click happens.
		GameObject.Find("EXP_Show").GetComponent<UILabel>().text = oneBattleDef.AddExp.ToString();
		GameObject.Find("God_Show").GetComponent<UILabel>().text = oneBattleDef.AddMoney_Min.ToString() + "+";

		// 奖励的机甲和道具信息.
		string tEquAndItem = string.Empty;
		// The reward text lists the bonus machine first, then each item that has a positive ID and
		// an ItemDef, one name per line.
		if(oneBattleDef.AddMachineID>0 && MachineParser.MachineDefInfos.ContainsKey(oneBattleDef.AddMachineID))
		{
			MachineDef addMachineDef = MachineParser.MachineDefInfos[oneBattleDef.AddMachineID];
			tEquAndItem += addMachineDef.MachineName + "\n";
		}
		foreach(BattleItem item in oneBattleDef.BattleItemList)
		{
			if(!ItemParser.ItemDefInfos.ContainsKey(item.AddItemID))
				continue;
			if(item.AddItemID<=0)
			{
				continue;
			}
			ItemDef neq = ItemParser.ItemDefInfos[item.AddItemID];
			tEquAndItem += neq.ItemName + "\n";
		}
		
		GameObject.Find("Award_Show").GetComponent<UILabel>().text = tEquAndItem;
		
        // The description is shown only for IDs from 1 to 9998; any other ID blanks the label.
        if(EnterBattleID<9999&&EnterBattleID>0)
		    GameObject.Find("Label_MapExplain").GetComponent<UILabel>().text=oneBattleDef.Desc;
        else
            GameObject.Find("Label_MapExplain").GetComponent<UILabel>().text=string.Empty;
		GameObject.Find("Enemy_Team_Explain").GetComponent<UILabel>().text="敌方部队:"+oneBattleDef.TeamName;

		// Enemy toggles are zero-based (Enemy_0 to Enemy_5) while Self toggles are one-based
		// (Self_1 to Self_6); all of them are cleared before the current lineup is marked.
		for (int i = 0; i < 6; i++)
        {
			GameObject.Find("Enemy_"+i).GetComponent<UIToggle>().value = false;
        }
		// 添加入界面是第几个位置.设定另外界面是第几个..
		for (int i = 1; i <= 6; i++) 
		{
			GameObject.Find("Self_"+i).GetComponent<UIToggle>().value = false;
		}
		
		// step counts the monsters actually shown, packing them into the first name slots while
		// the sprite keeps the original position; for example, ID 0 at position 0 and monsters at
		// 1 and 2 turn on Enemy_1 and Enemy_2, with slot 0 showing ui_numb_2 and slot 1 showing
		// ui_numb_3.
		int step=0;
		// 野怪部分处理..
		for (int i = 0; i < oneBattleDef.BattleMonsterList.Length; i++)
        {
			// Slot i is blanked only for the first three positions; the slots are refilled below
			// using step, not i.
			if(i<3)
			{
				GameObject.Find("Background_Enemy_S"+(i+1)).GetComponent<UISprite>().spriteName= string.Empty;
				// 名字那个框里需要隐藏
				GameObject.Find("Enemy_Sprite_"+i).GetComponent<UISprite>().spriteName=string.Empty;
				// 名字为空
				GameObject.Find("Enemy_label_"+i).GetComponent<UILabel>().text=string.Empty;
			}
			
            if(oneBattleDef.BattleMonsterList[i].MonsterID == 0)
                continue;
			MachineData monsterData=GlobalFunc.GetMachine(oneBattleDef.BattleMonsterList[i].MonsterID); // 怪物机甲ID
            if(monsterData==null)
                continue;
			int machineDefID=monsterData.MachineDefID;
			string tMachineInfo=string.Empty;
			
			if(!MachineParser.MachineDefInfos.ContainsKey(machineDefID))
				continue;

			MachineDef curMachineDef=MachineParser.MachineDefInfos[machineDefID];
			int curMonsterLevel=curMachineDef.Level;
			tMachineInfo+="等级:"+curMonsterLevel.ToString()+"\n";
			tMachineInfo+="角色:"+curMachineDef.MachineName+"\n";
			
			// 角色被设定是第几个.打开对应的是第几个
			GameObject.Find("Enemy_"+i).GetComponent<UIToggle>().value=true;
			GameObject.Find("Enemy_Sprite_"+step).GetComponent<UISprite>().spriteName="ui_numb_"+(i+1); // 图片数字
			GameObject.Find("Enemy_label_"+step).GetComponent<UILabel>().text=tMachineInfo; // 名字
			GameObject.Find("Background_Enemy_S"+(step+1)).GetComponent<UISprite>().spriteName="Small_buttons";
			step+=1;
        }
		// -1 means no team is selected, and the self toggles then stay cleared.
		if(Robot.Hero.playerData.TeamManager.SelectTeamID==-1)
			return;
		int selfTeamID=-1;
		// In rank mode the first team in TeamDataList is shown instead of the selected team.
		if(!GameGlobal.isRank)
		{
			selfTeamID=Robot.Hero.playerData.TeamManager.SelectTeamID;
		}
		else
		{
			selfTeamID=Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamID;
		}
		TeamData selfTeamData=Robot.Hero.playerData.TeamManager.GetOtherTeam(selfTeamID);
		if(selfTeamData.TeamPosList.Count!=0)
		{
			for (int j = 0; j < selfTeamData.TeamPosList.Count; j++) {
				TeamPos tempTeam=new TeamPos();
				tempTeam=selfTeamData.TeamPosList[j];
				// TeamPos.pos is zero-based, so pos 0 turns on Self_1.
				int i=tempTeam.pos+1;
				GameObject.Find("Self_"+i).GetComponent<UIToggle>().value=true;
			}
		}
	}
}
