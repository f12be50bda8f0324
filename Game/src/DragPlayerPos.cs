/*
 * Lets the player drag a unit between slots PlayerPos_0 to PlayerPos_5. While pressed, the unit
 * follows the mouse over layer-0 ground. On release it snaps into the first other slot within 2
 * units, swapping with any unit already there, and each slot's ChangeMachineInfo is updated to
 * match. The new layout is rebuilt into a PK_EditTeam_CMD, applied locally and sent. ChangePos
 * later turns off the slot effects flashed here.
 */
using UnityEngine;
using Robot;
using Common;


public class DragPlayerPos : MonoBehaviour
{
    //射线
    private Ray ClickRay;
    //点击碰撞点
    private RaycastHit ClickPoint;

    //点击碰撞点
    private RaycastHit GroundPoint;

    //底板的遮罩碰撞点
    private Vector3 GroundPos = new Vector3(0, 0, 0);

    //碰撞层级
    private LayerMask mask = 1;

    //当前是否拖拽状态
    private bool IsDrag = false;
    void Update()
    {
        //射线
        ClickRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (!IsDrag)
            return;

        // Mask value 1 is layer 0 only. The unit moves to the hit's x and z but keeps its own
        // height.
        Physics.Raycast(ClickRay, out GroundPoint, float.PositiveInfinity, mask.value);
        GroundPos = GroundPoint.point;

        Vector3 newPos = new Vector3(GroundPos.x, this.transform.position.y, GroundPos.z);

        this.transform.position = newPos;
    }

    //按住Icon
    void OnPress(bool pressed)
    {
        // NGUI sends OnPress(true) on press and OnPress(false) on release; only release tries a
        // slot change.
        if (pressed)
        {
            IsDrag = true;
        }
        else
        {
            IsDrag = false;
            TriggerChangePos();
        }
    }


    //当npc进入玩家的位置时，换位置
    private void TriggerChangePos()
    {
        // The unit's parent must be a slot carrying ChangeMachineInfo; its PosIndex is the unit's
        // current slot.
        int ParentIndex = this.transform.parent.GetComponent<ChangeMachineInfo>().PosIndex;
        bool IsTrue = false;
        for (int i = 0; i < 6; i++)
        {
            if (ParentIndex == i)
                continue;

            GameObject NewParent = GameObject.Find("PlayerPos_" + i);

            // Slots are tried from 0 upward and the first within 2 units wins; the break below
            // ends the search.
            if (Vector3.Distance(this.transform.position, NewParent.transform.position) < 2)
            {
                this.transform.position = NewParent.transform.position;

                int MyMachineIndex = this.transform.parent.GetComponent<ChangeMachineInfo>().MachineIndex;


                if (NewParent.transform.GetChildCount() > 0)
                {

                    int OldPosIndex = this.transform.parent.GetComponent<ChangeMachineInfo>().PosIndex;

                    GameObject curOldEffect = GameObject.FindObjectOfType<ChangePos>().curEffectList[OldPosIndex];
                    // Deactivating first means the following SetActive(true) is always an
                    // off-to-on change.
                    if (curOldEffect.activeSelf)
                    {
                        curOldEffect.SetActive(false);
                    }

                    curOldEffect.SetActive(true);

                    GameObject CharacterObj = NewParent.transform.GetChild(0).gameObject;

                    // This is read before the Bind below, while CharacterObj's parent is still the
                    // target slot, so it is the target's machine index.
                    int CharacterMachineIndex = CharacterObj.transform.parent.GetComponent<ChangeMachineInfo>().MachineIndex;

                    CharacterObj.transform.position = this.transform.parent.position;

                    // The occupant moves into the dragged unit's old slot, which then takes the
                    // occupant's index. For example, dragging machine 7 from slot 1 onto slot 3
                    // holding machine 2 leaves slot 3 with 7 and slot 1 with 2.
                    Helper.Bind(this.transform.parent.transform, CharacterObj, false);
                    CharacterObj.transform.localPosition = new Vector3(0, 0, 0);

                    CharacterObj.transform.parent.GetComponent<ChangeMachineInfo>().MachineIndex = -1;

                    this.transform.parent.GetComponent<ChangeMachineInfo>().MachineIndex = CharacterMachineIndex;


                }
                else
                {
                    // Moving into an empty slot leaves the old slot marked empty with -1.
                    this.transform.parent.GetComponent<ChangeMachineInfo>().MachineIndex = -1;
                }
                Helper.Bind(NewParent.transform, this.gameObject, false);
                this.transform.localPosition = new Vector3(0, 0, 0);
                NewParent.GetComponent<ChangeMachineInfo>().MachineIndex = MyMachineIndex;

                IsTrue = true;

                // ChangePos hides the effects in curEffectList 2 seconds from now.
                GameObject.FindObjectOfType<ChangePos>().CountDwon = 2;

                GameObject curEffect = GameObject.FindObjectOfType<ChangePos>().curEffectList[i];
                if (curEffect.activeSelf)
                {
                    curEffect.SetActive(false);
                }

                curEffect.SetActive(true);


                ChangeMachineInfo[] ChangePoss = GameObject.FindObjectsOfType<ChangeMachineInfo>();

                //最后一步全部重新计算位置
                PK_EditTeam_CMD pk = new PK_EditTeam_CMD();
                // Positions are rebuilt in the order of team 0's TeamPosList, each looked up
                // through the slots' ChangeMachineInfo.
                int MachineCharacterCount = Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;

                for (int curMachineIndex = 0; curMachineIndex < MachineCharacterCount; curMachineIndex++)
                {
                    int MachineIndex = Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[curMachineIndex].MachineIndex;
                    SetTeamPos(pk, MachineIndex, ChangePoss);
                }
                pk.FirstAttackerIndex = Robot.Hero.playerData.TeamManager.TeamDataList[0].FirstAttackerIndex;
                pk.TeamKindID = GameGlobal.GetTeamKindID();

                pk.CheckWeapon = false;//阵型交换时取消禁束装备的检测

                // With no positions or more than four, nothing is applied or sent, though the
                // units have already moved on screen.
                if (pk.TeamPosList.Count == 0 || pk.TeamPosList.Count > 4)
                {
                    return;
                }
                pk.TeamID = Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamID;
                // Applied locally through Game_RecvState before being sent.
                Game_RecvState.EditTeam_CMD(pk);
                Global.Send(pk, false);
                break;
            }

        }
        // With no slot in range, the unit snaps back onto its current slot.
        if (!IsTrue)
        {
            this.transform.position = this.transform.parent.position;
        }
    }

    //设置位置
    private void SetTeamPos(PK_EditTeam_CMD pk, int MachineIndex, ChangeMachineInfo[] curChangPosInfo)
    {
        // Every slot carrying this machine index adds one TeamPos with that slot's PosIndex. Slots
        // marked -1 are skipped, and a machine found in no slot adds nothing.
        foreach (ChangeMachineInfo item in curChangPosInfo)
        {
            if (item.MachineIndex == -1)
            {
                continue;
            }

            if (MachineIndex == item.MachineIndex)
            {
                Robot.TeamPos tp = new Robot.TeamPos();
                tp.pos = item.PosIndex;
                tp.MachineIndex = MachineIndex;
                pk.TeamPosList.Add(tp);
            }
        }

    }

}
