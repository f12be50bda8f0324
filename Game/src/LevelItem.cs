/*
 * One battle entry on a level map page, whose GameObject name is its battle ID. UpdateItem shows
 * the stars, title and background icon from the battle tables, and OnClick records the chosen
 * battle in GameGlobal.
 */
using Robot;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelItem : MonoBehaviour {

	public UILabel MapName;

	public GameObject MapPicture;

	[HideInInspector]
	public int EnterBattleID;

	private bool IsSelect = false;
	
	public List<GameObject> StarList = new List<GameObject>();
	
	public void Awake()
	{
		// The object name must be a plain integer, otherwise int.Parse throws.
		EnterBattleID = int.Parse(gameObject.name);
	}
	
	public void OnClick()
	{
        GameGlobal.EnterBattleID = EnterBattleID;
		GameGlobal.OwnerUIName = "UI_LevelMap_" + GameGlobal.starID ;
	}
	
	public void UpdateItem(int levelMapId)
	{
		GameGlobal.starID = levelMapId;
		// Star i lights when battle EnterBattleID + i is in BattleList, e.g. ID 1201 checks 1201,
		// 1202 and 1203 for three stars; stars are only switched on here, never off.
		for(int i = 0; i < StarList.Count; i++)
		{
			GameObject star = StarList[i];
			if(star == null)
			{
				continue;
			}
			if(Hero.playerData.battleData.BattleList.ContainsKey(EnterBattleID + i))
			{
				star.SetActive(true);
			}
		}
        BattleDef curLevelDef = BattleParser.BattleDefInfos[EnterBattleID];
        MapName.text = curLevelDef.BattleName;
        MapPicture = Common.Helper.FindChild(gameObject,"Background");
		GameGlobal.SetItemIcon(MapPicture, curLevelDef.TeamName);

        GameGlobal.RewardItemUpdate();
	}

	IEnumerator ChangeBackground()
	{
		LevelItem[] LevelItemArray = FindObjectsOfType<LevelItem>();
		foreach (LevelItem curLevelItem in LevelItemArray)
		{
            UpdateItem(GameGlobal.starID);
		}
		yield return null;
	}

	public void SetObjectActive(bool isActive)
	{
		this.gameObject.SetActive(isActive);
	}
}
