/*
 * Battle state that, each frame, ends the turn by switching to TurnNextPlayer when the current
 * attacker is dead, and otherwise hands the frame to GameGlobal.AttackTargetBefore.
 */
using Common;
using UnityEngine;

public class AttackTargetBefore : ClientState
{
    public AttackTargetBefore()
    {
        Name = "AttackTargetBefore";
    }

    public override Common.State CreateInstance()
    {
        return new AttackTargetBefore();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
            // Returning even while skipping means a dead attacker never reaches the attack step.
            return;
        }

        GameGlobal.AttackTargetBefore();
    }
}
