/*
 * Game state that stays active while the current attacker's action runs. Every frame it checks for
 * loss first and then win, just like SelectMyCtrl. Once IsAttackEnd is set it does nothing, and a
 * dead attacker is passed on to "TurnNextPlayer". With IsPlayerAI on, a unit from a slot that is
 * not AI attacks by itself once.
 */
using UnityEngine;
using Common;     
using Robot;

public class WaitMyAttack : ClientState
{
    public WaitMyAttack()
    {
        Name = "WaitMyAttack";
    }

    public override State CreateInstance()
    {
        return new WaitMyAttack();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.AttackObj == null)
        {
            return;
        }
        //是否玩家全部死亡
        if (GameGlobal.IsPlayerAllDead())
        {
			GameGlobal.BattleLose();		
			return;
		}
		//是否敌人全部死亡
		if(GameGlobal.IsTargetAllDead() && !GameGlobal.IsGoTestingBattle)
		{
            GameGlobal.BattleWin();
			return;
		}	
		// IsAttackEnd is cleared at the start of each turn in SelectMyCtrl. Once it is set, this
		// state waits for something else to change the game state.
		if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsAttackEnd)
        {
            return;
        }
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }			
			return;
		}
        if (GameGlobal.IsPlayerAI)
        {
            GameObject gameObject = GameGlobal.AttackObj.transform.parent.gameObject;
            if (!gameObject.GetComponent<CameraPos>().IsAI)
            {
                GameGlobal.PlayerAutoAttack(GameGlobal.AttackObj);
                // Marking the attack as ended stops the automatic attack from being started again
                // on every frame.
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsAttackEnd = true;
            }
        }     
    }
}
