/*
 * Game state that starts the attacker's selected skill. It waits while any target is alive but a
 * unit is missing, while "SkillAction" is playing, or while IsUseSkill is false. A dead attacker
 * is passed on to "TurnNextPlayer" instead. Each time the shared UseSkillCdTime runs out, the
 * skill is started. Distance-attack skills start with a jump and set IsUseNearSkill, so the
 * approach states play "NearSkill" on arrival. All other skills play "SkillAction" on the spot.
 */
using UnityEngine;
using Common;     
using Robot;

public class UseSkillState : ClientState
{
    public UseSkillState()
    {
        Name = "UseSkillState";
    }

    public override State CreateInstance()
    {
        return new UseSkillState();
    }

    public override void OnUpdate(float elapsedTime)
    {
        //技能释放前是否敌人死亡
        if (GameGlobal.IsTargetAllDead())
        {
            return;
        }
        if (GameGlobal.TargetObj == null)
            return;
        if (GameGlobal.AttackObj == null)
            return;
        //动作
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().GetAnimation("SkillAction"))
            return;   
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }
            return;
        }
        if (!GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsUseSkill)//没有技能不用释放
            return;
        // This timer lives in GameGlobal and only counts down on frames that get this far.
        GameGlobal.UseSkillCdTime -= Time.deltaTime;
        if (GameGlobal.UseSkillCdTime <= 0.0f)
        {
            int strAttackID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
            MachineDef machineDef = MachineParser.MachineDefInfos[strAttackID];
            // The timer is reset before the skill is looked up. An unknown skill ID therefore
            // waits a full 1.5/BattleSpeed seconds before the next try, for example 0.75 seconds
            // at speed 2.
            GameGlobal.UseSkillCdTime = 1.5f / GameGlobal.BattleSpeed;
            GameGlobal.ResetSkillName(machineDef.machineType);
            int skillID = GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill;
            SkillDef skillDef = null;
            if (SkillParser.SkillDefInfos.ContainsKey(skillID))
            {
                skillDef = SkillParser.SkillDefInfos[skillID];
            }
            else
            {
                return;
            }  
            int targetType = (int)skillDef.skillDistanceType;
            if (targetType == (int)SkillDistanceType.Distance_Attack)
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump", true);
                // Setting this flag makes JumpToTargetPos or SelectAttackTarget play "NearSkill"
                // when the unit arrives, and they clear it again.
                GameGlobal.IsUseNearSkill = true;
            }
            else
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", true);
            }
            GameGlobal.ResetCameraPos();
        }    
    }
}
