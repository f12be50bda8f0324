/*
 * Clears the KaiZhanText label, then, outside the ore scene, picks a battle ID: 100 in exhibition,
 * TesingBattleID in a testing battle, otherwise EnterBattleID. If that ID is above zero, is
 * missing from the player's battle list and has a definition whose TalkList[1] is not "0", it
 * opens that BeginAttack talk and stops. Otherwise it shows the battle controls, or in exhibition
 * sets the time scale to 1, and moves the game to the WaitGameBeforeEffect state.
 */
using UnityEngine;
using Common;
using Robot;

public class CameraEvent : MonoBehaviour
{
    private bool isVictory;
    public GameObject BattleEndCamera;
    private float DealtTime = 1.3f;

    public void CameraPathEnd()
    {
        GameObject CountDownTime = GameObject.Find("KaiZhanText");
        if (CountDownTime != null)
        {
            CountDownTime.GetComponent<UILabel>().text = string.Empty;
        }

        if (GameGlobal.IsInOreScene == false)
        {
            int BattleID = 0;
            if (GameGlobal.IsExhibition == true)
            {
                BattleID = 100;
            }
            else if(GameGlobal.IsGoTestingBattle == true)
            {
                BattleID = GameGlobal.TesingBattleID;
            }
            else
            {
                BattleID = GameGlobal.EnterBattleID;
            }
            if (BattleID > 0 && Robot.Hero.playerData.battleData.BattleList.ContainsKey(BattleID) == false)
            {
                if (Robot.BattleParser.BattleDefInfos.ContainsKey(BattleID) == false)
                {
                    // An ID with no definition ends the method here, so the controls stay hidden
                    // and the state is not changed.
                    return;
                }
                Robot.BattleDef curBattleDef = Robot.BattleParser.BattleDefInfos[BattleID];
                if (curBattleDef.TalkList[1] != "0")
                {
                    GameGlobal.CreateTalk(TalkItemType.BeginAttack, curBattleDef.TalkList[1]);
                    // Returning here skips showing the controls, setting IsPlayBeforeBattle and
                    // the WaitGameBeforeEffect state change.
                    return;
                }
            }
        }

        if (GameGlobal.IsExhibition == false)
        {
            GameGlobal.curUictrl.ChangeSpeedBtn.SetActive(true);
            GameGlobal.curUictrl.SkipBtn.SetActive(true);
            GameGlobal.curUictrl.MagicUI.SetActive(true);
            GameGlobal.curUictrl.RoundCount.SetActive(true);
        }
        else 
		{
             Time.timeScale = 1;
		}
        GameGlobal.IsPlayBeforeBattle = true;
        GameGlobal.SetGameState("WaitGameBeforeEffect");
    }
}
