/*
 * Arranges the first team's machines into six shared command slots for a chosen formation, then
 * reports the new arrangement to the server. OnClick clears GameGlobal.CommandPosGroup to -1 and
 * gets machine indexes from SetTeamOrder, sorted by Def plus Mdef. It writes them into slots by
 * the layout for TeamPosIndex, refreshes every active button's overlay and the formation icon, and
 * pairs each machine with its slot in a PK_EditTeam_CMD. That command is applied locally and then
 * sent. The steps must run in this order, because each one reads the slot state the step before
 * wrote. ZhenFaDetail separately fills two labels, found by name, with the text for a formation
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Common;
using Robot;

/// <summary>
/// A formation button: assigns the team's machines to command slots 0 to 5 by the layout for
/// TeamPosIndex, then sends the new team to the server.
/// </summary>
public class ChangeTeamPos : MonoBehaviour
{
    /// <summary>
    /// Source of the formation icon's texture name when this button is the one mapped from the
    /// clicked index. It may be null, which leaves the icon name empty.
    /// </summary>
    public GameObject Img;
    /// <summary>
    /// Every active ChangeTeamPos has SetActive called on this object on each click, so each
    /// instance needs it assigned.
    /// </summary>
    public GameObject AlphaImg;
    /// <summary>
    /// 0 to 11 select a layout in the switch below. Any value above 11 matches no case, so every
    /// slot stays -1 after the clear.
    /// </summary>
    public int TeamPosIndex = -1;
    /// <summary>
    /// Order matters here: clear, sort, place, refresh the buttons and icon, then build, apply and
    /// send the command. Each step uses what the earlier ones wrote to CommandPosGroup.
    /// </summary>
    public void OnClick()
    {
        // -1 marks a button with no formation attached.
        if (TeamPosIndex == -1)
        {
            return;
        }
        // Every slot is cleared to -1 first so machines from the previous formation do not remain
        // placed.
        for (int i = 0; i < GameGlobal.CommandPosGroup.Length; i++)
        {
            GameGlobal.CommandPosGroup[i] = -1;
        }
        // The list is ascending by Def plus Mdef, so its last entry is the sturdiest machine; the
        // layouts index it from the end.
        List<int> curTeamPositionList = SetTeamOrder();
        // Only the first team, TeamDataList[0], is ever arranged here, and the list indexer throws
        // if that team is absent.
        List<TeamPos> curTeamPositionPosList = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList;
        // posCount picks the layout branch and drives the posCount - k arithmetic. For k from 1 to
        // posCount, that always stays inside the sorted list.
        int posCount = curTeamPositionPosList.Count;
        // Aborts when the sorted list and the team differ in size, which guards the index
        // arithmetic below.
        if(curTeamPositionList.Count != curTeamPositionPosList.Count)
        {
            return;
        }
        // Each case lists the slots for 1 to 4 machines; the last sorted entry, the highest Def
        // plus Mdef, always takes the first listed slot. With 3 machines in case 1, the highest
        // goes to slot 0, the next to 3, the lowest to 4. Counts above 4 fill no slots.
        switch (TeamPosIndex)
        {
            // Worked case: the sorted list is [4, 9, 1, 6] with 4 machines. Slot 0 gets 6, slot 2
            // gets 1, slot 3 gets 9 and slot 4 gets 4, while slots 1 and 5 keep -1.
            case 0:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 4];
                }
                break;
            case 1:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            case 2:
                // Unlike the other sizes of this case, two machines go to slots 3 and 4 rather
                // than starting at slot 1.
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            case 3:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            case 4:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 4];
                }
                break;
            case 5:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            case 6:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            // This layout never uses slots 0 or 1; machines fill slots 2, 3, 4 and 5 in that
            // order.
            case 7:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            // Cases 4, 8 and 10 agree for one to three machines (slots 0, 1, 2). They differ only
            // in the fourth machine's slot: 3, 4 or 5 respectively.
            case 8:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 4];
                }
                break;
            case 9:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            case 10:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[0] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[5] = curTeamPositionList[posCount - 4];
                }
                break;
            // Matches case 9 except for the fourth machine, which goes to slot 4 here instead of
            // slot 5.
            case 11:
                if (posCount == 1)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                }
                else if (posCount == 2)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                }
                else if (posCount == 3)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                }
                else if (posCount == 4)
                {
                    GameGlobal.CommandPosGroup[1] = curTeamPositionList[posCount - 1];
                    GameGlobal.CommandPosGroup[2] = curTeamPositionList[posCount - 2];
                    GameGlobal.CommandPosGroup[3] = curTeamPositionList[posCount - 3];
                    GameGlobal.CommandPosGroup[4] = curTeamPositionList[posCount - 4];
                }
                break;
        }
        // Indexes 6 to 11 reuse the icon of buttons 0 to 5, so 8 shows button 2's icon;
        // ZhenFaDetail pairs them the same way.
        int newindex = TeamPosIndex >= 6 ? TeamPosIndex - 6 : TeamPosIndex;

        string mName = string.Empty;
        // FindObjectsOfType returns active objects only, so a hidden button keeps whatever overlay
        // state it had before.
        ChangeTeamPos[] ChangeTeamPosArrays = UnityEngine.Object.FindObjectsOfType<ChangeTeamPos>();
        foreach (ChangeTeamPos item in ChangeTeamPosArrays)
        {
            // Only the clicked button shows its alpha overlay; all others are turned off.
            if (item.TeamPosIndex == TeamPosIndex)
            {
                item.AlphaImg.SetActive(true);
            }
            else
            {
                item.AlphaImg.SetActive(false);
            }
            // Clicking 8 gives newindex 2, so the button whose TeamPosIndex is 2 supplies the
            // texture name, even though it was not clicked. If several buttons share that index,
            // the last one found wins.
            if (item.TeamPosIndex == newindex)
            {
                if (item.Img != null)
                {
                    // The icon shown is the texture name of the mapped button; if it has no Img
                    // the name stays empty.
                    mName = item.Img.GetComponent<UITexture>().mainTexture.name;
                }
            }
        }
        // Runs only after every slot write above has finished, so the shared slot state is
        // complete when it is called.
        GameGlobal.UpdateCommandHeadImg();
        // GameObject.Find returns only active objects, so a hidden ZhenFaIcon is not updated.
        GameObject ZhenfaShow = GameObject.Find("ZhenFaIcon");
        if (ZhenfaShow != null)
        {
            GameGlobal.SetItemIcon(ZhenfaShow, mName);
        }
        PK_EditTeam_CMD cmd = new PK_EditTeam_CMD();
        // Read again from the same first team. Its order, not the sorted order, sets the order of
        // the entries in the command.
        List<TeamPos> teamposList = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList;
        cmd.TeamKindID = GameGlobal.GetTeamKindID();
        cmd.FirstAttackerIndex = Hero.playerData.TeamManager.TeamDataList[0].FirstAttackerIndex;
        int add = 0;
        // Each team machine is paired with the slot holding its index, producing one position per
        // placed machine.
        for (int i = 0; i < posCount; i++)
        {
            // Worked case: the team list is [7, 5] and the sorted list [5, 7], with layout 3. Slot
            // 0 holds 7 and slot 1 holds 5. Then i=0 finds 7 at j=0, giving pos 0, and i=1 finds 5
            // at j=1, giving pos 1, so the command holds (0, 7) then (1, 5).
            for(int j = 0;j<GameGlobal.CommandPosGroup.Length;j++)
            {
                if (teamposList[i].MachineIndex == GameGlobal.CommandPosGroup[j])
                {
                    TeamPos pos = new TeamPos();
                    pos.pos = j;
                    pos.MachineIndex = teamposList[i].MachineIndex;
                    cmd.TeamPosList.Add(pos);
                    add++;
                    // This break leaves only the inner loop; the outer loop still runs for the
                    // remaining machines.
                    if (add >= posCount)
                    {
                        break;
                    }
                }
            }
        }
        // An empty or oversized formation is never sent.
        if (cmd.TeamPosList.Count == 0 || cmd.TeamPosList.Count > 4)
        {
            // With five machines, no layout branch fills a slot and the pairing loop adds nothing,
            // so the count is 0 and this returns. By then the slots, overlays and icon have
            // already been changed locally.
            return;
        }
        // TeamID is filled only once the command has passed the size check and is going to be
        // sent.
        cmd.TeamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID;
        // Clears any pending command slot selection before the local team state is updated and the
        // command is sent.
        GameGlobal.IsSelectCommand = false;
        // -1 here means no command slot is selected, the same value the cleared slots hold.
        GameGlobal.SelectCommandPos = -1;
        // The team is changed locally first, then the same command is sent to the server.
        Game_RecvState.EditTeam_CMD(cmd);
        Global.Send(cmd, false);
    }
    /// <summary>
    /// 获取队伍内机体按照防御与魔法防御之和来排序后的机体index
    /// </summary>
    public List<int> SetTeamOrder()
    {
        // This is the same first-team list OnClick reads, so both see the same count; the size
        // check in OnClick depends on that.
        List<TeamPos> teamposList = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList;
        // A list of pairs rather than a dictionary, so machines with equal sums do not collide on
        // the key.
        List<KeyValuePair<int, int>> dic = new List<KeyValuePair<int, int>>();
        for (int i = 0; i < teamposList.Count; i++)
        {
            int curIndex = teamposList[i].MachineIndex;
            // MachineIndex is used directly as an index into MachineDataList, so each team entry
            // must name an existing machine or the indexer throws.
            MachineData curMachine = Hero.playerData.MachineDataList[curIndex];
            int Def= curMachine.GetDef(Hero.playerData.TeamManager);
            int Mdef = curMachine.GetDefMagic(Hero.playerData.TeamManager);
            // Def 40 plus Mdef 25 gives a sort key of 65.
            int DefStatistics = Def + Mdef;
            // Machines with the same Def plus Mdef keep their team order after sorting.
            dic.Add(new KeyValuePair<int, int>(DefStatistics, curIndex));
        }
        List<int> posList = new List<int>();
        // OrderBy sorts ascending on the sum. Keys 80 for index 2, 60 for index 7 and 65 for index
        // 5 give [7, 5, 2].
        foreach (KeyValuePair<int, int> item in dic.OrderBy(p => p.Key))
        {
            // Only machine indexes are returned; the sums are dropped once the order is fixed.
            posList.Add(item.Value);
        }
        return posList;
    }
    /// <summary>
    /// Indexes 0 to 5 and 6 to 11 share the same formation text; -1 shows the hint that no
    /// formation is active.
    /// </summary>
    public void ZhenFaDetail(int Index)
    {
        // Both labels are found by object name, and Find returns only active objects. If either is
        // missing, neither label changes.
        GameObject TxtAttDec = GameObject.Find("ZhenfaAttdec");
        if (TxtAttDec == null)
        {
            return;
        }
        GameObject TxtAtt = GameObject.Find("ZhenfaAtt");
        if (TxtAtt == null)
        {
            return;
        }
        // -1 has no case in the switch below, so the hint set here stays in place.
        if (Index == -1)
        {
            TxtAtt.GetComponent<UILabel>().text = "您当前没有触发阵型，点击选择下列阵型触发阵型效果能获得阵型属性加成哦!";
            TxtAttDec.GetComponent<UILabel>().text = string.Empty;
        }
        // Indexes outside -1 to 11 match nothing and leave both labels as they were.
        switch (Index)
        {
            // Each case pairs i with i + 6, the same mapping OnClick uses for newindex, so both
            // buttons of a pair show identical text.
            case 0:
            case 6:
                TxtAtt.GetComponent<UILabel>().text = "疾风阵，此阵型下行军快如风一般锐利,出其不意,攻其不备.回避和攻击提升,";
                // The detail label gets two lines split by \n: the front-row bonus first and the
                // back-row bonus second.
                TxtAttDec.GetComponent<UILabel>().text = "前排:回避 + 15\n后排:攻击 + 20% ";
                break;
            case 1:
            case 7:
                TxtAtt.GetComponent<UILabel>().text = "徐林阵,整队待机,伺机而动,以不变应万变.生命和攻击提高.";
                TxtAttDec.GetComponent<UILabel>().text = "前排:生命 + 30%\n后排:攻击 + 10% ";
                break;
            case 2:
            case 8:
                TxtAtt.GetComponent<UILabel>().text = "掠火阵,破敌一千,自损八百,行阵时如烈火般具有侵略性.攻击大幅提升.";
                TxtAttDec.GetComponent<UILabel>().text = "前排:攻击 + 20%\n后排:攻击 + 20% ";
                break;
            case 3:
            case 9:
                TxtAtt.GetComponent<UILabel>().text = "定山阵,修养身息,备战待敌,稳如大山的阵法,防御力和攻击力提升.";
                TxtAttDec.GetComponent<UILabel>().text = "前排:防御 + 30%\n后排:攻击 + 15% ";
                break;
            case 4:
            case 10:
                TxtAtt.GetComponent<UILabel>().text = "遮天阵,整只部队保护着自己的核心,让敌人不能轻易入侵内部,犹如遮天蔽日丝毫不漏破绽,生命和攻击力提升.";
                TxtAttDec.GetComponent<UILabel>().text = "前排:生命 + 10%\n后排:攻击 + 30% ";
                break;
            case 5:
            case 11:
                TxtAtt.GetComponent<UILabel>().text = "惊雷阵,发动像雷电般不可思议爆发力急袭的阵法.防御力和暴击提高.";
                TxtAttDec.GetComponent<UILabel>().text = "前排:防御 + 20%\n后排:暴击 + 20 ";
                break;
        }
    }
}
