/*
 * When clicked, builds an enemy lineup preview for battle MapID. It records the positions of
 * non-empty monster slots, turns on the matching Button toggles and numbered sprites, and writes
 * each monster's level and name into Label_Explain. It then marks the player's own team positions.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class GoToMapDec : MonoBehaviour {
	public int MapID;
	public GameObject Sprite;
	public List <GameObject> SpriteList=new List<GameObject>();
	public List<int> MonsterPosList=new List<int>();
	public List<string> LabelPosList=new List<string>();
    /// <summary>
    /// CurStr and MonsterPosList are cleared on each click before the lineup is built.
    /// </summary>
    public string curStr=string.Empty;
	void OnClick () {
		if(!BattleParser.BattleDefInfos.ContainsKey(MapID))
			return;
        
		MonsterPosList.Clear();
		curStr=string.Empty;
		BattleDef BD=BattleParser.BattleDefInfos[MapID];
		// The level line is added even when the machine def is missing; only the name line depends
		// on the def.
		for (int i = 0; i < BD.BattleMonsterList.Length; i++) {
			if(BD.BattleMonsterList[i].MonsterID == 0)
                continue;
			MonsterPosList.Add(i);
			MachineData machineData=GlobalFunc.GetMachine(BD.BattleMonsterList[i].MonsterID);
			int level=machineData.Level;
			
			int machineDefID=machineData.MachineDefID;
			curStr += "等级:"+level.ToString() +"\n";
			if(!MachineParser.MachineDefInfos.ContainsKey(machineDefID))
				continue;
			MachineDef machineInfo=MachineParser.MachineDefInfos[machineDefID];
			curStr += "角色:"+machineInfo.MachineName+"\n";
			
		}
		// Sprites follow the order in which monsters were found but carry the original position,
		// so monsters at 0 and 2 give Button1, Button3, num_red_1 and num_red_3; Label_Explain is
		// only written when at least one monster exists.
		for (int i = 0; i < MonsterPosList.Count; i++) {
			
			GameObject.Find("Button"+((MonsterPosList[i])+1)).GetComponent<UIToggle>().value=true;
			if(i < SpriteList.Count)
			{
				SpriteList[i].SetActive(true);
				SpriteList[i].GetComponent<UISprite>().spriteName="num_red_"+((MonsterPosList[i])+1);
			}
			GameObject.Find("Label_Explain").GetComponent<UILabel>().text=curStr;
		}
		if(Robot.Hero.playerData.TeamManager.SelectTeamID==-1)
			return;
		int selfTeamID=-1;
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
				// Self positions use one-based Button_ names, which are distinct from the enemy
				// Button names.
				int i=tempTeam.pos+1;
				GameObject.Find("Button_"+i).GetComponent<UIToggle>().value=true;
			}
		}
	}
}
