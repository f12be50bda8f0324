/*
 * On click, sends the player to the machine bag to fill guardian slot GuardianIndex. It stores the
 * slot and team 2 in GameGlobal, opens the bag, hides the stove panel and the ore title. An unset
 * index or a missing slot object does nothing.
 */
using UnityEngine;

public class AddGuardian : MonoBehaviour {
	public GameObject UI_StoveLevelUp;
	public int GuardianIndex = -1;
	
	void OnClick () {
		if(GuardianIndex == -1) {
			return;
		}
		GameGlobal.IsOpenMachineBag = false;
		GameObject GuardianObj = GameObject.Find("ShouHuZhe_" + GuardianIndex);
		if(GuardianObj == null) {
			return;
		}
		GameGlobal.OreGuardianIndex = GuardianIndex;
		GameGlobal.CurrTeamIndex = 2;
		OpenInterface curOpenInterface = new OpenInterface();
		curOpenInterface.EventName = "UI_MachineBag";
		curOpenInterface.OnClick();
		// A slot object with no children means a new role is being added rather than an existing
		// one replaced.
		if(GuardianObj.transform.childCount != 0) {
			GameGlobal.IsAddNewRole = false;
		}
		else {
			GameGlobal.IsAddNewRole = true;
		}
		UI_StoveLevelUp.SetActive(false);
		GameGlobal.IsOreOpenMahineBag = true;
		FindObjectOfType<UI_Ore>().Title.SetActive(false);
	}
}
