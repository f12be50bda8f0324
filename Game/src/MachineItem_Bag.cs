/*
 * Fills one cell of the machine bag grid and routes its buttons. UpdateItem resets every
 * indicator, then shows either an owned machine or a piece entry. An owned machine is used when
 * MachineDefID is not a known definition, and MachineIndex then picks it from the player's list. A
 * piece entry is used when MachineDefID is known, and it compares the pieces held against the
 * compose recipe. UpdateItem then fills the labels, hands the IDs to the LoadRobot on RobotPos and
 * lights one star. OnClick, LevelUp, PhaseUp and BreachUp hide the bag, store it in
 * GameGlobal.CurEnableObj, set the info type and selection, and open UI_PlayerPhaseUp. Recruit
 * sends a compose request.
 */
using System.Collections.Generic;

using UnityEngine;
using Robot;

public class MachineItem_Bag : MonoBehaviour {
    public int MachineIndex = -1;
    public int MachineDefID = -1;      //当部件存在时使用
	public string MachineName = string.Empty;

    public GameObject Dian;

    public GameObject Select;

    public GameObject PieceImg;
    public GameObject IsBattle;
    public List<GameObject> Stars = new List<GameObject>();

    public GameObject RobotPos;

    public GameObject NotAllImg;

    public GameObject BreachBtn;
    public GameObject PhaseUpBtn;
    public GameObject LevelUpBtn;

    public GameObject IsBattle_1;       //是否在战斗队伍1中
    public GameObject IsBattle_2;       //是否在战斗队伍2中

    public UILabel WeaponType;
    public UILabel RoleType;
    public UILabel PieceNum;
    public UILabel Name;
    public UILabel PhaseLevel;
    public UILabel Level;
    public UILabel AttackPower;
    public UILabel OtherType;
    public UILabel Quality;

    public GameObject RecruitBtn;

    public GameObject MachinePiece;
    public GameObject MachineHeadImg;
    public UILabel Attr_1;
    public UILabel Attr_2;
    public UILabel Attr_3;
    public UILabel Attr_4;
    public UILabel Attr_5;

    public GameObject MachineComplete;

    public GameObject LoadMoreObj;
    public GameObject LoadLessObj;

    /// <summary>
    /// Set by UpdateItem and read by OnClick to choose between the piece view and the machine view.
    /// </summary>
    public bool isPiece = false;
    public bool isCouldRecuit = true;
    /// <summary>
    /// Must be assigned before UpdateItem runs in piece mode; only its first required item is used.
    /// </summary>
    public ComposeDef mComposeDef;

    /// <summary>
    /// Remembered so that OnClick can remove this machine from GameGlobal.CurNewMachineDatas.
    /// </summary>
    private Robot.MachineData mMachineData;
    private LoadRobot curLoadRobot;

