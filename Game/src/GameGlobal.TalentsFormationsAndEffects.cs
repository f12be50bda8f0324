/*
 * Turns skill definitions into talent records, updates per-turn buffs, and drives formation,
 * camera, reward and effect display for battles. GetTalentType sorts a skill ID, first by the
 * ability type of its first ability and then by ID range, and GetTalentData uses that type to pick
 * how its values are computed. ResetBuffState and ResetBuffStateTest run the same buff countdown,
 * one on CharacterStatus in the live scene and one on SkipTestingData. GetTeamKindID reads the
 * shared CommandPosGroup to get an index from -1 to 11, the same range ZhenFaDetail and
 * SetZhenFaImg accept. SetEffectPos keeps a running EffectNum, so only the first effect it places
 * may shake the camera or keep its sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
using Common;

public static partial class GameGlobal 
{	
    /// <summary>
    /// Returns NULL for IDs missing from SkillParser.SkillDefInfos. AbilityDefList must have at
    /// least one entry.
    /// </summary>
    public static TalentType GetTalentType(int SkillID)
    {
        if (SkillParser.SkillDefInfos.ContainsKey(SkillID) == false)
            return TalentType.NULL;
        SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID];
        // The ability-type checks come before the ID ranges, so a trigger ability wins even when
        // its ID falls in a stat range.
        if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_SkillAttackTrigger)
            return TalentType.SkillAttackTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_CriticalTrigger)
            return TalentType.CriticalTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_KillTrigger)
            return TalentType.KillTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_AttackTrigger)
            return TalentType.AttackTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_HpLessThenTrigger)
            return TalentType.HpLessThenTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_HpMoreThenTrigger)
            return TalentType.HpMoreThenTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_DodgeTrigger)
            return TalentType.DodgeTrigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_ImmunityAll)
            return TalentType.ImmunityAll;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_JianShang)
            return TalentType.JianShang_Trigger;
        else if (curSkillDef.AbilityDefList[0].curAbilityType == AbilityType.LevelUp_Deadth)
            return TalentType.Death_Trigger;
        else if (SkillID >= 1001 && SkillID <= 1010)
            return TalentType.HP;
        else if (SkillID >= 1011 && SkillID <= 1020)
            return TalentType.AllDef;
        else if (SkillID >= 1021 && SkillID <= 1030)
            return TalentType.Dodge;
        else if (SkillID >= 1031 && SkillID <= 1040)
            return TalentType.Critical;
        else if (SkillID >= 1041 && SkillID <= 1050)
            return TalentType.AttackPower;
        else if (SkillID >= 1051 && SkillID <= 1060)
            return TalentType.AttackRate;
        else if (SkillID >= 1061 && SkillID <= 1070)
            return TalentType.CureUp;
        else if (SkillID >= 1071 && SkillID <= 1080)
            return TalentType.AddXianDamage;
        else if (SkillID >= 1081 && SkillID <= 1090)
            return TalentType.AddYaoDamage;
        else if (SkillID >= 1091 && SkillID <= 1100)
            return TalentType.AddRenDamage;
        else if (SkillID >= 1121 && SkillID <= 1130)
            return TalentType.FirstAttack;
        else if (SkillID >= 1131 && SkillID <= 1140)
            return TalentType.FinalAttack;
        else if (SkillID >= 1141 && SkillID <= 1150)
            return TalentType.FinalNotDamage;
        return TalentType.NULL;
    }

    /// <summary>
    /// Returns a TalentData that starts as NULL with zeroed values. If the skill is unknown or has
    /// no talent type, it comes back unchanged.
    /// </summary>
    public static TalentData GetTalentData( MachineData curMahineData, int SkillID)
    {
        TalentData Talent = new TalentData();
        Talent.curTalentType = TalentType.NULL;
        Talent.TalentValue_0 = 0;
        Talent.TalentValue_1 = 0;
        Talent.TalentSkill = 0;
        if (SkillParser.SkillDefInfos.ContainsKey(SkillID) == false)
            return Talent;
        TalentType curTalentType = GetTalentType(SkillID);
        if (curTalentType == TalentType.NULL)
            return Talent;
        SkillDef curSkillDef = SkillParser.SkillDefInfos[SkillID];
        // Indexes 0 to 2 are read for every known talent type, so such skills need at least three
        // abilities or the indexing throws.
        AbilityDef AbilityDef_0 = curSkillDef.AbilityDefList[0];
        AbilityDef AbilityDef_1 = curSkillDef.AbilityDefList[1];
        AbilityDef AbilityDef_2 = curSkillDef.AbilityDefList[2];
        Talent.curTalentType = curTalentType;
        switch(curTalentType)
        {   
            case TalentType.HP:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    int OwnerHp = curMahineData.GetLife(Hero.playerData.TeamManager);
                    // DamageRate is in thousandths of the owner's stat, plus a flat DamageValue.
                    // Example: life 5000, rate 100, value 50 gives 5000*100/1000+50 = 550.
                    float DamageValue = (float)OwnerHp * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.AllDef:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    int OwnerDef = curMahineData.GetDef(Hero.playerData.TeamManager);
                    // AllDef fills both values: TalentValue_0 from the physical defence and the
                    // first ability, TalentValue_1 from the magic defence and the second ability,
                    // each by the same rate-plus-flat formula.
                    float DamageValue_0 = (float)OwnerDef * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue_0;
                    int DamageRate_1 = AbilityDef_1.DamageRate;
                    int OwnerDefMagic = curMahineData.GetDefMagic(Hero.playerData.TeamManager);
                    float DamageValue_1 = (float)OwnerDefMagic * DamageRate_1 / 1000f + AbilityDef_1.DamageValue;
                    Talent.TalentValue_1 = DamageValue_1;
                    return Talent;
                }
            case TalentType.Dodge:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    // Dodge and AttackRate read their stats without the team manager, unlike life,
                    // defence and attack.
                    int OwnerDodge = curMahineData.GetDodgeRate();
                    float DamageValue = (float)OwnerDodge * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.Critical:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    int OwnerCritical = curMahineData.GetCriticalRate();
                    float DamageValue = (float)OwnerCritical * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.AttackPower:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    int OwnerAttack = curMahineData.GetAttack(Hero.playerData.TeamManager);
                    float DamageValue = (float)OwnerAttack * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.AttackRate:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    int OwnerAttackRate = curMahineData.GetAttackRate();
                    float DamageValue = (float)OwnerAttackRate * DamageRate / 1000f + AbilityDef_0.DamageValue;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.CureUp:
            case TalentType.AddXianDamage:
            case TalentType.AddYaoDamage:
            case TalentType.AddRenDamage:
            case TalentType.FirstAttack:
                {
                    int DamageRate = AbilityDef_0.DamageRate;
                    // These types only turn the rate into a fraction, with no owner stat. For
                    // example, 150 becomes 0.15.
                    float DamageValue = DamageRate / 1000f;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
            case TalentType.SkillAttackTrigger:
            case TalentType.CriticalTrigger:
            case TalentType.AttackTrigger:
            case TalentType.HpLessThenTrigger:
            case TalentType.HpMoreThenTrigger:
            case TalentType.KillTrigger:
			case TalentType.DodgeTrigger:
			case TalentType.ImmunityAll:
            case TalentType.JianShang_Trigger:
            case TalentType.Death_Trigger:
                {
                    // Trigger talents take everything from the second ability, which is the effect
                    // fired when the trigger in the first ability matches. TalentValue_1 is that
                    // ability's rate as a fraction. TalentSkill keeps the skill ID, which only
                    // this branch sets.
                    Talent.AttackRate = AbilityDef_1.AttackRate;
                    Talent.TalentAbilityType = AbilityDef_1.curAbilityType;
                    Talent.TalentValue_0 = AbilityDef_1.DamageValue;
                    Talent.TalentAttributeType = AbilityDef_1.curAttributeType;
                    Talent.TalentValue_1 = AbilityDef_1.DamageRate / 1000f;
                    Talent.TalentSkill = SkillID;
                    Talent.AttributeCount = AbilityDef_1.RoundCount;
                    Talent.TalenTargetType = AbilityDef_1.curAbilityTargetType;
                    return Talent;
                }
            case TalentType.FinalAttack:
            case TalentType.FinalNotDamage:
                {
                    // FinalAttack and FinalNotDamage use the first ability's flat DamageValue as
                    // it is. The local is named DamageRate but holds that value.
                    int DamageRate = AbilityDef_0.DamageValue;
                    float DamageValue = DamageRate;
                    Talent.TalentValue_0 = DamageValue;
                    return Talent;
                }
        }
        return Talent;
   
    }

	
	//处理动作
	public static bool ResetBuffState(GameObject Obj)
	{
		//是否有掉血BUFF
		if( IsHaveBuffState( Obj , AbilityState.Damage ) )
		{
			// The damage-over-time tick takes the flat DamageValue. When the buff recorded a
			// caster attack, it also takes that attack times DamageRate/1000, cut to an int.
			// Example: attack 800, rate 250 takes a further 200.
			SkillAbility curBuff = GetAbilityByType( Obj , AbilityState.Damage ) ;
			
			Obj.GetComponent< CharacterStatus > (). HP -=curBuff.curAbilityDef.DamageValue;
            if (curBuff.AttackObjAttack != 0)
            {
                Obj.GetComponent<CharacterStatus>().HP -= (int)((float)curBuff.AttackObjAttack * curBuff.curAbilityDef.DamageRate / 1000f);
            }
			
			// The floating number shows only the flat part, not the attack-scaled part.
			Obj.GetComponent< CharacterStatus > ().AddFloatingText ( curBuff.curAbilityDef.DamageValue,Color.red);
			
			// Rounds count up. At RoundCount the icon, the BuffList entry and the skill-manager
			// record are removed, in that order.
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
			
			// The death check runs after expiry, so a buff that runs out on its killing tick is
			// still removed. HP is clamped to 0 before Dead is called. In a normal battle the
			// method returns false and the rest of the buffs on this object are not advanced this
			// turn.
			if( Obj.GetComponent< CharacterStatus > (). HP <=0 )
			{
				Obj.GetComponent< CharacterStatus > (). HP =0;
				Obj.GetComponent< CharacterStatus > (). Dead();
                if (IsSkipBattle == false)
                    return false;
			}
		}
		
		//沉默
		if( IsHaveBuffState( Obj , AbilityState.Silence ) )
		{
			SkillAbility curBuff = GetAbilityByType( Obj , AbilityState.Silence ) ;
			// Silence is handed to CalcDeBuff rather than counted here. In a normal battle the
			// return of false stops processing, so the attribute buffs below are not ticked while
			// silenced.
			CalcDeBuff( Obj , AbilityState.Silence);
			
            if (IsSkipBattle == false)
                return false;
		}
		
		
//攻击BUFF	
		if( IsHaveBuffAttributeType( Obj , AttributeType.Attack ))
		{
			// The attribute buffs below are not applied here. Each only advances the round of the
			// buff returned for its type and removes it on expiry, the same way as the damage
			// buff.
			SkillAbility curBuff = GetAbilityByAttributeType(Obj , AttributeType.Attack );
			
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
			
		}
		
		if( IsHaveBuffAttributeType( Obj , AttributeType.Attack_Negative ))
		{
			SkillAbility curBuff = GetAbilityByAttributeType(Obj , AttributeType.Attack_Negative );
			
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
		}
		
//生命BUFF	
		if( IsHaveBuffAttributeType( Obj ,AttributeType.Life ) )
		{
			SkillAbility curBuff = GetAbilityByAttributeType(Obj , AttributeType.Life );
			
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
		}
		
		
		if( IsHaveBuffAttributeType( Obj ,AttributeType.Life_Negative ) )
		{
			SkillAbility curBuff = GetAbilityByAttributeType( Obj , AttributeType.Life_Negative );
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
		}
		
		//麻痹
		if( IsHaveBuffAttributeType( Obj ,AttributeType.Ma_Ti ) )
		{
			SkillAbility curBuff = GetAbilityByAttributeType( Obj , AttributeType.Ma_Ti );
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
		}
		
		
		if( IsHaveBuffAttributeType( Obj ,AttributeType.Shun_xing ) )
		{
			SkillAbility curBuff = GetAbilityByAttributeType( Obj , AttributeType.Shun_xing );
			curBuff.curRound++;
			
			if( curBuff.curRound >= curBuff.curAbilityDef.RoundCount )
			{
				RemoveBuffIcon( Obj , curBuff.curAbilityDef);
				Obj.GetComponent< CharacterStatus > ().BuffList.Remove(  curBuff ) ;
				ClearSkillAbilityInSkillManager(curBuff);
				curBuff.TestRemove();
			}
		}
		
		
		// True is returned only when the damage and silence branches did not stop early, or when
		// IsSkipBattle is set.
		return true; 
	}

    /// <summary>
    /// Mirrors ResetBuffState for battles run on SkipTestingData. It works on that component's Hp
    /// and curBuff list, with no floating text, no icons and no skill-manager cleanup. It never
    /// stops early: death and silence both call FindNextAttackerInSkip and go on to the attribute
    /// buffs.
    /// </summary>
    public static void ResetBuffStateTest(GameObject Obj)
    {
        //是否有掉血BUFF
        if (IsHaveBuffStateTest(Obj, AbilityState.Damage))
        {
            SkillAbility curBuff = GetAbilityByTypeTest(Obj, AbilityState.Damage);

            Obj.gameObject.GetComponent<SkipTestingData>().Hp -= curBuff.curAbilityDef.DamageValue;
            if (curBuff.AttackObjAttack != 0)
            {
                Obj.gameObject.GetComponent<SkipTestingData>().Hp -= (int)((float)curBuff.AttackObjAttack * curBuff.curAbilityDef.DamageRate / 1000f);
            }

            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                // Expired buffs leave the SkipTestingData list, not CharacterStatus.BuffList.
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
                curBuff.TestRemove();
            }

            if (Obj.gameObject.GetComponent<SkipTestingData>().Hp <= 0)
            {
                Obj.gameObject.GetComponent<SkipTestingData>().Hp = 0;
                FindNextAttackerInSkip(Obj);
            }
        }

        //沉默
        if (IsHaveBuffStateTest(Obj, AbilityState.Silence))
        {
            SkillAbility curBuff = GetAbilityByTypeTest(Obj, AbilityState.Silence);
            // Unlike the live version, silence counts its own rounds here. It is removed from the
            // list at RoundCount without TestRemove.
            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
            }

            FindNextAttackerInSkip(Obj);
        }


        //攻击BUFF	
        if (IsHaveBuffAttributeTypeTest(Obj, AttributeType.Attack))
        {
            SkillAbility curBuff = GetAbilityByAttributeTypeTest(Obj, AttributeType.Attack);

            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
                curBuff.TestRemove();
            }

        }

        if (IsHaveBuffAttributeTypeTest(Obj, AttributeType.Attack_Negative))
        {
            SkillAbility curBuff = GetAbilityByAttributeTypeTest(Obj, AttributeType.Attack_Negative);

            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
                curBuff.TestRemove();
            }
        }

        //生命BUFF	
        if (IsHaveBuffAttributeTypeTest(Obj, AttributeType.Life))
        {
            SkillAbility curBuff = GetAbilityByAttributeTypeTest(Obj, AttributeType.Life);

            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
                curBuff.TestRemove();
            }
        }


        if (IsHaveBuffAttributeTypeTest(Obj, AttributeType.Life_Negative))
        {
            SkillAbility curBuff = GetAbilityByAttributeTypeTest(Obj, AttributeType.Life_Negative);
            curBuff.curRound++;

            if (curBuff.curRound >= curBuff.curAbilityDef.RoundCount)
            {
                Obj.GetComponent<SkipTestingData>().curBuff.Remove(curBuff);
                curBuff.TestRemove();
            }
        }
    }

    /// <summary>
    /// Both labels come from the scene's ChangePos. If either is missing nothing changes.
    /// </summary>
    public static void ZhenFaDetail(int Index)
    {
        UILabel ZhenFaName = GameObject.FindObjectOfType<ChangePos> ().ZhenXingName;
        UILabel ZhenFaEffect = GameObject.FindObjectOfType<ChangePos> ().ZhenXingEffect;
        if (ZhenFaName == null || ZhenFaEffect == null)
            return;
        // For -1 the labels get the no-formation text. The switch below has no -1 case, so that
        // text stays. Indexes outside -1 to 11 leave the labels as they were.
        if (Index == -1)
        {
            ZhenFaName.text = "您当前没有触发阵型";
            ZhenFaEffect.text = string.Empty;
        }
        switch (Index)
        {
            // Index i and i+6 share one name and effect text, so the twelve layouts map to six
            // formations.
            case 0:
            case 6:
                {
                    ZhenFaName.text = "疾风阵";
                    ZhenFaEffect.text = "前排:回避 + 15\n后排:攻击 + 20% ";
                    break;
                }
            case 1:
            case 7:
                {
                    ZhenFaName.text = "徐林阵";
                    ZhenFaEffect.text = "前排:生命 + 30%\n后排:攻击 + 10% ";
                    break;
                }
            case 2:
            case 8:
                {
                    ZhenFaName.text = "掠火阵";
                    ZhenFaEffect.text = "前排:攻击 + 20%\n后排:攻击 + 20% ";
                    break;
                }
            case 3:
            case 9:
                {
                    ZhenFaName.text = "定山阵";
                    ZhenFaEffect.text = "前排:防御 + 30%\n后排:攻击 + 15% ";
                    break;
                }
            case 4:
            case 10:
                {
                    ZhenFaName.text = "遮天阵";
                    ZhenFaEffect.text = "前排:生命 + 10%\n后排:攻击 + 30% ";
                    break;
                }
            case 5:
            case 11:
                {
                    ZhenFaName.text = "惊雷阵";
                    ZhenFaEffect.text = "前排:防御 + 20%\n后排:暴击 + 20 ";
                    break;
                }
        }
    }

    /// <summary>
    /// Hides the formation image when index is -1, then sets each slot icon and the formation
    /// texture. ZhenDianList must have at least as many entries as CommandPosGroup.
    /// </summary>
    public static void SetZhenFaImg(int index)
    {
        UITexture ZhenFaTexture = GameObject.FindObjectOfType<ChangePos>().ZhenFaImg;
        List < UITexture > ZhenDianList=GameObject.FindObjectOfType<ChangePos> ().curZhenDianList ;
        if (index == -1)
        {
            ZhenFaTexture.gameObject.SetActive(false);
        }
        else
        {
            ZhenFaTexture.gameObject.SetActive(true);
        }
        for (int i = 0, curCommand = CommandPosGroup.Length; i < curCommand; i++)
        {
            if (CommandPosGroup[i] == -1)
            {
                // A slot holding -1 is empty and gets Setting_3. Any other value gets Setting_4.
                SetItemIcon(ZhenDianList[i].gameObject, "Setting_3");
            }
            else
            {
                SetItemIcon(ZhenDianList[i].gameObject, "Setting_4");
            }
        }
        // Uses the same i and i+6 pairing as ZhenFaDetail, so both stay in step for one index.
        switch (index)
        {
            case 0:
            case 6:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_2");
                    break;
                }
            case 1:
            case 7:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_5");
                    break;
                }
            case 2:
            case 8:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_4");
                    break;
                }
            case 3:
            case 9:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_1");
                    break;
                }
            case 4:
            case 10:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_6");
                    break;
                }
            case 5:
            case 11:
                {
                    SetItemIcon(ZhenFaTexture.gameObject, "ZhenFa_3");
                    break;
                }
        }
    }

    /// <summary>
    /// With fewer than four positions in the first team there is no formation and -1 is returned.
    /// Otherwise it tests twelve four-slot patterns over slots 0 to 5 in order.
    /// </summary>
    public static int GetTeamKindID()
    {
        int TotalNum = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
        if (TotalNum < 4)
            return -1;
		// The first match wins, so with five slots filled more than one pattern can fit. For
		// example, slots 0, 2, 3, 4 and 5 give 0, not the 1 that 0, 3, 4 and 5 would also match.
		if (CommandPosGroup [0] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [4] != -1) 
		{
			return 0;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [4] != -1 && CommandPosGroup [5] != -1) 
		{
			return 1;
		} 
		else if (CommandPosGroup [1] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [4] != -1 && CommandPosGroup [5] != -1) 
		{
			return 2;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [1] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [5] != -1) 
		{
			return 3;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [1] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [3] != -1) 
		{
			return 4;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [1] != -1 && CommandPosGroup [4] != -1 && CommandPosGroup [5] != -1) 
		{
			return 5;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [4] != -1 && CommandPosGroup [5] != -1) 
		{
			return 6;
		} 
		else if (CommandPosGroup [2] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [4] != -1 && CommandPosGroup [5] != -1) 
		{
			return 7;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [1] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [4] != -1) 
		{
			return 8;
		} 
		else if (CommandPosGroup [1] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [5] != -1) 
		{
			return 9;
		} 
		else if (CommandPosGroup [0] != -1 && CommandPosGroup [1] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [5] != -1) 
		{
			return 10;
		} 
		else if (CommandPosGroup [1] != -1 && CommandPosGroup [2] != -1 && CommandPosGroup [3] != -1 && CommandPosGroup [4] != -1) 
		{
			return 11;
		} 
        return -1;  
    }

    /// <summary>
    /// Restores the normal battle view after a full-screen skill. It returns at once if the 3D
    /// camera is already active, so repeat calls do nothing.
    /// </summary>
    public static void ResetCameraPos()
    {
        if (curUictrl.Camera_3D.activeSelf == true)
            return;

        CameraPathAnimator[] curAnimator= GameObject.FindObjectsOfType<CameraPathAnimator>();
        foreach (CameraPathAnimator curInit in curAnimator)
        {
            // Camera path animations are paused before the 3D camera and map come back, so a
            // running path does not keep moving the restored camera.
            curInit.Pause();
        }
        curUictrl.Camera_3D.SetActive(true);
        GameObject.FindObjectOfType<GameCtrl>().MapScene.SetActive(true);
        GameObject Pos = GameObject.Find("SkillRolePos");
        // Without SkillRolePos it returns after re-enabling camera and map. UI_MaxSkill and the HP
        // bars then keep their state.
        if (Pos == null)
            return;
        Helper.DestroyChildren(Pos);
		// Clears the skill role display and plays its tween backward to slide it out.
		Pos.GetComponent<TweenPosition> ().PlayReverse ();
        GameObject.FindObjectOfType<UiCtrl>().UI_MaxSkill.SetActive(false);

        // Null entries in HpBarList are skipped; all other bars are shown again.
        for (int i = 0; i < curUictrl.HpBarList.Count; i++)
        {
            if (curUictrl.HpBarList[i] != null)
            {
                curUictrl.HpBarList[i].SetActive(true);
            }
        }
    }

    public static bool IsTestSkill()
    {
        // Finds GameCtrl by object name each call and compares its StateName to TestSkill. A
        // missing object is not checked for here.
        GameObject MainCtrl = GameObject.Find("GameCtrl");
        if (MainCtrl.GetComponent<GameCtrl>().StateName == "TestSkill")
            return true;
        return false;
    }

    /// <summary>
    /// Destroys the Nuqi child of obj if both exist. Otherwise it does nothing.
    /// </summary>
    public static void ClearNuQi(GameObject obj)
    {
        if (obj == null)
            return;
        GameObject nuqiObj = Helper.FindChildWithoutLog(obj, "Nuqi");
        if (nuqiObj == null)
            return;
        GameObject.Destroy(nuqiObj);
    }

	/// <summary>
	/// Counts how often ItemID appears in the reward list, but only the first time an ID is asked
	/// for. DifferentItemIDList persists across calls, so a repeat gives -1. Example: rewards with
	/// DefIds 5, 5, 7 give 2 for ID 5, then -1 on the next call with 5.
	/// </summary>
	public static int SameItemReward(int ItemID , List <Robot.ItemData> BattleRewardItem)
    {
		{
            int res = 0;
			if( DifferentItemIDList.Contains( ItemID ) )
				return -1; //已添加过
			
			// The ID is recorded even when its count turns out to be 0, so a later call for it
			// still returns -1.
			DifferentItemIDList.Add (ItemID);
			
			for (int i = 0; i < BattleRewardItem.Count; i++)
            {
				if (ItemID == BattleRewardItem [i].DefId)
                {
                    res++;
				}
			}	
            return res;	
		}
    }
   
    /// <summary>
    /// Fills up to seven reward slots on the RewardSaoDangItem. If either list is longer than seven
    /// nothing is changed. ItemNumList must be at least as long as ItemIDList.
    /// </summary>
    public static void SetSaoDangRewardUI( GameObject SaoDao , List < int > ItemIDList ,  List < int > ItemNumList)
    {
		if( ItemIDList.Count > 7 || ItemNumList.Count > 7 )
			return;
		
		for(int i = 0 ; i < ItemIDList.Count ; i++ )
        {
			int ItemID = ItemIDList[i];
			// Unknown item IDs are skipped, leaving slot i as it was rather than moving later
			// items up.
			if( ItemParser.ItemDefInfos.ContainsKey(ItemID) == false )
				continue;
			ItemDef curItemDef = ItemParser.ItemDefInfos[ItemID];
			
			SaoDao.GetComponent<RewardSaoDangItem>().RewardItemList[i].GetComponent< ItemInfo> ().Num = ItemNumList[i];
			SaoDao.GetComponent<RewardSaoDangItem>().RewardItemList[i].GetComponent<ItemInfo>().ItemDefID=ItemID;
			
			// UpdateInfo runs after both Num and ItemDefID are set, so the slot redraws with the
			// new pair.
			SaoDao.GetComponent<RewardSaoDangItem>().RewardItemList[i].GetComponent< ItemInfo> ().UpdateInfo();
		}
	}

    
    /// <summary>
    /// Places curEffect according to its EffectPos setting and counts placed effects in the shared
    /// EffectNum. With a null EffectObj it returns before counting. The Big branches also return
    /// uncounted when their anchor is missing.
    /// </summary>
    public static void SetEffectPos(GameObject curEffect, GameObject ShowEffectObj, GameObject EffectObj, bool IsUse = false)
    {

        if (EffectObj == null)
        {
            return;
        }

#region
        // Only the first effect shakes the camera, and not in the TestSkill state, so several
        // effects from one skill do not shake it again.
        if ((EffectNum == 0) && (IsTestSkill()==false))
        {
            //如果是要震动才执行震动
            bool IsShake = curEffect.GetComponent<EffectPos>().IsShakeCamera;
            if (IsShake == true)
            {
                GameObject.FindObjectOfType<WHCameraShake>().enabled = true;
                GameObject.FindObjectOfType<WHCameraShake>().doShake();
            }
        }

        // From the second effect on, the AudioSource is disabled so the sound does not play once
        // per effect.
        if (EffectNum > 0)
        {
            AudioSource curAudioSoure = curEffect.GetComponent<AudioSource>();
            if (curAudioSoure != null)
                curAudioSoure.enabled = false;
        }
#endregion 

        // IsAI comes from the CameraPos on ShowEffectObj's parent, so that parent must carry one.
        // It picks which side's anchors are used below.
        bool IsAI = ShowEffectObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI;
        Effect_Pos curEffectPos=curEffect.GetComponent<EffectPos>().curEffectPos;;
        Vector3 NewEffectPos = Vector3.zero;
        if (curEffectPos == Effect_Pos.Effect_Body)
        {
            if (IsUse)
            {
                // This named clone sits 0.2 above the target's EffectSlot and points from attacker
                // to target, then turns 90° about X.
                if (curEffect.name == "Effect_P_4100_skill(Clone)")
                {
                    GameObject Target = Helper.FindChild(EffectObj, "EffectSlot");
                    NewEffectPos = Target.transform.position;
                    NewEffectPos.y += 0.2f; 
                    curEffect.transform.position = NewEffectPos;

                    Vector3 relativePos = TargetObj.transform.position - AttackObj.transform.position;
                    float tInt = relativePos.magnitude;
                    // The attacker–target distance must exceed 0.001 before LookRotation is
                    // called. When they overlap the rotation is left as it was.
                    if (tInt > 0.001f)
                    {
                        Quaternion rotation = Quaternion.LookRotation(relativePos);
                        curEffect.transform.rotation = rotation;
                        curEffect.transform.Rotate(new Vector3(90, 0, 0));
                    }
                }
                else
                {
                    // Other used effects sit at the object position shifted back 0.2 on z and up
                    // 0.3, then face along attacker to target turned 180° about Y.
                    NewEffectPos = EffectObj.transform.position;
                    NewEffectPos.z -= 0.2f; 
                    NewEffectPos.y += 0.3f;
                    curEffect.transform.position = NewEffectPos;

                    Vector3 relativePos = TargetObj.transform.position - AttackObj.transform.position;
                    float tInt = relativePos.magnitude;
                    if (tInt > 0.001f)
                    {
                        Quaternion rotation = Quaternion.LookRotation(relativePos);
                        curEffect.transform.rotation = rotation;
                        curEffect.transform.Rotate(new Vector3(0, 180, 0));
                    }
                }


            }
            else
            {
                // Without IsUse the effect only moves to the object's EffectSlot child, with no
                // rotation.
                GameObject tmpObj = Helper.FindChild(EffectObj, "EffectSlot");
                curEffect.transform.position = tmpObj.transform.position;
            }
        }
        else if (curEffectPos == Effect_Pos.Effect_Foot)
        {
            Vector3 ObjPos = Vector3.zero;
            ObjPos.x = EffectObj.transform.position.x;
            // Foot and Ground effects copy the object position and raise y by 0.4 and 2 units.
            ObjPos.y = EffectObj.transform.position.y + 0.4f;
            ObjPos.z = EffectObj.transform.position.z;
            curEffect.transform.position = ObjPos;

        }
        else if (curEffectPos == Effect_Pos.Effect_Ground)
        {
            Vector3 ObjPos = new Vector3(0, 0, 0);
            ObjPos.x = EffectObj.transform.position.x;
            ObjPos.y = EffectObj.transform.position.y + 2;
            ObjPos.z = EffectObj.transform.position.z;
            curEffect.transform.position = ObjPos;
        }
        else if (curEffectPos == Effect_Pos.Effect_H_0)//负面技能
        {
            GameObject ObjPos = null;
            // H_0 and H_1 use the two EffectPos anchors swapped, and IsAI swaps them again. A
            // missing anchor leaves the effect where it is, but it is still counted.
            if (IsAI)
            {
                ObjPos = GameObject.Find("EffectPos_1");
                if (ObjPos != null)
                {
                    Helper.Bind(ObjPos.transform, curEffect);
                }

            }
            else
            {
                ObjPos = GameObject.Find("EffectPos_0");
                if (ObjPos != null)
                {
                    Helper.Bind(ObjPos.transform, curEffect);
                }
            }
        }
        else if (curEffectPos == Effect_Pos.Effect_H_1)//正面技能
        {
            GameObject ObjPos = null;
            if (IsAI)
            {
                ObjPos = GameObject.Find("EffectPos_0");
                if (ObjPos != null)
                {
                    Helper.Bind(ObjPos.transform, curEffect);
                }
            }
            else
            {
                ObjPos = GameObject.Find("EffectPos_1");
                if (ObjPos != null)
                {
                    Helper.Bind(ObjPos.transform, curEffect);
                }
            }
        }
        else if (curEffectPos == Effect_Pos.Effect_Big)//采用绝技释放
        {
            // Only the first effect of a Big placement is bound to an anchor. Any later one is
            // destroyed. Big_Attack uses the opposite anchor from Big for the same IsAI.
            if (EffectNum == 0)
            {

                if (IsAI)
                {
                    GameObject ObjPos = GameObject.Find("BigEffectPos_0");
                    if (ObjPos == null)
                        return;
                    Helper.Bind(ObjPos.transform, curEffect);
                }
                else
                {
                    GameObject ObjPos = GameObject.Find("BigEffectPos_1");
                    if (ObjPos == null)
                        return;
                    Helper.Bind(ObjPos.transform, curEffect);
                }
            }
            else
            {
                GameObject.Destroy(curEffect);
            }
        }
        else if (curEffectPos == Effect_Pos.Effect_Big_Attack)
        {
            if (EffectNum == 0)
            {
                if (IsAI)
                {
                    GameObject ObjPos = GameObject.Find("BigEffectPos_1");
                    if (ObjPos == null)
                        return;
                    Helper.Bind(ObjPos.transform, curEffect);
                }
                else
                {
                    GameObject ObjPos = GameObject.Find("BigEffectPos_0");
                    if (ObjPos == null)
                        return;
                    Helper.Bind(ObjPos.transform, curEffect);
                }
            }
            else
            {
                GameObject.Destroy(curEffect);
            }

        }
        // EffectNum only rises here. It must be reset elsewhere before the next skill, or no later
        // effect reaches the EffectNum == 0 branches.
        EffectNum++;
    }
}
