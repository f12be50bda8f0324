/*
 * Tracks which machine an entry refers to. OnClick and OK copy a machine index from global
 * selection state, and UpdateItem looks that machine up and picks its name, falling back to a
 * fixed placeholder when the name is null.
 */
using UnityEngine;
using Robot;

public class MechanicItem : MonoBehaviour {
	public int MachineIndex = -1;
	
	public int moveMachineIndex = -1;
    public void OnClick()
	{
		 MachineIndex = GameGlobal.SelectMachineID_Skill;
	}
	public void OK()
	{
        // When a machine is being changed again, the index comes from ReturnMoveMachineIndex
        // instead of the skill selection.
        if (GameGlobal.isChangeMachineAgain)
        {
            MachineIndex = GameGlobal.ReturnMoveMachineIndex;
        }
        else
        {
            MachineIndex = GameGlobal.SelectMachineID_Skill;
        }
		// An unset selection falls back to index 0, and choosing the index already in
		// moveMachineIndex ends the call.
		if(MachineIndex == -1)
			MachineIndex = 0;
		
		if(MachineIndex == moveMachineIndex)
			return ;
		if(MachineIndex > Hero.playerData.MachineDataList.Count)
			return ;
	    CharacterStatus[] css = Object.FindObjectsOfType<CharacterStatus>();

       
	}
	public void UpdateItem()
	{
			MachineData currMachineData = GlobalFunc.GetMachineData(Hero.playerData.MachineDataList ,MachineIndex);
			if(currMachineData == null)
			{
				return ;
			}
			if(!MachineParser.MachineDefInfos.ContainsKey(currMachineData.MachineDefID))
				return ;
			MachineDef machinedef = MachineParser.MachineDefInfos[currMachineData.MachineDefID];
			string nameStr = string.Empty;
			if(MachineIndex != -1)
			{
				currMachineData = Hero.playerData.MachineDataList[MachineIndex];
				if(currMachineData == null)
					return ;
                if (currMachineData.name == null)
                {
                    nameStr = "无机体";
                }
                else
                {
                    nameStr = currMachineData.name;
                }
			}
	}
	
    public void SelectMachine()
    {
    }
}
