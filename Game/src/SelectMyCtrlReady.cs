/*
 * Game state that decides who drives the current attacker's action. Units in slots that are not AI
 * wait for player input in "WaitMyAttack". AI units first try ReleaseSkill and go to
 * "UseSkillState" if it reports a skill, otherwise to "AttackTargetBefore". In skip-battle mode
 * none of these switches happen.
 */
using UnityEngine;
using Common;     
using Robot;

public class SelectMyCtrlReady : ClientState
{
    public SelectMyCtrlReady()
    {
        Name = "SelectMyCtrlReady";
    }

    public override State CreateInstance()
    {
        return new SelectMyCtrlReady();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
            return;
        }
        GameObject gameObject = GameGlobal.AttackObj.transform.parent.gameObject;
        if (!gameObject.GetComponent<CameraPos>().IsAI)//玩家
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("WaitMyAttack");
            }
        }
        else
        {
            // ReleaseSkill is called even when the battle is skipped, because only the state
            // switches depend on IsSkipBattle.
            bool isMagicSkill = GameGlobal.ReleaseSkill();
            if (isMagicSkill)
            {
                if (!GameGlobal.IsSkipBattle)
				{
                    GameGlobal.SetGameState("UseSkillState");
				}
                return;
            }
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("AttackTargetBefore");
            }
        }        
    }
}
