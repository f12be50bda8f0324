/*
 * Game state that, each frame, moves the attacker toward its target and starts the attack
 * animation once it is close enough. On arrival it stops "Jump" and picks "NearSkill" or "Attack"
 * from the IsUseNearSkill flag. Unless the battle is being skipped, it then moves the game to
 * "GamePause".
 */
using UnityEngine;
using Common;     
using Robot;

public class JumpToTargetPos : ClientState
{
    public JumpToTargetPos()
    {
        Name = "JumpToTargetPos";
    }

    public override State CreateInstance()
    {
        return new JumpToTargetPos();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.TargetObj == null)
        {
            GameGlobal.TargetObj = GameGlobal.FindTargetObj(GameGlobal.AttackObj);
        }
        // Lerp covers a fixed fraction of the remaining gap each frame, so the approach slows down
        // near the target. For example, with a factor of 0.1 and a gap of 10, one frame leaves 9.
        GameGlobal.AttackObj.transform.position = Vector3.Lerp(GameGlobal.AttackObj.transform.position, GameGlobal.TargetObj.transform.position, GameGlobal.MoveSpeed * GameGlobal.BattleSpeed * Time.deltaTime);
        float distance = Vector3.Distance(GameGlobal.TargetObj.transform.position, GameGlobal.AttackObj.transform.position);
        // Lerp never lands exactly on the target, so arrival is taken as being within 1.8 units.
        if (distance <= 1.8f) 
        {
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump", false);
            GameGlobal.CountTime = GameGlobal.MoveSpeed;
            if (GameGlobal.IsUseNearSkill)
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("NearSkill", true);
                // The flag is cleared here, so the unit's next arrival plays the normal "Attack"
                // unless UseSkillState sets the flag again.
                GameGlobal.IsUseNearSkill = false;
            }
            else
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Attack", true);
            }
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("GamePause");
            }
        }
    }
}
