/*
 * Team selection button: a click sends its index to the server, and UpdateItem labels it with that
 * team's name.
 */
using UnityEngine;
using Robot;

public class TeamBtnItem : MonoBehaviour {

    //当前的队伍的索引
    public int TeamID = -1;

    public int TeamBtnIndex = -1;

    public GameObject TeamName;

    public GameObject SelectBg;

    //确认点击
    public void OnClick()
    {
        // -1 is the unset default, so clicks do nothing until an index is assigned.
        if (TeamBtnIndex == -1)
            return;

        //向服务器发条信息
        PK_SelectUnLineSports_SYN send_data = new PK_SelectUnLineSports_SYN();
        send_data.TeamID = TeamBtnIndex;
        Global.Send(send_data, true);
    }

    //更新队伍UI信息
    public void UpdateItem()
    {
        if (TeamName == null)
            return;

        //显示队伍的名字
        TeamName.GetComponent<UILabel>().text = Hero.playerData.TeamManager.TeamDataList[TeamBtnIndex].TeamName;
    }
	
}
