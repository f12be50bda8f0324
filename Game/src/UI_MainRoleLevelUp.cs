/*
 * Shows the level-up screen for the lead machine, laying out its stats one level lower next to its
 * current stats, and loads its model playing a victory animation. Start records the starting level
 * in GameGlobal, fills the screen, and then picks how the close button exits (change scene,
 * destroy parent or destroy self) from GameGlobal.MainRoleLevelUpType.
 */
using Common;
using Robot;
using System.Collections.Generic;
using UnityEngine;
public class UI_MainRoleLevelUp : MonoBehaviour {


    public List<GameObject> TitList = new List<GameObject>();
    public List<GameObject> CurInfoList = new List<GameObject>();
    public List<GameObject> NextInfoList = new List<GameObject>();

    public GameObject RoleImage;
	public GameObject RobotPos;
	public UILabel PhaseLabel;
	public UILabel NameLabel;

    public UILabel Label_3;
    // Use this for initialization
    void Start()
    {
		MachineData machineData = Hero.playerData.GetPlayerMachineData();
		if (machineData == null)
		{
			return;
		}

		// Stores the level at the moment the screen opens in a shared global value.
		GameGlobal.StartLevelValue = machineData.Level;

        OpenRoleInfo();

        // Only types 0, 1 and 2 set an exit event; any other value keeps the event configured on
        // the CloseAndOpen component.
        if (GameGlobal.MainRoleLevelUpType == 0)
        {
            gameObject.GetComponent<CloseAndOpen>().EventName = "ChangeScene";
        }
        else if (GameGlobal.MainRoleLevelUpType == 1)
        {            
            gameObject.GetComponent<CloseAndOpen>().EventName = "DestoryParent";
        }
        else if (GameGlobal.MainRoleLevelUpType == 2)
        {
            gameObject.GetComponent<CloseAndOpen>().EventName = "DestorySelf";
        }
    }

    /// <summary>
    /// Does nothing unless an object named UI_MainRoleLevelUp is in the scene. Otherwise it fixes
    /// the shared SelectMachineIndex to 0, fills the stats and loads that machine under RobotPos.
    /// </summary>
    void OpenRoleInfo()
    {
        GameObject UI_MainRoleLevelUp = GameObject.Find("UI_MainRoleLevelUp");
        if (UI_MainRoleLevelUp == null)
        {
            return;
        }
        
		GameGlobal.SelectMachineIndex = 0;
        UpdateRoleInfo();
        GameGlobal.LoadMachine(GameGlobal.SelectMachineIndex, true, "RobotPos");
        if (RobotPos != null && RobotPos.GetComponentInChildren<CharacterStatus>() != null)
        {
            // Moves every child of RobotPos to OutLayer before starting the looping victory
            // animation.
            List<GameObject> list = Common.Helper.GetChildren(RobotPos);
            foreach (GameObject item in list)
            {
                if (item == null)
                {
                    continue;
                }
                item.layer = LayerMask.NameToLayer("OutLayer");
            }
            RobotPos.GetComponentInChildren<CharacterStatus>().SetAnimation("Victory", true);
        }
    }
   
    #region 显示角色基本信息
    //显示角色基本信息
    void UpdateRoleInfo()
    {
        MachineData newRoleInfo = Hero.playerData.GetPlayerMachineData();
        if (newRoleInfo == null)
        {
            return;
        }
        // The "before" stats come from a copy of the current machine with Level lowered by one, so
        // the real machine data is left unchanged. Level 12, for example, shows 11 in the left
        // column and 12 in the right, each column with stats computed for its own level.
        MachineData oldRoleInfo = new MachineData();
        oldRoleInfo.Copy(newRoleInfo);
        //获得原始信息
        oldRoleInfo.Level--;
        NameLabel.text = newRoleInfo.GetName();
        if (newRoleInfo.PhaseUpNum > 0)
        {
            PhaseLabel.text = "+" + newRoleInfo.PhaseUpNum;
        }
        else
        {
            PhaseLabel.text = string.Empty;
        }

        // TitList needs ten labels, five for each column, and CurInfoList and NextInfoList need
        // five each, in the order level, attack, physical defence, magic defence, life.
        TitList[0].GetComponent<UILabel>().text = "LV：";
        TitList[1].GetComponent<UILabel>().text = "攻击：";
        TitList[2].GetComponent<UILabel>().text = "物防：";
        TitList[3].GetComponent<UILabel>().text = "法防：";
        TitList[4].GetComponent<UILabel>().text = "生命：";

        TitList[5].GetComponent<UILabel>().text = "LV：";
        TitList[6].GetComponent<UILabel>().text = "攻击：";
        TitList[7].GetComponent<UILabel>().text = "物防：";
        TitList[8].GetComponent<UILabel>().text = "法防：";
        TitList[9].GetComponent<UILabel>().text = "生命：";

        CurInfoList[0].GetComponent<UILabel>().text = oldRoleInfo.Level.ToString();
        CurInfoList[1].GetComponent<UILabel>().text = oldRoleInfo.GetAttack(Hero.playerData.TeamManager).ToString();
        CurInfoList[2].GetComponent<UILabel>().text = oldRoleInfo.GetDef(Hero.playerData.TeamManager).ToString();
        CurInfoList[3].GetComponent<UILabel>().text = oldRoleInfo.GetDefMagic(Hero.playerData.TeamManager).ToString();
        CurInfoList[4].GetComponent<UILabel>().text = oldRoleInfo.GetLife(Hero.playerData.TeamManager).ToString();

        NextInfoList[0].GetComponent<UILabel>().text = newRoleInfo.Level.ToString();
        NextInfoList[1].GetComponent<UILabel>().text = newRoleInfo.GetAttack(Hero.playerData.TeamManager).ToString();
        NextInfoList[2].GetComponent<UILabel>().text = newRoleInfo.GetDef(Hero.playerData.TeamManager).ToString();
        NextInfoList[3].GetComponent<UILabel>().text = newRoleInfo.GetDefMagic(Hero.playerData.TeamManager).ToString();
        NextInfoList[4].GetComponent<UILabel>().text = newRoleInfo.GetLife(Hero.playerData.TeamManager).ToString();


    }
    #endregion
}
