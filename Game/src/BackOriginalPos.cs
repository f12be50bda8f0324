/*
 * Battle state that waits out a speed-scaled delay after an attack, then stops the attacker's
 * Attack and NearSkill animations, snaps it back onto its parent's position and passes the turn to
 * the next player.
 */
using Common;
using UnityEngine;

public class BackOriginalPos : ClientState
{
    public BackOriginalPos()
    {
        Name = "BackOriginalPos";
    }

    public override Common.State CreateInstance()
    {
        return new BackOriginalPos();
    }

    public override void OnUpdate(float elapsedTime)
    {
        // With no attacker set, the timer is not drained, so the full delay starts once one
        // exists.
        if (GameGlobal.AttackObj == null)
        {
            return;
        }

        GameGlobal.BackOriginalCdTime -= Time.deltaTime;
        if (GameGlobal.BackOriginalCdTime <= 0)
        {
            // Re-armed on expiry: 0.8 s at BattleSpeed 1, 0.4 s at 2.
            GameGlobal.BackOriginalCdTime = (float)(0.8 / GameGlobal.BattleSpeed);

            GameGlobal.AttackCount++;
            // The counter goes from 0 to 1 and passes this test, so the return happens on the
            // first expiry and the counter is reset to 0.
            if (GameGlobal.AttackCount >= 1)
            {
                GameGlobal.AttackCount = 0;
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Attack", false);

                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("NearSkill",false);

                GameGlobal.AttackObj.transform.position = GameGlobal.AttackObj.transform.parent.transform.position;

                GameGlobal.SetGameState("TurnNextPlayer");
            }
        }
    }
}
