/*
 * Handles the six command slots of the team editor, where GameGlobal.CommandPosGroup maps each
 * slot index to a machine value, or to -1 when the slot is empty. Selection takes two steps that
 * share state through GameGlobal. A click or press on an occupied slot records SelectCommandPos
 * and sets IsSelectCommand. Then a trigger entry or a second click on another slot moves or swaps
 * the selected value there. When IsChangeXianFeng is set, a click instead marks that slot's
 * machine as first attacker, animates its icon and sends the edited team.
 */
using UnityEngine;
using System.Collections.Generic;
using Robot;

public class CommandPos : MonoBehaviour
{
    /// <summary>
    /// Index of this slot in CommandPosGroup and in the editor's HeadRootList and PosList.
    /// </summary>
    public int CommandIndex = 0;
    public GameObject SelectAlpha;
    public GameObject XianFengIcon;

    /// <summary>
    /// Fires when a dragged head enters this slot. The selection flag is cleared first, so the
    /// pending move is used up whether or not it succeeds.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        GameGlobal.IsSelectCommand = false;
        if (GameGlobal.SelectCommandPos == -1)
            return;

        GameObject selectRoot = FindObjectOfType<UI_TeamEdit>().HeadRootList[GameGlobal.SelectCommandPos];

        // Occupied target: the two slot values are swapped through temp. For example, if selected
        // slot 2 holds 5 and this slot 4 holds 9, slot 4 ends with 5 and slot 2 with 9.
        if (GameGlobal.CommandPosGroup[CommandIndex] != -1)//在这个位置上已经有机器人
        {
            GameGlobal.IsChangePos = true;
            int temp = GameGlobal.CommandPosGroup[CommandIndex];
            GameObject otherRoot = FindObjectOfType<UI_TeamEdit>().HeadRootList[CommandIndex];

            Vector3 temp2 = otherRoot.transform.localPosition;
            otherRoot.transform.localPosition = temp2;
            selectRoot.transform.localPosition = temp2;

            GameGlobal.CommandPosGroup[CommandIndex] = GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos];
            GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos] = temp;

            GameGlobal.UpdateCommandHeadImg();

            // Dropping back onto the source slot keeps the selection active; any other slot ends
            // it.
            if (CommandIndex == GameGlobal.SelectCommandPos)
                GameGlobal.IsSelectCommand = true;
            else
                GameGlobal.SelectCommandPos = -1;
            return;
        }

        // Empty target: the value moves here, the source becomes -1 and the head root returns to
        // local origin. For example, slot 2 holding 5 dropped on empty slot 4 gives 4=5 and 2=-1.
        GameGlobal.CommandPosGroup[CommandIndex] = GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos];
        selectRoot.transform.localPosition = new Vector3(0, 0, 0);
        GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos] = -1;

        GameGlobal.UpdateCommandHeadImg();
        GameGlobal.SelectCommandPos = -1;
    }

    public void OnClick()
    { 
        // Turns on SelectAlpha only for this slot among the first six PosList entries. PosList
        // must have at least six items, each with a CommandPos.
        for (int i = 0; i < 6; ++i)
        {
            if (FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().CommandIndex != CommandIndex)
                FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().SelectAlpha.SetActive(false);
            else
                FindObjectOfType<UI_TeamEdit>().PosList[i].GetComponent<CommandPos>().SelectAlpha.SetActive(true);
        }

        // Second click of a move: an occupied target leaves all values unchanged and only calls
        // SetSelectMachineInfo, whose body is empty.
        if (GameGlobal.IsSelectCommand)
        {
            GameGlobal.IsSelectCommand = false;
            if (GameGlobal.SelectCommandPos == -1)
                return;

            if (GameGlobal.CommandPosGroup[CommandIndex] != -1)
            {
                SetSelectMachineInfo();
                return;
            }

            // An empty target receives the selected value and the source slot is cleared, the same
            // as the trigger path.
            GameGlobal.CommandPosGroup[CommandIndex] = GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos];
            GameGlobal.CommandPosGroup[GameGlobal.SelectCommandPos] = -1;

            GameGlobal.UpdateCommandHeadImg();
            GameGlobal.SelectCommandPos = -1;
        }
		else
		{
			if (GameGlobal.CommandPosGroup[CommandIndex] != -1)
			{
                // First-attacker mode: only this slot's XianFengIcon stays shown, with a
                // TweenScale shrinking from 1.2 to 0.7 over 0.2 seconds. The other icons lose
                // their tween and are hidden.
                if (GameGlobal.IsChangeXianFeng)
                {
                    CommandPos[] items = FindObjectsOfType<CommandPos>();
                    foreach (CommandPos item in items)
                    {
                        if (item.CommandIndex == CommandIndex)
                        {
                            item.XianFengIcon.SetActive(true);
                            item.XianFengIcon.AddComponent<TweenScale>();
                            Vector3 tempfrom = new Vector3(0.7f, 0.7f, 0.7f);
                            Vector3 tempto = new Vector3(1.2f, 1.2f, 1.2f);
                            item.XianFengIcon.GetComponent<TweenScale>().from = tempto;
                            item.XianFengIcon.GetComponent<TweenScale>().to = tempfrom;
                            item.XianFengIcon.GetComponent<TweenScale>().duration = 0.2f;
                            item.XianFengIcon.GetComponent<TweenScale>().Play();
                        }
                        else
                        {
                            if (item.XianFengIcon.GetComponent<TweenScale>() != null)
                            {
                                GameObject.Destroy(item.XianFengIcon.GetComponent<TweenScale>());
                            }
                           
                            item.XianFengIcon.SetActive(false);
                        }
                    }

                    // The request copies the slot and machine of each entry in the first team, and
                    // uses this slot's value as the first attacker.
                    PK_EditTeam_CMD send = new PK_EditTeam_CMD();
                    List<TeamPos> list = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList;
                    send.TeamKindID = GameGlobal.GetTeamKindID(); 
                    for (int i = 0; i < list.Count; ++i)
                    {
                        TeamPos teampos = new TeamPos();
                        teampos.pos = list[i].pos;
                        teampos.MachineIndex = list[i].MachineIndex;
                        send.TeamPosList.Add(teampos);
                    }
                    send.FirstAttackerIndex = GameGlobal.CommandPosGroup[CommandIndex];
                    // A team with no positions, or with more than four, is not sent.
                    if (send.TeamPosList.Count == 0 || send.TeamPosList.Count > 4)
                    {
                        return;
                    }
                    send.TeamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID;
                    Game_RecvState.EditTeam_CMD(send);
                    Global.Send(send, false);
                }
                else
                {
                    // Normal mode: an occupied slot becomes the pending selection for the next
                    // click or trigger.
                    GameGlobal.IsSelectCommand = true;
                    GameGlobal.SelectCommandPos = CommandIndex;
                }
			
			}
			else
			{
                // Clicking an empty slot while nothing is selected removes its highlight again.
                SelectAlpha.SetActive(false);
			}
		}
    }

    public void SetSelectMachineInfo()
    {
    }
}
