/*
 * Each update moves the battle to the next acting unit. While IsTestSkill reports true it does
 * nothing, and exhibition battles go straight to FindExhibitionNext. Otherwise it first checks the
 * end conditions in order: all players dead, 30 rounds reached, all enemies dead, then the
 * testing-battle win rules. Only then does it choose an attacker. With no current attacker it
 * scans the six attack positions. With one, it marks that unit as done and lets
 * ChangeNextAttackObj pick the next unit, starting from its position. Both paths finish by moving
 * to AttackCD unless the battle is skipped.
 */
using UnityEngine;
using Common;     
using Robot;

public class TurnNextPlayer : ClientState
{
	public TurnNextPlayer()
	{
		Name = "TurnNextPlayer";
	}
	
	public override State CreateInstance()
	{
		return new TurnNextPlayer();
	}
	
	public override void OnUpdate(float elapsedTime)
	{
        //当前技能释放完成 再执行
        if (GameGlobal.IsTestSkill())
        {
            return;
        }
        if (GameGlobal.IsExhibition)
        {
            // This path skips every win and loss check and never sets AttackCD. The next unit is
            // found from the name of the current unit's parent position.
            GameGlobal.FindExhibitionNext(GameGlobal.AttackObj.transform.parent.gameObject.name);
            return;
        }
        //是否玩家全部死亡
        if (GameGlobal.IsPlayerAllDead())
        {
            GameGlobal.BattleLose();
            return;
        }
        //回合数为30回合
        if (GameGlobal.BattleRoundCount >= 30)
        {
            // The 30-round loss is tested before the all-enemies-dead win, so on reaching 30 a
            // battle that is also won at that moment ends as a loss.
            GameGlobal.BattleLose();
            return;
        }
        //是否敌人全部死亡
        if (GameGlobal.IsTargetAllDead() && !GameGlobal.IsGoTestingBattle)
        {
            GameGlobal.BattleWin();
            return;
        }
        if (GameGlobal.IsGoTestingBattle)
        {
            //个人回合数
            int count = GameGlobal.BattleRound;
            //怪物X波回合Y次为胜利
            if (GameGlobal.TestingType == 1)
            {
                // The round test needs an exact 30. BattleRound rises by one each time the round
                // restarts in the block below.
                if (GameGlobal.TesingBattleID > 100119 || count == 30)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.BattleWin();
                    return;
                }
            }
            else
            {
                if (GameGlobal.TesingBattleID > 101029 || count == 30)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.BattleWin();
                    return;
                }
            }
        }
        if (GameGlobal.AttackObj == null)
        {
            // This picks the first living unit without RoundEnd; the loop breaks on it.
            for (int i = 0; i < 6; i++)
            {
                GameObject myObj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (myObj == null) continue;
                if (myObj.GetComponent<CharacterStatus>().IsDead()) continue;
                if (!myObj.GetComponent<CharacterStatus>().RoundEnd)//先行动机器得行动
                {
                    GameGlobal.AttackObj = myObj;
                    break;
                }
            }
            // When every living unit has acted, all flags are cleared, the first living unit
            // starts, and a new round begins.
            if (GameGlobal.AttackObj == null)
            {
                for (int i = 0; i < 6; i++)
                {
                    // This loop visits every position. The first living unit becomes the attacker,
                    // but the loop keeps going so RoundEnd is cleared on all living units.
                    GameObject myObj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (myObj == null) continue;
                    if (myObj.GetComponent<CharacterStatus>().IsDead()) continue;
                    if (GameGlobal.AttackObj == null)
                    {
                        GameGlobal.AttackObj = myObj;
                    }
                    myObj.GetComponent<CharacterStatus>().RoundEnd = false;
                }
                //新的回合一次开启
                GameGlobal.BattleRound = GameGlobal.BattleRound + 1;
                // BattleRound is raised before count is read, so the label shows the round just
                // started; moving from round 4 gives "5/30".
                GameGlobal.ResetBattleRound();
                int count = GameGlobal.BattleRound;
                int countNum = 0;
                // The wave number is the battle id less a base for each testing type, for example
                // 100003 minus 100000 gives wave 3.
                if (GameGlobal.TestingType == 1)
                {
                    countNum = GameGlobal.TesingBattleID - GlobalDefine.BattleTestingBeginID;
                }
                else
                {
                    countNum = GameGlobal.TesingBattleID - 101000;
                }
                if (GameGlobal.IsGoTestingBattle)
                {
                    // Testing battles show the wave and the round, and other battles show only the
                    // round out of 30.
                    GameObject roundCount = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
                    if (roundCount != null)
                    {
                        roundCount.GetComponent<UILabel>().text = "波数:" + countNum + "回合:" + count + "/30";
                    }
                }
                else
                {
                    GameObject roundCount = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
                    if (roundCount != null)
                    {
                        roundCount.GetComponent<UILabel>().text = "回合:" + count + "/30";
                    }
                }
            }
        }
        else
        {
            //轮到下一个阵营得人出手 直到找到全新得数组里有没行动得武将
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().RoundEnd = true;
            // Each unit that finishes its action is appended to AllMachineList.
            GameGlobal.AllMachineList.Add(GameGlobal.AttackObj);
            // AttackPos keeps the finished unit's position. ChangeNextAttackObj starts from this
            // name, and SelectMyCtrl and UseMagicSkillTime pass it too when no attacker is set.
            GameGlobal.AttackPos = GameGlobal.AttackObj.transform.parent.gameObject;
            if (GameGlobal.IsNewTurn())
            {
                // Outside testing battles only BattleRoundCount advances, and that count drives
                // the 30-round loss above.
                if (!GameGlobal.IsGoTestingBattle)
                {
                    GameGlobal.BattleRoundCount += 1;
                    GameGlobal.ResetBattleRound();
                    GameObject roundCount = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
                    if (roundCount != null)
                    {
                        roundCount.GetComponent<UILabel>().text = "回合:" + GameGlobal.BattleRoundCount + "/30";
                    }
                }
                else
                {
                    // Testing battles do not advance BattleRoundCount here and simply hand over to
                    // the next unit.
                    GameGlobal.ChangeNextAttackObj(GameGlobal.AttackPos.name);
                }             
            }
            else
            {
                GameGlobal.ChangeNextAttackObj(GameGlobal.AttackPos.name);
            }            
        }

		if(!GameGlobal.IsSkipBattle)
		{
            // Both the selection branch and the hand-over branch reach this line. With
            // IsSkipBattle set, the state is left unchanged.
            GameGlobal.SetGameState("AttackCD");
		}
	}
}
