/*
 * Shows and requests upgrades for the selected machine or item in an NGUI panel: level-up with
 * experience items, phase-up, and breach-up. Each Update method reads curMachineData or
 * curItemData and builds a second data object one level or phase higher. It fills a current column
 * and a next column of stat labels side by side. The phase methods also set the private isPhaseUp
 * and isInTop flags, which ConfirmPhaseUp checks, so one of them must run for the current
 * selection before a confirm. The confirm methods check requirements and build a command, pass it
 * to Game_RecvState, send it with Global.Send, and move the label panels off to the left so the
 * ShowTeXiao coroutine can slide them back in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;
using Common;

public class PhaseMachine : MonoBehaviour
{

    /// <summary>
    /// Backing field for curMachineData; UpdatePhaseInfo, UpdateBreachUp and UpdateLevelUpInfo all
    /// read it, and a null value makes the first two return early.
    /// </summary>
    private Robot.MachineData machineData;
    public List<UILabel> CurrLabels = new List<UILabel>();
    public List<UILabel> CurrLabelInfos = new List<UILabel>();
    public List<UILabel> NextLabels = new List<UILabel>();
    public List<UILabel> NextLabelInfos = new List<UILabel>();
    public GameObject CurrLabelInfoPanel;
    public GameObject NextLabelInfoPanel;
    public GameObject LeftMark;
    public GameObject RightMark;
    public GameObject PhaseCloseBtn;
    public GameObject LevelCloseBtn;
    public GameObject TeXiaoSprite;
    public GameObject ExpBtn_1;
    public GameObject ExpBtn_2;
    public GameObject CanWuBtn;
    public GameObject BreachBtn;
    public UIProgressBar CurUIProgressBar;
    public UILabel LevelLabel;
    public UILabel ExpLabel;
    public UILabel TitLabel_1;
    public UILabel TitLabel_2;
    public UILabel Attr_1;
    public UILabel Attr_2;
    public UILabel Attr_3;
    public UILabel Attr_4;
    public UILabel Attr_1_1;
    public UILabel Attr_1_2;
    public UILabel Attr_1_3;
    public UILabel Attr_1_4;
    public UILabel Attr_1_Info;
    public UILabel Attr_2_Info;
    public UILabel Attr_3_Info;
    public UILabel Attr_4_Info;
    public GameObject Head;
    public GameObject CloseBtn;
    public UILabel MoneyLabel;

    public Robot.MachineDef curMachineDef;
    public int curMachineIndex = -1;

    public Robot.MachineData curMachineData
    {
        get { return machineData; }
        set { machineData = value; }
    }

    private Robot.ItemData itemData;
    public Robot.ItemDef curItemDef;
    /// <summary>
    /// Sent as the item index of a phase-up command; ConfirmPhaseUp replaces it with the bag index
    /// when no machine is selected.
    /// </summary>
    public int ItemIndex = -1;

    public Robot.ItemData curItemData
    {
        get { return itemData; }
        set { itemData = value; }
    }

    /// <summary>
    /// Set to true by UpdatePhaseInfo or UpdateItemPhaseUp only when the material or currency
    /// requirement is met; ConfirmPhaseUp refuses while it is false.
    /// </summary>
    private bool isPhaseUp;
    /// <summary>
    /// True when the machine or item has reached its phase cap; ConfirmPhaseUp refuses on it and
    /// WaitTeXiaoOver hides the next column after the effect.
    /// </summary>
    private bool isInTop;
    /// <summary>
    /// While true, UpdatePhaseInfo hides the next column for a capped machine instead of filling
    /// it; UpdatePhaseInfo clears it at its end.
    /// </summary>
    public bool isFirst;

    /// <summary>
    /// Fills the level-up view: current stats against the stats of a copy one level higher, plus
    /// the experience bar from the ExpParser entry for the current level.
    /// </summary>
    public void UpdateLevelUpInfo()
    {
        if (TeXiaoSprite != null)
        {
            TeXiaoSprite.SetActive(false);
        }
        // Puts both clip regions at the resting x of -50, the point WaitTeXiaoOver slides toward,
        // so a refresh cancels any half-finished slide.
        CurrLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);
        NextLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);


        Robot.MachineData CurrMachineData = curMachineData;
        // The preview is built on a new MachineData, so raising its Level does not change the
        // values shown in the current column.
        Robot.MachineData NextMachineData = new Robot.MachineData();
        NextMachineData.Copy(CurrMachineData);
        NextMachineData.Level++;

        // Both lookups use the dictionary indexer, which throws KeyNotFoundException for a def ID
        // or level that has no entry.
        curMachineDef = Robot.MachineParser.MachineDefInfos[CurrMachineData.MachineDefID];
        Common.ExpDef ExpDef = Common.ExpParser.ExpDefInfos[CurrMachineData.Level];
        LevelLabel.text = "LV:" + CurrMachineData.Level;
        CurUIProgressBar.GetComponent<UIProgressBar>().value = CurrMachineData.Exp / ExpDef.maxExp;
        ExpLabel.GetComponent<UILabel>().text = CurrMachineData.Exp.ToString() + "/" + ExpDef.maxExp;
        CurrLabels[0].text = "攻击：";
        CurrLabels[1].text = "物防：";
        CurrLabels[2].text = "法防：";
        CurrLabels[3].text = "生命：";
        CurrLabelInfos[0].text = CurrMachineData.GetAttack(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[1].text = CurrMachineData.GetDef(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[2].text = CurrMachineData.GetDefMagic(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[3].text = CurrMachineData.GetLife(Robot.Hero.playerData.TeamManager).ToString();
        // NGUI color tag, so the next-level values show in green.
        string tempStr = "[00FF00]";
        NextLabels[0].text = "攻击：";
        NextLabels[1].text = "物防：";
        NextLabels[2].text = "法防：";
        NextLabels[3].text = "生命：";
        NextLabelInfos[0].text = tempStr + NextMachineData.GetAttack(Robot.Hero.playerData.TeamManager);
        NextLabelInfos[1].text = tempStr + NextMachineData.GetDef(Robot.Hero.playerData.TeamManager);
        NextLabelInfos[2].text = tempStr + NextMachineData.GetDefMagic(Robot.Hero.playerData.TeamManager);
        NextLabelInfos[3].text = tempStr + NextMachineData.GetLife(Robot.Hero.playerData.TeamManager);

        // If neither experience button's TweenAlpha is running, the first one is enabled, so at
        // least one of the two buttons is animated after this call.
        if (!ExpBtn_2.GetComponentInChildren<TweenAlpha>().enabled && !ExpBtn_1.GetComponentInChildren<TweenAlpha>().enabled)
        {
            ExpBtn_1.GetComponentInChildren<TweenAlpha>().enabled = true;
        }
        ExpBtn_1.GetComponent<ExpBtn>().UpdateExpInfo();
        ExpBtn_2.GetComponent<ExpBtn>().UpdateExpInfo();

        // Refreshes the shared role display for the globally selected machine index.
        GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, false);
    }

    /// <summary>
    /// Fills the phase-up view for an item. Both flags are reset first, so an early return leaves
    /// ConfirmPhaseUp refusing the request.
    /// </summary>
    public void UpdateItemPhaseUp()
    {
        isInTop = false;
        isPhaseUp = false;
        if (curItemData == null)
        {
            return;
        }

        // Num_1 is used only by the main-role path of UpdatePhaseInfo; it is cleared so no value
        // from that view stays on screen.
        Head.transform.FindChild("Num_1").GetComponent<UILabel>().text = string.Empty;
        if (TeXiaoSprite != null)
        {
            TeXiaoSprite.SetActive(false);
        }
        CurrLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);
        NextLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);

        Robot.ItemData CurrItemData = curItemData;
        Robot.ItemData NextItemData = new Robot.ItemData();
        NextItemData.Copy(CurrItemData);
        NextItemData.PhaseUpNum++;

        // An unknown DefId returns here, after the flags are reset but before any label is
        // rewritten.
        if (!Robot.ItemParser.ItemDefInfos.ContainsKey(CurrItemData.DefId))
        {
            return;
        }

        curItemDef = Robot.ItemParser.ItemDefInfos[CurrItemData.DefId];
        int tempNum = 0;
        // Counts the other bag entries with the same DefId; the selected item is skipped by
        // reference. For example, three copies in the bag including the selected one give tempNum
        // = 2.
        foreach (Robot.ItemData ID in Robot.Hero.playerData.InventoryBag.items)
        {
            if (ID.DefId != CurrItemData.DefId)
            {
                continue;
            }
            if (ID == CurrItemData)
            {
                continue;
            }
            tempNum++;
        }

        int NeedMachineNum = NextItemData.PhaseUpNum;
        // An item phase-up needs one duplicate, so the count is shown as "tempNum/1" and turns
        // green at one or more.
        Color HeadNumColor = tempNum >= 1 ? Color.green : Color.red;
        if (tempNum >= 1)
        {
            isPhaseUp = true;
        }
        // The cap comes from GlobalDefine.PhaseUpMaxNum; ConfirmPhaseUp checks isInTop before
        // isPhaseUp, so a capped item is refused even when duplicates exist.
        if (curItemData.PhaseUpNum >= GlobalDefine.PhaseUpMaxNum)
        {
            isInTop = true;
        }

        GameGlobal.SetItemIcon(Head.transform.FindChild("Img").gameObject, curItemDef.ImageName);
        Head.transform.FindChild("Num").GetComponent<UILabel>().color = HeadNumColor;
        Head.transform.FindChild("Num").GetComponent<UILabel>().text = tempNum.ToString() + "/" + 1;
        Head.transform.FindChild("MachineName").GetComponent<UILabel>().text = curItemDef.ItemName;

        string tempStr = string.Empty;
        // Warcraft items get ".00%" appended to every stat value in both columns.
        if (curItemDef.itemType == ItemType.Warcraft)
        {
            tempStr = ".00%";
        }

        string tempPhase = CurrItemData.PhaseUpNum > 0 ? " +" + CurrItemData.PhaseUpNum.ToString() : " ";
        TitLabel_1.text = curItemDef.ItemName + tempPhase;
        int tempIndex = 0;
        // All rows are reactivated first, because an earlier item with fewer stats may have hidden
        // some. Only stats whose def value is positive then fill rows from the top. For example,
        // an item with only Attack and Life uses rows 0 and 1, and rows 2 and 3 are cleared and
        // hidden. The label lists need one entry for each stat shown, or the indexer throws.
        for (int i = tempIndex; i < CurrLabels.Count; i++)
        {
            CurrLabels[i].gameObject.SetActive(true);
            CurrLabelInfos[i].gameObject.SetActive(true);
        }
        if (curItemDef.Attack > 0)
        {
            CurrLabels[tempIndex].text = "攻击：";
            CurrLabelInfos[tempIndex].text = CurrItemData.GetAttack().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.Def > 0)
        {
            CurrLabels[tempIndex].text = "物防：";
            CurrLabelInfos[tempIndex].text = CurrItemData.GetDef().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.DefMagic > 0)
        {
            CurrLabels[tempIndex].text = "法防：";
            CurrLabelInfos[tempIndex].text = CurrItemData.GetDefMagic().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.Life > 0)
        {
            CurrLabels[tempIndex].text = "生命：";
            CurrLabelInfos[tempIndex].text = CurrItemData.GetLife().ToString() + tempStr;
            tempIndex++;
        }
        // Clears and hides every row past the last stat filled.
        for (int i = tempIndex; i < CurrLabels.Count; i++)
        {
            CurrLabels[i].text = string.Empty;
            CurrLabelInfos[i].text = string.Empty;
            CurrLabels[i].gameObject.SetActive(false);
            CurrLabelInfos[i].gameObject.SetActive(false);
        }

        string tempCol = "[00FF00]";
        // The next title carries the green tag, and the same def checks below keep the next rows
        // aligned with the current rows.
        tempPhase = NextItemData.PhaseUpNum > 0 ? tempCol + " +" + NextItemData.PhaseUpNum.ToString() : " ";
        TitLabel_2.text = curItemDef.ItemName + tempPhase;
        tempIndex = 0;
        for (int i = tempIndex; i < NextLabels.Count; i++)
        {
            NextLabels[i].gameObject.SetActive(true);
            NextLabelInfos[i].gameObject.SetActive(true);
        }
        if (curItemDef.Attack > 0)
        {
            NextLabels[tempIndex].text = "攻击：";
            NextLabelInfos[tempIndex].text = NextItemData.GetAttack().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.Def > 0)
        {
            NextLabels[tempIndex].text = "物防：";
            NextLabelInfos[tempIndex].text = NextItemData.GetDef().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.DefMagic > 0)
        {
            NextLabels[tempIndex].text = "法防：";
            NextLabelInfos[tempIndex].text = NextItemData.GetDefMagic().ToString() + tempStr;
            tempIndex++;
        }

        if (curItemDef.Life > 0)
        {
            NextLabels[tempIndex].text = "生命：";
            NextLabelInfos[tempIndex].text = NextItemData.GetLife().ToString() + tempStr;
            tempIndex++;
        }

        for (int i = tempIndex; i < NextLabels.Count; i++)
        {
            NextLabels[i].text = string.Empty;
            NextLabelInfos[i].text = string.Empty;
            NextLabels[i].gameObject.SetActive(false);
            NextLabelInfos[i].gameObject.SetActive(false);
        }

        tempCol = "[00FF00]";
        // Red when Money[0] is below 1000, the same threshold at which ConfirmPhaseUp refuses.
        if (Robot.Hero.playerData.Money[0] < 1000)
        {
            tempCol = "[FF0000]";
        }
        MoneyLabel.text = tempCol + "1000";
        // GameObject.Find matches by name among active objects and returns null when none exists,
        // so these labels are updated only when such a view is open.
        GameObject tempItemImgObj = GameObject.Find("ItemImg");

        if (tempItemImgObj != null)
        {
            GameGlobal.SetItemIcon(tempItemImgObj, curItemDef.ImageName);
        }
        GameObject tempItemNameLabelObj = GameObject.Find("NameLabel");
        if (tempItemNameLabelObj != null)
        {
            tempItemNameLabelObj.GetComponent<UILabel>().text = curItemDef.ItemName;
        }
    }

    /// <summary>
    /// Fills the phase-up view for a machine: current stats, the stats at the next phase, the
    /// requirement counter, and the isPhaseUp and isInTop flags.
    /// </summary>
    public void UpdatePhaseInfo()
    {
        isInTop = false;
        isPhaseUp = false;

        if (curMachineData == null)
        {
            return;
        }
        if (TeXiaoSprite != null)
        {
            TeXiaoSprite.SetActive(false);
        }

        CurrLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);
        NextLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-50f, -75f, 300, 300);

        // This sync runs only while a UI_TeamEdit exists; SelectMachineIndex is set again without
        // the check near the end.
        if (FindObjectOfType<UI_TeamEdit>() != null)
        {
            GameGlobal.SelectMachineIndex = Robot.Hero.playerData.MachineDataList.IndexOf(curMachineData);
        }

        Robot.MachineData CurrMachineData = curMachineData;
        Robot.MachineData NextMachineData = new Robot.MachineData();
        NextMachineData.Copy(CurrMachineData);
        NextMachineData.PhaseUpNum++;

        curMachineDef = Robot.MachineParser.MachineDefInfos[CurrMachineData.MachineDefID];

        int tempNum = 0;
        int NeedMachineNum = NextMachineData.PhaseUpNum;
        // Counts possible material machines: not the current one (by _id), not in the team, phase
        // 0, level 1, and the same MachineDefID. For example, two spare level-1 copies plus one
        // copy that sits in the team give 2.
        foreach (Robot.MachineData MD in Robot.Hero.playerData.MachineDataList)
        {
            if (MD._id == CurrMachineData._id)
            {
                continue;
            }
            if (Robot.Hero.playerData.TeamManager.IsHave(Robot.Hero.playerData.MachineDataList.IndexOf(MD)))
            {
                continue;
            }
            if (MD.PhaseUpNum != 0)
            {
                continue;
            }
            if (MD.Level != 1)
            {
                continue;
            }
            if (MD.MachineDefID == CurrMachineData.MachineDefID)
            {
                tempNum++;
            }
        }

        Color HeadNumColor;

        // The machine at list index 0 is treated as the main role. It needs Money[3] of at least
        // GetMainRoleNeedMoney(), shown in Num_1 with the "Money_4" icon. Every other machine
        // needs GetNeedMachineNum() spare copies, shown in Num. Each branch clears the label that
        // the other branch uses.
        if (Robot.Hero.playerData.MachineDataList.IndexOf(curMachineData) == 0)
        {
            int DemandCoins = Robot.Hero.playerData.Money[3];
            int DemandCoins_1 = GetMainRoleNeedMoney();
            HeadNumColor = DemandCoins >= DemandCoins_1 ? Color.green : Color.red;
            if (DemandCoins >= DemandCoins_1)
            {
                isPhaseUp = true;
            }
            GameGlobal.SetItemIcon(Head.transform.FindChild("Img").gameObject, "Money_4");
            Head.transform.FindChild("Num").GetComponent<UILabel>().text = string.Empty;
            Head.transform.FindChild("Num_1").GetComponent<UILabel>().color = HeadNumColor;
            Head.transform.FindChild("Num_1").GetComponent<UILabel>().text = DemandCoins + "/" + DemandCoins_1;
            Head.transform.FindChild("MachineName").GetComponent<UILabel>().text = "将魂";
        }
        else
        {
            int NeedMachineNum_1 = GetNeedMachineNum();
            HeadNumColor = tempNum >= NeedMachineNum_1 ? Color.green : Color.red;
            if (tempNum >= NeedMachineNum_1)
            {
                isPhaseUp = true;
            }
            GameGlobal.SetItemIcon(Head.transform.FindChild("Img").gameObject, curMachineDef.ImageName);
            Head.transform.FindChild("Num").GetComponent<UILabel>().color = HeadNumColor;
            Head.transform.FindChild("Num").GetComponent<UILabel>().text = tempNum.ToString() + "/" + NeedMachineNum_1;
            Head.transform.FindChild("Num_1").GetComponent<UILabel>().text = string.Empty;
            Head.transform.FindChild("MachineName").GetComponent<UILabel>().text = curMachineDef.MachineName;
        }


        string tempPhase = CurrMachineData.PhaseUpNum > 0 ? " +" + CurrMachineData.PhaseUpNum.ToString() : " ";
        TitLabel_1.text = CurrMachineData.GetName() + tempPhase;
        CurrLabels[0].text = "攻击：";
        CurrLabels[1].text = "物防：";
        CurrLabels[2].text = "法防：";
        CurrLabels[3].text = "生命：";
        CurrLabelInfos[0].text = CurrMachineData.GetAttack(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[1].text = CurrMachineData.GetDef(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[2].text = CurrMachineData.GetDefMagic(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[3].text = CurrMachineData.GetLife(Robot.Hero.playerData.TeamManager).ToString();

        string tempCol = "[00FF00]";
        // IsCouldContinuePhaseUp returns true when the machine is at its cap.
        isInTop = IsCouldContinuePhaseUp();
        // The next column is hidden only on the first refresh of a capped machine. Later refreshes
        // fill it, and WaitTeXiaoOver hides it once the effect ends.
        if (!isInTop || !isFirst)
        {
            Attr_1_1.transform.parent.gameObject.SetActive(true);
            tempPhase = NextMachineData.PhaseUpNum > 0 ? tempCol + " +" + NextMachineData.PhaseUpNum.ToString() : " ";
            TitLabel_2.text = NextMachineData.GetName() + tempPhase;
            NextLabels[0].text = "攻击：";
            NextLabels[1].text = "物防：";
            NextLabels[2].text = "法防：";
            NextLabels[3].text = "生命：";
            NextLabelInfos[0].text = tempCol + NextMachineData.GetAttack(Robot.Hero.playerData.TeamManager);
            NextLabelInfos[1].text = tempCol + NextMachineData.GetDef(Robot.Hero.playerData.TeamManager);
            NextLabelInfos[2].text = tempCol + NextMachineData.GetDefMagic(Robot.Hero.playerData.TeamManager);
            NextLabelInfos[3].text = tempCol + NextMachineData.GetLife(Robot.Hero.playerData.TeamManager);

        }
        else
        {
            NextLabels[0].transform.parent.gameObject.SetActive(false);
        }

        tempCol = "[00FF00]";
        if (Robot.Hero.playerData.Money[0] < 1000)
        {
            tempCol = "[FF0000]";
        }
        MoneyLabel.text = tempCol + "1000";
        // IndexOf gives -1 when curMachineData is not in the list, and that -1 then goes to the
        // global refresh calls.
        GameGlobal.SelectMachineIndex = Robot.Hero.playerData.MachineDataList.IndexOf(curMachineData);

        GameGlobal.UpdateAllMachineIndexs();
        GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, false);

        isFirst = false;
    }

    /// <summary>
    /// Fills the breach view. CurrLabelInfos show the team-adjusted stats. NextLabelInfos show the
    /// raw Attack, Def, DefMagic and Life values in white. NextLabels, which hold stat names in the
    /// other views, show those values raised by 1, 1, 1 and 2 in green. For example, Attack 4 shows
    /// "+ 4" and then "+ 5".
    /// </summary>
    public void UpdateBreachUp()
    {
        if (curMachineData == null)
        {
            return;
        }

        Robot.MachineData CurrMachineData = curMachineData;

        CurrLabels[0].text = "攻击：";
        CurrLabels[1].text = "物防：";
        CurrLabels[2].text = "法防：";
        CurrLabels[3].text = "生命：";
        CurrLabelInfos[0].text = CurrMachineData.GetAttack(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[1].text = CurrMachineData.GetDef(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[2].text = CurrMachineData.GetDefMagic(Robot.Hero.playerData.TeamManager).ToString();
        CurrLabelInfos[3].text = CurrMachineData.GetLife(Robot.Hero.playerData.TeamManager).ToString();
        string tempColor = "[ffffff]";
        NextLabelInfos[0].text = tempColor + "+ " + CurrMachineData.Attack;
        NextLabelInfos[1].text = tempColor + "+ " + CurrMachineData.Def;
        NextLabelInfos[2].text = tempColor + "+ " + CurrMachineData.DefMagic;
        NextLabelInfos[3].text = tempColor + "+ " + CurrMachineData.Life;
        tempColor = "[00ff00]";
        NextLabels[0].text = tempColor + "+ " + (CurrMachineData.Attack + 1);
        NextLabels[1].text = tempColor + "+ " + (CurrMachineData.Def + 1);
        NextLabels[2].text = tempColor + "+ " + (CurrMachineData.DefMagic + 1);
        NextLabels[3].text = tempColor + "+ " + (CurrMachineData.Life + 2);

        // Below the maximum the CanWu button is offered; at the maximum the Breach button replaces
        // it, matching the check in BreachUpMachine.
        if (CurrMachineData.BreachUpNum < CurrMachineData.GetBreachUpMaxNum())
        {
            CanWuBtn.SetActive(true);
            BreachBtn.SetActive(false);
        }
        else
        {
            CanWuBtn.SetActive(false);
            BreachBtn.SetActive(true);
        }
        MoneyLabel.text = " x " + Robot.Hero.playerData.Money[7];
        // A maximum of zero hides both buttons, the label and the bar, and also keeps the division
        // below from running with a zero divisor. Otherwise the float division gives the bar
        // fraction, for example 3 / 10 = 0.3.
        if (CurrMachineData.GetBreachUpMaxNum() != 0)
        {
            ExpLabel.text = CurrMachineData.BreachUpNum + " / " + CurrMachineData.GetBreachUpMaxNum();
            CurUIProgressBar.GetComponent<UISlider>().value = ((float)CurrMachineData.BreachUpNum / (float)CurrMachineData.GetBreachUpMaxNum());
        }
        else
        {
            CanWuBtn.SetActive(false);
            BreachBtn.SetActive(false);
            ExpLabel.gameObject.SetActive(false);
            CurUIProgressBar.gameObject.SetActive(false);
        }

        GameGlobal.SelectMachineIndex = Robot.Hero.playerData.MachineDataList.IndexOf(curMachineData);
    }

    /// <summary>
    /// Shows the effect sprite and starts the slide-in of the label panels.
    /// </summary>
    public void ShowTeXiao()
    {
        TeXiaoSprite.SetActive(true);
        StartCoroutine(WaitTeXiaoOver());
    }

    /// <summary>
    /// Each frame moves the clip x 5% of the remaining way from -150 toward -50 (for example -150,
    /// -145, -140.25). The loop ends when something deactivates TeXiaoSprite; each Update method
    /// does this.
    /// </summary>
    IEnumerator WaitTeXiaoOver()
    {
        UIPanel CurrPanel = CurrLabelInfoPanel.GetComponent<UIPanel>();
        UIPanel NextPanel = NextLabelInfoPanel.GetComponent<UIPanel>();
        float xNum = -150f;

        UI_PlayerPhaseUp curUI_PlayerPhaseUp = FindObjectOfType<UI_PlayerPhaseUp>();
        while (true)
        {
            // The UI_PlayerPhaseUp lookup is done once; if it found nothing, or the sprite is
            // destroyed, the coroutine stops without hiding anything.
            if (curUI_PlayerPhaseUp == null || TeXiaoSprite == null)
            {
                yield break;
            }
            if (!TeXiaoSprite.activeSelf)
            {
                break;
            }
            xNum = Mathf.Lerp(xNum, -50f, 0.05f);
            CurrPanel.baseClipRegion = new Vector4(xNum, -75f, 300, 300);
            NextPanel.baseClipRegion = new Vector4(xNum, -75f, 300, 300);
            yield return null;
        }
        // Reached only after the sprite was deactivated; a capped machine then loses its next
        // column.
        if (isInTop)
        {
            Attr_1_1.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when the machine can take no more phases. The main role (list index 0) is
    /// capped at 10 and returns the isInTop field, which keeps its earlier value below 10;
    /// UpdatePhaseInfo resets it to false before calling. Every other machine is capped by
    /// curMachineDef.itemLevel, which must already be set: levels 2 to 6 cap at 1, 3, 5, 7 and 10,
    /// and level 1 or any other value never caps. For example, an ItemLevel_4 machine at phase 5
    /// returns true.
    /// </summary>
    public bool IsCouldContinuePhaseUp()
    {
        bool isOver = false;
        int CurrPhaseUpNum = curMachineData.PhaseUpNum;

        if (Robot.Hero.playerData.MachineDataList.IndexOf(curMachineData) == 0)
        {
            if (curMachineData.PhaseUpNum == 10)
            {
                isInTop = true;
            }
            return isInTop;
        }
        switch (curMachineDef.itemLevel)
        {
            case ItemLevel.ItemLevel_1:
                break;
            case ItemLevel.ItemLevel_2:
                if (CurrPhaseUpNum >= 1)
                {
                    isOver = true;
                }
                break;
            case ItemLevel.ItemLevel_3:
                if (CurrPhaseUpNum >= 3)
                {
                    isOver = true;
                }
                break;
            case ItemLevel.ItemLevel_4:
                if (CurrPhaseUpNum >= 5)
                {
                    isOver = true;
                }
                break;
            case ItemLevel.ItemLevel_5:
                if (CurrPhaseUpNum >= 7)
                {
                    isOver = true;
                }
                break;
            case ItemLevel.ItemLevel_6:
                if (CurrPhaseUpNum >= 10)
                {
                    isOver = true;
                }
                break;
        }
        return isOver;
    }

    /// <summary>
    /// Spare copies needed for the next phase, keyed by the target phase PhaseUpNum + 1. Targets
    /// 1–3 need 1, 4–6 need 2, 7–9 need 3, and 10 or more need 5. For example, phase 4 targets 5
    /// and needs 2. A null machine gives 0.
    /// </summary>
    public int GetNeedMachineNum()
    {
        int tempNum = 0;
        if (curMachineData == null)
        {
            return tempNum;
        }
        int CurrPhaseNum = curMachineData.PhaseUpNum + 1;
        if (CurrPhaseNum >= 1 && CurrPhaseNum <= 3)
        {
            tempNum = 1;
        }
        else if (CurrPhaseNum >= 4 && CurrPhaseNum <= 6)
        {
            tempNum = 2;
        }
        else if (CurrPhaseNum >= 7 && CurrPhaseNum <= 9)
        {
            tempNum = 3;
        }
        else if (CurrPhaseNum >= 10)
        {
            tempNum = 5;
        }
        return tempNum;
    }

    /// <summary>
    /// Needs Money[7] of at least 5. The command always targets machine index 0, is passed to
    /// Game_RecvState and is then sent.
    /// </summary>
    public void CanWuMachine()
    {
        if (Hero.playerData.Money[7] < 5)
        {
            GameGlobal.Remind("破军令不足");
            return;
        }
        PK_UnderstandBreachUp_CMD tempCmd = new PK_UnderstandBreachUp_CMD();
        tempCmd.MachineIndex = 0;
        Game_RecvState.UnderstandBreachUp_CMD(tempCmd);
        Global.Send(tempCmd, false);
    }

    /// <summary>
    /// Allowed only once BreachUpNum has reached the maximum, the state in which UpdateBreachUp
    /// shows the Breach button.
    /// </summary>
    public void BreachUpMachine()
    {
        if (curMachineData.BreachUpNum < curMachineData.GetBreachUpMaxNum())
        {
            GameGlobal.Remind("突破条件不足");
            return;
        }
        PK_BreachUp_CMD tempCmd = new PK_BreachUp_CMD();
        tempCmd.MachineIndex = 0;
        Game_RecvState.BreachUp_CMD(tempCmd);
        Global.Send(tempCmd, false);
    }

    /// <summary>
    /// The checks run in a fixed order, money, then cap, then requirement, so only the first
    /// failing reminder is shown. The flags come from the last UpdatePhaseInfo or UpdateItemPhaseUp
    /// call.
    /// </summary>
    public void ConfirmPhaseUp()
    {
        if (Hero.playerData.Money[0] < 1000)
        {
            GameGlobal.Remind("金币不足");
            return;
        }
        if (isInTop)
        {
            GameGlobal.Remind("已进阶到最高级别");
            return;
        }
        if (!isPhaseUp)
        {
            GameGlobal.Remind("进阶条件不足");
            return;
        }
        PK_ItemPhaseUp_CMD tempCmd = new PK_ItemPhaseUp_CMD();
        tempCmd.ItemIndex = ItemIndex;
        // With no item selected this is a machine phase-up indexed by machine. For an item, the
        // selected machine index is used. When that is -1, the item is addressed by its bag index
        // instead, and the index is stored in CurrSelectItemIndex.
        if (curItemData == null)
        {
            tempCmd.MachineIndex = Hero.playerData.MachineDataList.IndexOf(curMachineData);
        }
        else
        {
            tempCmd.MachineIndex = GameGlobal.SelectMachineIndex;
            if (tempCmd.MachineIndex == -1)
            {
                tempCmd.ItemIndex = Hero.playerData.InventoryBag.items.IndexOf(curItemData);
                GameGlobal.CurrSelectItemIndex = tempCmd.ItemIndex;
            }
        }
        Game_RecvState.ItemPhaseUp_CMD(tempCmd);
        Global.Send(tempCmd, false);
        // Moves the panels to x -150, the starting point of the ShowTeXiao slide.
        ResetPanelSize();
    }

    /// <summary>
    /// The current experience button type chooses item def 9000 or 9001. Any other type leaves the
    /// count at 0, so the reminder is shown and nothing is sent.
    /// </summary>
    public void ConfirmLevelUpOneTime()
    {
        int tempItemNum = 0;
        int tempItemDefId = 0;
        switch (GameGlobal.curExpBtnType)
        {
            case ExpBtn.BtnType.SmallExp:
                tempItemNum = Hero.playerData.InventoryBag.GetItemNum(9000);
                tempItemDefId = 9000;
                break;
            case ExpBtn.BtnType.BigExp:
                tempItemNum = Hero.playerData.InventoryBag.GetItemNum(9001);
                tempItemDefId = 9001;
                break;
        }
        if (tempItemNum <= 0)
        {
            GameGlobal.Remind("升级条件不足");
            return;
        }
        PK_UseExpItem_CMD tempCmd = new PK_UseExpItem_CMD();
        tempCmd.ItemCount = 1;
        tempCmd.ItemDefID = tempItemDefId;
        tempCmd.MachineIndex = Hero.playerData.MachineDataList.IndexOf(curMachineData);
        Game_RecvState.UseExpItem_CMD(tempCmd);
        Global.Send(tempCmd, false);
        ResetPanelSize();
    }

    /// <summary>
    /// Same as the single use but sends a count of 10, and refuses unless at least 10 of the chosen
    /// item are held.
    /// </summary>
    public void ConfirmLevelUpTenTime()
    {
        int tempItemNum = 0;
        int tempItemDefId = 0;
        switch (GameGlobal.curExpBtnType)
        {
            case ExpBtn.BtnType.SmallExp:
                tempItemNum = Hero.playerData.InventoryBag.GetItemNum(9000);
                tempItemDefId = 9000;
                break;
            case ExpBtn.BtnType.BigExp:
                tempItemNum = Hero.playerData.InventoryBag.GetItemNum(9001);
                tempItemDefId = 9001;
                break;
        }
        if (tempItemNum < 10)
        {
            GameGlobal.Remind("升级条件不足");
            return;
        }
        PK_UseExpItem_CMD tempCmd = new PK_UseExpItem_CMD();
        tempCmd.ItemCount = 10;
        tempCmd.ItemDefID = tempItemDefId;
        tempCmd.MachineIndex = Hero.playerData.MachineDataList.IndexOf(curMachineData);
        Game_RecvState.UseExpItem_CMD(tempCmd);
        Global.Send(tempCmd, false);
        ResetPanelSize();
    }

    /// <summary>
    /// Currency needed by the main role for its next phase, by current PhaseUpNum: 0–9 map to 100,
    /// 300, 500, 1000, 3000, 5000, 10000, 20000, 50000 and 100000. Any other value keeps the
    /// default of 100. For example, phase 3 needs 1000.
    /// </summary>
    public int GetMainRoleNeedMoney()
    {
        int tempMoney = 100;
        switch (curMachineData.PhaseUpNum)
        {
            case 0:
                tempMoney = 100;
                break;
            case 1:
                tempMoney = 300;
                break;
            case 2:
                tempMoney = 500;
                break;
            case 3:
                tempMoney = 1000;
                break;
            case 4:
                tempMoney = 3000;
                break;
            case 5:
                tempMoney = 5000;
                break;
            case 6:
                tempMoney = 10000;
                break;
            case 7:
                tempMoney = 20000;
                break;
            case 8:
                tempMoney = 50000;
                break;
            case 9:
                tempMoney = 100000;
                break;
        }
        return tempMoney;
    }

    /// <summary>
    /// Puts both clip regions at x -150, off to the left of the resting -50.
    /// </summary>
    public void ResetPanelSize()
    {
        CurrLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-150f, -75f, 300, 300);
        NextLabelInfoPanel.GetComponent<UIPanel>().baseClipRegion = new Vector4(-150f, -75f, 300, 300);
    }
}
