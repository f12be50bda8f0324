/*
 * Applies one skill effect from an attacker to a target in combat, and UpdateItem chooses the
 * behaviour from curAbilityDef.curAbilityType. Every case has two branches. When both AttackPos
 * and TargetPos are set, it works on their SkipTestingData components and returns at once.
 * Otherwise it works on the CharacterStatus of AttackObj and TargetObj, where it also plays
 * animations, shows floating numbers, updates buff icons and releases spent abilities through
 * GameGlobal.ClearSkillAbilityInSkillManager. Buff and attribute effects stay alive by adding this
 * component to the target's buff list, while cure, MP and HP effects apply their change directly,
 * and direct damage goes through two methods that share one formula.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

/// <summary>
/// Holds the data for one effect. Callers fill the public fields and then call UpdateItem. Which
/// pair of object fields is set decides the branch taken, so a caller sets both AttackPos and
/// TargetPos, or leaves at least one of them null and supplies valid AttackObj and TargetObj.
/// </summary>
public class SkillAbility : MonoBehaviour
{
	/// <summary>
	/// Read through CharacterStatus and through its parent's CameraPos, so in the CharacterStatus
	/// branch it must be a child of an object that carries CameraPos.
	/// </summary>
	public GameObject AttackObj;   //攻击者
    /// <summary>
    /// Like AttackObj, it needs a CharacterStatus and, for the Hide, NuQi and Cure checks, a parent
    /// that carries CameraPos.
    /// </summary>
    public GameObject TargetObj;   //受击者
    /// <summary>
    /// Base damage for Attack-state buffs. The damage methods overwrite it with the final value, so
    /// a second call starts from the already scaled number.
    /// </summary>
    public int Damage;
	public int SkillID;   //技能ID
	/// <summary>
	/// One-time extra for Cure, scaled by DamageRate per thousand. Both Cure branches reset it to 0
	/// after use.
	/// </summary>
	public int FristAbilityDamage; //第一次法术伤害
	/// <summary>
	/// Gives every instance its own AbilityDef, so UpdateItem can read curAbilityDef without a null
	/// check until a caller replaces it.
	/// </summary>
	public SkillAbility()
	{
		curAbilityDef = new AbilityDef();
	}
	/// <summary>
	/// Selects the effect. curAbilityType picks the switch case, and curAbilityState or
	/// curAttributeType picks the sub-case. DamageValue and DamageRate (read per thousand) supply
	/// the numbers.
	/// </summary>
	public AbilityDef curAbilityDef;

    /// <summary>
    /// When this and TargetPos are both non-null, every case works on their SkipTestingData and
    /// returns 0 before AttackObj or TargetObj is touched.
    /// </summary>
    public GameObject AttackPos;
    public GameObject TargetPos;
    /// <summary>
    /// When true, a non-attack buff lands without playing the Hurt animation on the target.
    /// </summary>
    public bool IsTalentSkill;
    /// <summary>
    /// Written only when a Crit-state buff is applied, from GameGlobal.CalcAttackObjAttack.
    /// </summary>
    public int AttackObjAttack;
    /// <summary>
    /// Buff-type states are installed on the target only while this is 0. TestRemove sets it back
    /// to 0.
    /// </summary>
    public int curRound;

    /// <summary>
    /// Applies the effect once and returns a round count. No branch changes useRound, so every
    /// return yields 0. That includes the early exit when SkillID has no entry in
    /// SkillParser.SkillDefInfos, in which case nothing is applied.
    /// </summary>
    public int UpdateItem()
    {
        int useRound = 0;
        int addRound = 0;
        bool IsRanged = false;
        if (!Robot.SkillParser.SkillDefInfos.ContainsKey(SkillID))
            return 0;
        Robot.SkillDef curSkill = Robot.SkillParser.SkillDefInfos[SkillID];
        if (curSkill.skillDistanceType == SkillDistanceType.Distance_Range)
            IsRanged = true;
        else if (curSkill.skillDistanceType == SkillDistanceType.Distance_Attack)
            IsRanged = false;

		// Each case handles its SkipTestingData branch first and returns from it, so the code
		// after that block runs only for the CharacterStatus branch.
		switch(curAbilityDef.curAbilityType)
		{
            case AbilityType.Buff://buff
                {
                    // Both position objects must be set for this path; with only one of them set,
                    // control falls through to the AttackObj/TargetObj code.
                    if (AttackPos != null && TargetPos != null)
                    {
                        if (curAbilityDef.curAbilityState == AbilityState.Attack)  //攻击效果
                        {
                            // An Attack-state buff deals its damage at once instead of being
                            // stored on the target.
                            Weapon_Damage_Damage_Test();
                        }
                        else
                        {
                            // Only the first round installs the state. Later calls with a non-zero
                            // curRound change nothing and return 0.
                            if (curRound == 0)
                            {
                                List<GameGlobal.TalentData> TalentList = TargetPos.GetComponent<SkipTestingData>().TalentSkillList;
                                // Only ImmunityAll talents can block a state, each by its
                                // TalentAbilityType: ImmuneHide blocks Hide, LostMp blocks Counter
                                // and ImmuneDodge blocks Dodge. A block returns before the buff is
                                // stored, so the state never reaches curBuff.
                                foreach (GameGlobal.TalentData tData in TalentList)
                                {
                                    if (tData.curTalentType == GameGlobal.TalentType.ImmunityAll)//天赋技能
                                    {
                                        if (tData.TalentAbilityType == AbilityType.ImmuneHide)
                                        {
                                            if (curAbilityDef.curAbilityState == AbilityState.Hide)
                                            {
                                                return 0;
                                            }
                                        }
                                        else if(tData.TalentAbilityType == AbilityType.LostMp)
                                        {
                                            if (curAbilityDef.curAbilityState == AbilityState.Counter)
                                            {
                                                return 0;
                                            }
                                        }
                                        else if (tData.TalentAbilityType == AbilityType.ImmuneDodge)
                                        {
                                            if (curAbilityDef.curAbilityState == AbilityState.Dodge)
                                            {
                                                return 0;
                                            }
                                        }
                                    }
                                }

                                // Crit snapshots the attacker's attack here, before the duplicate
                                // check, so it is recomputed even when the target already holds a
                                // Crit state.
                                if (curAbilityDef.curAbilityState == AbilityState.Crit)
                                {
                                    AttackObjAttack = GameGlobal.CalcAttackObjAttack(AttackPos, true);
                                }
                                // A target holds at most one buff per state. If one is already
                                // present it stays, and this component is not added.
                                if (!GameGlobal.IsHaveBuffStateTest(TargetPos, curAbilityDef.curAbilityState))
                                {
                                    TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                                }
                            }
                        }
                        // Returns whether or not anything was added, so the CharacterStatus code
                        // below never runs for a position pair.
                        return 0;
                    }

                    if (curAbilityDef.curAbilityState == AbilityState.Attack)  //攻击效果
                    {
                        // Damage is applied first, then the Hurt animation plays whatever amount
                        // was dealt.
                        Weapon_Damage_Damage();
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("Hurt", true);
                    }
                    else
                    {
                        // Same immunity rules as the position branch, but here they are checked on
                        // every call, before the curRound test rather than inside it.
                        List<GameGlobal.TalentData> TalentList = TargetObj.GetComponent<CharacterStatus>().TalentSkillList;
                        foreach (GameGlobal.TalentData tData in TalentList)
                        {                            
                            if (tData.curTalentType == GameGlobal.TalentType.ImmunityAll)//天赋技能
                            {
                                if (tData.TalentAbilityType == AbilityType.ImmuneHide)
                                {
                                    if (curAbilityDef.curAbilityState == AbilityState.Hide)
                                    {
                                        return 0;
                                    }
                                }
                                else if(tData.TalentAbilityType == AbilityType.LostMp)
                                {
                                    if (curAbilityDef.curAbilityState == AbilityState.Counter)
                                    {
                                        return 0;
                                    }
                                }
                                else if (tData.TalentAbilityType == AbilityType.ImmuneDodge)
                                {
                                    if (curAbilityDef.curAbilityState == AbilityState.Dodge)
                                    {
                                        return 0;
                                    }
                                }
                            }
                        }

                        if (curRound == 0)
                        {
                            // Adds this component only when the target has no buff of the same
                            // state, and only then computes the Crit attack and refreshes the
                            // icon. A duplicate state still runs the Hide and Hurt steps below.
                            if (!GameGlobal.IsHaveBuffState(TargetObj, curAbilityDef.curAbilityState))
                            {
                                TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);                                
                                if (curAbilityDef.curAbilityState == AbilityState.Crit)
                                {
                                    // Unlike the position branch, the Crit attack is taken only
                                    // when the buff is actually stored, and with false as the
                                    // second argument.
                                    AttackObjAttack = GameGlobal.CalcAttackObjAttack(AttackObj, false);
                                }
                                GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); ;
                            }

                            if (curAbilityDef.curAbilityState == AbilityState.Hide)
                            {
                                // The parent's CameraPos separates player units from AI units.
                                // Only a Hide that lands on a non-AI target signals
                                // GameGlobal.PlayerCanUseMagic with SuccssCtr.
                                if (!TargetObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
                                {
                                    GameGlobal.PlayerCanUseMagic(MagicItemTriggerType.SuccssCtr);
                                }
                            }
                            // Runs even when the state was a duplicate, so a repeated non-talent
                            // buff still shows the hit.
                            if (!IsTalentSkill)
                            {
                                TargetObj.GetComponent<CharacterStatus>().SetAnimation("Hurt", true);
                            }
                        }
                        
                    }
                    break;
                }
            // Attribute buffs replace rather than stack. Any buff already on the target for the
            // same AttributeType is removed before this one is added, so at most one per type
            // remains. Types other than Atk, Crit, Def, Spd, Hp and Mp add nothing. Unlike Buff,
            // this case ignores curRound and immunity talents.
            case AbilityType.Attribute:
                {
                    if (AttackPos != null && TargetPos != null)
                    {
                        // Both arms of each test add this component; the test only decides whether
                        // an older one is removed first.
                        if (curAbilityDef.curAttributeType == AttributeType.Atk)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Atk))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Atk);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            
                        }
                        else if (curAbilityDef.curAttributeType == AttributeType.Crit)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Crit))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Crit);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            
                        }
                        else if (curAbilityDef.curAttributeType == AttributeType.Def)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Def))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Def);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            
                        }
                        else if (curAbilityDef.curAttributeType == AttributeType.Spd)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Spd))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Spd);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            
                        }
                        else if (curAbilityDef.curAttributeType == AttributeType.Hp)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Hp))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Hp);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                        }
                        else if (curAbilityDef.curAttributeType == AttributeType.Mp)
                        {
                            if (GameGlobal.IsHaveBuffAttributeTypeTest(TargetPos, AttributeType.Mp))
                            {
                                GameGlobal.RemoveAbilityByAttributeTypeTest(TargetPos, AttributeType.Mp);
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().curBuff.Add(this);
                            }
                        }
                        // Returns without touching the CharacterStatus lists or the buff icons.
                        return 0;
                    }
                    if (curAbilityDef.curAttributeType == AttributeType.Atk)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Atk))
                        {
                            // The old ability is fetched before removal, so it can still be passed
                            // to ClearSkillAbilityInSkillManager after it has left the BuffList.
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Atk);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Atk);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        // The icon is refreshed in both arms, once the list holds only the new
                        // buff for this attribute.
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }
                    else if (curAbilityDef.curAttributeType == AttributeType.Crit)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Crit))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Crit);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Crit);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }
                    else if (curAbilityDef.curAttributeType == AttributeType.Def)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Def))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Def);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Def);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }
                    else if (curAbilityDef.curAttributeType == AttributeType.Spd)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Spd))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Spd);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Spd);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }
                    else if (curAbilityDef.curAttributeType == AttributeType.Hp)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Hp))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Hp);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Hp);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }

                    else if (curAbilityDef.curAttributeType == AttributeType.Mp)
                    {
                        if (GameGlobal.IsHaveBuffAttributeType(TargetObj, AttributeType.Mp))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByAttributeType(TargetObj, AttributeType.Mp);
							GameGlobal.RemoveAbilityByAttributeType(TargetObj, AttributeType.Mp);
                            GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().BuffList.Add(this);
                        }
                        GameGlobal.SetBuffIconState(TargetObj, curAbilityDef); 
                    }
                    break;
                }
            // Restores HP by a computed amount and caps it at the receiver's maximum. The receiver
            // is the target when attacker and target have the same IsAI value, and the attacker
            // otherwise, so a cure aimed across sides lands on the caster.
            case AbilityType.Cure:
                {
                    if (AttackPos != null && TargetPos != null)
                    {
                        // The base is only DamageValue. Unlike the CharacterStatus branch, the
                        // attacker's attack adds nothing here.
                        int damageValue = curAbilityDef.DamageValue;  //伤害基础值                
                        if (FristAbilityDamage != 0)
                        {
                            // Dividing by 1000 makes DamageRate a per-thousand factor:
                            // FristAbilityDamage 500 with DamageRate 200 adds 500 * 200 / 1000 =
                            // 100.
                            float fl = ((float)FristAbilityDamage) * ((float)curAbilityDef.DamageRate)/1000;
                            damageValue += (int)fl;
                        }

                        #region 我方治疗及我方增加受与治 并算

                        // CureUp talents are always read from TargetPos, even when the heal ends
                        // up on AttackPos. Their TalentValue_0 values sum into the fractional
                        // bonus fla.
                        List<GameGlobal.TalentData> ListTemp = TargetPos.GetComponent<SkipTestingData>().TalentSkillList;
                        float fla = 0.0f;
                        foreach (GameGlobal.TalentData Temp in ListTemp)
                        {
                            if (Temp.curTalentType == GameGlobal.TalentType.CureUp)
                            {
                                fla = fla + Temp.TalentValue_0;
                            }
                        }
                        // A timed CureUp bonus adds its value only while Count is above 0,
                        // spending one charge per cure, and then the total is floored at 0. With
                        // no charges left, the entry is reset to Count 0 and value 0, and the
                        // talent sum is used without that floor.
                        GameGlobal.TalentAttributeData TempData = TargetPos.GetComponent<SkipTestingData>().TalentAttributeList[AttributeType.CureUp];
                        if (TempData.Count > 0)
                        {
                            TempData.Count--;
                            fla = fla + TempData.TalentAbilityValue;
                            if (fla <= 0)
                            {
                                fla = 0;
                            }
                        }
                        else
                        {
                            TempData.Count = 0;
                            TempData.TalentAbilityValue = 0;
                        }
                        // The bonus is applied as a fraction: 200 with fla 0.25 becomes 200 +
                        // (int)(200 * 0.25) = 250. A negative talent sum without charges can
                        // shrink the heal.
                        damageValue = damageValue + (int)(damageValue * fla);

                        #endregion

                        // The four arms reduce to one rule: same IsAI value heals TargetPos,
                        // different values heal AttackPos.
                        if (AttackPos.GetComponent<CameraPos>().IsAI)
                        {
                            if (!TargetPos.GetComponent<CameraPos>().IsAI)
                            {
                                AttackPos.GetComponent<SkipTestingData>().Hp += damageValue;
                                if (AttackPos.GetComponent<SkipTestingData>().Hp > (AttackPos.GetComponent<SkipTestingData>().MaxHp))
                                {
                                    AttackPos.GetComponent<SkipTestingData>().Hp = AttackPos.GetComponent<SkipTestingData>().MaxHp;
                                }
                            }
                            else
                            {
                                TargetPos.GetComponent<SkipTestingData>().Hp += damageValue;
                                if (TargetPos.GetComponent<SkipTestingData>().Hp > (TargetPos.GetComponent<SkipTestingData>().MaxHp))
                                {
                                    TargetPos.GetComponent<SkipTestingData>().Hp = TargetPos.GetComponent<SkipTestingData>().MaxHp;
                                }
                            }
                        }
                        else
                        {
                            if (!TargetPos.GetComponent<CameraPos>().IsAI)
                            {
                                TargetPos.GetComponent<SkipTestingData>().Hp += damageValue;
                                if (TargetPos.GetComponent<SkipTestingData>().Hp > (TargetPos.GetComponent<SkipTestingData>().MaxHp))
                                {
                                    TargetPos.GetComponent<SkipTestingData>().Hp = TargetPos.GetComponent<SkipTestingData>().MaxHp;
                                }
                            }
                            else
                            {
                                AttackPos.GetComponent<SkipTestingData>().Hp += damageValue;
                                if (AttackPos.GetComponent<SkipTestingData>().Hp > (AttackPos.GetComponent<SkipTestingData>().MaxHp))
                                {
                                    AttackPos.GetComponent<SkipTestingData>().Hp = AttackPos.GetComponent<SkipTestingData>().MaxHp;
                                }
                            }

                        }
                        // Clears the one-time extra so a later call does not add it again.
                        FristAbilityDamage = 0;
                        return 0;
                    }

                    // Base for the live cure is DamageValue plus the attacker's attack scaled per
                    // thousand: Attack 1000, DamageRate 150 and DamageValue 50 give 50 + 150 = 200
                    // before the extra and the CureUp bonus.
                    int Attack = AttackObj.GetComponent<CharacterStatus>().MachineData.GetAttack(Hero.playerData.TeamManager);  //基础攻击力     
                    float fmend = ((float)Attack) * (((float)curAbilityDef.DamageRate) / 1000);
                    int instanceDamage = curAbilityDef.DamageValue + (int)fmend;                
                    if (FristAbilityDamage != 0)
                    {
                        float fl = ((float)FristAbilityDamage) * ((float)curAbilityDef.DamageRate)/1000;
                        instanceDamage += (int)fl;
                    }

                    #region 我方治疗及我方增加受与治 并算

                    // Same CureUp bonus and charge rules as the position branch, read from
                    // TargetObj's CharacterStatus whoever receives the heal.
                    List<GameGlobal.TalentData> ListTempJ = TargetObj.GetComponent<CharacterStatus>().TalentSkillList;
                    float flm = 0.0f;
                    foreach (GameGlobal.TalentData Temp in ListTempJ)
                    {
                        if (Temp.curTalentType == GameGlobal.TalentType.CureUp)
                        {
                            flm = flm + Temp.TalentValue_0;
                        }
                    }
                    GameGlobal.TalentAttributeData TempDataB = TargetObj.GetComponent<CharacterStatus>().TalentAttributeList[AttributeType.CureUp];
                    if (TempDataB.Count > 0)
                    {
                        TempDataB.Count--;
                        flm = flm + TempDataB.TalentAbilityValue;
                        if (flm <= 0)
                        {
                            flm = 0;
                        }
                    }
                    else
                    {
                        TempDataB.Count = 0;
                        TempDataB.TalentAbilityValue = 0;
                    }
                    instanceDamage = instanceDamage + (int)(instanceDamage * flm);

                    #endregion

                    // IsAI is read from each object's parent here, while the position branch reads
                    // it from the position objects themselves.
                    if (AttackObj.transform.parent.GetComponent<CameraPos>().IsAI)
                    {
                        if (!TargetObj.transform.parent.GetComponent<CameraPos>().IsAI)
                        {
                            AttackObj.GetComponent<CharacterStatus>().HP += instanceDamage;
                            // The green number shows the full amount, because it is added before
                            // the cap even when HP is then clamped to MaxHP.
                            AttackObj.GetComponent<CharacterStatus>().AddFloatingText(instanceDamage, Color.green);
                            if (AttackObj.GetComponent<CharacterStatus>().HP > (AttackObj.GetComponent<CharacterStatus>().MaxHP))
                            {
                                AttackObj.GetComponent<CharacterStatus>().HP = AttackObj.GetComponent<CharacterStatus>().MaxHP;
                            }
                        }
                        else
                        {
                            TargetObj.GetComponent<CharacterStatus>().HP += instanceDamage;
                            TargetObj.GetComponent<CharacterStatus>().AddFloatingText(instanceDamage, Color.green);
                            if (TargetObj.GetComponent<CharacterStatus>().HP > (TargetObj.GetComponent<CharacterStatus>().MaxHP))
                            {
                                TargetObj.GetComponent<CharacterStatus>().HP = TargetObj.GetComponent<CharacterStatus>().MaxHP;
                            }
                        }
                    }
                    else
                    {
                        if (!TargetObj.transform.parent.GetComponent<CameraPos>().IsAI)
                        {
                            TargetObj.GetComponent<CharacterStatus>().HP += instanceDamage;
                            TargetObj.GetComponent<CharacterStatus>().AddFloatingText(instanceDamage, Color.green);
                            if (TargetObj.GetComponent<CharacterStatus>().HP > (TargetObj.GetComponent<CharacterStatus>().MaxHP))
                            {
                                TargetObj.GetComponent<CharacterStatus>().HP = TargetObj.GetComponent<CharacterStatus>().MaxHP;
                            }
                        }
                        else
                        {
                            AttackObj.GetComponent<CharacterStatus>().HP += instanceDamage;
                            AttackObj.GetComponent<CharacterStatus>().AddFloatingText(instanceDamage, Color.green);
                            if (AttackObj.GetComponent<CharacterStatus>().HP > (AttackObj.GetComponent<CharacterStatus>().MaxHP))
                            {
                                AttackObj.GetComponent<CharacterStatus>().HP = AttackObj.GetComponent<CharacterStatus>().MaxHP;
                            }
                        }

                    }
                    // A cure is one-shot: after healing, this ability is released through
                    // ClearSkillAbilityInSkillManager.
                    GameGlobal.ClearSkillAbilityInSkillManager(this);
                    FristAbilityDamage = 0;
                    break;

                }
            // Adds DamageValue, which may be negative, to MP and caps the result at 200.
            case AbilityType.NuQi:
                {
                    if (AttackPos != null && TargetPos != null)
                    {
                        int nuqi = curAbilityDef.DamageValue;
                        // Only the upper cap of 200 applies here, so a negative value can take Mp
                        // below 0.
                        TargetPos.GetComponent<SkipTestingData>().Mp += nuqi;
                        if (TargetPos.GetComponent<SkipTestingData>().Mp > 200)
                        {
                            TargetPos.GetComponent<SkipTestingData>().Mp = 200;
                        }
                        return 0;
                    }

                    int nuq = curAbilityDef.DamageValue;
                    // The old MP is kept to detect the moment MP crosses 100 from below.
                    int oriMp = TargetObj.GetComponent<CharacterStatus>().MP;
                    TargetObj.GetComponent<CharacterStatus>().MP += nuq;
                    // GameGlobal.ClearNuQi runs on every call that leaves MP under 100, not only
                    // when MP drops across the line.
                    if (TargetObj.GetComponent<CharacterStatus>().MP < 100)
                    {
                        GameGlobal.ClearNuQi(TargetObj);
                    }
                    // The effect spawns only on an upward crossing: 80 + 30 = 110 spawns it, while
                    // 190 + 30 does not, because MP was already at least 100.
                    if (oriMp < 100 && (TargetObj.GetComponent<CharacterStatus>().MP >= 100))
                    {
                        // The effect is loaded from an asset bundle file under
                        // Application.persistentDataPath, instantiated from its main asset, named
                        // Nuqi and bound under the target, then raised by 0.07 in local Y.
                        string PathTem = Application.persistentDataPath + "/Effect_Nuqi.assetbundle";
                        AssetBundle Ab = AssetBundle.CreateFromFile(PathTem);
                        GameObject NuqiObj = Instantiate(Ab.mainAsset) as GameObject;
                        NuqiObj.name = "Nuqi";
                        Common.Helper.Bind(TargetObj.transform, NuqiObj, false);
                        Vector3 PosTemp = NuqiObj.transform.localPosition;
                        PosTemp.y += 0.07f;
                        NuqiObj.transform.localPosition = PosTemp;

                        if (!TargetObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
                        {
                            // Slot 5 of a non-AI target's equip bag is checked for a magic item.
                            // It is enabled only when its DefId is non-zero and listed in
                            // ItemParser, its trigger type is BlooODCritical, and its
                            // MaigcFlayPath does not yet report IsCanUse.
                            ItemData Temp = TargetObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[5];
                            if (Temp != null && Temp.DefId != 0)
                            {
                                GameObject MagicItem = TargetObj.GetComponent<CharacterStatus>().MagicItem;//法宝
                                if (Robot.ItemParser.ItemDefInfos.ContainsKey(Temp.DefId))
                                {
                                    Robot.ItemDef ItemTemp = Robot.ItemParser.ItemDefInfos[Temp.DefId];
                                    if (ItemTemp.magicItemTriggerType == MagicItemTriggerType.BlooODCritical && (!MagicItem.GetComponent<MaigcFlayPath>().IsCanUse))
                                    {
                                        GameGlobal.MagicItemCanUse(MagicItem);
                                    }
                                }
                            }
                        }
                        
                        // Unload(false) frees the bundle's file data but keeps the instantiated
                        // effect object in the scene.
                        Ab.Unload(false);
                        
                    }
                    // A negative amount counts as a hit and plays the Hurt animation.
                    if (nuq < 0)
                    {
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("Hurt", true);
                    }
                    // The cap is applied last, so the crossing test above sees the uncapped sum.
                    // Any sum over 200 is already at least 100, so the outcome of that test is the
                    // same.
                    if (TargetObj.GetComponent<CharacterStatus>().MP > 200)
                    {
                        TargetObj.GetComponent<CharacterStatus>().MP = 200;
                    }
                    // Like Cure, this effect is released right after use.
                    GameGlobal.ClearSkillAbilityInSkillManager(this);
                    
                    break;
                }
            // Removes a Hide-state buff from the target if one exists. In the CharacterStatus
            // branch it also stops the xuanyun animation, plays xuanyunend and releases the
            // removed ability.
            case AbilityType.LostHp:
                {
                    if (AttackPos != null && TargetPos != null)
                    {
                        if (GameGlobal.IsHaveBuffStateTest(TargetPos, AbilityState.Hide))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByTypeTest(TargetPos, AbilityState.Hide);
                            TargetPos.GetComponent<SkipTestingData>().curBuff.Remove(AbilityTemp);
                        }
                        return 0;
                    }

                    if (GameGlobal.IsHaveBuffState(TargetObj, AbilityState.Hide))
                    {
                        SkillAbility AbilityTemp = GameGlobal.GetAbilityByType(TargetObj, AbilityState.Hide);
                        TargetObj.GetComponent<CharacterStatus>().BuffList.Remove(AbilityTemp);
                        // The xuanyun animation is switched off before xuanyunend starts.
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("xuanyun", false);
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("xuanyunend", true);
                        GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                    }
                    break;
                }
            // Strips up to four states, Hide, Crit, Counter and Dodge, one removal each. Every
            // lookup runs only after its own presence check, so absent states are skipped.
            case AbilityType.ClearState:
                {
                    if (AttackPos != null && TargetPos != null)
                    {
                        if (GameGlobal.IsHaveBuffStateTest(TargetPos, AbilityState.Hide))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByTypeTest(TargetPos, AbilityState.Hide);
                            TargetPos.GetComponent<SkipTestingData>().curBuff.Remove(AbilityTemp);
                        }
                        if (GameGlobal.IsHaveBuffStateTest(TargetPos, AbilityState.Crit))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByTypeTest(TargetPos, AbilityState.Crit);
                            TargetPos.GetComponent<SkipTestingData>().curBuff.Remove(AbilityTemp);
                        }
                        if (GameGlobal.IsHaveBuffStateTest(TargetPos, AbilityState.Counter))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByTypeTest(TargetPos, AbilityState.Counter);
                            TargetPos.GetComponent<SkipTestingData>().curBuff.Remove(AbilityTemp);
                        }
                        if (GameGlobal.IsHaveBuffStateTest(TargetPos, AbilityState.Dodge))
                        {
                            SkillAbility AbilityTemp = GameGlobal.GetAbilityByTypeTest(TargetPos, AbilityState.Dodge);
                            TargetPos.GetComponent<SkipTestingData>().curBuff.Remove(AbilityTemp);
                        }
                        return 0;
                    }

                    if (GameGlobal.IsHaveBuffState(TargetObj, AbilityState.Hide))
                    {
                        SkillAbility AbilityTemp = GameGlobal.GetAbilityByType(TargetObj, AbilityState.Hide);
                        TargetObj.GetComponent<CharacterStatus>().BuffList.Remove(AbilityTemp);
                        // Only the Hide removal changes animations; the other three states are
                        // removed silently.
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("xuanyun", false);
                        TargetObj.GetComponent<CharacterStatus>().SetAnimation("xuanyunend", true);
                        GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);

                    }
                    if (GameGlobal.IsHaveBuffState(TargetObj, AbilityState.Crit))
                    {
                        SkillAbility AbilityTemp = GameGlobal.GetAbilityByType(TargetObj, AbilityState.Crit);
                        TargetObj.GetComponent<CharacterStatus>().BuffList.Remove(AbilityTemp);
                        GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                    }
                    if (GameGlobal.IsHaveBuffState(TargetObj, AbilityState.Counter))
                    {
                        SkillAbility AbilityTemp = GameGlobal.GetAbilityByType(TargetObj, AbilityState.Counter);
                        TargetObj.GetComponent<CharacterStatus>().BuffList.Remove(AbilityTemp);
                        GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                    }
                    if (GameGlobal.IsHaveBuffState(TargetObj, AbilityState.Dodge))
                    {
                        SkillAbility AbilityTemp = GameGlobal.GetAbilityByType(TargetObj, AbilityState.Dodge);
                        TargetObj.GetComponent<CharacterStatus>().BuffList.Remove(AbilityTemp);
                        GameGlobal.ClearSkillAbilityInSkillManager(AbilityTemp);
                    }
                    break;
                }
            // Lowers the target's HP. A target at or below DamageRate per thousand of its maximum
            // drops to 0 at once; otherwise it loses DamageValue, floored at 0.
            case AbilityType.Heal:
                {
                    int Rate = curAbilityDef.DamageRate;
                    int curHp = 0;
                    int Hp = 0;
                    float TargetHp = 0;
                    float CurHp = 0;
                    if (AttackPos != null && TargetPos != null)
                    {                        
                        Hp = TargetPos.GetComponent<SkipTestingData>().Hp;
                        curHp = TargetPos.GetComponent<SkipTestingData>().MaxHp;
                        // Example: Hp 150 of MaxHp 1000 gives 0.15. With DamageRate 200 the
                        // threshold is 0.2, so HP goes straight to 0. At Hp 500 the ratio 0.5 is
                        // above it, so only DamageValue is subtracted. Float division means a
                        // MaxHp of 0 throws nothing; the Infinity or NaN it gives fails the
                        // comparison, and the subtraction path runs.
                        TargetHp = (float)Hp / (float)curHp;
                        CurHp = ((float)Rate) / 1000;
                        if (TargetHp <= CurHp)
                        {
                            TargetPos.GetComponent<SkipTestingData>().Hp = 0;
                        }
                        else
                        {
                            TargetPos.GetComponent<SkipTestingData>().Hp -= curAbilityDef.DamageValue;
                            if (TargetPos.GetComponent<SkipTestingData>().Hp < 0)
                            {
                                TargetPos.GetComponent<SkipTestingData>().Hp = 0;
                            }
                        }
                        return 0;
                    }

                    Hp = TargetObj.GetComponent<CharacterStatus>().HP;
                    curHp = TargetObj.GetComponent<CharacterStatus>().MaxHP;
                    TargetHp = (float)Hp / (float)curHp;
                    CurHp = ((float)Rate) / 1000;

                    if (TargetHp <= CurHp)
                    {
                        // HP is set to 0 before Dead is called, in both the threshold path and the
                        // subtraction path.
                        TargetObj.GetComponent<CharacterStatus>().HP = 0;
                        TargetObj.GetComponent<CharacterStatus>().Dead();
                    }
                    else
                    {
                        TargetObj.GetComponent<CharacterStatus>().HP -= curAbilityDef.DamageValue;
                        // The red number shows DamageValue even when the clamp below removes less
                        // HP than that.
                        TargetObj.GetComponent<CharacterStatus>().AddFloatingText(curAbilityDef.DamageValue, Color.red);
                        if (TargetObj.GetComponent<CharacterStatus>().HP <= 0)
                        {
                            TargetObj.GetComponent<CharacterStatus>().HP = 0;
                            TargetObj.GetComponent<CharacterStatus>().Dead();
                        }
                    }
                    break;
                }
        }
        return useRound;
    }

    /// <summary>
    /// Turns Damage into the final hit and applies it to TargetObj through DoDamageByIndex. It
    /// applies a random spread, adds the attacker's final-damage coefficient and FinalAttack
    /// talents, subtracts the target's coefficient and FinalNotDamage talents, and then applies a
    /// level-based minimum.
    /// </summary>
    void Weapon_Damage_Damage()
    {
        int level = 0;
        int Temped = AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
        // An AI attacker takes its level from the MachineParser entry for its MachineDefID; a
        // player attacker uses its own MachineData.Level.
        if (AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI)
        {
            MachineDef machineDef = MachineParser.MachineDefInfos[Temped];
            level = machineDef.Level;
        }
        else
        {
            level = AttackObj.GetComponent<CharacterStatus>().MachineData.Level;
        }
        // The int overload of Random.Range excludes its upper bound, so v runs from 90 to 110 and
        // scales Damage by 0.90 to 1.10: 200 at v 105 gives 210.
        int v = Random.Range(90, 111);
        float fm = Damage * ((float)v / 100f);
        Damage = (int)fm;

        MachineData attack = AttackObj.GetComponent<CharacterStatus>().MachineData;
        List<GameGlobal.TalentData> AttackList = AttackObj.GetComponent<CharacterStatus>().TalentSkillList;
        float AttackTalent = 0.0f;
        // FinalAttack talents on the attacker add flat damage; FinalNotDamage talents on the
        // target below subtract it.
        foreach (GameGlobal.TalentData tData in AttackList)
        {
            if (tData.curTalentType == GameGlobal.TalentType.FinalAttack)
            {
                AttackTalent = AttackTalent + tData.TalentValue_0;
            }
        }

        List<GameGlobal.TalentData> TargetList = TargetObj.GetComponent<CharacterStatus>().TalentSkillList;
        float TargetTalent = 0.0f;
        foreach (GameGlobal.TalentData tData in TargetList)
        {
            if (tData.curTalentType == GameGlobal.TalentType.FinalNotDamage)
            {
                TargetTalent = TargetTalent + tData.TalentValue_0;
            }
        }

        MachineData target = TargetObj.GetComponent<CharacterStatus>().MachineData;
        // The two coefficients are truncated separately before they are combined, so each loses
        // its fraction.
        float coe1 = GameGlobal.GetFinallyDamage(attack, true);
        coe1 = coe1 + AttackTalent;
        float coe2 = GameGlobal.GetFinallyDamage(target, false);
        coe2 = coe2 + TargetTalent;

        Damage = Damage + (int)coe1 - (int)coe2;
        // A negative result becomes 1, and anything below level * 10 is then raised to level * 15.
        // At level 20, 150 becomes 300, and the 1 from the negative case also becomes 300.
        if (Damage < 0)
        {
            Damage = 1;
        }
        if (Damage < level * 10)
        {
            Damage = level * 15;
        }
        // The final Damage, also left in the field, is passed with SkillID to the target's
        // CharacterStatus.
        TargetObj.GetComponent<CharacterStatus>().DoDamageByIndex(TargetObj, Damage, SkillID);
    }

    /// <summary>
    /// Same formula as Weapon_Damage_Damage, read from the SkipTestingData of AttackPos and
    /// TargetPos. The level source is chosen by IsMonster instead of the parent's IsAI flag, and
    /// the result goes to ApplayDamageTest with AttackPos as the source.
    /// </summary>
    void Weapon_Damage_Damage_Test()
    {
        int level = 0;
        int Temped = AttackPos.GetComponent<SkipTestingData>().curData.MachineDefID;
        if (AttackPos.GetComponent<SkipTestingData>().IsMonster)
        {
            MachineDef machineDef = MachineParser.MachineDefInfos[Temped];
            level = machineDef.Level;
        }
        else
        {
            level = AttackPos.GetComponent<SkipTestingData>().curData.Level;
        }
        int v = Random.Range(90, 111);
        float fm = Damage * ((float)v / 100f);
        Damage = (int)fm;

        List<GameGlobal.TalentData> AttackList = AttackPos.GetComponent<SkipTestingData>().TalentSkillList;
        float AttackTalent = 0.0f;
        foreach (GameGlobal.TalentData tData in AttackList)
        {
            if (tData.curTalentType == GameGlobal.TalentType.FinalAttack)
            {
                AttackTalent = AttackTalent + tData.TalentValue_0;
            }
        }

        List<GameGlobal.TalentData> TargetList = TargetPos.GetComponent<SkipTestingData>().TalentSkillList;
        float TargetTalent = 0.0f;
        foreach (GameGlobal.TalentData tData in TargetList)
        {
            if (tData.curTalentType == GameGlobal.TalentType.FinalNotDamage)
            {
                TargetTalent = TargetTalent + tData.TalentValue_0;
            }
        }

        MachineData attack = AttackPos.GetComponent<SkipTestingData>().curData;
        MachineData target = TargetPos.GetComponent<SkipTestingData>().curData;
        float coe1 = GameGlobal.GetFinallyDamage(attack, true);
        coe1 = coe1 + AttackTalent;
        float coe2 = GameGlobal.GetFinallyDamage(target, false);
        coe2 = coe2 + TargetTalent;
        Damage = Damage + (int)coe1 - (int)coe2;
        if (Damage < 0)
        {
            Damage = 1;
        }
        if (Damage < level * 10)
        {
            Damage = level * 15;
        }
        TargetPos.GetComponent<SkipTestingData>().ApplayDamageTest(AttackPos,Damage,SkillID);
    }
    /// <summary>
    /// Resets curRound and destroys this component. Unity removes it at the end of the current
    /// frame, so code still holding the reference until then sees curRound at 0.
    /// </summary>
    public void TestRemove()
    {
        curRound = 0;
        Destroy(this);
    }
}
