/*
 * Represents one team button in the attack-team picker. UpdateItem shows the team's name. OnClick
 * stores the team as the selected one and clears three member-slot widget sets found by scene
 * name. Then, for a team of one to three members, it fills each slot with the member machine's
 * image and names, disables that slot's select collider and loads the machine model.
 */
using UnityEngine;
using Robot;

public class AttackTeamSlot : MonoBehaviour {
    public UILabel TeamName;
    public int TeamID = -1;
    public int TeamIndex = -1;

    public void UpdateItem()
    {
        // TeamIndex is used unchecked, so it must point at a valid team before this is called.
        TeamName.GetComponent<UILabel>().text = Hero.playerData.TeamManager.TeamDataList[TeamIndex].TeamName;
    }

    void OnClick()
    {
        if (TeamIndex == -1)
            return;

        GameGlobal.SelectTeamIndex = TeamIndex;
        int t = Hero.playerData.TeamManager.TeamDataList[TeamIndex].TeamPosList.Count;
        GameObject.Find("TeamMemberRoot").GetComponent<UIGrid>().repositionNow = true;
        // The 3 matches the slot objects suffixed _0 to _2. Every slot is blanked and made
        // clickable before filling, so a smaller team leaves its later slots empty.
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("TeamHeadBg_" + i).GetComponent<UISprite>().spriteName = string.Empty;
            GameObject.Find("CommandName_" + i).GetComponent<UILabel>().text = string.Empty;
            GameObject.Find("MachinName_" + i).GetComponent<UILabel>().text = string.Empty;
            GameObject.Find("HeadTop_" + i).GetComponent<UISprite>().spriteName = string.Empty;
            GameObject.Find("SelectMachine_" + i).GetComponent<BoxCollider>().enabled = true;
            GameObject.Find("CommandNameSprite_" + i).GetComponent<UISprite>().spriteName = string.Empty;
            GameObject.Find("TouxiangKuang_" + i).GetComponent<UISprite>().spriteName = string.Empty;
            Common.Helper.DestroyChildren(GameObject.Find("MachinePos_" + i));
        }
        // A team with no members or more than three stops after the clearing.
        if (t > 3 || t <= 0)
            return;
        for (int i = 0; i < t; i++)
        {
            // Team positions hold indices into the player's machine list.
            MachineData tempMachineData = Hero.playerData.MachineDataList[Hero.playerData.TeamManager.TeamDataList[TeamIndex].TeamPosList[i].MachineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(tempMachineData.MachineDefID))
                continue;
            MachineDef tempMachineDef = MachineParser.MachineDefInfos[tempMachineData.MachineDefID];
            GameObject.Find("TeamHeadBg_" + i).GetComponent<UISprite>().spriteName = tempMachineDef.ImageName;
            GameObject.Find("CommandName_" + i).GetComponent<UILabel>().text = tempMachineDef.MachineName;
            GameObject.Find("MachinName_" + i).GetComponent<UILabel>().text = tempMachineData.name;
            GameObject.Find("HeadTop_" + i).GetComponent<UISprite>().spriteName = "jinshutiao";
            GameObject.Find("CommandNameSprite_" + i).GetComponent<UISprite>().spriteName = "xinxikuang1";
            GameObject.Find("TouxiangKuang_" + i).GetComponent<UISprite>().spriteName = "touxiangkuang";
            GameObject.Find("SelectMachine_" + i).GetComponent<BoxCollider>().enabled = false;
            GameGlobal.LoadMachine(Hero.playerData.TeamManager.TeamDataList[TeamIndex].TeamPosList[i].MachineIndex, true, "RobotPos");
        }
    }
}
