/*
 * Handles a battle magic button. OnPress claims GameGlobal.MagicFlyImage for this button's
 * FlyImageIndex. OnClick reads that index to pick the team slot's machine, resets the button's
 * tween start and collider, and queues the machine's magic skill into GameGlobal.MagicDict,
 * MagicIndexList and MagicCDList. AutoUseMagic does the same selection and queueing without the
 * click, the UI effect or the cooldown entry, and reports success. Both queue only when the skill
 * ID is non-zero, a user object and a target are found, and the skill definition exists.
 */
using System.Collections.Generic;

using UnityEngine;

using Robot;

public class MaigcFlayPath : MonoBehaviour {
    public GameObject MagicValueBar;
    public GameObject MagicName;
    public GameObject FlyImage;
    [HideInInspector]
    public Vector3 OrginalPostion = new Vector3(0, 0, 0);

    private List<Vector3> PosList = new List<Vector3>();
    private Vector3 curPos = Vector3.zero;

    public int FlyImageIndex = -1;
    public bool IsCanUse = false;
    public int curRound = 0;
    public GameObject FaBaoUIEffect;

	// Update is called once per frame
	void Update () {
	}

    public void OnClick()
    {
        // Clicks are ignored unless the battle runs at speed 1.
        if (GameGlobal.BattleSpeed != 1) {
            return;
        }

        GameObject curObj = this.gameObject;

        Vector3 temp = curObj.GetComponent<BtnTweenPosition>().from;
        curObj.GetComponent<BtnTweenPosition>().from = GetStartPos();
        // The collider, IsCanUse and curRound are reset before any check, so the button stays
        // disabled even if a later check returns early.
        curObj.GetComponent<BoxCollider>().enabled = false;
        IsCanUse = false;
        curRound = 0;

        Robot.TeamData curTeamData = Hero.playerData.TeamManager.GetOtherTeam(Hero.playerData.TeamManager.SelectTeamID);

        // Relies on OnPress having set MagicFlyImage; the slot index selects the team position,
        // whose MachineIndex selects the machine.
        Robot.MachineData machineData = Hero.playerData.MachineDataList[curTeamData.TeamPosList[GameGlobal.MagicFlyImage].MachineIndex];
        // Releases the claim so that another button can be pressed next.
        GameGlobal.MagicFlyImage = -1;

        int magicSkillID = GameGlobal.GetMagicSkillID(machineData);
        if (magicSkillID == 0)
        {
            return;
        }

        GameObject useMagicObj = GameGlobal.GetUseMagicObj(machineData);
        if (useMagicObj == null)
        {
            return;
        }

        GameObject targetObj = GameGlobal.FindTargetObj(useMagicObj);
        if (targetObj == null)
        {
            return;
        }

        // This flag is set before the skill definition is checked, so it stays true if the
        // definition is missing.
        GameGlobal.IsUseMagicSkill = true;

        if (!SkillParser.SkillDefInfos.ContainsKey(magicSkillID))
        {
            return;
        }

        GameGlobal.MagicSkillId = magicSkillID;

        MagicData magicData = new MagicData();
        magicData.MagicSkillId = magicSkillID;
        magicData.UseMagicObj = useMagicObj;
        // Dictionary.Add throws ArgumentException when FlyImageIndex is already a key, so a slot
        // can be queued only while it has no entry.
        GameGlobal.MagicDict.Add(FlyImageIndex, magicData);
        GameGlobal.MagicIndexList.Add(FlyImageIndex);

        List<GameObject> MagicList = GameObject.FindObjectOfType<UiCtrl>().MagicList;
        if (MagicList != null) {
            // Turns on the GatherEffect child of the matching UiCtrl magic entry, if it exists.
            GameObject temp1 = Common.Helper.FindChild(MagicList[FlyImageIndex], "GatherEffect");
            if (temp1 != null) {
                temp1.SetActive(true);
            }
        }
        GameGlobal.MagicCDList.Add(FlyImageIndex);
    }

    public bool AutoUseMagic() {
        // Returns false while a manual press holds the claim.
        if (GameGlobal.MagicFlyImage != -1) {
            return false;
        }

        if (FlyImageIndex == -1) {
            return false;
        }

        // Borrows MagicFlyImage only to index the team slot, then clears it right away.
        GameGlobal.MagicFlyImage = FlyImageIndex;

        Robot.TeamData curTeamData = Hero.playerData.TeamManager.GetOtherTeam(Hero.playerData.TeamManager.SelectTeamID);

        Robot.MachineData machineData = Hero.playerData.MachineDataList[curTeamData.TeamPosList[GameGlobal.MagicFlyImage].MachineIndex];
        GameGlobal.MagicFlyImage = -1;

        int magicSkillID = GameGlobal.GetMagicSkillID(machineData);
        if (magicSkillID == 0)
        {
            return false;
        }

        GameObject useMagicObj = GameGlobal.GetUseMagicObj(machineData);
        if (useMagicObj == null)
        {
            return false;
        }

        GameObject targetObj = GameGlobal.FindTargetObj(useMagicObj);
        if (targetObj == null)
        {
            return false;
        }

        GameGlobal.IsUseMagicSkill = true;
        IsCanUse = false;

        if (!SkillParser.SkillDefInfos.ContainsKey(magicSkillID))
        {
            return false;
        }

        GameGlobal.MagicSkillId = magicSkillID;

        MagicData magicData = new MagicData();
        magicData.MagicSkillId = magicSkillID;
        magicData.UseMagicObj = useMagicObj;
        GameGlobal.MagicDict.Add(FlyImageIndex, magicData);
        GameGlobal.MagicIndexList.Add(FlyImageIndex);

        return true;
    }

    /// <summary>
    /// Returns the last non-zero entry of PosList: for {(0,0,0), (10,5,0)} it returns (10,5,0).
    /// With no usable entry it returns FlyImage's parent local position.
    /// </summary>
    private Vector3 GetStartPos() {
        Vector3 Pos = FlyImage.transform.parent.localPosition;

        foreach (Vector3 temp in PosList) {
            if (temp == Vector3.zero) {
                continue;
            }

            Pos = temp;
        }

        return Pos;
    }

    /// <summary>
    /// Runs on both press and release, since isPress is not read; the first button to claim
    /// MagicFlyImage keeps it until OnClick clears it.
    /// </summary>
    public void OnPress(bool isPress)
    {
        if (GameGlobal.BattleSpeed != 1) {
            return;
        }

        if (GameGlobal.MagicFlyImage != -1) {
            return;
        }

        if (FlyImageIndex == -1) {
            return;
        }

        GameGlobal.MagicFlyImage = FlyImageIndex;
    }
}
