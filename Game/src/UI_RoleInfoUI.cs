/*
 * On enable, selects the machine placed at OreGuardianIndex in team list entry 2 and shows it in
 * full mode rather than small-partner mode.
 */
using UnityEngine;
using Robot;

public class UI_RoleInfoUI : MonoBehaviour {
	
	void OnEnable()
	{
		UpdateRoleInfo();
	}
	
	void UpdateRoleInfo()
    {
        GameGlobal.IsSmallPartern = false;
        GameGlobal.SelectMachineIndex = Hero.playerData.TeamManager.TeamDataList[2].TeamPosList[GameGlobal.OreGuardianIndex].MachineIndex;
        GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
	}
	
}
