/*
 * Handles a hero slot on the team-edit screen, where MachineIndex -1 marks an empty slot. For an
 * empty slot below OpenLevel, OnClick shows a reminder. Otherwise it sets GameGlobal flags and
 * records TeamCode; unless IsSmallPartern is set, it also opens UI_MachineBag and destroys any
 * UI_TeamEdit object. A filled slot records itself as the slot to change and asks UI_TeamEdit to
 * redraw. UpdateAddRole shows the add marker once the player's level reaches OpenLevel.
 */
using UnityEngine;

public class SelectMachineHead : MonoBehaviour {

    public void OnClick()
    {
		// 增加新的英雄
		if(MachineIndex == -1)
		{
			// A level equal to OpenLevel already passes, and with the default OpenLevel of -1
			// every level passes.
			if(Robot.Hero.playerData.GetPlayerMachineData().Level < OpenLevel)
			{
				GameGlobal.Remind ("等级到达 " + OpenLevel + " 级方能打开");
				return;
			}

			GameGlobal.IsOpenMachineBag = false;
			if (GameGlobal.IsSmallPartern)
			{
			}
			else
			{
				GameGlobal.CurrTeamIndex = 0;
				GameGlobal.IsAddEmptyMachine = true;
				new OpenInterface() { EventName = "UI_MachineBag" }.OnClick();
				
				GameObject obj = GameObject.Find("UI_TeamEdit");
				if (obj != null)
				{
					Destroy(obj);
				}
			}
			
			// Here SelectMachineIndex is -1 and AddNewMachineIndex holds TeamCode, marking an add.
			GameGlobal.SelectMachineIndex = MachineIndex;
			GameGlobal.AddNewMachineIndex = TeamCode;
			return;
		}


		GameGlobal.IsAddEmptyMachine = false;
		GameGlobal.SelectMachineIndex = MachineIndex;
        GameGlobal.ChangeMachinePos = TeamCode;
		// Setting AddNewMachineIndex to -1 marks this as a change to an existing slot rather than
		// an add.
		GameGlobal.AddNewMachineIndex = -1;
		FindObjectOfType<UI_TeamEdit>().UpdateTeam();

    }

    public void Clear()
    {
        if (Alpha)
        {
            Alpha.SetActive(false);
        }

		if(JiaBg)
		{
			JiaBg.SetActive(false);
		}
        
        // The frame is blanked here; SetMachineKuang later sets it to the sprite named ItemLevel_
        // plus an index.
        GameGlobal.SetItemIcon(this.WaiKuang, string.Empty);
    }
	
	public void UpdateAddRole()
	{
		if(JiaBg == null)
		{
			return;
		}
		
		if(Robot.Hero.playerData.GetPlayerMachineData().Level <OpenLevel)
		{
			return;
		}
		
		JiaBg.SetActive(true);
	}

    public void SetMachineKuang(int index)
    {
        GameGlobal.SetItemIcon(this.WaiKuang, "ItemLevel_" + index.ToString());
    }

	public GameObject WaiKuang;
    public GameObject Alpha;
	public GameObject JiaBg;
    public int TeamCode = -1;
	public int MachineIndex = -1;
	public int OpenLevel = -1;
}