    //界面响应事件
    public void OnClick()
    {
        // The bag is stored before it is deactivated; FindObjectOfType returns only active
        // objects, so it could not be found after SetActive(false).
        GameGlobal.CurEnableObj = FindObjectOfType<UI_MachineBag>().gameObject;
        FindObjectOfType<UI_MachineBag>().gameObject.SetActive(false);

        if (isPiece)
        {
            //查看碎片信息
            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
            {
                return;
            }

            MachineDef curMachineDef = MachineParser.MachineDefInfos[MachineDefID];

            // IndexOf gives -1 when the definition is not in CurrPictureMachineDefs.
            GameGlobal.curSelectPictureMachineIndex = GameGlobal.CurrPictureMachineDefs.IndexOf(curMachineDef);
            GameGlobal.curOpenMachineInfoType = "SelectMachinePieceInfoInMachneBag";
            GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);

        }
        else {
            if (GameGlobal.CurNewMachineDatas.Contains(mMachineData)) {
                GameGlobal.CurNewMachineDatas.Remove(mMachineData);
            }

            // The info type tells UI_PlayerPhaseUp whether the request came from the open bag or
            // from the team flow.
            if (GameGlobal.IsOpenMachineBag)
            {
                GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInMachineBag";
            }
            else
            {
                GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInMachineBagInTeam";
            }

            GameGlobal.SelectMachineIndex = MachineIndex;
            // The selection index is the machine's position in AllMachineIndexs, or -1 if it is
            // absent.
            GameGlobal.curSelectIndex = GameGlobal.AllMachineIndexs.IndexOf(MachineIndex);
            GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
        }
    }

    public void UpdateItem()
    {
        // Every flag and indicator is reset first, so a reused cell keeps nothing from its
        // previous machine.
        isPiece = false;
        isCouldRecuit = true;

        Dian.SetActive(false);

        Select.SetActive(false);
		PieceImg.SetActive(false);
        NotAllImg.SetActive(false);
        IsBattle.SetActive(false);

        BreachBtn.SetActive(false);
        IsBattle_1.SetActive(false);
        IsBattle_2.SetActive(false);
        PhaseUpBtn.SetActive(false);
        LevelUpBtn.SetActive(false);
        RecruitBtn.SetActive(false);
        MachinePiece.SetActive(false);
        MachineComplete.SetActive(false);
        Level.gameObject.SetActive(false);

        // The load-more and load-less markers are optional and are only hidden when both are
        // assigned.
        if (LoadMoreObj != null && LoadLessObj != null) {
            LoadMoreObj.SetActive(false);
            LoadLessObj.SetActive(false);
        }

        Robot.MachineDef machineDef = null;
        Robot.MachineData machineData = null;

        // In analyze mode the method returns with everything hidden and the labels left unchanged.
        if (GameGlobal.IsAnalyze) {
            return;
        }
        else if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
        {
            // MachineIndex indexes the list directly, so it must be a valid position.
            machineData = Hero.playerData.MachineDataList[MachineIndex];
            if (machineData == null) {
                return;
            }

            // Team 0 drives IsBattle, and teams 1 and 2 drive IsBattle_1 and IsBattle_2, so
            // TeamDataList needs at least three entries.
            IsBattle.SetActive(Hero.playerData.TeamManager.TeamDataList[0].IsHave(MachineIndex));

            IsBattle_1.SetActive(Hero.playerData.TeamManager.TeamDataList[1].IsHave(MachineIndex));
            IsBattle_2.SetActive(Hero.playerData.TeamManager.TeamDataList[2].IsHave(MachineIndex));

            Level.gameObject.SetActive(true);

            MachineComplete.SetActive(true);
            // Machine index 0 gets the breach and phase-up buttons; every other machine gets the
            // level-up and phase-up buttons.
            if (MachineIndex == 0) {
                BreachBtn.SetActive(true);
                PhaseUpBtn.SetActive(true);
            }
            else {
                LevelUpBtn.SetActive(true);
                PhaseUpBtn.SetActive(true);
            }
        }
        else {
            machineData = GlobalFunc.GetMachine(MachineDefID);
            if (machineData == null)
            {
                return;
            }

            isPiece = true;
            MachinePiece.SetActive(true);

            int num = 0;
            num = Hero.playerData.InventoryBag_PieceItem.GetItemNum(mComposeDef.NeedComposeItems[0].NeedItem);
            string colorStr = "[00FF00]";

            // Example: holding 3 pieces when 10 are needed gives red "3/10", shows NotAllImg and
            // hides the recruit button; holding 10 of 10 keeps green and shows the button.
            if (num < mComposeDef.NeedComposeItems[0].NeedItemNum)
            {
                NotAllImg.SetActive(true);
                isCouldRecuit = false;

                colorStr = "[FF0000]";
            }

            if (isCouldRecuit)
            {
                RecruitBtn.SetActive(true);
            }

            PieceNum.text = colorStr + num + "/" + mComposeDef.NeedComposeItems[0].NeedItemNum;
        }

        mMachineData = machineData;
        // The definition is looked up by the data's own MachineDefID, which in piece mode comes
        // from GlobalFunc.GetMachine.
        machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

        if (!GameGlobal.IsOpenMachineBag)
        {
            // MachineComplete is hidden again when the bag is not open, overriding the
            // owned-machine branch.
            MachineComplete.SetActive(false);
        }

        MachineName = machineDef.machineName;
        Name.text = machineData.GetName();
        OtherType.text = machineDef.Desc_2;
        Level.text = "Lv：" + machineData.Level.ToString();
        WeaponType.text = GameGlobal.GetWeaponTypeInfo(machineDef);

        if (RobotPos != null) {
            if (curLoadRobot == null) {
                curLoadRobot = RobotPos.GetComponent<LoadRobot>();
            }

            curLoadRobot.MachineIndex = MachineIndex;
            // isCouldLoad is reset only when the definition changes, so an unchanged cell does not
            // reload its model; LoadRobot.Update then loads it once it is visible.
            if (curLoadRobot.MachineDefID != machineData.MachineDefID) {
                curLoadRobot.MachineDefID = machineData.MachineDefID;
                curLoadRobot.isCouldLoad = true;
            }
        }

		// A phase count of 0 shows nothing; 3 shows "+3".
		if(machineData.PhaseUpNum == 0)
		{
			PhaseLevel.text = string.Empty;
		}
		else
		{
			PhaseLevel.text = "+" + machineData.PhaseUpNum.ToString();
		}

        foreach (GameObject star in Stars) {
            if (star == null)
            {
                continue;
            }

            star.SetActive(false);

            // Only the star at position itemLevel minus one stays active: item level 3 lights
            // Stars[2]. IndexOf finds the first occurrence, so a star listed twice is judged by
            // its first slot.
            if (Stars.IndexOf(star) + 1 == (int)machineDef.itemLevel) {
                star.SetActive(true);
            }
        }
    }

    public void LevelUp() {
        GameGlobal.CurEnableObj = FindObjectOfType<UI_MachineBag>().gameObject;
        FindObjectOfType<UI_MachineBag>().gameObject.SetActive(false);

        GameGlobal.curOpenMachineInfoType = "MachineLevelUp";

        GameGlobal.SelectMachineIndex = MachineIndex;
        GameGlobal.curSelectIndex = GameGlobal.AllMachineIndexs.IndexOf(MachineIndex);
        GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
    }

    public void PhaseUp() {
        GameGlobal.CurEnableObj = FindObjectOfType<UI_MachineBag>().gameObject;
        FindObjectOfType<UI_MachineBag>().gameObject.SetActive(false);

        GameGlobal.curOpenMachineInfoType = "MachinePhaseUp";

        GameGlobal.SelectMachineIndex = MachineIndex;
        GameGlobal.curSelectIndex = GameGlobal.AllMachineIndexs.IndexOf(MachineIndex);
        GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
    }

    public void BreachUp() {
        GameGlobal.CurEnableObj = FindObjectOfType<UI_MachineBag>().gameObject;
        FindObjectOfType<UI_MachineBag>().gameObject.SetActive(false);

        GameGlobal.curOpenMachineInfoType = "MachineBreachUp";

        GameGlobal.SelectMachineIndex = MachineIndex;
        GameGlobal.curSelectIndex = GameGlobal.AllMachineIndexs.IndexOf(MachineIndex);
        GameGlobal.OpenInterface("UI_PlayerPhaseUp", false);
    }

    public void Recruit() {
        // Recruiting is refused with a reminder when the last UpdateItem found too few pieces.
        if (!isCouldRecuit) {
            GameGlobal.Remind("招募条件不足");
            return;
        }

        PK_ItemCompose_SYN syn = new PK_ItemCompose_SYN();
        syn.ComposeID = mComposeDef._id;
        // The machine index comes from GameGlobal.SelectComposeMachineIndex, not from this cell's
        // MachineIndex.
        syn.MachineIndex = GameGlobal.SelectComposeMachineIndex;
        Global.Send(syn, true);
    }
}
