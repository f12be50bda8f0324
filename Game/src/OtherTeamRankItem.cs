/*
 * Displays one opponent row from fields the caller sets before calling UpdateItem: name, level,
 * rank, attack power and head icon.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;
public class OtherTeamRankItem : MonoBehaviour
{
    public UILabel Name;
    public UILabel Level;
    public UILabel RankId;
    public UILabel ZhanDouLi;
    public GameObject HeadIcon;
    public GameObject ChallengeBtn;
    public List<GameObject> CurrTeamHead;
    public List<GameObject> CurrTeamName;

    [HideInInspector]
    public int ItemIndex = -1;
    [HideInInspector]
    public int SportID = -1;
    [HideInInspector]
    public int UserID = -1;
    [HideInInspector]
    public string PlayerName = string.Empty;
    [HideInInspector]
    public int PlayerLv = -1;
    [HideInInspector]
    public int AttackPower = -1;
    [HideInInspector]
    public int MachineDefID = -1;
    public void UpdateItem()
    {
        if (Name == null || Level == null
            || RankId == null || ZhanDouLi == null|| HeadIcon == null)
        {
            return;
        }
        Name.text = PlayerName;
        RankId.text = "排名：" + SportID.ToString();
        Level.text = PlayerLv.ToString();
        ZhanDouLi.text = AttackPower.ToString();
        // The button's name carries the row index, so ItemIndex 3 gives ChallengeBtn_3 and each
        // row's button can be told apart by name.
        ChallengeBtn.name = "ChallengeBtn_" + ItemIndex.ToString();
        // An unknown MachineDefID leaves any head icon from an earlier update in place, after the
        // labels are already written.
        if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
            return;
        MachineDef machinedef = MachineParser.MachineDefInfos[MachineDefID];
        GameGlobal.SetItemIcon(HeadIcon, machinedef.ImageName);
    }
}
