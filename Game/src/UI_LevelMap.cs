/*
 * Refreshes a star-level map for one star ID, either on enable using GameGlobal.starID or when
 * asked through UpdateStarLevelMap. It totals the defined battles under the scene's level buttons
 * and shows each button only if its battle is unlocked or cleared. It then counts cleared battles
 * for that star and fills the star, exp and vitality labels and sliders. The earned count is
 * stored in GameGlobal.CurrentStageStar, and the gift-button pass reads it to decide which reward
 * effects to light.
 */
using UnityEngine;
using System;
using System.Collections;
using Robot;
using System.Collections.Generic;
public class UI_LevelMap : MonoBehaviour {
	
	public GameObject TotalStarCount;
    public GameObject CurrentStarCount;
    public GameObject ExpNum;
    public GameObject VitNum;
    public GameObject ExpBar;
    public GameObject VitBar;
    public GameObject StarBar;
	
    public void OnEnable()
    {
        StartCoroutine(UpdateStarLevel(GameGlobal.starID));
    }

    public void UpdateStarLevelMap(int starID)
    {
        StartCoroutine(UpdateStarLevel(starID));
    }
	
	IEnumerator UpdateStarLevel(int starID){
        GameObject levelMap = GameObject.Find("UI_LevelMap_" + starID);
        // The found map object is only yielded, which waits one frame; it is not used in any other
        // way.
        yield return levelMap;
		
		bool IsClicked = false;
		int LevelTotalStar = 0;
		// Scans every LevelItem in the scene, not only those under the named map.
		LevelItem[] ArrayList = FindObjectsOfType( typeof( LevelItem )) as LevelItem[];
        foreach (LevelItem curLevelItem in ArrayList)
        {
            // Each level button covers battle IDs EnterBattleID to EnterBattleID+2, and each ID
            // defined in BattleDefInfos adds one to the total; for example, an item at 101 with
            // only 101 and 102 defined adds 2.
            for (int i = 0; i<3; i++ )
            {
                if (BattleParser.BattleDefInfos.ContainsKey(curLevelItem.EnterBattleID+i))
                {
                    LevelTotalStar++;
                }
            }
            if (Hero.playerData.battleData.CanAttackBattleIDList.Contains(curLevelItem.EnterBattleID) ||
                Hero.playerData.battleData.BattleList.ContainsKey(curLevelItem.EnterBattleID))
            {
                curLevelItem.SetObjectActive(true);
                curLevelItem.UpdateItem(starID);
            }
            else
            {
                curLevelItem.SetObjectActive(false);
            }
        }
		
        int CurrentStar = 0;
        foreach (int BattleID in Hero.playerData.battleData.BattleList.Keys)
        {
            // IDs below 111 or at or above the testing ID are skipped. Below 6000 the star is
            // ID/100 in integer division (305 gives 3); from 6000 up it is ID/1000 (6012 gives 6).
            if (BattleID < 111 || BattleID >= Common.GlobalDefine.BattleTestingBeginID)
                continue;
            if (BattleID < 6000)
            {
                if (BattleID /100 == starID)
                {
                    CurrentStar++;
                }
            }
            else
            {
                if (BattleID/1000 == starID)
                {
                    CurrentStar++;
                }
            }

        }
		
        GameGlobal.CurrentStageStar = CurrentStar;

        MachineData myMachineData = Hero.playerData.GetPlayerMachineData();
        Common.ExpDef CurExpDef = Common.ExpParser.ExpDefInfos[myMachineData.Level];
		
		
        TotalStarCount.GetComponent<UILabel>().text = Hero.playerData.Money[7].ToString();
        CurrentStarCount.GetComponent<UILabel>().text = CurrentStar.ToString() + "/" + LevelTotalStar.ToString();
        // With LevelTotalStar at 0, this float division gives NaN.
        StarBar.GetComponent<UISlider>().value = (float)CurrentStar / (float)LevelTotalStar;

        ExpNum.GetComponent<UILabel>().text = myMachineData.Exp.ToString() + "/" + CurExpDef.maxExp.ToString();
        ExpBar.GetComponent<UISlider>().value = (float)myMachineData.Exp / (float)CurExpDef.maxExp;

        VitNum.GetComponent<UILabel>().text = Hero.playerData.VIT.ToString() + "/100";
        // Vitality is shown against a fixed cap of 100, and the float divisor keeps the slider
        // value fractional.
        VitBar.GetComponent<UISlider>().value = Hero.playerData.VIT / 100.0f;

        LevelMapGiftBtn[] GiftBtnList = FindObjectsOfType(typeof(LevelMapGiftBtn)) as LevelMapGiftBtn[];
        foreach (LevelMapGiftBtn curGiftBtn in GiftBtnList)
        {
            // Gift IDs are 10000 + starID*10 + BtnIndex, so star 3 with button 2 gives 10032; this
            // uses GameGlobal.starID rather than the method's starID argument.
            int AchievementID = 10000 + GameGlobal.starID * 10 + curGiftBtn.BtnIndex;
            if (!AchievementParser.AchievementInfos.ContainsKey(AchievementID))
            {
                // The first missing ID stops the whole loop, so the remaining buttons keep their
                // current effect state.
                break;
            }
            Robot.AchievementDef curAchievementDef = AchievementParser.AchievementInfos[AchievementID];
            if (GameGlobal.CurrentStageStar >= curAchievementDef.LimitDef.MaxNum)
            {
                // The effect turns on once earned stars reach the achievement's MaxNum, then turns
                // off again if that achievement is already in the player's list.
                Common.Helper.FindChild(curGiftBtn.gameObject, "OpenEffect").SetActive(true);
                foreach (Robot.AchievementData curAchievementData in Hero.playerData.MyAchevementInfo.AchievementList)
                {
                    if (curAchievementData._id == AchievementID)
                    {
                        Common.Helper.FindChild(curGiftBtn.gameObject, "OpenEffect").SetActive(false);
                        break;
                    }
                }
            }
        }
		
	}


}
