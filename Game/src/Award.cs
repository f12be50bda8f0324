/*
 * On click, fills the map info labels from the battle definition for MapID. The labels show
 * experience, maximum gold, description and enemy team name. An unknown MapID leaves every label
 * as it was.
 */
using UnityEngine;

public class Award : MonoBehaviour {
	
	public UILabel label = null;
	public int MapID = 0;
	
	void OnClick () {
		if(!Robot.BattleParser.BattleDefInfos.ContainsKey(MapID)){
			return;
		}
		Robot.BattleDef curBattleDef = Robot.BattleParser.BattleDefInfos[MapID];
		// Labels are looked up by name in the scene on every click, so they must exist under
		// exactly these names.
		GameObject.Find("Label_award").GetComponent<UILabel>().text =
			"通关奖励:       \n\r        经验:" + 
			curBattleDef.AddExp + "\n\r       金币:" + 
			curBattleDef.AddMoneyMax + "\n掉落物品:XXX";
		GameObject.Find("Label_MapExplain").GetComponent<UILabel>().text =
			curBattleDef.Desc + "\n" ;
		GameObject.Find("Label_MapExplain").GetComponent<UILabel>().width = 30;
		GameObject.Find("Label_1").GetComponent<UILabel>().text =
			"敌方部队:" + curBattleDef.TeamName ;
	}
}
