/*
 * Click handler that passes a team index to GameGlobal.EditTeam, using 0 when unset, but only
 * while an object named TeamOffset_2 exists.
 */
using UnityEngine;
using Robot;

public class EditTeam : MonoBehaviour
{
    public int TeamIndex = -1;
    public int MachineIndex = -1;
    public int MachinePos = -1;
    void OnClick()
    {
        if (GameObject.Find("TeamOffset_2") == null)//获取的下阵的物体
        {
            return;
        }

        if (TeamIndex == -1)
            TeamIndex = 0;

        GameGlobal.EditTeam(TeamIndex);
    }
}
