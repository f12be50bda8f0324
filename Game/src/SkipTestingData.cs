/*
 * Per-unit HP, MP, buffs and talents read and changed by GameGlobal's test helpers such as
 * IsHaveBuffInTesting and FindSkillTargetsTest. ApplayDamageTest runs on the defender with the
 * attacker's object. It adds the attacker's first-attack bonus, fires the attacker's attack or
 * skill talents, fires the defender's talents when the defender's HP ratio is higher, subtracts
 * the damage from Hp and fires kill and death talents at zero. It then ticks Fenu buffs or adds MP
 * on each side. OnEnable seeds TalentAttributeList with zeroed entries, and Clear resets the unit.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;

public class SkipTestingData : MonoBehaviour{
    /// <summary>
    /// Its MachineDefID selects the MachineDef that ApplayDamageTest reads when this unit attacks.
    /// </summary>
    public MachineData curData = new MachineData();
    public int Hp;
    public int Mp;
    public int MaxHp;
    public bool RoundEnd;
    /// <summary>
    /// Active buffs; ApplayDamageTest counts Fenu entries down and removes them.
    /// </summary>
    public List<SkillAbility> curBuff = new List<SkillAbility>();
    public bool IsMonster;

    public int PosIndex = -1;

    public int TeamRankDodgeRate;     //闪避率
	public int TeamRankAttackPower;   //攻击力
	public int TeamRankDef;   		  //防御力
	public int TeamRankMagicDef;	  //魔防力
	public int TeamRankCriticalRate;  //必杀力
    /// <summary>
    /// Set on the attacker by its first hit on a living defender, so FirstAttack talents apply
    /// once; Clear does not reset it.
    /// </summary>
    public bool IsFirstAttack;

    public List<GameGlobal.TalentData> TalentSkillList = new List<GameGlobal.TalentData>();
    public Dictionary<AttributeType, GameGlobal.TalentAttributeData> TalentAttributeList = new Dictionary<AttributeType, GameGlobal.TalentAttributeData>();

    public void OnEnable()
    { 
        // Every entry starts with Count 0 and value 0; each enable writes these ten keys again.
        GameGlobal.TalentAttributeData curData = new GameGlobal.TalentAttributeData();
        curData.Count = 0;
        curData.TalentAbilityValue = 0;

        TalentAttributeList[AttributeType.AddAttackRate] = curData;
        TalentAttributeList[AttributeType.AddTotalAttackRate] = curData;
        TalentAttributeList[AttributeType.AvoidHurt] = curData;
        TalentAttributeList[AttributeType.AddDef] = curData;
        TalentAttributeList[AttributeType.AddAttack] = curData;
        TalentAttributeList[AttributeType.AddMagicDef] = curData;
        TalentAttributeList[AttributeType.AddSpeed] = curData;
        TalentAttributeList[AttributeType.AddHitRate] = curData;
        TalentAttributeList[AttributeType.CriticalHit] = curData;
        TalentAttributeList[AttributeType.CureUp] = curData;
 
    }

    /// <summary>
    /// Resets stats, buffs and machine data; talents, team-rank values, IsFirstAttack and PosIndex
    /// are left as they are.
    /// </summary>
    public void Clear()
    { 
        curBuff.Clear();
        curData = new MachineData();
        Hp = 0;
        Mp = 0;
        MaxHp = 0;
        RoundEnd = false;
    }

    /// <summary>
    /// Runs on the defender; AttackPos is the attacker and must carry a SkipTestingData. A null
    /// attacker, or a defender already at 0 HP or below, is ignored.
    /// </summary>
    public  void ApplayDamageTest(GameObject AttackPos,int damage,int curSkill)
    {
        if (AttackPos == null)
        {
            return;
        }

        if (Hp <= 0)
        {
            return;
        }

        var AttackTalentSkillList = AttackPos.GetComponent<SkipTestingData>().TalentSkillList;
        var myTalentSkillList = TalentSkillList;

        // The attacker's first hit adds each FirstAttack talent's TalentValue_0 share: damage 100
        // with 0.2 becomes 120, and a second such talent compounds it to 144.
        if (!AttackPos.GetComponent<SkipTestingData>().IsFirstAttack)
        {
            AttackPos.GetComponent<SkipTestingData>().IsFirstAttack = true;

            foreach (var data in AttackTalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.FirstAttack)
                {
                    damage += (int)(damage * data.TalentValue_0);
                }
            }
          
        }

        // This holds the attacker's MachineDefID; an unknown one stops before any damage is
        // applied.
        int skillid = AttackPos.GetComponent<SkipTestingData>().curData.MachineDefID;

        if (!MachineParser.MachineDefInfos.ContainsKey(skillid))
        {
            return;
        }

        MachineDef def = MachineParser.MachineDefInfos[skillid];

        // InitSkillID needs at least two entries; a curSkill equal to entry 1 fires
        // SkillAttackTrigger talents, any other skill fires AttackTrigger talents.
        int defSkillID = def.InitSkillID[1];

        float AttackToHp = 0;

        float fdamage = damage;
        if (curSkill != defSkillID)
        {
            foreach (var data in AttackTalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.AttackTrigger)
                {
                    GameGlobal.TalentSkillTrigger(data, fdamage, AttackPos, gameObject, true);
                }
            }
        }
        else
        {
            foreach (var data in AttackTalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.SkillAttackTrigger)
                {
                    GameGlobal.TalentSkillTrigger(data, fdamage, AttackPos, gameObject, true);
                }
            }
        }

        AttackPos.GetComponent<SkipTestingData>().Hp += (int)AttackToHp;

        // HP ratios compare defender and attacker: defender 80/100 against attacker 50/100 gives
        // 0.8 > 0.5, so the defender's HpMoreThenTrigger talents fire. A MaxHp of 0 makes a ratio
        // non-finite.
        int AttackerHp = AttackPos.GetComponent<SkipTestingData>().Hp;
        int AttackerMaxHp = AttackPos.GetComponent<SkipTestingData>().MaxHp;
        float aHp = (float)AttackerHp / AttackerMaxHp;
        float dHp = (float)this.Hp / MaxHp;

        float fdamage1 = damage;
        float extraInjure = 0;

        if (dHp > aHp)
        {
            foreach (var data in TalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.HpMoreThenTrigger)
                {
                     GameGlobal.TalentSkillTrigger( data, fdamage1, AttackPos, gameObject, true);
                }
            }
        }

        damage -= (int)extraInjure;

        // Positive damage of 35 gives changvalue -35 and lowers Hp by 35; zero damage leaves Hp
        // unchanged.
        int changvalue = 0;
        if (damage < 0)
        {
            changvalue = damage;
        }
        else if (damage > 0)
        {
            changvalue = -damage;
        }

        int curHp = this.Hp;
        this.Hp += changvalue;

        // On a kill, the attacker's KillTrigger talents fire on targets found from the attacker,
        // then the defender's Death_Trigger talents fire on targets found from the defender. Hp is
        // clamped to 0 only afterwards, so the triggers run while Hp may still be negative.
        if (Hp <= 0)
        { 
            foreach(var data in AttackTalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.KillTrigger)
                {                  
                    var list = GameGlobal.FindSkillTargetsTest(data.TalentSkill, data.TalenTargetType, AttackPos, AttackPos);
                    foreach (var obj in list)
                    { 
                        GameGlobal.TalentSkillTrigger(data, damage, AttackPos, obj, true);
                    }
                }
            }

            foreach (var data in myTalentSkillList)
            {
                if (data.curTalentType == GameGlobal.TalentType.Death_Trigger)
                {
                    var list = GameGlobal.FindSkillTargetsTest(data.TalentSkill, data.TalenTargetType, gameObject, AttackPos);
                    foreach (var obj in list)
                    {
                        GameGlobal.TalentSkillTrigger(data, damage, gameObject, obj, true);
                    }
                }
            }
            this.Hp = 0;

        }
        // Attacker side: a Fenu buff spends one round per hit and is removed once curRound reaches
        // its RoundCount, with no MP gain. Without Fenu the attacker gains 25 MP, capped at 200,
        // so 190 becomes 200.
        if (GameGlobal.IsHaveBuffInTesting(AttackPos, AbilityState.Fenu))
        {
            var curData = GameGlobal.GetAbilityByTypeTest(AttackPos, AbilityState.Fenu);
            curData.curRound++;
            if (curData.curRound >= curData.curAbilityDef.RoundCount)
            {
                AttackPos.GetComponent<SkipTestingData>().curBuff.Remove(curData);
            }
        }
        else
        {
            if (AttackPos.GetComponent<SkipTestingData>().Mp < 200)
            {
                AttackPos.GetComponent<SkipTestingData>().Mp += 25;

                if (AttackPos.GetComponent<SkipTestingData>().Mp >= 200)
                {
                    AttackPos.GetComponent<SkipTestingData>().Mp = 200;
                }
            }
        }

        // The defender side mirrors this with 20 MP per hit, so 175 becomes 195 and 185 becomes
        // 200.
        if (GameGlobal.IsHaveBuffInTesting(gameObject, AbilityState.Fenu))
        {
            var curData = GameGlobal.GetAbilityByTypeTest(gameObject, AbilityState.Fenu);
            curData.curRound++;
            if (curData.curRound >= curData.curAbilityDef.RoundCount)
            {
                gameObject.GetComponent<SkipTestingData>().curBuff.Remove(curData);
            }
        }
        else
        {
            if (Mp < 200)
            {
                Mp += 20;
                if (Mp >= 200)
                {
                    Mp = 200;
                }
            }
        }
    }

}
