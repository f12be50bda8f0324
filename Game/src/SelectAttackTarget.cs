/*
 * Game state that moves a living attacker toward its target and, once close, plays "NearSkill" or
 * "Attack" and pauses the game. It does nothing while either unit is missing or the attacker is
 * dead.
 */
using UnityEngine;
using Common;     
using Robot;

public class SelectAttackTarget : ClientState
{
    public SelectAttackTarget()
    {
        Name = "SelectAttackTarget";
    }

    public override State CreateInstance()
    {
        return new SelectAttackTarget();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.TargetObj == null || GameGlobal.AttackObj == null)
            return;
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
            return;
        // The Lerp factor is MoveSpeed times deltaTime, without BattleSpeed, so the approach speed
        // here does not follow the battle speed setting. For example, with a factor of 0.05, each
        // frame closes 5% of the remaining gap.
        GameGlobal.AttackObj.transform.position = Vector3.Lerp(GameGlobal.AttackObj.transform.position, GameGlobal.TargetObj.transform.position, GameGlobal.MoveSpeed * Time.deltaTime);
        float distance = Vector3.Distance(GameGlobal.TargetObj.transform.position, GameGlobal.AttackObj.transform.position);
        // Lerp only ever gets close to the target, so a distance of 1.8 or less counts as arrived.
        if(distance <= 1.8f)
        {
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump", false);
            GameGlobal.CountTime = GameGlobal.MoveSpeed;
            if (GameGlobal.IsUseNearSkill)
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("NearSkill", true); 
                // Clearing the flag makes the next arrival fall back to the plain "Attack"
                // animation.
                GameGlobal.IsUseNearSkill = false;
            }
            else
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Attack", true);
            }
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("GamePause");
            }
        }
    }
}
