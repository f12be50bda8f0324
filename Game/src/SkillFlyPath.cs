/*
 * Moves a skill effect toward targetPos every frame and resolves the skill when it touches its
 * target. Effects in flight are tracked in UiCtrl.FlyEffctList, and the effect that leaves that
 * list last switches the battle to TurnNextPlayer. On contact, outside skill testing it first
 * checks for a lost or won battle, then applies the skill through GameGlobal.DoSkill, plays the
 * attacker's follow-up animation and destroys itself.
 */
using UnityEngine;
using Robot;

public class SkillFlyPath : MonoBehaviour
{
    [HideInInspector]
    public float distanceToTarget;
    [HideInInspector]
    public GameObject target;
    [HideInInspector]
    public int SkillID;
    [HideInInspector]
    public bool IsManyTarget = false;
    /// <summary>
    /// Lerp factor per second: at 20 and 60 fps each frame covers a third of the remaining
    /// distance, so the effect slows as it closes in rather than moving at a constant speed.
    /// </summary>
    public float speed = 20;
    /// <summary>
    /// Movement aims at this fixed point, not at the target's live position.
    /// </summary>
    [HideInInspector]
    public Vector3 targetPos = Vector3.zero;

    void Update()
    {
        // An effect with no target leaves the flight list; the last one out passes the turn.
        if (target == null)
        {
            var curFlyList = FindObjectOfType<UiCtrl>().FlyEffctList;
            curFlyList.Remove(gameObject);
            if (curFlyList.Count == 0 && !GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
            Destroy(gameObject);
            return;
        }

        transform.LookAt(targetPos);

        transform.position = Vector3.Lerp(transform.position, targetPos, speed * Time.deltaTime);

        if (target == null)
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
            Destroy(gameObject);
            return;
        }
    }


    void OnTriggerEnter(Collider other)
    {
        // Only the assigned target's collider counts; touching any other object does nothing.
        if (target != other.gameObject)
        {
            return;
        }

        // Battle-end checks are skipped while a skill test runs; a loss is checked before a win.
        if (!GameGlobal.IsTestSkill())
        {
            if (GameGlobal.IsPlayerAllDead())
            {
                GameGlobal.BattleLose();
                Destroy(gameObject);
                return;
            }

            if (GameGlobal.IsTargetAllDead() && !GameGlobal.IsGoTestingBattle)
            {
                GameGlobal.BattleWin();
                Destroy(gameObject);
                return;
            }

            // In testing battles the win is forced at round 30 or once TesingBattleID passes a
            // limit that depends on TestingType.
            if (GameGlobal.IsGoTestingBattle)
            {
                int count = GameGlobal.BattleRound;
                if (GameGlobal.TestingType == 1)
                {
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
        }

        // An unknown SkillID skips the rest of the resolution.
        if (!SkillParser.SkillDefInfos.ContainsKey(this.SkillID))
        {
            return;
        }

        var curDef = SkillParser.SkillDefInfos[this.SkillID];

        // Multi-target effects hit their own target; single-target effects hit the shared
        // GameGlobal.TargetObj.
        if (IsManyTarget)
        {
            GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, target, IsManyTarget);
        }
        else
        {
            GameGlobal.DoSkill(SkillID, GameGlobal.AttackObj, GameGlobal.TargetObj, IsManyTarget);
        }


        // If this was the attacker's selected skill, SkillAction stops and the selection resets to
        // 0; any other skill stops A_Attack_03 instead.
        if (SkillID == GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill)
        {
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", false);

            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = 0;
        }
        else
        {
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("A_Attack_03", false);
        }

        var curFlyList = FindObjectOfType<UiCtrl>().FlyEffctList;
        // A count of 1 means this is the last effect still in flight, so the turn passes before
        // the entry is removed.
        if (curFlyList.Count == 1)
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
        }

        FindObjectOfType<UiCtrl>().FlyEffctList.RemoveAt(0);
        Destroy(gameObject);
    }
}
