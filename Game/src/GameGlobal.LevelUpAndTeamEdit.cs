/*
 * Static helpers on GameGlobal cover several areas: applying talent stat changes in battle,
 * sorting CalcSpeedList, gating the main-role level-up screen, guarding scene loads, rebuilding
 * the team-edit machine list, projecting an NGUI panel's clip edges into viewport space, undoing
 * pending stat points, unlocking small-partner slots by level, and filling the equipment detail
 * labels. Most methods read or write static state shared across GameGlobal, such as CalcSpeedList,
 * CommandPosGroup, MechineSlotList, CornerList, the Add* counters and IsChangingScene. EditTeam
 * depends on LoadMachineSolt to create each real slot and register it in MechineSlotList and
 * UiCtrl.SelectMachineList. Several methods look scene objects up by name, so those objects must
 * exist when the methods are called.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class GameGlobal
{
    /// <summary>
    /// Each attribute branch follows the same pattern. If TalentValue_0 or TalentValue_1 is
    /// negative, the change counts as harmful and goes to curTarget; otherwise it goes to the
    /// caster, UseSkillObj. The base stat is read from that same object, turned into base *
    /// TalentValue_1 + TalentValue_0 truncated to int, and stored under the attribute's key in
    /// TalentAttributeList. IsSkip selects the SkipTestingData copy instead of the live
    /// CharacterStatus. Only the live path updates buff icons.
    /// </summary>
    public static void TalentAddAttribute(TalentData curTalentData, GameObject UseSkillObj, GameObject curTarget, bool IsSkip = false)
    {
        // Stays 0 in the Speed branch, which does not use it.
        int AttributeValue = 0;
        // This single instance is stored in whichever list the branch picks. Count, DamageRate and
        // DamageValue come straight from the talent, and TalentAbilityValue is filled in once the
        // branch has computed it.
        TalentAttributeData curAttribute = new TalentAttributeData();
        curAttribute.Count = curTalentData.AttributeCount;
        // Casting a float to int drops the fraction toward zero, so TalentValue_1 = 0.2 gives
        // DamageRate 0 and -1.7 gives -1.
        curAttribute.DamageRate = (int)curTalentData.TalentValue_1;
        curAttribute.DamageValue = (int)curTalentData.TalentValue_0;
        // Used only as the argument to SetBuffIconState, tagged as a SkillIn ability of the
        // talent's attribute type.
        Robot.AbilityDef curAbility = new Robot.AbilityDef();
        curAbility.curAbilityType = Robot.AbilityType.SkillIn;
        curAbility.curAttributeType = curTalentData.TalentAttributeType;
        curAbility.DamageRate = (int)curTalentData.TalentValue_1;
        curAbility.DamageValue = (int)curTalentData.TalentValue_0;
        // Attribute types with no branch below leave both objects unchanged.
        if (curTalentData.TalentAttributeType == Robot.AttributeType.Attack)
        {
            // Either value being negative is enough to send the change to the target. For example,
            // TalentValue_0 = 5 with TalentValue_1 = -0.1 still counts as harmful.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int AttackValue = 0;
                if (!IsSkip)
                {
                    // Attack is read through the local hero's TeamManager, whichever side the
                    // target is on.
                    AttackValue = curTarget.GetComponent<CharacterStatus>().MachineData.GetAttack(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    AttackValue = curTarget.GetComponent<SkipTestingData>().curData.GetAttack(Robot.Hero.playerData.TeamManager);
                }
                // With a target attack of 200, TalentValue_1 = -0.1 and TalentValue_0 = -5, this
                // gives -20 - 5 = -25, which is stored as the target's attack modifier.
                AttributeValue = (int)(AttackValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Attack] = curAttribute;
                    // Only the live CharacterStatus path refreshes the buff icon. The
                    // SkipTestingData path has no icon to update.
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Attack] = curAttribute;
                }
            }
            else
            {
                // The beneficial case mirrors the branch above but reads from and writes to the
                // caster, so a self-buff scales off the caster's own stat.
                int AttackValue = 0;
                if (!IsSkip)
                {
                    AttackValue = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetAttack(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    AttackValue = UseSkillObj.GetComponent<SkipTestingData>().curData.GetAttack(Robot.Hero.playerData.TeamManager);
                }
                // With a caster attack of 300, TalentValue_1 = 0.1 and TalentValue_0 = 20, this
                // gives 30 + 20 = 50.
                AttributeValue = (int)(AttackValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Attack] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Attack] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.AttackRate)
        {
            // Hit rate uses the same target-or-caster rule. GetAttackRate takes no TeamManager
            // argument, unlike attack and defence.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int AttackRateValue = 0;
                if (!IsSkip)
                {
                    AttackRateValue = curTarget.GetComponent<CharacterStatus>().MachineData.GetAttackRate();
                }
                else
                {
                    AttackRateValue = curTarget.GetComponent<SkipTestingData>().curData.GetAttackRate();
                }
                // With a rate of 80, TalentValue_1 = -0.25 and TalentValue_0 = 0, the modifier is
                // -20.
                AttributeValue = (int)(AttackRateValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.AttackRate] = curAttribute;
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.AttackRate] = curAttribute;
                }
            }
            else
            {
                int AttackRateValue = 0;
                if (!IsSkip)
                {
                    AttackRateValue = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetAttackRate();
                }
                else
                {
                    AttackRateValue = UseSkillObj.GetComponent<SkipTestingData>().curData.GetAttackRate();
                }
                AttributeValue = (int)(AttackRateValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.AttackRate] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.AttackRate] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.CritRate)
        {
            // Critical rate follows the same pattern as hit rate, with no TeamManager argument.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int CriticalRate = 0;
                if (!IsSkip)
                {
                    CriticalRate = curTarget.GetComponent<CharacterStatus>().MachineData.GetCriticalRate();
                }
                else
                {
                    CriticalRate = curTarget.GetComponent<SkipTestingData>().curData.GetCriticalRate();
                }
                // With a crit rate of 15, TalentValue_1 = 0.5 and TalentValue_0 = 3, the result is
                // 7.5 + 3 = 10.5, truncated to 10.
                AttributeValue = (int)(CriticalRate * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.CritRate] = curAttribute;
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.CritRate] = curAttribute;
                }
            }
            else
            {
                int CriticalRate = 0;
                if (!IsSkip)
                {
                    CriticalRate = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetCriticalRate();
                }
                else
                {
                    CriticalRate = UseSkillObj.GetComponent<SkipTestingData>().curData.GetCriticalRate();
                }
                AttributeValue = (int)(CriticalRate * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.CritRate] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.CritRate] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.Def)
        {
            // Physical defence is read through the hero's TeamManager, just like attack.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int DefValue = 0;
                if (!IsSkip)
                {
                    DefValue = curTarget.GetComponent<CharacterStatus>().MachineData.GetDef(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    DefValue = curTarget.GetComponent<SkipTestingData>().curData.GetDef(Robot.Hero.playerData.TeamManager);
                }
                // With a defence of 120, TalentValue_1 = -0.2 and TalentValue_0 = 0, the modifier
                // is -24.
                AttributeValue = (int)(DefValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Def] = curAttribute;
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Def] = curAttribute;
                }
            }
            else
            {
                int DefValue = 0;
                if (!IsSkip)
                {
                    DefValue = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetDef(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    DefValue = UseSkillObj.GetComponent<SkipTestingData>().curData.GetDef(Robot.Hero.playerData.TeamManager);
                }
                AttributeValue = (int)(DefValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Def] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Def] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.MagicDef)
        {
            // Magic defence uses GetDefMagic with the TeamManager and otherwise matches the Def
            // branch.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int MagicDefValue = 0;
                if (!IsSkip)
                {
                    MagicDefValue = curTarget.GetComponent<CharacterStatus>().MachineData.GetDefMagic(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    MagicDefValue = curTarget.GetComponent<SkipTestingData>().curData.GetDefMagic(Robot.Hero.playerData.TeamManager);
                }
                AttributeValue = (int)(MagicDefValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.MagicDef] = curAttribute;
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.MagicDef] = curAttribute;
                }
            }
            else
            {
                int MagicDefValue = 0;
                if (!IsSkip)
                {
                    MagicDefValue = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetDefMagic(Robot.Hero.playerData.TeamManager);
                }
                else
                {
                    MagicDefValue = UseSkillObj.GetComponent<SkipTestingData>().curData.GetDefMagic(Robot.Hero.playerData.TeamManager);
                }
                AttributeValue = (int)(MagicDefValue * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.MagicDef] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.MagicDef] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.Speed)
        {
            // Speed ignores the current stat and TalentValue_0 entirely. The modifier is
            // TalentValue_1 truncated, so -15.7 becomes -15.
            curAttribute.TalentAbilityValue = (int)curTalentData.TalentValue_1;
            // Only the sign of TalentValue_1 picks the receiver here, and this branch never calls
            // SetBuffIconState.
            if (curTalentData.TalentValue_1 < 0.0f)
            {
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Speed] = curAttribute;
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Speed] = curAttribute;
                }
            }
            else
            {
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.Speed] = curAttribute;
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.Speed] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.DodgeRate)
        {
            // Dodge rate follows the same pattern as hit and crit rate.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int DodgeRate = 0;
                if (!IsSkip)
                {
                    DodgeRate = curTarget.GetComponent<CharacterStatus>().MachineData.GetDodgeRate();
                }
                else
                {
                    DodgeRate = curTarget.GetComponent<SkipTestingData>().curData.GetDodgeRate();
                }
                // With a dodge rate of 40, TalentValue_1 = -0.5 and TalentValue_0 = 0, the
                // modifier is -20.
                AttributeValue = (int)(DodgeRate * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.DodgeRate] = curAttribute;
                    SetBuffIconState(curTarget, curAbility);
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.DodgeRate] = curAttribute;
                }
            }
            else
            {
                int DodgeRate = 0;
                if (!IsSkip)
                {
                    DodgeRate = UseSkillObj.GetComponent<CharacterStatus>().MachineData.GetDodgeRate();
                }
                else
                {
                    DodgeRate = UseSkillObj.GetComponent<SkipTestingData>().curData.GetDodgeRate();
                }
                AttributeValue = (int)(DodgeRate * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                curAttribute.TalentAbilityValue = AttributeValue;
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().TalentAttributeList[Robot.AttributeType.DodgeRate] = curAttribute;
                    SetBuffIconState(UseSkillObj, curAbility);
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().TalentAttributeList[Robot.AttributeType.DodgeRate] = curAttribute;
                }
            }
        }
        else if (curTalentData.TalentAttributeType == Robot.AttributeType.Life)
        {
            // Life is the one attribute that changes MaxHP directly instead of going into
            // TalentAttributeList. MaxHP grows by MaxHp * TalentValue_1 + TalentValue_0, so
            // TalentValue_1 = 0.1 with TalentValue_0 = 0 raises 1000 to 1100. Applying it twice
            // compounds the change.
            if (curTalentData.TalentValue_0 < 0.0f || curTalentData.TalentValue_1 < 0.0f)
            {
                int MaxHp = 0;
                if (!IsSkip)
                {
                    // Reads the current MaxHP, so any earlier Life change on this object is
                    // already included in the base.
                    MaxHp = curTarget.GetComponent<CharacterStatus>().MaxHP;
                }
                else
                {
                    MaxHp = curTarget.GetComponent<SkipTestingData>().MaxHp;
                }
                // For a debuff this is the amount taken away: TalentValue_1 = -0.1 on 1000 gives
                // -100, leaving 900.
                AttributeValue = (int)(MaxHp * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                if (!IsSkip)
                {
                    curTarget.GetComponent<CharacterStatus>().MaxHP += AttributeValue;
                }
                else
                {
                    curTarget.GetComponent<SkipTestingData>().MaxHp += AttributeValue;
                }
            }
            else
            {
                int MaxHp = 0;
                if (!IsSkip)
                {
                    MaxHp = UseSkillObj.GetComponent<CharacterStatus>().MaxHP;
                }
                else
                {
                    MaxHp = UseSkillObj.GetComponent<SkipTestingData>().MaxHp;
                }
                // Truncation applies here as well: 999 * 0.1 = 99.9 adds 99, giving a MaxHP of
                // 1098.
                AttributeValue = (int)(MaxHp * curTalentData.TalentValue_1 + curTalentData.TalentValue_0);
                if (!IsSkip)
                {
                    UseSkillObj.GetComponent<CharacterStatus>().MaxHP += AttributeValue;
                }
                else
                {
                    UseSkillObj.GetComponent<SkipTestingData>().MaxHp += AttributeValue;
                }
            }
        }
    }

    /// <summary>
    /// Bubble sort in place on CalcSpeedList, highest MachienID first. Swaps happen only on strict
    /// less-than, so equal IDs keep their relative order. For [3, 7, 5], the first pass gives [7,
    /// 5, 3]; the second pass makes no swaps and the loop stops.
    /// </summary>
    public static void SortRobotByMachineID()
    {
        // An empty list returns straight away and is left untouched.
        if (CalcSpeedList.Count == 0)
        {
            return;
        }
        bool SwapOK = false;
        // i bounds the unsorted front of the list. After each pass, the smallest value in that
        // range has bubbled to index i - 1.
        for (int i = CalcSpeedList.Count; i > 0; i--)
        {
            SwapOK = false;
            // The j + 1 < i condition keeps both compared indices inside the unsorted range.
            for (int j = 0; j + 1 < i; j++)
            {
                if (CalcSpeedList[j].MachienID < CalcSpeedList[j + 1].MachienID)
                {
                    CalcSpeed curSpeed = CalcSpeedList[j];
                    CalcSpeedList[j] = CalcSpeedList[j + 1];
                    CalcSpeedList[j + 1] = curSpeed;
                    SwapOK = true;
                }
            }
            // A pass with no swaps means the list is already ordered, so the remaining passes are
            // skipped.
            if (!SwapOK)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same bubble sort, but by RobotSpeed, fastest first. Ties keep their current order, so if the
    /// list was sorted by SortRobotByMachineID first, that order breaks speed ties. Speeds [10, 30,
    /// 20] end as [30, 20, 10].
    /// </summary>
    public static void CalcRobotSpeed()
    {
        if (CalcSpeedList.Count == 0)
        {
            return;
        }
        bool SwapOK = false;
        for (int i = CalcSpeedList.Count; i > 0; i--)
        {
            SwapOK = false;
            for (int j = 0; j + 1 < i; j++)
            {
                if (CalcSpeedList[j].RobotSpeed < CalcSpeedList[j + 1].RobotSpeed)
                {
                    CalcSpeed curSpeed = CalcSpeedList[j];
                    CalcSpeedList[j] = CalcSpeedList[j + 1];
                    CalcSpeedList[j + 1] = curSpeed;
                    SwapOK = true;
                }
            }
            if (!SwapOK)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only when the player's machine data exists and its Level is above
    /// StartLevelValue. With StartLevelValue 10, level 10 gives false and level 11 gives true.
    /// OpenMainRoleLevelUpUI uses the same test.
    /// </summary>
    public static bool IsOpenMainRoleLevelUp()
    {
        bool ret = false;
        Robot.MachineData curMachineData = Robot.Hero.playerData.GetPlayerMachineData();
        if (curMachineData == null)
        {
            return ret;
        }
        if (curMachineData.Level <= StartLevelValue)
        {
            return ret;
        }
        ret = true;
        return ret;
    }

    /// <summary>
    /// Uses the same two checks as IsOpenMainRoleLevelUp before opening UI_MainRoleLevelUp. It
    /// returns quietly when there is no player machine or the level is too low.
    /// </summary>
    public static void OpenMainRoleLevelUpUI()
    {
        Robot.MachineData curMachineData = Robot.Hero.playerData.GetPlayerMachineData();
        if (curMachineData == null)
        {
            return;
        }
        if (curMachineData.Level <= StartLevelValue)
        {
            return;
        }
        OpenInterface("UI_MainRoleLevelUp", false);
    }

    /// <summary>
    /// Coroutine, so it only runs when started through StartCoroutine. When both levels are equal,
    /// it skips the delay and passes 0, which TriggerLevelUp ignores. Otherwise it waits delayTime
    /// seconds and passes nowLevel; lastLevel is used only in that comparison.
    /// </summary>
    public static System.Collections.IEnumerator OpenChuanSongUIFromLevel(int lastLevel, int nowLevel, float delayTime)
    {
        int stavalue = lastLevel;
        int curvalue = nowLevel;
        if (stavalue == curvalue)
        {
            delayTime = 0f;
            curvalue = 0;
        }
        yield return new WaitForSeconds(delayTime);
        TriggerLevelUp(curvalue);
    }

    /// <summary>
    /// Logs a fixed number for level values 2, 3 and 4. Any other value, including the 0 passed for
    /// an unchanged level, does nothing.
    /// </summary>
    public static void TriggerLevelUp(int levelValue)
    {
        if (levelValue == 2)
        {
            Debug.Log(2222);
        }
        else if (levelValue == 3)
        {
            Debug.Log(3333);
        }
        else if (levelValue == 4)
        {
            Debug.Log(4444);
        }
    }

    /// <summary>
    /// Sends a command string of the form EventName@value, where value comes from the GMValue
    /// label. EventName "E" with label text "25" sends "E@25", and an empty label sends "E@1".
    /// </summary>
    public static void GM_CMD(string EventName)
    {
        int value = 1;
        // Needs an active scene object named GMValue with a UILabel; otherwise the lookup returns
        // null and GetComponent throws.
        if (GameObject.Find("GMValue").GetComponent<UILabel>().text != string.Empty)
        {
            // int.Parse throws a FormatException if the label holds non-numeric text such as
            // "abc".
            value = int.Parse(GameObject.Find("GMValue").GetComponent<UILabel>().text);
        }
        
        Robot.PK_GM_SYN kPK = new Robot.PK_GM_SYN();
        kPK.cmdStr = EventName + "@" + value;
        Global.Send(kPK, true);
    }

    /// <summary>
    /// The battle type is set before LoadLevel, so it is already City by the time the scene change
    /// starts.
    /// </summary>
    public static void GoRoomCity()
    {
        EnterBattleType = BattleType.City;
        LoadLevel("Room_City_3");
    }

    /// <summary>
    /// While IsChangingScene is true, every further request returns without effect, so the first
    /// requested scene is the one that loads. WillChangeScene is stored before CloneLoading is
    /// called.
    /// </summary>
    public static void LoadLevel(string scene)
    {
        if ( IsChangingScene )
        {
            return;
        }
        IsChangingScene = true;
        WillChangeScene = scene;
        CloneLoading();
    }

    public static void EditTeam(int Teamindex)
    {
        // Copies the team's current positions before anything is reset, so the toggles can be
        // restored at the end.
        List<Robot.TeamPos> tempPos = new List<Robot.TeamPos>();
        // Requires a UI_TeamEdit in the scene; otherwise FindObjectOfType returns null and reading
        // CommandPosList throws.
        List<UIToggle> comList = GameObject.FindObjectOfType<UI_TeamEdit>().CommandPosList;
        for (int i = 0; i < Robot.Hero.playerData.TeamManager.TeamDataList[Teamindex].TeamPosList.Count; i++)
        {
            tempPos.Add(Robot.Hero.playerData.TeamManager.TeamDataList[Teamindex].TeamPosList[i]);
        }

        // -1 marks a command position as having no machine assigned.
        for (int i = 0; i < CommandPosGroup.Length; i++)
        {
            CommandPosGroup[i] = -1;
        }

        // Cleared before the early return below, so a missing TeamOffset_2 leaves MechineSlotList
        // empty.
        MechineSlotList.Clear();
        GameObject EditTeamOffset = GameObject.Find("TeamOffset_2");
        if ( EditTeamOffset == null)
        {
            return;
        }
        Robot.MachineData curMachineData = null;
        // Destroys the previous slot objects before rebuilding, so repeated calls do not stack
        // duplicate slots.
        Common.Helper.DestroyChildren(EditTeamOffset);
        MachineIndex = -1;
        (GameObject.FindObjectOfType(typeof(UiCtrl)) as UiCtrl).SelectMachineList.Clear();
        int addCount = 0;
        for (int i = 0; i < Robot.Hero.playerData.MachineDataList.Count; i++)
        {
            curMachineData = Robot.Hero.playerData.MachineDataList[i];
            // Machines whose MachineDefID has no definition are left out of the list.
            if (!Robot.MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
               continue;
            }
            // IsInTeam checks every team, not only Teamindex. So a machine that passes IsHave and
            // sits in any team is left out of the candidates.
            if (Robot.Hero.playerData.TeamManager.IsHave(i) && IsInTeam(Teamindex, i))
            { 
                continue;
            }
            // Counts only real machine slots. The empty placeholders added later are not counted
            // and are not put into MechineSlotList.
            addCount++;
            LoadMachineSolt(EditTeamOffset, curMachineData, i, Teamindex);
        }

        // Enables the confirm button by default; the zero-machine case below disables it again.
        if ((GameObject.Find("SelectMachinOk") != null))
        {
            GameObject.Find("SelectMachinOk").GetComponent<BoxCollider>().enabled = true;
        }

        // Pads the table so it always shows at least three slots. Zero machines add 3
        // placeholders, one adds 2, two add 1, and three or more add none.
        if ( addCount == 0 )
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject curObjTemp = MonoBehaviour.Instantiate(Resources.Load(GameUIPath + "TeamSlot_2", typeof(GameObject))) as GameObject;
                Helper.Bind(EditTeamOffset.transform, curObjTemp, false);
                // Hiding MachineSlotRoot makes the slot show as an empty frame.
                curObjTemp.GetComponent<MechineSlot>().MachineSlotRoot.SetActive(false);
            }

          

            if ((GameObject.Find("SelectMachinOk") != null))
            {
                // With no machines to choose from, the confirm button stops taking clicks.
                GameObject.Find("SelectMachinOk").GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if ( addCount == 1 )
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject curObjTemp = MonoBehaviour.Instantiate(Resources.Load(GameUIPath + "TeamSlot_2", typeof(GameObject))) as GameObject;
                Helper.Bind(EditTeamOffset.transform, curObjTemp, false);
                curObjTemp.GetComponent<MechineSlot>().MachineSlotRoot.SetActive(false);
            }

            if ((GameObject.Find("SelectMachinOk") != null))
            {
                GameObject.Find("SelectMachinOk").GetComponent<BoxCollider>().enabled = true;
            }
        }
        else if ( addCount == 2 )
        {
            GameObject curObjTemp = MonoBehaviour.Instantiate(Resources.Load(GameUIPath + "TeamSlot_2", typeof(GameObject))) as GameObject;
            Helper.Bind(EditTeamOffset.transform, curObjTemp, false);
            curObjTemp.GetComponent<MechineSlot>().MachineSlotRoot.SetActive(false);


            if ((GameObject.Find("SelectMachinOk") != null))
            {
                GameObject.Find("SelectMachinOk").GetComponent<BoxCollider>().enabled = true;
            }
        }
        // Asks the NGUI UITable to lay out its new children again.
        EditTeamOffset.GetComponent<UITable>().repositionNow = true;
        TweenPositionChange();
        // With no real slots, the toggles are not restored and CommandPosGroup stays all -1.
        if ( MechineSlotList.Count == 0 )
        {
            return;
        }
        // Each saved position turns its toggle on and records its machine index. Every saved pos
        // must be a valid index into both comList and CommandPosGroup.
        for (int i = 0; i < tempPos.Count;i++)
        {
            comList[tempPos[i].pos].value = true;
            CommandPosGroup[tempPos[i].pos] = tempPos[i].MachineIndex;
        }
    }

    /// <summary>
    /// Scans every team in TeamDataList and returns true as soon as any position holds machine
    /// Index. It returns false when no team holds it or when there are no teams.
    /// </summary>
    public static bool IsInTeam(int TeamIndex, int Index)
    {
        for (int i = 0; i < Robot.Hero.playerData.TeamManager.TeamDataList.Count; i++)
        {
            for (int j = 0; j < Robot.Hero.playerData.TeamManager.TeamDataList[i].TeamPosList.Count; j++)
            {
                if (Index == Robot.Hero.playerData.TeamManager.TeamDataList[i].TeamPosList[j].MachineIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Creates one TeamSlot_2 slot under EditTeamOffset, connects its dragging to the
    /// OutTeamRobotView scroll view and fills it from curMachineData. It then registers the slot in
    /// both UiCtrl.SelectMachineList and MechineSlotList. OutTeamRobotView and a UiCtrl must both
    /// be in the scene.
    /// </summary>
    public static void LoadMachineSolt(GameObject EditTeamOffset, Robot.MachineData curMachineData, int MachineIndex, int TeamIndex)
    {
        GameObject TeamSlotObj = MonoBehaviour.Instantiate(Resources.Load(GameUIPath + "TeamSlot_2", typeof(GameObject))) as GameObject;
        Helper.Bind(EditTeamOffset.transform, TeamSlotObj, false);
        TeamSlotObj.GetComponent<UIDragScrollView>().scrollView = GameObject.Find("OutTeamRobotView").GetComponent<UIScrollView>();
        // Emptybg is hidden because this slot shows a real machine, unlike the placeholders in
        // EditTeam.
        TeamSlotObj.GetComponent<MechineSlot>().Emptybg.SetActive(false);
        TeamSlotObj.GetComponent<MechineSlot>().MechianeIndex = MachineIndex;
        TeamSlotObj.GetComponent<MechineSlot>().UpdateItem(curMachineData);
        TeamSlotObj.GetComponent<MechineSlot>().TeamIdex = TeamIndex;
        (GameObject.FindObjectOfType(typeof(UiCtrl)) as UiCtrl).SelectMachineList.Add(TeamSlotObj);
        MechineSlotList.Add(TeamSlotObj.GetComponent<MechineSlot>());
    }

    /// <summary>
    /// 更新裁剪区域四个角的数据,裁剪区域需使用相对于屏幕的位置.
    /// 四个角转换到屏幕坐标是相对于画布的位置左下角点是(0,0,0),右上角点是(1,1,0)
    /// 
    /// Get panel corners relative to currentPanel.
    /// </summary>
    /// <param name="mPanel">Panel _panel.</param>
    public static void UpdateCornerList(GameObject mPanel, GameObject mCameraObj)
    {
        // 先保存索性四个点的数据
        if (CornerList.Count == 0)
        {
            // CornerList gets its four entries only once; later calls reuse them.
            for (int i = 0; i < 4; ++i)
            {
                CornerList.Add(Vector3.zero);
            }
        }
        // All four corners are zeroed first, so any early return below leaves zeros rather than
        // the previous panel's values.
        for (int i = 0; i < 4; ++i)
        {
            CornerList[i] = Vector3.zero;
        }
        // 裁剪区域不能为空，相机不能为空
        if (mPanel == null ||mCameraObj == null)
        {
            // A null panel or null camera object leaves all four corners at zero.
            return;
        }
        
        // 裁剪区域节点没有挂载裁剪组件.
        if (mPanel.GetComponent<UIPanel>() == null)
        {
            // An object without a UIPanel gets fixed unit vectors instead of real corners: index 0
            // is (0,1,0), 1 is (0,-1,0), 2 is (-1,0,0) and 3 is (1,0,0).
            CornerList[0] = Vector3.up;
            CornerList[1] = Vector3.down;
            CornerList[2] = Vector3.left;
            CornerList[3] = Vector3.right;
            return;
        }
        // Each edge point below carries only one coordinate; the other axis stays at the panel's
        // local origin. For a clip centre of (0,0), a size of 400 by 300 and a clipOffset of
        // (0,50), the top is y = 200, the bottom y = -100, the left x = -200 and the right x =
        // 200.
        UIPanel curPanel = mPanel.GetComponent<UIPanel>();

        // Get panel corners relative to currentPanel.
        Vector4 relative = curPanel.baseClipRegion;
        // currentPanel.baseClipRegion.x是节点在Unity中的位置的X坐标.
        // currentPanel.baseClipRegion.y是节点在Unity中的位置的Y坐标.
        // currentPanel.baseClipRegion.z是裁剪的有效内容的宽度.
        // currentPanel.baseClipRegion.w是裁剪的有效内容的高度.
        
        // 裁剪区域的偏移值
        Vector2 offset = curPanel.clipOffset;

        // 获取右上角点相对于世界坐标的位置
        Vector3 v3 = new Vector3(0, (float)(offset.y + relative.y + relative.w * 0.5f), 0);
        
        // 左下角点
        Vector3 v4 = new Vector3(0, (float)(offset.y + relative.y - relative.w * 0.5f), 0);

        // 左上角点
        Vector3 v1 = new Vector3((float)(offset.x + relative.x - relative.z * 0.5f), 0, 0);
        
        // 右下角点
        Vector3 v2 = new Vector3((float)(offset.x + relative.x + relative.z * 0.5f), 0, 0);

        // 因为画布的变化会影响世界坐标和屏幕坐标的转换
        // 这里将四个角由于画布行为产生的位置间隔全部加到当前节点上，再转换到屏幕坐标

        // 类似以 Panel 的位置为坐标中心，设置左下角和右上角坐标(可以理解为对相对坐标中心点的偏移后的坐标在加上mPanel的坐标)
        GameObject go = new GameObject();
        // A temporary child of the panel converts panel-local points to world space, so the
        // panel's own scale and position are taken into account. It is destroyed once the four
        // corners have been converted.
        go.transform.parent = mPanel.transform;
        // With a unit local scale, the child's world position reflects only the panel's own
        // transform.
        go.transform.localScale = Vector3.one;
        
        // 右上角
        go.transform.localPosition = v3;
        // The viewport point runs from (0,0) at the bottom-left to (1,1) at the top-right of the
        // camera view, with z as the world distance from the camera. Index 0 holds the top edge, 1
        // the bottom, 2 the left and 3 the right.
        v3 = CameraObj.GetComponent<Camera>().WorldToViewportPoint(go.transform.position);
        CornerList[0]  = v3;
        
        // 左下角
        go.transform.localPosition = v4;
        v4 = CameraObj.GetComponent<Camera>().WorldToViewportPoint(go.transform.position);
        CornerList[1]  = v4;

        // 左上角
        go.transform.localPosition = v1;
        v1 = CameraObj.GetComponent<Camera>().WorldToViewportPoint(go.transform.position);
        CornerList[2]  = v1;

        // 右下角
        go.transform.localPosition = v2;
        v2 = CameraObj.GetComponent<Camera>().WorldToViewportPoint(go.transform.position);
        CornerList[3]  = v2;
        // Unity's Destroy removes the helper object at the end of the frame, after all four
        // conversions have used it.
        MonoBehaviour.Destroy(go);
    }

    /// <summary>
    /// When recover is false, this subtracts the pending point counts from the selected machine's
    /// stats, so Life 500 with AddLifeNum 20 goes back to 480. It then clears all counters and
    /// recover. When recover is true, the stats stay as they are and only the counters are reset.
    /// </summary>
    public static void ResetAddPoint()
    {
        if ( !recover )
        {
            // Both early returns leave the counters and the recover flag untouched as well.
            if (SelectMachineID_Skill == -1)
            {
                return;
            }
            Robot.MachineData curMachineData = Robot.GlobalFunc.GetMachineData(Robot.Hero.playerData.MachineDataList, SelectMachineID_Skill);
            if (curMachineData == null)
            {
                return;
            }
            curMachineData.Life = curMachineData.Life - AddLifeNum;
            curMachineData.Def = curMachineData.Def - AddDefNum;
            curMachineData.DefMagic = curMachineData.DefMagic - AddDefMagicNum;
            curMachineData.Speed = curMachineData.Speed - AddSpeedNum;
            curMachineData.Attack = curMachineData.Attack - AddAttackNum;
        }
        AddLifeNum = 0;
        AddDefNum = 0;
        AddDefMagicNum = 0;
        AddSpeedNum = 0;
        AddAttackNum = 0;
        recover = false;
        // The Add* fields without the Num suffix are cleared too, but they are never subtracted
        // from the machine's stats.
        AddLife = 0;
        AddDef = 0;
        AddDefMagic = 0;
        AddSpeed = 0;
        AddAttack = 0;
    }

    /// <summary>
    /// Maps slot indices 0 to 7 to required main levels 15, 20, 25, 30, 35, 40, 50 and 60. It
    /// returns true when the main machine's level meets the requirement, so level 27 unlocks
    /// indices 0 to 2. Any other index returns false. The player machine data must exist, since it
    /// is read directly.
    /// </summary>
    public static bool IsCanUseSmaller(int Index)
    {
        int MainLevel = Robot.Hero.playerData.GetPlayerMachineData().Level;
        switch(Index)
        {
            case 0:
                {
                    if (MainLevel >= 15)
                    {
                        return true;
                    }
                }
                break;
            case 1:
                {
                    if (MainLevel >= 20)
                    {
                        return true;
                    }
                }
                break;
            case 2:
                {
                    if (MainLevel >= 25)
                    {
                        return true;
                    }
                }
                break;
            case 3:
                {
                    if (MainLevel >= 30)
                    {
                        return true;
                    }
                }
                break;
            case 4:
                {
                    if (MainLevel >= 35)
                    {
                        return true;
                    }
                }
                break;
            case 5:
                {
                    if (MainLevel >= 40)
                    {
                        return true;
                    }
                }
                break;
            case 6:
                {
                    if (MainLevel >= 50)
                    {
                        return true;
                    }
                }
                break;
            case 7:
                {
                    if (MainLevel >= 60)
                    {
                        return true;
                    }
                }
                break;
           
            default:
                {

                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Writes the same level table as IsCanUseSmaller into the SmallPartern on the object named
    /// "Pos_" + pos, so the two tables must change together. A pos outside 0 to 7 does nothing and
    /// performs no lookup.
    /// </summary>
    public static void SmallParternLvLimit(int pos)
    {
        switch(pos)
        {
            case 0:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 15;
                }
                break;
            case 1:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 20;
                }
                break;
            case 2:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 25;
                }
                break;
            case 3:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 30;
                }
                break;
            case 4:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 35;
                }
                break;
            case 5:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 40;
                }
                break;
            case 6:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 50;
                }
                break;
            case 7:
                {
                    GameObject.Find("Pos_" + pos).GetComponent<SmallPartern>().LevelLimit = 60;
                }
                break;

            default:
                {

                }
                break;
        }       
    }

    public static void UpdateSelectEquipment()
    {
        // -1 means no item is selected, and in that case none of the labels are touched.
        if (SelectItem_ItemIndex == -1)
        {
            return;
        }
        Robot.MachineData curMachineData = null;
        SelectMachineIndex = -1;
        SelectItem_MachineIndex = -1;
        Robot.ItemData curItemData = null;
        // MachineName is cleared before the lookup, so it stays empty unless a machine name is
        // written below.
        GameObject.Find("MachineName").GetComponent<UILabel>().text = string.Empty;
        if (SelectMachineIndex != -1 || SelectItem_MachineIndex != -1)
        {
            if (!Robot.MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                return;
            }
            Robot.MachineDef curMachineDef = Robot.MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            GameObject.Find("MachineName").GetComponent<UILabel>().text = curMachineData.name;
            for (int i = 6; i < curMachineData.EquipBag.items.Length; i++)
            {
                if (i != SelectItem_ItemIndex)
                {
                    continue;
                }
                if (curMachineData.EquipBag.items[i] == null)
                {
                    continue;
                }
                curItemData = curMachineData.EquipBag.items[i];
            }
        }
        else
        {
            // Matches only the slot at SelectItem_ItemIndex. A null slot or an index past the end
            // leaves curItemData null.
            for (int i = 0; i < Robot.Hero.playerData.InventoryBag.items.Count; i++)
            {
                if (i != SelectItem_ItemIndex)
                {
                    continue;
                }
                if (Robot.Hero.playerData.InventoryBag.items[i] == null)
                {
                    continue;
                }
                curItemData = Robot.Hero.playerData.InventoryBag.items[i];
            }
        }
        // A missing item or an unknown DefId returns here, so the image, name and information
        // labels keep whatever they showed before.
        if (curItemData == null || !Robot.ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
        {
            return;
        }
        Robot.ItemDef curItemDef = Robot.ItemParser.ItemDefInfos[curItemData.DefId];
        GameObject.Find("EquipmentImg").GetComponent<UISprite>().spriteName = curItemDef.ImageName;
        string curItemName = string.Empty;
        // The item level picks an NGUI colour tag that prefixes the name. Levels without a case
        // get no prefix, although the closing [-] is still appended.
        switch(curItemDef.itemLevel)
        {
            case Robot.ItemLevel.Normal:
                {
                    curItemName = "[FFFFFF]";
                }
                break;
            case Robot.ItemLevel.Advance:
                {
                    curItemName = "[8BF57D]";                
                }
                break;
            case Robot.ItemLevel.Good:
                {
                    curItemName = "[7E9CFF]";
                }
                break;
            case Robot.ItemLevel.Perfect:
                {
                    curItemName = "[FFA5FA]";
                }
                break;
            case Robot.ItemLevel.Legend:
                {
                    curItemName = "[FFF8CA]";
                }
                break;
            default:
                {
                  
                }
                break;
        }

        GameObject.Find("EquipmentName").GetComponent<UILabel>().text = curItemName + curItemDef.ItemName + "[-]";
        string baseName = string.Empty;
        // Only positive stats are listed, one per line. An item with Attack 30 and CriticalRate 5
        // shows two lines, and stats at zero or below are left out.
        if ( curItemDef.Attack > 0 )
        {
            baseName += "攻击力:" + curItemDef.Attack + "\n";
        }
        if (curItemDef.Life > 0)
        {
            baseName += "装甲耐久:" + curItemDef.Life + "\n";
        }
       
        if (curItemDef.AttackRate > 0)
        {
            baseName += "命中:" + curItemDef.AttackRate + "\n";
        }
        if (curItemDef.CriticalRate > 0)
        {
            baseName += "暴击:" + curItemDef.CriticalRate + "\n";
        }
        // An item with no positive listed stat shows its description text instead.
        if (baseName != string.Empty)
        {
            GameObject.Find("BaseInformation").GetComponent<UILabel>().text = baseName;
        }
        else
        {
            GameObject.Find("BaseInformation").GetComponent<UILabel>().text = curItemDef.Desc;
        }

        string extraName = string.Empty;
        // Each skill ID above 0 that has a definition adds two lines: the skill's name and type,
        // then its description. Other IDs are skipped.
        if (curItemDef.AddSkillID.Length > 0)
        {
            for (int i = 0; i < curItemDef.AddSkillID.Length; i++)
            {
                int curskillID = curItemDef.AddSkillID[i];
                if (curskillID <= 0)
                {
                    continue;
                }
                if (!Robot.SkillParser.SkillDefInfos.ContainsKey(curskillID))
                {
                    continue;
                }
                Robot.SkillDef curSkillDef = Robot.SkillParser.SkillDefInfos[curskillID];
                extraName += "附带技能:" + curSkillDef.SkillName + "         类型:" + curSkillDef.GetSkillType() + "\n";
                extraName += curSkillDef.Desc + "\n";
            }
        }
        if (extraName != string.Empty)
        {
            GameObject.Find("ExtraInformation").GetComponent<UILabel>().text = extraName;
        }
        else
        {
            // Clearing the label keeps the previous item's skill text from staying on screen for
            // an item with no skills.
            GameObject.Find("ExtraInformation").GetComponent<UILabel>().text = string.Empty;
        }
    }
}
