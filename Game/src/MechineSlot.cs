/*
 * Represents one machine position in a team. OnClick stores its team and slot index in GameGlobal
 * and highlights it among the slots listed by the scene's UiCtrl. UpdateItem fills its portrait
 * and labels from a MachineData and loads the machine model for that slot.
 */
using UnityEngine;
using Robot;
public class MechineSlot : MonoBehaviour
{
	public UISprite Bg;
	public UISprite MechanistHead;
	public UILabel MechanistName;
	public UILabel MechianeName;
	public GameObject Selectbg;
	public UILabel MachineposNum;
	public GameObject EmptyRobotPos;
	public GameObject SelectAlpha;
    public GameObject MachineSlotRoot;
	public GameObject Emptybg;
	
	[HideInInspector]
	public int MechianeIndex = -1;
	public int TeamIdex = -1;
	public void OnClick()
	{
        GameGlobal.IsStartEdit = false;
        // A slot with index -1 leaves the global selection alone, although IsStartEdit has already
        // been cleared.
        if (MechianeIndex == -1)
        {
            return;
        }
	    GameGlobal.SelectTeamIndex = TeamIdex;
	    GameGlobal.SelectEmptyMachineIndex = MechianeIndex;
        if ((((UiCtrl)UiCtrl.FindObjectOfType(typeof(UiCtrl))).SelectMachineList.Count == 0))
        {
            return;
        }
	    for (int i = 0; i < ((UiCtrl) UiCtrl.FindObjectOfType(typeof (UiCtrl))).SelectMachineList.Count; i++)
	    {
	        GameObject objec = ((UiCtrl) UiCtrl.FindObjectOfType(typeof (UiCtrl))).SelectMachineList[i];
	        // Matching is by index, so every listed slot that shares this MechianeIndex shows its
	        // SelectAlpha and all other slots hide it.
	        if (objec.GetComponent<MechineSlot>().MechianeIndex != MechianeIndex)
	        {
	            objec.GetComponent<MechineSlot>().SelectAlpha.SetActive(false);
	        }
	        else
	        {
                objec.GetComponent<MechineSlot>().SelectAlpha.SetActive(true);
	        }
	    }
        
		
	}
	public void UpdateItem(MachineData curMachineData)
	{
		if(!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
			return ;
		MachineDef machinedef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
		
		if(MechianeIndex == -1)
			return ;
		if(EmptyRobotPos == null)
			return ;
		// Anything left under EmptyRobotPos by an earlier call is destroyed before the new machine
		// is loaded.
		Common.Helper.DestroyChildren(EmptyRobotPos);
        MechanistHead.GetComponent<UISprite>().spriteName = machinedef.ImageName;
        MechanistName.GetComponent<UILabel>().text = curMachineData.GetName();
		MechianeName.GetComponent<UILabel>().text = curMachineData.name;
	    GameGlobal.LoadMachine(MechianeIndex, true, "RobotPos");
	}
}
