/*
 * Test harness for trying out a machine's skills. Awake switches the battle type to TestSkill and
 * turns on Gamectrl after two seconds. Begin and ReLoad fill OtherMachineDataList with the tested
 * machine and machine 12003, then open the loader for the "Other" scene. When loading is done,
 * AfterSkillTestLoad places the two machines at "RobotPos_0" and "RobotPos_6". Attack and Skill
 * make the current attacker start its first or second initial skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Robot;
using UnityEngine;
using Common;

public class TestSkill : MonoBehaviour
{
    //技能测试对象实例对加载
    public GameObject Gamectrl;
    /// 技能/装备测试国词定义ID
    public static int SkillTestDefID = 0;
    #region UnityFun
    void Awake()
    {
        GameGlobal.EnterBattleType = GameGlobal.BattleType.TestSkill;
        StartCoroutine(LoadConfigTxt());
    }
    #endregion
    #region NormalFun
    IEnumerator LoadConfigTxt()
    {
        // Gamectrl is turned on only after a fixed delay of two seconds.
        yield return new WaitForSeconds(2.0f);
        Gamectrl.SetActive(true);
    }

    /// 重新加载对象
    private void ReLoad()
    {
        GameObject robotPos_0 = GameObject.Find("RobotPos_0");
        if (robotPos_0 == null)
        {
            return;
        }
        // The old machine in slot 0 is destroyed before the new ID is parsed.
        Common.Helper.DestroyChildren(robotPos_0);
        string defID = GameObject.Find("UsernameTxt").GetComponent<UILabel>().text;
        // If the text is not a number, TryParse sets SkillTestDefID to 0 and the method returns,
        // leaving slot 0 empty.
        if (!Int32.TryParse(defID, out SkillTestDefID))
        {
            return;
        }
        // The ID is saved so that Begin restores it in a later session.
        PlayerPrefs.SetInt("TestMachineDefID", SkillTestDefID);
        GameGlobal.OtherMachineDataList.Clear();
        
        MachineData data1 = new MachineData();
        data1.MachineDefID = SkillTestDefID;
        MachineData data2 = new MachineData();
        data2.MachineDefID = 12003;
        GameGlobal.OtherMachineDataList.Add(data1);          
        GameGlobal.OtherMachineDataList.Add(data2);         
        GameGlobal.WillChangeScene = "Other";
        GameGlobal.OpenLoader(AfterSkillTestLoad, false);
    }

    private void Begin()
    {
        // On the first run, with no saved ID, 1005 is used and saved.
        if (PlayerPrefs.HasKey("TestMachineDefID"))
        {
            SkillTestDefID = PlayerPrefs.GetInt("TestMachineDefID");
        }
        else
        {
            SkillTestDefID = 1005;
            PlayerPrefs.SetInt("TestMachineDefID", SkillTestDefID);
        }
        GameGlobal.OtherMachineDataList.Clear();

        MachineData data1 = new MachineData();
        data1.MachineDefID = SkillTestDefID;
        MachineData data2 = new MachineData();
        data2.MachineDefID = 12003;
        GameGlobal.OtherMachineDataList.Add(data1);           
        GameGlobal.OtherMachineDataList.Add(data2);
       
        GameGlobal.WillChangeScene = "Other";
        GameGlobal.OpenLoader(AfterSkillTestLoad, false);
    }


    /// <summary>
    /// The slot names must match the scene objects, because the machines are placed by those names.
    /// </summary>
    public static void AfterSkillTestLoad()
    {
        GameGlobal.LoadOneMonster(SkillTestDefID, "RobotPos_0", true);
        GameGlobal.LoadOneMonster(12003, "RobotPos_6", false);
    }

    private void Attack()
    {
        if (!MachineParser.MachineDefInfos.ContainsKey(GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID))
        {
            return;
        }
        MachineDef machineDef = MachineParser.MachineDefInfos[GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID];
        // Attack uses InitSkillID[0] with the "Jump" animation. Skill uses InitSkillID[1] with
        // "SkillAction".
        int skillID = machineDef.InitSkillID[0];
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = skillID;         
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("Jump", true);
        Debug.Log("Jump");
    }

    private void Skill()
    {
        if (!MachineParser.MachineDefInfos.ContainsKey(GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID))
        {
            return;
        }
        MachineDef machineDef = MachineParser.MachineDefInfos[GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID];
        int skillID = machineDef.InitSkillID[1];
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SelectSKill = skillID;           
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().SetAnimation("SkillAction", true);
        Debug.Log("Skill");
    }
    #endregion
}
