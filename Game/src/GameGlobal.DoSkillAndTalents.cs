/*
 * Resolves one use of a skill by one game object on another, and runs the talent effects that
 * combat events trigger. DoSkill rolls a hit against CalcAttackRate. For each ability in the skill
 * definition it computes damage with CalcAllHurt, spawns the hit effect from an asset bundle for
 * the first ability, and adds a SkillAbility component to the SkillManager object, whose
 * UpdateItem applies the ability. Talents go through TalentSkillTrigger, which rolls the talent's
 * own chance, scales the triggering value and passes it to TalentTriggerValue. TalentTriggerValue
 * changes HP or MP directly, or calls AddTargetDeBuffFromTalent for state effects. Each effect has
 * a CharacterStatus form for the shown battle and a SkipTestingData form when IsSkip is set, and
 * the static fields EffectNum, IsSkipBattle and MagicSkillId are shared with the rest of
 * GameGlobal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Robot;
using System.Net.Sockets;
using System.Xml.Serialization;

public static partial class GameGlobal 
{

    /// <summary>
    /// Applies skill curSkillID from UseSkillObj. With IsManyTarget every ability acts on
    /// SkillTarget alone; otherwise each ability picks its own targets through FindSkillTargets.
    /// IsHaveEffect decides whether the many-target path positions the spawned effect and whether
    /// it keeps AllStateD abilities.
    /// </summary>
    public static void DoSkill(int curSkillID, GameObject UseSkillObj, GameObject SkillTarget,bool IsManyTarget = false,bool IsHaveEffect = true)
    {

        // With either object missing nothing happens at all: no roll, no MP change and no sound.
        if(UseSkillObj == null || SkillTarget == null)
        {
            return;
        }
        // Skill ids with no entry in SkillParser.SkillDefInfos are ignored silently.
        if (SkillParser.SkillDefInfos.ContainsKey(curSkillID) == false)
        {
            return;
        }
      
        SkillDef CurSkillDef = SkillParser.SkillDefInfos[curSkillID];
        // SkillAbility components are added to this object, so an active object named SkillManager
        // must exist whenever a hit reaches the ability loops; GameObject.Find returns null
        // otherwise.
        GameObject objRoot = GameObject.Find("SkillManager");
        // The returned rate is treated as a percentage and compared with the roll below.
        int AttackHitRate =  CalcAttackRate(UseSkillObj,SkillTarget);
        bool IsHit = false;
        // The target's parent must carry a CameraPos component. Its IsAI flag tells which side the
        // target is on and gates the player-only magic check on a miss.
        bool IsTargetAI = SkillTarget.transform.parent.gameObject.GetComponent<CameraPos>().IsAI;

        // Random.Range(int, int) excludes its upper bound, so the roll is 0 to 99 and the test is
        // inclusive. A rate of 70 hits on 71 of 100 rolls, a rate of 99 or more always hits, and a
        // negative rate never hits.
        if (UnityEngine.Random.Range(0, 100) <= AttackHitRate)
        {
            IsHit = true;
        }
        else
        {
           
            
            IsHit = false;
            SkillTarget.GetComponent<CharacterStatus>().AddFloatingTextMiss("Miss");

            List<TalentData> TalentList = SkillTarget.GetComponent<CharacterStatus>().TalentSkillList;
            // On a miss, the damage handed to dodge talents is computed from the first ability
            // only, so AbilityDefList must hold at least one entry.
            AbilityDef curAbility = CurSkillDef.AbilityDefList[0];
            int Value = CalcAllHurt(UseSkillObj, SkillTarget, curSkillID, curAbility);
            // Each DodgeTrigger talent of the target fires with the roles swapped, the target
            // acting as user and the attacker as target, so the dodger's talent acts against the
            // attacker.
            foreach (TalentData CurTalent in TalentList)
            {
                if(CurTalent.curTalentType == TalentType.DodgeTrigger)
                {
                    TalentSkillTrigger(CurTalent, Value, SkillTarget, UseSkillObj, false);
                }
            }
            // PlayerCanUseMagic with EveryHit runs only when the missed target is not
            // AI-controlled.
            if(IsTargetAI == false)
            {
                PlayerCanUseMagic(MagicItemTriggerType.EveryHit);
            }
        }

        // Filled by the first ability in the single-target branch and read by later abilities of
        // the same skill: the target to keep follow-ups on, and the damage that AllStateD
        // follow-ups receive.
        GameObject FirstAbilityTarget = null;
        int FirstAbilityDamage = 0;

        if (IsHit)
        {
            if (IsManyTarget == true)
            {
                foreach (AbilityDef curAbility in CurSkillDef.AbilityDefList)
                {
                    // BaseInfo entries carry no effect to apply and are skipped in both hit
                    // branches.
                    if (curAbility.curAbilityType == AbilityType.BaseInfo)
                        continue;

                    // EffectNum is reset before each ability is applied.
                    EffectNum = 0;
                    if (SkillTarget == null)
                        return;

                    int Value = 0;
              
                    // Damage is computed for every ability, even one whose chance roll later
                    // fails.
                    Value = CalcAllHurt(UseSkillObj, SkillTarget, curSkillID, curAbility);
                    
                    // Only the first ability spawns the hit effect, and only when the battle is
                    // not being skipped.
                    if (IsSkipBattle == false && curAbility == CurSkillDef.AbilityDefList[0])
                    {
                        //播放粒子效果
                        string tempPath = Application.persistentDataPath + "/" + CurSkillDef.SkillPrefab_Hit + ".assetbundle";
                        // The bundle file is named after SkillPrefab_Hit and read from
                        // Application.persistentDataPath, so it must already be present there.
                        AssetBundle bundle = AssetBundle.CreateFromFile(tempPath);
                        GameObject NewTalent = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
                        if(NewTalent != null)
                        {
                            //如果为主动技能，就减少MP
                            if(curSkillID == UseSkillObj.GetComponent<CharacterStatus>().SelectSKill)
                            {
                                // When this skill is the user's selected skill, the user's MP is
                                // set to 0 and each of the user's SkillAttackTrigger talents fires
                                // at the target with this ability's damage. This happens only when
                                // the effect instance was created and the battle is not skipped.
                                UseSkillObj.GetComponent<CharacterStatus>().MP = 0;
                                //技能伤害
                                List<TalentData> TalentList = UseSkillObj.GetComponent<CharacterStatus>().TalentSkillList;
                                foreach (TalentData CurTalent in TalentList)
                                {
                                    if (CurTalent.curTalentType == TalentType.SkillAttackTrigger)
                                    {
                                        TalentSkillTrigger(CurTalent, Value, UseSkillObj, SkillTarget, false);
                                    }
                                }

                            }

                            //是否要设置特效位置
                            if(IsHaveEffect == true)
                            {
                                // Without IsHaveEffect the instance is still spawned, but
                                // SetEffectPos is not called.
                                SetEffectPos(NewTalent,UseSkillObj,SkillTarget);
                            }
                        }
                        // Unload(false) frees the bundle's loaded data but keeps objects already
                        // instantiated from it.
                        bundle.Unload(false);

                    }


                    // Random.Range(0, 1000) yields 0 to 999, so AttackRate works in parts per
                    // thousand. With AttackRate 300 the ability applies on 301 of 1000 rolls, and
                    // with 999 or more it always applies. The first ability's effect and talents
                    // above have already run either way.
                    if ( UnityEngine.Random.Range(0, 1000) > curAbility.AttackRate)
                    {
                        continue;
                    }
                    // AllStateD abilities are dropped when IsHaveEffect is false.
                    if(curAbility.curAbilityType == AbilityType.AllStateD && (IsHaveEffect == false))
                    {
                        continue;
                    }

                    // A new component is added for every ability applied. In this live-battle form
                    // the attacker and target go in AttackObj and TargetObj, and the Pos fields
                    // stay null.
                    SkillAbility Comp = objRoot.AddComponent<SkillAbility>();
                    Comp.AttackObj = UseSkillObj;
                    Comp.Damage = Value;
                    Comp.SkillID = curSkillID;
                    Comp.curAbilityDef = curAbility;
                    Comp.AttackPos = null;
                    Comp.TargetPos = null;
                    Comp.TargetObj = SkillTarget;
                    // UpdateItem runs only after all fields are set, because it consumes them.
                    Comp.UpdateItem();
                }
            }
            else
            {
                foreach (AbilityDef curAbility in CurSkillDef.AbilityDefList)
                {
                    if (curAbility.curAbilityType == AbilityType.BaseInfo)
                    {
                        continue;
                    }
                    // Targets are resolved per ability from that ability's target type, so the
                    // abilities of one skill may hit different sets of objects.
                    List<GameObject> ListTargetObj = FindSkillTargets(curSkillID,curAbility.curAbilityTargetType, UseSkillObj, SkillTarget);

                    // An ability with no targets is skipped entirely, with no effect, damage or
                    // talents.
                    if (ListTargetObj.Count == 0)
                    {
                        continue;
                    }
                    // The first ability records its target only when it found exactly one. Its
                    // damage is computed against the first listed target, and that value is later
                    // passed to AllStateD follow-ups.
                    if (curAbility == CurSkillDef.AbilityDefList[0])
                    {
                        if(ListTargetObj.Count == 1)
                        {
                            FirstAbilityTarget = ListTargetObj[0];
                        }
                        int Value = 0;
                        Value = CalcAllHurt(UseSkillObj, ListTargetObj[0], curSkillID, curAbility);
                        FirstAbilityDamage = Value;

                    }
                    // Entry 1 is read on every iteration here, and entries 1 and 2 at the
                    // follow-up check further down, so skills reaching these lines need
                    // AbilityDefList long enough for those indexes; the List indexer throws
                    // otherwise.
                    if (curAbility == CurSkillDef.AbilityDefList[1])
                    {
                        if (ListTargetObj.Count == 1)
                        {
                            // The second ability is skipped when both abilities chose a single
                            // target, the two targets differ, and the second chose its enemy by
                            // lowest HP, turn order or at random. This keeps the follow-up on the
                            // first ability's target.
                            if (FirstAbilityTarget != null && FirstAbilityTarget != ListTargetObj[0])
                            {
                                if((curAbility.curAbilityTargetType == AbilityTargetType.LowestHpEnemy ||
                                    curAbility.curAbilityTargetType == AbilityTargetType.OneTurnEnemy ||
                                    curAbility.curAbilityTargetType == AbilityTargetType.ThreeTurnEnemy ||
                                    curAbility.curAbilityTargetType == AbilityTargetType.RandomEnemy) )
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    // EffectNum is reset once per ability, before its targets are processed.
                    EffectNum = 0;
                    //附加干涉技能
                    foreach (GameObject curDamageObj in ListTargetObj)
                    {
            
                        if (curDamageObj == null)
                        {
                            continue;
                        }

                        int Value = 0;
                        // Damage is computed separately for each target of the ability.
                        Value = CalcAllHurt(UseSkillObj, curDamageObj, curSkillID, curAbility);
                        
                        if (IsSkipBattle == false && curAbility == CurSkillDef.AbilityDefList[0])
                        {
                            //播放粒子效果
                            string tempPath = Application.persistentDataPath + "/" + CurSkillDef.SkillPrefab_Hit + ".assetbundle";
                            AssetBundle bundle = AssetBundle.CreateFromFile(tempPath);
                            GameObject NewTalent = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
                            bundle.Unload(false);
                            if (NewTalent != null)
                            {
                                //如果为主动技能，就减少MP
                                if (curSkillID == UseSkillObj.GetComponent<CharacterStatus>().SelectSKill)
                                {
                                    // As in the many-target branch, the selected skill zeroes the
                                    // user's MP and fires the user's SkillAttackTrigger talents,
                                    // here once per target of the first ability.
                                    UseSkillObj.GetComponent<CharacterStatus>().MP = 0;

                                    List<TalentData> TalentList = UseSkillObj.GetComponent<CharacterStatus>().TalentSkillList;
                                    foreach (TalentData CurTalent in TalentList)
                                    {
                                        if (CurTalent.curTalentType == TalentType.SkillAttackTrigger)
                                        {
                                            TalentSkillTrigger(CurTalent, Value, UseSkillObj, curDamageObj, false);
                                        }
                                    }

                                }
                                // In this branch the effect is positioned on every target
                                // regardless of IsHaveEffect.
                                SetEffectPos(NewTalent, UseSkillObj, curDamageObj);
                            }
                        }
                        // The per-mille chance is rolled separately for each target, so one
                        // ability can apply to some targets and not to others.
                        if ( UnityEngine.Random.Range(0, 1000) > curAbility.AttackRate)
                        {
                            continue;
                        }

                        SkillAbility Comp = objRoot.AddComponent<SkillAbility>();
                        Comp.AttackObj = UseSkillObj;
                        Comp.Damage = Value;
                        Comp.SkillID = curSkillID;
                        Comp.curAbilityDef = curAbility;
                        if (curAbility == CurSkillDef.AbilityDefList[1] ||
                            curAbility == CurSkillDef.AbilityDefList[2])
                        {
                            // Second and third abilities of type AllStateD receive the first
                            // ability's damage, but only when that damage was nonzero.
                            if(curAbility.curAbilityType == AbilityType.AllStateD && FirstAbilityDamage != 0)
                            {
                                Comp.FristAbilityDamage = FirstAbilityDamage;
                            }
                        }
                        Comp.AttackPos = null;
                        Comp.TargetPos = null;
                        Comp.TargetObj = curDamageObj;

                        // When a magic skill id is set and defined, each HP bar belonging to this
                        // target gets the magic skill's name as its label.
                        if(MagicSkillId != 0 && SkillParser.SkillDefInfos.ContainsKey(MagicSkillId) == true)
                        {
                            SkillDef curSkillDef = SkillParser.SkillDefInfos[MagicSkillId];
							// FindObjectsOfType scans every Hp_barContrl in the scene once per
							// damaged target.
							Hp_barContrl[] HpObj = GameObject.FindObjectsOfType(typeof(Hp_barContrl)) as Hp_barContrl[];
                            foreach(Hp_barContrl curHpObj in HpObj)
                            {
                                if(curHpObj.curMachine == curDamageObj)
                                {
                                    bool IsAI = curDamageObj.transform.parent.GetComponent<CameraPos>().IsAI;
                                    // Bars of targets that are not AI keep their label when the
                                    // magic skill's attack type is Music.
                                    if(IsAI == false && curSkillDef.skillAttackType == SkillAttackType.Music)
                                    {
                                        continue;
                                    }
                                    curHpObj.FaBaoDec.text = curSkillDef.SkillName;
                                }
                            }
                    
                        }

                        Comp.UpdateItem();
                
                    }
                }
            }
        }
        else
        {
            
            // On a miss no SkillAbility is created; this branch only plays effects and may zero
            // MP.
            if (IsManyTarget == true)
            {
                EffectNum = 0;
                foreach (AbilityDef curAbility in CurSkillDef.AbilityDefList)
                {
                    // In the many-target miss path only the first ability plays an effect,
                    // positioned on SkillTarget when IsHaveEffect is set.
                    if (IsSkipBattle == false && curAbility == CurSkillDef.AbilityDefList[0])
                    {
                        //播放粒子效果
                        string tempPath = Application.persistentDataPath + "/" + CurSkillDef.SkillPrefab_Hit + ".assetbundle";
                        AssetBundle bundle = AssetBundle.CreateFromFile(tempPath);
                        GameObject NewTalent = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
                        bundle.Unload(false);
                        if (NewTalent != null)
                        {
                            //如果为主动技能，就减少MP
                            if (curSkillID == UseSkillObj.GetComponent<CharacterStatus>().SelectSKill)
                            {
                                // On a miss the selected skill still sets the user's MP to 0, but
                                // no SkillAttackTrigger talents fire.
                                UseSkillObj.GetComponent<CharacterStatus>().MP = 0;
                            }

                            //是否要设置特效位置
                            if (IsHaveEffect == true)
                            {
                                SetEffectPos(NewTalent, UseSkillObj, SkillTarget);
                            }
                       

                        }
                    }
                }
            }
            else
            {
                EffectNum = 0;
                foreach (AbilityDef curAbility in CurSkillDef.AbilityDefList)
                {
                    if (IsSkipBattle == false && curAbility == CurSkillDef.AbilityDefList[0])
                    {

                        // Targets are resolved for the first ability only, and one effect instance
                        // is spawned per target found.
                        List<GameObject> ListTargetObj = FindSkillTargets(curSkillID, curAbility.curAbilityTargetType, UseSkillObj, SkillTarget);

                        foreach (GameObject curDamageObj in ListTargetObj)
                        {
                            //播放粒子效果
                            string tempPath = Application.persistentDataPath + "/" + CurSkillDef.SkillPrefab_Hit + ".assetbundle";
                            AssetBundle bundle = AssetBundle.CreateFromFile(tempPath);
                            GameObject NewTalent = UnityEngine.Object.Instantiate(bundle.mainAsset) as GameObject;
                            bundle.Unload(false);
                            if (NewTalent != null)
                            {
                                //如果为主动技能，就减少MP
                                if (curSkillID == UseSkillObj.GetComponent<CharacterStatus>().SelectSKill)
                                {
                                    UseSkillObj.GetComponent<CharacterStatus>().MP = 0;
                                }
                                SetEffectPos(NewTalent, UseSkillObj, curDamageObj);
                                          
                            }
                        }
                    }
                }
            }
            


        }
        // A hit sound plays only on a hit that left the target alive, and not when the first
        // ability is AllStateD. MachineParser.MachineDefInfos must contain the target's
        // MachineDefID, or the dictionary indexer throws.
        if (SkillTarget.GetComponent<CharacterStatus>().IsDead() == false && IsHit == true)
        {
            int ID = SkillTarget.GetComponent<CharacterStatus>().MachineData.MachineDefID;
            MachineDef TargetMachineDef = MachineParser.MachineDefInfos[ID];
            if(CurSkillDef.AbilityDefList[0].curAbilityType != AbilityType.AllStateD)
            {
                UseSkillObj.GetComponent<CharacterStatus>().PlayDamageSound(TargetMachineDef.HitSound);
            }
        }
    }

    /// <summary>
    /// Applies a triggered talent according to its TalentAbilityType. Value matters only for
    /// AllStateD; HandleAddHp overwrites it, and the other types use the talent's own values. Types
    /// with no branch below do nothing.
    /// </summary>
    static public void TalentTriggerValue(TalentData curTalentData, float Value,GameObject UseSkillObj,GameObject curTarget,bool IsSkip)
    {
        if(UseSkillObj == null || curTarget == null)
        {
            return;
        }
        // The four state types become a debuff on curTarget, added only while that target is
        // alive.
        if (curTalentData.TalentAbilityType == AbilityType.HpBuffD || curTalentData.TalentAbilityType == AbilityType.DefenseBuffD
            || curTalentData.TalentAbilityType == AbilityType.SilenceS || curTalentData.TalentAbilityType == AbilityType.HpBuffS)
        {
            if (IsSkip)
            {
                // In the skip form, being alive means SkipTestingData.Hp above 0; in the live form
                // it means CharacterStatus.IsDead() is false.
                if (curTarget.GetComponent<SkipTestingData>().Hp <= 0)
                {
                    return;
                }
            }
            else
            {
                if (curTarget == null || curTarget.GetComponent<CharacterStatus>().IsDead())
                {
                    return;
                }
           
            }

            AddTargetDeBuffFromTalent(curTalentData, IsSkip, UseSkillObj, curTarget, curTalentData.TalentAbilityType);
        }
        else if (curTalentData.TalentAbilityType == AbilityType.AddHP)
        {
            // AddHP with a negative coefficient is harmful, so it needs a living target; otherwise
            // it is beneficial, so it needs a living user.
            if(curTalentData.TalentValue_0 < 0 || curTalentData.TalentValue_1 < 0)
            {
                if (IsSkip)
                {
                    if (curTarget.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                }
                else
                {
                    if (curTarget == null || curTarget.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                }
               
            }
            else
            {
                if (IsSkip)
                {
                    if (UseSkillObj.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                }
                else
                {
                    if (UseSkillObj == null || UseSkillObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                }
            }
                
            // The alive checks above are the only difference between the harmful and beneficial
            // cases; both hand the same objects to TalentAddAttribute.
            TalentAddAttribute(curTalentData,UseSkillObj ,curTarget, IsSkip);
        }
        else if (curTalentData.TalentAbilityType == AbilityType.HandleAddHp)
        {
            // HandleAddHp heals the user itself and only while the user is alive.
            if (IsSkip)
            {
                if (UseSkillObj.GetComponent<SkipTestingData>().Hp <= 0)
                {
                    return;
                }
            }
            else
            {
                if (UseSkillObj == null || UseSkillObj.GetComponent<CharacterStatus>().IsDead())
                {
                    return;
                }
            }
            int MaxHp = 0;
            if(IsSkip == false)
            {
                MaxHp = UseSkillObj.GetComponent<CharacterStatus>().MaxHP;
                // Healing is MaxHP times TalentValue_1 plus TalentValue_0, truncated toward zero
                // when added. With MaxHP 1000, TalentValue_1 0.1 and TalentValue_0 50, HP rises by
                // 150 and is then capped at MaxHP.
                Value = MaxHp * curTalentData.TalentValue_1 + curTalentData.TalentValue_0;
                UseSkillObj.GetComponent<CharacterStatus>().HP += (int)Value;
                if(UseSkillObj.GetComponent<CharacterStatus>().HP > MaxHp)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().HP = MaxHp;                   
                }
            }
            else
            {
                // The skip form uses the same formula on SkipTestingData's MaxHp and Hp.
                MaxHp = UseSkillObj.GetComponent<SkipTestingData>().MaxHp;
                Value = MaxHp * curTalentData.TalentValue_1 + curTalentData.TalentValue_0;
                UseSkillObj.GetComponent<SkipTestingData>().Hp += (int)Value;
                if (UseSkillObj.GetComponent<SkipTestingData>().Hp > MaxHp)
                {
                    UseSkillObj.GetComponent<SkipTestingData>().Hp = MaxHp;
                }
            }
        }
        else if(curTalentData.TalentAbilityType == AbilityType.AllStateD)
        {
            // For AllStateD the sign of Value chooses the case: a negative value damages
            // curTarget, and zero or positive heals UseSkillObj.
            if(IsSkip == false)
            {
                if(Value < 0)
                {
                    //伤害
                    if (curTarget == null || curTarget.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                    // Adding the negative value lowers HP and shows floating text. Dead() is
                    // called once HP reaches 0 or below.
                    curTarget.GetComponent<CharacterStatus>().HP += (int)Value;
                    
                    if(Value > 0)
                    {
                        curTarget.GetComponent<CharacterStatus>().AddFloatingText((int)Value, Color.green);
                    }
                    else
                    {
                        curTarget.GetComponent<CharacterStatus>().AddFloatingText((int)Value,Color.red);
                    }
                    if (curTarget.GetComponent<CharacterStatus>().HP <= 0)
                    {
                        curTarget.GetComponent<CharacterStatus>().Dead();
                    }

                }
                else
                {
                    //治疗
                    if (UseSkillObj == null || UseSkillObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                    int MaxHp = UseSkillObj.GetComponent<CharacterStatus>().MaxHP;
                    // Healing is shown as floating text and then capped at the user's MaxHP.
                    UseSkillObj.GetComponent<CharacterStatus>().HP += (int)Value;
                    if(Value > 0)
                    {
                        UseSkillObj.GetComponent<CharacterStatus>().AddFloatingText((int)Value, Color.green);
                    }
                    else
                    {
                        UseSkillObj.GetComponent<CharacterStatus>().AddFloatingText((int)Value, Color.red);
                    }
                    if (UseSkillObj.GetComponent<CharacterStatus>().HP > MaxHp)
                    {
                        UseSkillObj.GetComponent<CharacterStatus>().HP = MaxHp;
                    }

                
                }
            }
            else
            {
                if (Value < 0)
                {
                    //伤害
                    if (curTarget.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                    // The skip form clamps Hp at 0 and calls no death handling.
                    curTarget.GetComponent<SkipTestingData>().Hp += (int)Value;
                    if (curTarget.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        curTarget.GetComponent<SkipTestingData>().Hp = 0;
                    }
                }
                else
                {
                    //治疗
                    if (UseSkillObj.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                    // Skip-form healing is capped at SkipTestingData's MaxHp.
                    int MaxHp = UseSkillObj.GetComponent<SkipTestingData>().MaxHp;
                    UseSkillObj.GetComponent<SkipTestingData>().Hp += (int)Value;
                    if (UseSkillObj.GetComponent<SkipTestingData>().Hp > MaxHp)
                    {
                        UseSkillObj.GetComponent<SkipTestingData>().Hp = MaxHp;
                    }


                }
            }

        }
        else if (curTalentData.TalentAbilityType == AbilityType.HandleHitMS)
        {
            // HandleHitMS uses TalentValue_0 as an MP change. A negative value drains the target's
            // MP, floored at 0; otherwise it adds MP to the user, capped at 200.
            if (IsSkip == false)
            {
                if(curTalentData.TalentValue_0 < 0)
                {
                    
                    if (curTarget == null || curTarget.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                    curTarget.GetComponent<CharacterStatus>().MP += (int)curTalentData.TalentValue_0;
                    if (curTarget.GetComponent<CharacterStatus>().MP <= 0)
                    {
                        curTarget.GetComponent<CharacterStatus>().MP = 0;
                    }
                }
                else
                {
                    //治疗
                    if (UseSkillObj == null || UseSkillObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        return;
                    }
                    UseSkillObj.GetComponent<CharacterStatus>().MP += (int)curTalentData.TalentValue_0;
                    // MP gained from a talent is capped at 200; the drain case only floors at 0.
                    if (UseSkillObj.GetComponent<CharacterStatus>().MP > 200)
                    {
                        UseSkillObj.GetComponent<CharacterStatus>().MP = 200;
                    }


                }
            }
            else
            {
                if (curTalentData.TalentValue_0 < 0)
                {

                    if (curTarget.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                    // The skip form applies the same MP rules to SkipTestingData, with Hp deciding
                    // whether the object is alive.
                    curTarget.GetComponent<SkipTestingData>().Mp += (int)curTalentData.TalentValue_0;
                    if (curTarget.GetComponent<SkipTestingData>().Mp <= 0)
                    {
                        curTarget.GetComponent<SkipTestingData>().Mp = 0;
                    }
                }
                else
                {
                    //治疗
                    if (UseSkillObj.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        return;
                    }
                    UseSkillObj.GetComponent<SkipTestingData>().Mp += (int)curTalentData.TalentValue_0;
                    if (UseSkillObj.GetComponent<SkipTestingData>().Mp > 200)
                    {
                        UseSkillObj.GetComponent<SkipTestingData>().Mp = 200;
                    }


                }
            }
        }


    }


    /// <summary>
    /// 给指定目标添加指定的状态
    /// </summary>
    /// <param name="curData"></param>
    /// <param name="IsSkip"></param>
    /// <param name="TalentObj"></param>
    /// <param name="TargetObj"></param>
    /// <param name="DeBuffType"></param>
    static public void AddTargetDeBuffFromTalent(TalentData curData, bool IsSkip,GameObject TalentObj,GameObject TargetObj,AbilityType DeBuffType)
    {
        // Only the four mapped ability types produce a state, and any other type returns before
        // the component is used.
        SkillAbility Comp = new SkillAbility();

        AbilityState curAbilityState = AbilityState.Normal;
        if(DeBuffType == AbilityType.SilenceS)
        {
            curAbilityState = AbilityState.Dumb;
        }
        else if(DeBuffType == AbilityType.DefenseBuffD)
        {
            curAbilityState = AbilityState.FangyuDown;
        }
        else if(DeBuffType == AbilityType.HpBuffS)
        {
            curAbilityState = AbilityState.HurtHp;
        }
        else if(DeBuffType == AbilityType.HpBuffD)
        {
            curAbilityState = AbilityState.HurtSteal;
        }
        if(curAbilityState == AbilityState.Normal)
        {
            return;
        }

        // In the skip form the objects are stored in AttackPos and TargetPos and the Obj fields
        // are null; the live form does the reverse. Either way the objects are assigned only when
        // the target does not already carry this state.
        if (IsSkip == true)
        {
            if (IsHaveBuffStateTest(TargetObj, curAbilityState) == false)
            {
                Comp.AttackObj = null;
                Comp.TargetObj = null;
                Comp.AttackPos = TalentObj;
                Comp.TargetPos = TargetObj;
            }
        }
        else
        {
            if (IsHaveBuffState(TargetObj, curAbilityState) == false)
            {
                Comp.AttackObj = TalentObj;
                Comp.TargetObj = TargetObj;
                Comp.AttackPos = null;
                Comp.TargetPos = null;
            }
        }


        // The state lasts two rounds. Its rate comes from TalentValue_1 and its value from
        // TalentValue_0, both truncated to int, and the talent's TalentSkill is recorded as the
        // skill id.
        Comp.curRound = 2;
        Comp.curAbilityDef.curAbilityType = AbilityType.StateD;
        Comp.curAbilityDef.DamageRate = (int)curData.TalentValue_1;
        Comp.curAbilityDef.curAbilityState = curAbilityState;
        Comp.curAbilityDef.DamageValue = (int)curData.TalentValue_0;
        Comp.SkillID = curData.TalentSkill;
        Comp.IsTalentSkill = true;


        // UpdateItem runs even when the target already had the state and the object fields kept
        // their defaults.
        Comp.UpdateItem();

    }



    /// <summary>
    /// 主动触发天赋技能
    /// </summary>
    /// <param name="curTalentData"></param>
    /// <param name="Value"></param>
    /// <param name="UseSkillObj"></param>
    /// <param name="curTarget"></param>
    /// <param name="IsSkip"></param>
    static public void TalentSkillTrigger(TalentData curTalentData, float Value, GameObject UseSkillObj, GameObject curTarget, bool IsSkip)
    {
        // Random.Range(1, 100) yields 1 to 99, so an AttackRate of 30 triggers on 30 of 99 rolls,
        // 99 or more always triggers, and 0 or less never does.
        bool IsAttackSuccess = false;
        if (UnityEngine.Random.Range(1, 100) <= curTalentData.AttackRate)
        {
            IsAttackSuccess = true;
        }

        if (IsAttackSuccess == false)
        {
            return;
        }

        float TalentValue = Value;

        // When either coefficient is negative, the original value is subtracted after scaling.
        // With Value 200, TalentValue_1 0 and TalentValue_0 -50, the result is -50 - 200 = -250, a
        // negative value that AllStateD applies as damage. With positive coefficients 0.5 and 10,
        // Value 200 gives 110.
        if (curTalentData.TalentValue_1 < 0 || curTalentData.TalentValue_0 < 0)
        {
            TalentValue = TalentValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0;
            TalentValue += -Value;
        }
        else
        {
            TalentValue = TalentValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0;
        }
        // Only the listed trigger types pass the value on; any other talent type does nothing
        // after a successful roll.
        switch (curTalentData.curTalentType)
        {
            //伤害类
            case TalentType.SkillAttackTrigger:
            case TalentType.CriticalTrigger:
            case TalentType.AttackTrigger:
            case TalentType.HpLessThenTrigger:
            case TalentType.HpMoreThenTrigger:
            case TalentType.KillTrigger:
            case TalentType.DodgeTrigger:
                TalentTriggerValue(curTalentData, TalentValue, UseSkillObj, curTarget, IsSkip);
                break;

        }
    }

}
