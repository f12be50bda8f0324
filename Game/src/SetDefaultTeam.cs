/*
 * Makes the team at GameGlobal.SelectTeamIndex the current one by sending its TeamID to the
 * server.
 */
using UnityEngine;
using Robot;

public class SetDefaultTeam : MonoBehaviour 
{
	public AttackTeamSlot curAttackTeamSlot;

	/// <summary>
	/// 设为当前编队
	/// </summary>
	private void OnClick()
	{
		// Nothing is sent when no team is selected (-1) or when the team GetOtherTeam returns for
		// this ID has no positions.
		if (GameGlobal.SelectTeamIndex == -1)
		{
			return;
		}
		int curSelectId = Hero.playerData.TeamManager.TeamDataList[GameGlobal.SelectTeamIndex].TeamID;;
		if(Hero.playerData.TeamManager.GetOtherTeam(curSelectId).TeamPosList.Count ==0 )
		{
			return;
		}
		
		PK_ChangeSelectTeam_SYN curPK_ChangeSelectTeam_SYN = new PK_ChangeSelectTeam_SYN()
		{
            TeamID = Hero.playerData.TeamManager.TeamDataList[GameGlobal.SelectTeamIndex].TeamID
		};
		
		Global.Send(curPK_ChangeSelectTeam_SYN, true);
	}
}
