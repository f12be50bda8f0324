/*
 * Picks battle targets for skills and ages buffs on a twelve-slot battlefield held in
 * AttackPosList, where slots 0–5 form one side and slots 6–11 the other. FindSkillTargets first
 * reads the caster's side from the CameraPos on the caster's parent. Then, for each target type,
 * it walks a fixed slot range, a slot list stored on the clicked target's parent, or slot objects
 * found by name, and keeps only occupants that exist and are not dead. CalcDeBuff advances one
 * buff per call; once the buff has run its rounds it strips the icon and the BuffList entry and
 * passes the buff to ClearSkillAbilityInSkillManager, which finds the matching SkillAbility
 * component and calls TestRemove on it. FindTestingTarget is independent of the others: it returns
 * the first entry in a slot's ordered target list whose SkipTestingData Hp is above zero.
 */
using System.Collections.Generic;

using UnityEngine;

public static partial class GameGlobal
{

    /// <summary>
    /// Returns the GameObjects a skill should hit for the given target type. It returns null only
    /// when UseSkillObj is null. It returns an empty list for target types that no case handles,
    /// and for WorstAtk, WorstHp and WorstSelfHp when no one qualifies. Several other types fall
    /// back to SkillTarget when nothing qualifies. Callers must provide a caster whose parent has a
    /// CameraPos, an AttackPosList with at least twelve entries that each carry a CameraPos, and
    /// occupants that carry a CharacterStatus. Target, TargetVertical and Nearby also read
    /// SkillTarget's parent, so SkillTarget must be set for those types.
    /// </summary>
    public static List<GameObject> FindSkillTargets( int SkillID, Robot.AbilityTargetType TargetType, GameObject UseSkillObj, GameObject SkillTarget )
    {
        List<GameObject> SkillTargets = new List<GameObject>();

        int skillID = SkillID;
        // The skill definition is fetched only for its attack type, and only the BackDetHp and
        // BackEnter cases read that type.
        Robot.SkillDef skillDef = Robot.SkillParser.SkillDefInfos[ skillID ];
        Robot.SkillAttackType type = skillDef.skillAttackType;

        if( UseSkillObj == null )
        {
            return null;
        }

        // IsAI on the caster's parent slot decides the sides. When it is true, opponents are in
        // slots 0–5 and allies in slots 6–11. When it is false, the halves swap. Every case below
        // mirrors its slot ranges on this flag.
        bool UseRobot = UseSkillObj.transform.parent.transform.gameObject.GetComponent<CameraPos>().IsAI;
        switch( TargetType )
        {
            // Collects every living occupant of the opposing half, in slot order. The result can
            // be empty, and there is no fallback to SkillTarget.
            case Robot.AbilityTargetType.AllEnemy:
                if( UseRobot )
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        // This filter is used in every slot loop in this method. It skips a slot
                        // whose occupant is null and an occupant whose CharacterStatus reports it
                        // dead. The occupant is always read through the slot's CameraPos.MyObj.
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }
                break;
            // Same as AllEnemy, but for the caster's own half: slots 6–11 for an AI caster, slots
            // 0–5 otherwise.
            case Robot.AbilityTargetType.AllSelf:

                if( UseRobot )
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }
                break;
            // The first stage picks a row of three slots by attack type. An AI caster gets slots
            // 9–11 for Vertical and slots 3–5 for Horizontal. A non-AI caster gets slots 3–5 for
            // Vertical and slots 9–11 for Horizontal. Any other attack type adds nothing here and
            // goes straight to the fallback below.
            case Robot.AbilityTargetType.BackDetHp:
                if( UseRobot )
                {
                    if( type == Robot.SkillAttackType.Vertical )
                    {
                        for( int i = 9; i < 12; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else if( type == Robot.SkillAttackType.Horizontal )
                    {
                        for( int i = 3; i < 6; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }
                else
                {
                    if( type == Robot.SkillAttackType.Vertical )
                    {
                        for( int i = 3; i < 6; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else if( type == Robot.SkillAttackType.Horizontal )
                    {
                        for( int i = 9; i < 12; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }

                // Fallback, taken when the first stage found no one alive: slots 0–2 for an AI
                // caster, slots 6–8 otherwise. For example, an AI caster with a Vertical skill and
                // slots 9–11 all empty or dead gets the living occupants of slots 0–2. If those
                // are empty too, the result is empty.
                if( SkillTargets.Count == 0 )
                {
                    if( UseRobot )
                    {
                        for( int i = 0; i < 3; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else
                    {
                        for( int i = 6; i < 9; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }
                break;
            // Same shape as BackDetHp with other rows. An AI caster gets slots 6–8 for Vertical
            // and slots 0–2 for Horizontal. A non-AI caster gets slots 0–2 for Vertical and slots
            // 6–8 for Horizontal. Other attack types skip to the fallback.
            case Robot.AbilityTargetType.BackEnter:
                if( UseRobot )
                {
                    if( type == Robot.SkillAttackType.Vertical )
                    {
                        for( int i = 6; i < 9; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else if( type == Robot.SkillAttackType.Horizontal )
                    {
                        for( int i = 0; i < 3; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }
                else
                {
                    if( type == Robot.SkillAttackType.Vertical )
                    {
                        for( int i = 0; i < 3; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else if( type == Robot.SkillAttackType.Horizontal )
                    {
                        for( int i = 6; i < 9; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }

                // Fallback when the first stage found no one: slots 3–5 for an AI caster, slots
                // 9–11 otherwise. No further fallback follows, so the result may stay empty.
                if( SkillTargets.Count == 0 )
                {
                    if( UseRobot )
                    {
                        for( int i = 3; i < 6; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                    else
                    {
                        for( int i = 9; i < 12; i++ )
                        {
                            GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                            if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                            {
                                continue;
                            }
                            SkillTargets.Add( Obj );
                        }
                    }
                }
                break;
            // SkillList_T on the clicked target's parent slot holds slot objects, not characters.
            // Each entry is read through its own CameraPos to reach the occupant, and only living
            // occupants are kept.
            case Robot.AbilityTargetType.Target:
                List<GameObject> parent_target = new List<GameObject>();
                // After this assignment, parent_target is the list held by that component. This
                // method only reads it and never changes it.
                parent_target = SkillTarget.transform.parent.transform.gameObject.GetComponent<CameraPos>().SkillList_T;
                if( parent_target.Count > 0 )
                {
                    for( int i = 0; i < parent_target.Count; i++ )
                    {
                        GameObject Obj = parent_target[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }

                // If the list is empty, or every listed slot is empty or dead, the clicked target
                // itself is returned. It is not checked for death here.
                if( SkillTargets.Count == 0 )
                {
                    SkillTargets.Add( SkillTarget );
                }

                break;
            // Works like the Target case, but uses the SkillList_Vertical list on the clicked
            // target's parent slot, with the same fallback to SkillTarget.
            case Robot.AbilityTargetType.TargetVertical:
                List<GameObject> parent_targetVer = new List<GameObject>();
                parent_targetVer = SkillTarget.transform.parent.transform.gameObject.GetComponent<CameraPos>().SkillList_Vertical;
                if( parent_targetVer.Count > 0 )
                {
                    for( int i = 0; i < parent_targetVer.Count; i++ )
                    {
                        GameObject Obj = parent_targetVer[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SkillTargets.Add( Obj );
                    }
                }

                if( SkillTargets.Count == 0 )
                {
                    SkillTargets.Add( SkillTarget );
                }

                break;
            // Picks the single opponent whose first equipped item has the highest Attack. The
            // first pass collects the Attack values and sorts them. The second pass collects every
            // opponent matching the maximum, and the first one in slot order is used.
            case Robot.AbilityTargetType.WorstAtk:
                List<int> damage_list = new List<int>();
                List<GameObject> click_targets = new List<GameObject>();
                if( UseRobot )
                {
                    #region Max Damage

                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;

                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

						// Only equipment entry 0 counts. An occupant whose item DefId has no entry
						// in ItemDefInfos is skipped in both passes, so it can never be chosen.
						Robot.ItemData item = Obj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];
                        if( !Robot.ItemParser.ItemDefInfos.ContainsKey( item.DefId ) )
                        {
                            continue;
                        }

						Robot.ItemDef info = Robot.ItemParser.ItemDefInfos[item.DefId];
                        damage_list.Add( info.Attack );
                    }

                    // The sort is ascending, so the last element is the maximum. For example,
                    // Attack values 40, 70, 70 become [40, 70, 70] with a maximum of 70.
                    damage_list.Sort();

                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;

                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
						Robot.ItemData item = Obj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];
                        if( !Robot.ItemParser.ItemDefInfos.ContainsKey( item.DefId ) )
                        {
                            continue;
                        }

						Robot.ItemDef info = Robot.ItemParser.ItemDefInfos[item.DefId];
                        // This compare is reached only for an occupant the first pass also
                        // counted, so damage_list holds at least one value here. When two slots
                        // tie at the maximum, both are added, but only the earlier slot is used
                        // below.
                        if( info.Attack == damage_list[ damage_list.Count - 1 ] )
                        {
                            click_targets.Add( Obj );
                        }
                    }
                    #endregion

                    // If no living opponent has a known item, the result stays empty; no fallback
                    // to SkillTarget is made.
                    if( click_targets.Count > 0 )
                    {
                        SkillTargets.Add( click_targets[ 0 ] );
                    }

                }
                else
                {
                    #region Max Damage

                    // Mirror of the branch above for a non-AI caster, scanning slots 6–11 for the
                    // highest first-item Attack.
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;

                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
						Robot.ItemData item = Obj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];
                        if( !Robot.ItemParser.ItemDefInfos.ContainsKey( item.DefId ) )
                        {
                            continue;
                        }
						Robot.ItemDef info = Robot.ItemParser.ItemDefInfos[item.DefId];
                        damage_list.Add( info.Attack );
                    }

                    damage_list.Sort();

                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

						Robot.ItemData item = Obj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];
                        if( !Robot.ItemParser.ItemDefInfos.ContainsKey( item.DefId ) )
                        {
                            continue;
                        }

						Robot.ItemDef info = Robot.ItemParser.ItemDefInfos[item.DefId];
                        if( info.Attack == damage_list[ damage_list.Count - 1 ] )
                        {
                            click_targets.Add( Obj );
                        }
                    }
                    #endregion

                    if( click_targets.Count > 0 )
                    {
                        SkillTargets.Add( click_targets[ 0 ] );
                    }

                }

                break;
            // Uses the name of SkillTarget's parent slot. A target under RobotPos_0 to RobotPos_2
            // gets candidates from the slots named RobotPos_3 to RobotPos_5. A target under
            // RobotPos_6 to RobotPos_8 gets candidates from RobotPos_9 to RobotPos_11. Each source
            // slot has its own preference order, and the first living candidate in that order
            // wins.
            case Robot.AbilityTargetType.Nearby:
                string curparent = SkillTarget.transform.parent.name;

                List<GameObject> SkillListNearBy = new List<GameObject>();
                // These slot objects are looked up by name on every call. A name with no matching
                // object gives null, and that candidate is then skipped.
                GameObject F1 = GameObject.Find( "RobotPos_4" );
                GameObject B1 = GameObject.Find( "RobotPos_3" );
                GameObject L1 = GameObject.Find( "RobotPos_5" );

                GameObject F2 = GameObject.Find( "RobotPos_9" );
                GameObject B2 = GameObject.Find( "RobotPos_10" );
                GameObject L2 = GameObject.Find( "RobotPos_11" );

                // Preference order for a target under RobotPos_0: RobotPos_3, then RobotPos_4,
                // then RobotPos_5.
                if( curparent == "RobotPos_0" )
                {
                    if( B1 != null )
                    {
                        GameObject tmp = B1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( F1 != null )
                    {
                        GameObject tmp = F1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( L1 != null )
                    {
                        GameObject tmp = L1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                }
                else if( curparent == "RobotPos_1" )
                {
                    // Preference order for a target under RobotPos_1: RobotPos_4, then RobotPos_3,
                    // then RobotPos_5.
                    if( F1 != null )
                    {
                        GameObject tmp = F1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( B1 != null )
                    {
                        GameObject tmp = B1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( L1 != null )
                    {
                        GameObject tmp = L1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }

                }
                else if( curparent == "RobotPos_2" )
                {
                    // Preference order for a target under RobotPos_2: RobotPos_5, then RobotPos_4,
                    // then RobotPos_3.
                    if( L1 != null )
                    {
                        GameObject tmp = L1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( F1 != null )
                    {
                        GameObject tmp = F1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( B1 != null )
                    {
                        GameObject tmp = B1.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                }
                // This starts a second if chain. Because a name cannot match both groups, at most
                // one block runs. Preference order for a target under RobotPos_6: RobotPos_9, then
                // RobotPos_10, then RobotPos_11.
                if( curparent == "RobotPos_6" )
                {
                    if( F2 != null )
                    {
                        GameObject tmp = F2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( B2 != null )
                    {
                        GameObject tmp = B2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( L2 != null )
                    {
                        GameObject tmp = L2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                }
                else if( curparent == "RobotPos_7" )
                {
                    // Preference order for a target under RobotPos_7: RobotPos_10, then
                    // RobotPos_9, then RobotPos_11.
                    if( B2 != null )
                    {
                        GameObject tmp = B2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( F2 != null )
                    {
                        GameObject tmp = F2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( L2 != null )
                    {
                        GameObject tmp = L2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                }
                else if( curparent == "RobotPos_8" )
                {
                    // Preference order for a target under RobotPos_8: RobotPos_11, then
                    // RobotPos_10, then RobotPos_9.
                    if( L2 != null )
                    {
                        GameObject tmp = L2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( B2 != null )
                    {
                        GameObject tmp = B2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                    if( F2 != null )
                    {
                        GameObject tmp = F2.GetComponent<CameraPos>().MyObj;
                        if( tmp != null && !tmp.GetComponent<CharacterStatus>().IsDead() )
                        {
                            SkillListNearBy.Add( tmp );
                        }
                    }
                }

                // Only the first candidate is kept. For example, with a target under RobotPos_2,
                // an empty RobotPos_5 and a living occupant in RobotPos_4, the RobotPos_4 occupant
                // is returned. Any other parent name, or no living candidate, returns SkillTarget
                // instead.
                if( SkillListNearBy.Count > 0 )
                {
                    SkillTargets.Add( SkillListNearBy[ 0 ] );
                }
                else
                {
                    SkillTargets.Add( SkillTarget );
                }
                break;
            case Robot.AbilityTargetType.SingleEnemy:
                // SingleEnemy passes the clicked target through unchanged, without a null or death
                // check.
                SkillTargets.Add( SkillTarget );
                break;
            // Picks the living opponent with the lowest HP. The values are sorted ascending, so
            // index 0 is the minimum, and on a tie the earliest slot wins. For example, HP values
            // 120, 35, 35 choose the first slot holding 35.
            case Robot.AbilityTargetType.WorstHp:
                List<int> WorstHp_List = new List<int>();
                List<GameObject> Listgo = new List<GameObject>();

                if( UseRobot )
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        WorstHp_List.Add( Obj.GetComponent<CharacterStatus>().HP );
                    }

                    WorstHp_List.Sort();

                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        // This compare is reached only for occupants the first pass counted, so
                        // WorstHp_List is non-empty whenever it is indexed.
                        if( Obj.GetComponent<CharacterStatus>().HP == WorstHp_List[ 0 ] )
                        {
                            Listgo.Add( Obj );
                        }
                    }

                    // If no opponent is alive, the result stays empty, with no fallback to
                    // SkillTarget.
                    if( Listgo.Count > 0 )
                    {
                        SkillTargets.Add( Listgo[ 0 ] );
                    }
                }
                else
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        WorstHp_List.Add( Obj.GetComponent<CharacterStatus>().HP );
                    }

                    WorstHp_List.Sort();

                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        if( Obj.GetComponent<CharacterStatus>().HP == WorstHp_List[ 0 ] )
                        {
                            Listgo.Add( Obj );
                        }
                    }

                    if( Listgo.Count > 0 )
                    {
                        SkillTargets.Add( Listgo[ 0 ] );
                    }
                }



                break;
            // Picks one living opponent at random. The int overload of Random.Range excludes its
            // maximum, so index runs from 0 to Count − 1.
            case Robot.AbilityTargetType.RandomEnemyT:
                List<GameObject> NokillList = new List<GameObject>();
                if( UseRobot )
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        NokillList.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        NokillList.Add( Obj );
                    }
                }
                if( NokillList.Count > 0 )
                {
                    int index = Random.Range( 0, NokillList.Count );
                    SkillTargets.Add( NokillList[ index ] );
                }
                else
                {
                    // If no opponent is alive, the clicked target is used instead.
                    SkillTargets.Add( SkillTarget );
                }
                break;
            // Picks up to two different living opponents.
            case Robot.AbilityTargetType.RandomEnemyRange:
                List<GameObject> EnemyList = new List<GameObject>();
                if( UseRobot )
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        EnemyList.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        EnemyList.Add( Obj );
                    }
                }

                // With more than two candidates, the first pick is removed before the second draw,
                // so the two picks differ. For example, with 4 alive, the first index comes from
                // 0–3, the list shrinks to 3, and the second index comes from 0–2.
                if( EnemyList.Count > 2 )
                {
                    int Rindex = Random.Range( 0, EnemyList.Count );
                    SkillTargets.Add( EnemyList[ Rindex ] );
                    // Removing by value takes out the first matching element, which is the object
                    // just added to SkillTargets.
                    EnemyList.Remove( EnemyList[ Rindex ] );

                    int Rindex1 = Random.Range( 0, EnemyList.Count );
                    SkillTargets.Add( EnemyList[ Rindex1 ] );
                }
                else if( EnemyList.Count == 2 )
                {
                    // With exactly two candidates, both are returned in slot order, without any
                    // randomness.
                    SkillTargets.Add( EnemyList[ 0 ] );
                    SkillTargets.Add( EnemyList[ 1 ] );
                }
                else if( EnemyList.Count == 1 )
                {
                    SkillTargets.Add( EnemyList[ 0 ] );
                }
                else
                {
                    // If no opponent is alive, the single clicked target is returned.
                    SkillTargets.Add( SkillTarget );
                }
                break;
            case Robot.AbilityTargetType.Self:
                // Self returns the caster itself, with no side or death check.
                SkillTargets.Add( UseSkillObj );
                break;
            // Mirror of WorstHp on the caster's own half: slots 6–11 for an AI caster, slots 0–5
            // otherwise. It returns the first living ally with the lowest HP.
            case Robot.AbilityTargetType.WorstSelfHp:
                List<int> SelfHp_List = new List<int>();
                List<GameObject> SelfListgo = new List<GameObject>();

                if( UseRobot )
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        SelfHp_List.Add( Obj.GetComponent<CharacterStatus>().HP );
                    }

                    SelfHp_List.Sort();

                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        if( Obj.GetComponent<CharacterStatus>().HP == SelfHp_List[ 0 ] )
                        {
                            SelfListgo.Add( Obj );
                        }
                    }

                    // If no ally is alive, the result stays empty.
                    if( SelfListgo.Count > 0 )
                    {
                        SkillTargets.Add( SelfListgo[ 0 ] );
                    }
                }
                else
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        SelfHp_List.Add( Obj.GetComponent<CharacterStatus>().HP );
                    }

                    SelfHp_List.Sort();

                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }

                        if( Obj.GetComponent<CharacterStatus>().HP == SelfHp_List[ 0 ] )
                        {
                            SelfListgo.Add( Obj );
                        }
                    }

                    if( SelfListgo.Count > 0 )
                    {
                        SkillTargets.Add( SelfListgo[ 0 ] );
                    }
                }
                break;
            // Mirror of RandomEnemyRange on the caster's own half, with the same rules: two
            // different random picks when more than two are alive, all of them when one or two are
            // alive, and SkillTarget when none are.
            case Robot.AbilityTargetType.RandomSelfRange:
                List<GameObject> SelfList = new List<GameObject>();
                if( UseRobot )
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SelfList.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SelfList.Add( Obj );
                    }
                }

                // The same two-draw pattern: the first pick is removed so the second draw cannot
                // repeat it.
                if( SelfList.Count > 2 )
                {
                    int Rindex = Random.Range( 0, SelfList.Count );
                    SkillTargets.Add( SelfList[ Rindex ] );
                    SelfList.Remove( SelfList[ Rindex ] );

                    int Rindex1 = Random.Range( 0, SelfList.Count );
                    SkillTargets.Add( SelfList[ Rindex1 ] );                   
                }
                else if( SelfList.Count == 2 )
                {
                    SkillTargets.Add( SelfList[ 0 ] );
                    SkillTargets.Add( SelfList[ 1 ] );
                }
                else if( SelfList.Count == 1 )
                {
                    SkillTargets.Add( SelfList[ 0 ] );
                }
                else
                {
                    SkillTargets.Add( SkillTarget );
                }
                break;
            // Picks one random living ally from the caster's own half, falling back to SkillTarget
            // when none are alive.
            case Robot.AbilityTargetType.RandomSelf:
                List<GameObject> SliectList = new List<GameObject>();

                if( UseRobot )
                {
                    for( int i = 6; i < 12; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SliectList.Add( Obj );
                    }
                }
                else
                {
                    for( int i = 0; i < 6; i++ )
                    {
                        GameObject Obj = AttackPosList[ i ].GetComponent<CameraPos>().MyObj;
                        if( Obj == null || Obj.GetComponent<CharacterStatus>().IsDead() )
                        {
                            continue;
                        }
                        SliectList.Add( Obj );
                    }
                }
                if( SliectList.Count > 0 )
                {
                    int index2 = Random.Range( 0, SliectList.Count );
                    SkillTargets.Add( SliectList[ index2 ] );
                }
                else
                {
                    SkillTargets.Add( SkillTarget );
                }
                break;
        }
        // Every case reaches this line. A target type that matches no case leaves SkillTargets
        // empty.
        return SkillTargets;
    }

    /// <summary>
    /// Calls TestRemove on the scene's SkillAbility component that is the same instance as
    /// ClerAbility. An object named SkillManager must exist, or nothing happens. The search itself
    /// covers the whole scene, not just that object.
    /// </summary>
    public static void ClearSkillAbilityInSkillManager( SkillAbility ClerAbility )
    {

        GameObject sm = GameObject.Find( "SkillManager" );

        if( sm == null )
        {
            return;
        }
        // FindObjectsOfType returns only active loaded objects, so an ability on an inactive
        // object is never matched and TestRemove is not called for it.
        SkillAbility[] item = GameObject.FindObjectsOfType<SkillAbility>();

        if( item.Length > 0 )
        {
            foreach( SkillAbility it in item )
            {
                // Each component appears once in the array, so TestRemove runs at most once per
                // call.
                if( ClerAbility == it )
                {
                    it.TestRemove();
                }
            }
        }

    }

    /// <summary>
    /// Ages the buff of the given state on Obj by one round. Expiry is checked before the counter
    /// is incremented. For example, with RoundCount 2 and curRound starting at 0, call 1 raises it
    /// to 1, call 2 raises it to 2, and call 3 sees 2 &gt;= 2 and removes the buff.
    /// </summary>
    public static void CalcDeBuff( GameObject Obj, Robot.AbilityState curBuff )
    {
        if( Obj == null )
        {
            return;
        }

        // sa must be non-null here, because its fields are read directly on the next line.
        SkillAbility sa = GetAbilityByType( Obj, curBuff );
        if( sa.curRound >= sa.curAbilityDef.RoundCount )
        {
            // Teardown order: the buff icon goes first, then the Dizzy animation change, then the
            // BuffList entry, then the scene-wide TestRemove.
            RemoveBuffIcon( Obj, sa.curAbilityDef );
            if( curBuff == Robot.AbilityState.Dizzy )
            {
                // Dizzy only: SetAnimation is called with the first named clip and false, then
                // with the second and true.
                Obj.GetComponent<CharacterStatus>().SetAnimation( "xuanyun", false );
                Obj.GetComponent<CharacterStatus>().SetAnimation( "xuanyunend", true );
            }
            Obj.GetComponent<CharacterStatus>().BuffList.Remove( sa );

            ClearSkillAbilityInSkillManager( sa );
        }

        // This runs even after removal, so an expired buff's counter still advances past
        // RoundCount.
        sa.curRound++;
    }

    /// <summary>
    /// Returns the first entry in the slot's TargetObjOrder whose SkipTestingData Hp is above zero,
    /// so list order sets the preference. It returns null when the list is empty or every entry is
    /// at zero or below. Each entry must carry a SkipTestingData component.
    /// </summary>
    public static GameObject FindTestingTarget( GameObject AttackPos )
    {
        List<GameObject> t_list = AttackPos.GetComponent<CameraPos>().TargetObjOrder;

        // This early exit returns the same null the loop would give for an empty list.
        if( t_list.Count == 0 )
        {
            return null;
        }

        for( int i = 0; i < t_list.Count; i++ )
        {
            GameObject obj = t_list[ i ];
            if( obj.GetComponent<SkipTestingData>().Hp > 0 )
            {
                return obj;
            }
        }

        return null;
    }

}
