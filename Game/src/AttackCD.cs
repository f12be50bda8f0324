/*
 * Battle state that drains the shared AttackCdTime each frame and, once it runs out, switches to
 * UseMagicSkill if magic indices are queued or to SelectMyCtrl otherwise, unless the battle is
 * being skipped.
 */
using Common;
using UnityEngine;

public class AttackCD : ClientState
{
    public AttackCD()
    {
        Name = "AttackCD";
    }

    public override Common.State CreateInstance()
    {
        return new AttackCD();
    }

    public override void OnUpdate(float elapsedTime)
    {
        GameGlobal.AttackCdTime -= Time.deltaTime;
        if (GameGlobal.AttackCdTime <= 0)
        {
            if (GameGlobal.MagicIndexList.Count > 0)
            {
                if (!GameGlobal.IsSkipBattle)
                {
                    GameGlobal.SetGameState("UseMagicSkill");
                }
            }
            else
            {
                if (!GameGlobal.IsSkipBattle)
                {
                    GameGlobal.SetGameState("SelectMyCtrl");
                }
            }


            // The cooldown is re-armed even while skipping, scaled by battle speed: 0.6 s at
            // BattleSpeed 1, 0.3 s at 2.
            GameGlobal.AttackCdTime = (float)(0.6 / GameGlobal.BattleSpeed);

        }
    }
}
