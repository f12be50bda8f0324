/*
 * In the team edit screen, a click selects this machine and rebuilds GameGlobal's lists of the
 * first team's machines, then disables itself against further clicks.
 */
using UnityEngine;
using Common;
using Robot;
public class MachineClick : MonoBehaviour {
	public bool IsCanUse=true;
	public int MachineDefID=-1;
    
	
	public void OnClick()
	{
		
		if(!IsCanUse)
			return;
		if(GameObject.FindObjectOfType<UI_TeamEdit>()!=null)
		{
			GameGlobal.IsSmallPartern=false;
			GameGlobal.SelectMachineIndex=this.GetComponent<CharacterStatus>().MachineIndex;
			
			GameGlobal.AllMachineIndexs.Clear();
			GameGlobal.AllMachineDatas.Clear();
			// The lists follow team position order, and curSelectIndex is the clicked machine's
			// place in it: indexes 4, 1, 7 with machine 1 clicked give 1. If the machine is not in
			// the team, curSelectIndex keeps its old value.
			int Count=Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
			for (int i = 0; i < Count; i++) {
				int dataIndex=Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
				GameGlobal.AllMachineDatas.Add(Hero.playerData.MachineDataList[dataIndex]);
				GameGlobal.AllMachineIndexs.Add(dataIndex);
				if(GameGlobal.SelectMachineIndex==dataIndex)
				{
					GameGlobal.curSelectIndex=i;
				}
			}
			GameGlobal.UpdateRobotInfo();
			
			this.gameObject.GetComponent<MachineClick>().enabled=false;
		}
	}
}
