/*
 * Drives the main city screen: it fills the header with the lead machine's level, name, stamina,
 * VIP, experience and fight power, shows a detail panel with money and stamina timers, sends
 * rename requests, and toggles the red "Dian" markers on the Sign, Bag, MachineBag, Team, Mail and
 * achievement buttons. OnEnable resets shared GameGlobal state, fills the header, then calls
 * UpdateCurrItems, which in turn calls OpenAchieveList. The item and machine markers compare the
 * player's current data against snapshot lists kept in GameGlobal, so the first UpdateCurrItems
 * call only records that snapshot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Robot;
public class UI_MainCity : MonoBehaviour
{
    public GameObject NameInfo;
    public GameObject ChangeNameInfo;
    public GameObject RoleInfo;
    public GameObject ChangeNameBtn;

    public GameObject CurrMoney;
    public GameObject CurrMineral;
    public GameObject CurrCrystal;

    public GameObject MachineExpericeValue;
    public GameObject MachinePhysicalValue;
    public GameObject MachineVip;

    public GameObject MachineName;
    public GameObject MachineFightValue;
    public GameObject MachineLevel;
    public GameObject MachineHeadImage;
    public GameObject MachineVIP;

    public GameObject MachineExpBar;
    public GameObject MachinePhysicalBar;

    public GameObject UI_MainBtn;//主城菜单栏Obj
	
	public List<GameObject> MoneyObjs = new List<GameObject>();
	public UILabel RoleVITInfo;//提供主角的体力信息
	public UILabel RoleInfoMessage;//提供主角信息
    void Awake()
    {
        // Registers this screen and the scene's CityObj in GameGlobal so other code can reach
        // them; both lookups are by object name, so the scene objects must keep these names.
        GameGlobal.UI_MainCity = this.gameObject;
        UI_MainBtn = GameObject.Find("UI_MainBtn");
        GameGlobal.CityObj = GameObject.Find("CityObj");
    }

    /// <summary>
    /// Opens the role detail panel in view mode, with the rename box hidden and its input cleared,
    /// then writes the role summary, money rows and stamina timers.
    /// </summary>
    public void LookRoleInfo()
    {
        RoleInfo.SetActive(true);
        ChangeNameInfo.SetActive(false);
        ChangeNameBtn.SetActive(true);
        NameInfo.GetComponent<UIInput>().value = string.Empty;
        // Returns before any text is written when there is no player machine or its definition is
        // unknown, so the panel keeps whatever it showed last time.
        MachineData machineData = Hero.playerData.GetPlayerMachineData();
        if (machineData == null)
        {
            return;
        }
        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
        {
            return;
        }
        MachineDef md = MachineParser.MachineDefInfos[machineData.MachineDefID];
		RoleInfoMessage.text = string.Empty;
		RoleInfoMessage.text += "主角:" + machineData.GetName() + "\n"+"\n";
		RoleInfoMessage.text += "[ffffff]"+"VIP:" + Hero.playerData.vipData.Level.ToString()+"\n";
		RoleInfoMessage.text += "等级:" + machineData.Level.ToString() +"\n"+"\n";
		// Shows how many slots the current team fills against a fixed maximum of four.
		RoleInfoMessage.text += "上阵角色:" + Hero.playerData.TeamManager.GetCurTeam().TeamPosList.Count.ToString()+"/4" + "\n" + "\n";
        // Entry i of MoneyObjs shows Money[i]; extra entries beyond the money array and empty
        // slots are skipped. GetMoneyImgName with false gives the icon name, with true the label
        // text placed before the amount.
        for (int i = 0; i < MoneyObjs.Count; i++)
        {
            if (i >= Hero.playerData.Money.Length)
                continue;
            if (MoneyObjs[i] == null)
            {
                continue;
            }
            GameGlobal.SetItemIcon(MoneyObjs[i].GetComponentInChildren<UITexture>().gameObject, GameGlobal.GetMoneyImgName(i, false));
            MoneyObjs[i].GetComponentInChildren<UILabel>().text = GameGlobal.GetMoneyImgName(i, true) + ":" + Hero.playerData.Money[i].ToString();
        }

		RoleVITInfo.text = string.Empty;
		RoleVITInfo.text += "体力:" + Hero.playerData.VIT + "/100" + "\n";
        // The 300 factor treats each stamina point as 300 seconds. AddVITLeftTime is the time left
        // until the next point. For example, VIT 90 and 120 seconds left gives 300 × 9 + 120 =
        // 2820 seconds, shown as 0:47:0 until full. Parts are printed without zero padding.
        if (Hero.playerData.VIT < 100)
        {
            TimeSpan first_sh_needWaitTime = new TimeSpan(0, 0, (int)GameGlobal.AddVITLeftTime);
            TimeSpan first_mh_needWaitTime = new TimeSpan(0, 0, (int)(300 * (99 - Hero.playerData.VIT) + GameGlobal.AddVITLeftTime));
			RoleVITInfo.text += "体力恢复时间: " + first_sh_needWaitTime.Minutes+":"+ first_sh_needWaitTime.Seconds +"\n";
			RoleVITInfo.text += "体力回满时间: " + first_mh_needWaitTime.Hours + ":" + first_mh_needWaitTime.Minutes+":"+ first_mh_needWaitTime.Seconds+"\n";
        }
        else
        {
			RoleVITInfo.text += "体力恢复时间: " + "00:00" + "\n";
			RoleVITInfo.text += "体力回满时间: " + "00:00" + "\n";
        }        
    }

    /// <summary>
    /// Switches the panel to rename mode by showing the input group and hiding the button that
    /// opened it.
    /// </summary>
    public void OpenChangeNameInfo()
    {
        ChangeNameInfo.SetActive(true);
        ChangeNameBtn.SetActive(false);
    }

    /// <summary>
    /// Ignores an empty input; any other text is sent to the server unchanged in a rename request.
    /// </summary>
    public void ChangeCurrName()
    {
        if (NameInfo.GetComponent<UIInput>().value == string.Empty)
        {
            return;
        }
        PK_ChangeName_SYN ns = new PK_ChangeName_SYN();
        ns.ChangeName = NameInfo.GetComponent<UIInput>().value;
        Global.Send(ns, true);
    }
	/// <summary>
	/// Refreshes the stamina number and bar. It replaces RoleVITInfo with just the stamina line, so
	/// the recovery time lines stay hidden until LookRoleInfo runs again.
	/// </summary>
	public void UpdateVit()
	{

		MachinePhysicalValue.GetComponent<UILabel>().text = Hero.playerData.VIT + "/100";
        
		// Dividing by 100f keeps the slider value in 0..1 for stamina 0..100.
		float XSBarValue = Hero.playerData.VIT / 100f;
		MachinePhysicalBar.GetComponent<UISlider>().value = XSBarValue;
		RoleVITInfo.text = string.Empty;

		RoleVITInfo.text += "体力:" + Hero.playerData.VIT + "/100" + "\n";

	}
    /// <summary>
    /// Runs each time the city screen becomes active. It resets activity index, machine asset list,
    /// memory and any card object left from other screens before the city UI is drawn.
    /// </summary>
    public void OnEnable()
    {
        GameGlobal.ActivityIndex = 1;
        GameGlobal.MachineAssestList.Clear();
        GameGlobal.ClearMemory();
        if (GameGlobal.CurCardObj != null)
        {
            GameObject.Destroy(GameGlobal.CurCardObj);
        }
        // Cameras are looked up by name only when not cached yet; the player-only camera is given
        // depth 1 on every enable.
        if (GameGlobal.CameraObj == null)
        {
            GameGlobal.CameraObj = GameObject.Find("Camera_2D");
        }

        if (GameGlobal.CameraPlayer == null)
        {
            GameGlobal.CameraPlayer = GameObject.Find("Camera_OnlyPlayer");
        }

        if (GameGlobal.CameraPlayer != null)
        {
            GameGlobal.CameraPlayer.GetComponent<Camera>().depth = 1;
        }

        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.ShowOtherCityBtnPanel();

        GameGlobal.IsJuanZhouMoving = false;
        //主角信息
        RoleInfo.SetActive(false);
        ChangeNameInfo.SetActive(false);
        // Money[0] and Money[1] feed the money and crystal labels, so the money array needs at
        // least two entries.
        CurrMoney.GetComponent<UILabel>().text = Hero.playerData.Money[0].ToString();
        CurrCrystal.GetComponent<UILabel>().text = Hero.playerData.Money[1].ToString();
        // Without any machine the header below is left unfilled; the red marker refresh and
        // UI_ItemGive clearing at the end are also skipped.
        if (Hero.playerData.MachineDataList.Count == 0)
        {
            return;
        }
        //主界面机甲显示
        MachineData machineData = Hero.playerData.GetPlayerMachineData();
        if (machineData == null)
        {
            return;
        }
        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
        {
            return;
        }
        MachineDef md = MachineParser.MachineDefInfos[machineData.MachineDefID];
        MachineLevel.GetComponent<UILabel>().text = "Lv:" + machineData.Level;
        GameGlobal.SetItemIcon(MachineHeadImage, md.ImageName + "_Small");
        MachineName.GetComponent<UILabel>().text = machineData.GetName();
		MachinePhysicalValue.GetComponent<UILabel>().text = Hero.playerData.VIT + "/100";
        MachineVip.GetComponent<UILabel>().text = Hero.playerData.vipData.Level.ToString();
        // The experience row for the machine's current level gives the maximum shown after the
        // slash and used for the bar.
        Common.ExpDef def = Common.ExpParser.ExpDefInfos[machineData.Level];
        MachineExpericeValue.GetComponent<UILabel>().text = machineData.Exp + "/" + def.maxExp;
        MachineFightValue.GetComponent<UILabel>().text = Hero.playerData.GetAttackPower().ToString();

        float expBarValue = machineData.Exp / def.maxExp;
		float XSBarValue = Hero.playerData.VIT / 100f;
        MachineExpBar.GetComponent<UISlider>().value = expBarValue;
		MachinePhysicalBar.GetComponent<UISlider>().value = XSBarValue;
        

        //红点，道具
        UpdateCurrItems();

        // Clears an item-give UI if one exists anywhere in the scene.
        UI_ItemGive UI_ItemGive = GameObject.FindObjectOfType(typeof(UI_ItemGive)) as UI_ItemGive;
        if (UI_ItemGive != null)
        {
            UI_ItemGive.Clear();
        }

    }

    /// <summary>
    /// Refreshes red markers. Each marker is first hidden, then shown only when its condition
    /// holds, so a stale marker is cleared as well.
    /// </summary>
    public void UpdateCurrItems()
    {
        //签到
        GameObject UI_Canvas = GameObject.Find("Sign");
        if (UI_Canvas != null && UI_Canvas.transform.FindChild("Dian"))
        {
            UI_Canvas.transform.FindChild("Dian").gameObject.SetActive(false);
            // SignList is indexed by day of month, so the 15th checks entry 14; any value other
            // than 1 shows the sign-in marker.
            if (Hero.playerData.signData.SignList[DateTime.Now.Day - 1] != 1)
            {
                UI_Canvas.transform.FindChild("Dian").gameObject.SetActive(true);
            }
        }

        //成就
        OpenAchieveList();        
        //背包
        if (GameGlobal.isFirstGet)
        {
            foreach (ItemData item in Hero.playerData.InventoryBag.items)
            {
                if (GameGlobal.CurShowItemDefIDs.Contains(item.DefId))
                {
                    continue;
                }
                GameGlobal.CurShowItemDefIDs.Add(item.DefId);
            }
            GameGlobal.CurShowMachineDatas.AddRange(Hero.playerData.MachineDataList);
            GameGlobal.isFirstGet = false;
        }
        else
        {
            bool IsNewItem = false;
            foreach (ItemData item in Hero.playerData.InventoryBag.items)
            {
                if (!GameGlobal.CurShowItemDefIDs.Contains(item.DefId))
                {
                    IsNewItem = true;
                    break;
                }
            }
            GameObject Bag = GameObject.Find("Bag");
			if (Bag != null && Bag.transform.FindChild("Dian"))
			{
				Bag.transform.FindChild("Dian").gameObject.SetActive(false);
				// The bag marker shows when any item's definition ID was not in the snapshot, or
				// when item pieces can be completed.
				if (IsNewItem || GameGlobal.IsHaveCouldCompleteItemPiece())
				{
					Bag.transform.FindChild("Dian").gameObject.SetActive(true);
				}
			}


            //机甲
            bool IsNewMachine = false;
            foreach (MachineData item in Hero.playerData.MachineDataList)
            {
                // Uses the list's Contains, so a machine counts as new when no entry in the
                // snapshot matches it.
                if (!GameGlobal.CurShowMachineDatas.Contains(item))
                {
                    IsNewMachine = true;
                    break;
                }
            }

            GameObject MachineBag = GameObject.Find("MachineBag");
			if (MachineBag != null && MachineBag.transform.FindChild("Dian"))
			{

				MachineBag.transform.FindChild("Dian").gameObject.SetActive(false);
				if (IsNewMachine || GameGlobal.IsHaveCouldCompleteMachinePiece())
				{
					MachineBag.transform.FindChild("Dian").gameObject.SetActive(true);
				}
			}


            //机甲装备
            bool IsNewEquip = false;

            // Fills the six robot equipment positions once; later calls reuse the shared list.
            if (GameGlobal.AllEquipTypeList.Count == 0)
            {
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotLeft);
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotRight);
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotUp);
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotDown);
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotBack);
                GameGlobal.AllEquipTypeList.Add(EquipPos.EquipPos_RobotMagic);
            }


            // Walks the members of team 0, setting the shared SelectMachineIndex to each member's
            // machine before testing every equipment position. The loop stops at the first hit, so
            // SelectMachineIndex is left at the member where it stopped, or at the last member if
            // nothing was found.
            int TeamCount = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
            for (int i = 0; i < TeamCount; i++)
            {
                GameGlobal.SelectMachineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
                        foreach (EquipPos pos in GameGlobal.AllEquipTypeList)
                        {
                            if (GameGlobal.IsHaveCurItemType(pos))
                            {
                                IsNewEquip = true;
                                break;
                            }
                        }
                        if (IsNewEquip)
                        {
                            break;
                        }
            }

            GameObject Team = GameObject.Find("Team");
			if (Team != null && Team.transform.FindChild("Dian"))
			{
				Team.transform.FindChild("Dian").gameObject.SetActive(false);
				if (IsNewEquip)
				{
					Team.transform.FindChild("Dian").gameObject.SetActive(true);
				}
			}
        }
    }

    /// <summary>
    /// Reports whether any money entry of the mail is nonzero; an empty money list gives false.
    /// </summary>
    bool IsHaveMoney(MailData curData)
    {
        bool IsHaveReward = false;
        foreach (int item in curData.Money)
        {
            if (item != 0)
            {
                IsHaveReward = true;
                break;
            }
        }
        return IsHaveReward;
    }
    /// <summary>
    /// Shows the mail marker when at least one mail carries items or money.
    /// </summary>
    public void UpdateMail()
    {
        bool HaveMailReward = false;
        foreach (MailData item in Hero.playerData.MyMailList)
        {
            if (item.MailItems.Count != 0 || IsHaveMoney(item))
            {
                HaveMailReward = true;
            }
        }
        GameObject Mail = GameObject.Find("Mail");
		if (Mail != null && Mail.transform.FindChild("Dian"))
		{
			Mail.transform.FindChild("Dian").gameObject.SetActive(false);
			if (HaveMailReward)
			{
				Mail.transform.FindChild("Dian").gameObject.SetActive(true);
			}
		}
    }


	/// <summary>
	/// Always hides the level achievement effect. The level achievement marker shows when either
	/// level or other achievement ID list is non-empty, and the daily marker when
	/// CurNotShowAchieveEveryDayIDs is non-empty.
	/// </summary>
	public void OpenAchieveList()
	{
        GameObject Achievement_Level = GameObject.Find("Achievement_Level");
        if (Achievement_Level != null)
        {
            if (Achievement_Level.transform.FindChild("Effect"))
            {
                Achievement_Level.transform.FindChild("Effect").gameObject.SetActive(false);
            }
            if (Achievement_Level.transform.FindChild("Dian"))
            {
                Achievement_Level.transform.FindChild("Dian").gameObject.SetActive(false);
                if (GameGlobal.CurShowAchieveLevelIDs.Count != 0 || GameGlobal.CurShowAchieveOtherlIDs.Count != 0)
                {
                    Achievement_Level.transform.FindChild("Dian").gameObject.SetActive(true);
                }
            }
        }

		GameObject Achievement_Everyday = GameObject.Find("Achievement_Everyday");
		if (Achievement_Everyday != null && Achievement_Everyday.transform.FindChild("Dian"))
		{
			Achievement_Everyday.transform.FindChild("Dian").gameObject.SetActive(false);
			if (GameGlobal.CurNotShowAchieveEveryDayIDs.Count != 0)
			{
				Achievement_Everyday.transform.FindChild("Dian").gameObject.SetActive(true);
			}
		}
	}
	
}
