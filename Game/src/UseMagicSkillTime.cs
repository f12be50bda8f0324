/*
 * Game state that waits 2.5 seconds divided by BattleSpeed, then moves on to "UseMagicSkill" if
 * magic skills are queued, or else back to "SelectMyCtrl". For example, at BattleSpeed 2 the wait
 * is 1.25 seconds.
 */
using UnityEngine;
using Common;     
using Robot;

public class UseMagicSkillTime : ClientState
{
    /// <summary>
    /// The delay uses BattleSpeed as it is when the instance is created. Each later reset reads the
    /// current speed.
    /// </summary>
    public float CountDown = 2.5f / GameGlobal.BattleSpeed;
    public UseMagicSkillTime()
    {
        Name = "UseMagicSkillTime";
    }
    public override State CreateInstance()
    {
        return new UseMagicSkillTime();
    }

    public override void OnUpdate(float elapsedTime)
    {
        // The countdown keeps running even on frames spent picking a new attacker.
        CountDown -= Time.deltaTime;
        if (GameGlobal.AttackObj == null)
        {
            GameGlobal.ChangeNextAttackObj(GameGlobal.AttackPos.name);
            return;
        }
        if (CountDown <= 0)
        {
            if (GameGlobal.MagicIndexList.Count > 0)
            {               
                GameGlobal.SetGameState("UseMagicSkill");
            }
            else if (!GameGlobal.IsSkipBattle)
            {
                // When nothing is queued and the battle is skipped, the countdown just restarts
                // and no state change happens.
                GameGlobal.SetGameState("SelectMyCtrl");
            }
            CountDown = 2.5f / GameGlobal.BattleSpeed;      
        }
    }
}
