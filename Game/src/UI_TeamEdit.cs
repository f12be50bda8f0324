/*
 * Drives the team-editing screen. Start resets several GameGlobal flags and calls
 * UpdateAttackTeam, which clears slot highlight frames and then runs UpdateTeam. UpdateTeam either
 * hands off to the equipment-change or small-partner views when their GameGlobal flags are set, or
 * rebuilds the main view for one slot of team 0: head icons, six equipment slots, fetter labels,
 * stat labels, team speed and the 3D machine model. The selection travels through GameGlobal
 * statics (ChangeMachinePos, AddNewMachineIndex, SelectMachineIndex), and the chosen machine is
 * kept in curMachineIndex for LookMachineInfo. UpdatePowerUpEquip plays a scale tween on one slot,
 * and ShowPowerUpEffect then shows and later hides that slot's frame through HideEffect.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Robot;
using Common;

public class UI_TeamEdit : MonoBehaviour {
	public GameObject LoadMoreObj;
	public GameObject LoadLessObj;
	public List<GameObject> HeadRootList = new List<GameObject>();
	[HideInInspector]
	public List<Vector3> HeadRootPosList = new List<Vector3>();
	
	/// <summary>
	/// Backgrounds for the six equipment slots. UpdateTeam shows each one only when the matching
	/// EquipBag.items index holds an item with a known definition (0 weapon, 1 equip, 2 book, 3
	/// necklace, 4 ring, 5 magic). Only the first four are reachable by the power-up effect.
	/// </summary>
	public GameObject WeaponBg;
	public GameObject EquipBg;
	public GameObject BookBg;
	public GameObject NeckLaceBg;
	public GameObject RingBg;
	public GameObject Magic_Bg;
	
	public List<UIToggle> CommandPosList = new List<UIToggle>();
	/// <summary>
	/// Fetter labels, filled in order by UpdateTeam. Each label's first child is an effect object
	/// that is hidden on every rebuild and refreshed only for active fetters.
	/// </summary>
	public List<GameObject> JiBanList = new List<GameObject>();
	public List<GameObject> PosList = new List<GameObject>();
	
	public GameObject SelectedMachineInfo;
	public GameObject UI_TeamEdit_Base;
	public GameObject UI_TeamEdit_1;

	public GameObject UI_TeamEdit_4;

	public GameObject WeaponInfo;
	public GameObject ChangeMachineBtn;

	public GameObject LevelUpBtn;
	public GameObject AdvanceBtn;

	public GameObject MachineLevelUp;
	public GameObject MachinePhaseUp;

	public GameObject Side;
	public GameObject UI_TeamEdit_3 ;
	public GameObject Tip ;
	public GameObject UI_Loading;
	public List< GameObject> SmallerHeadList = new List<GameObject>();

	/// <summary>
	/// Stays -1 until UpdateTeam has picked a machine; LookMachineInfo does nothing while this is
	/// outside the MachineDataList range.
	/// </summary>
	public int curMachineIndex = -1;


	/// <summary>
	/// Clears the edit, bag, compose and machine-bag flags before the first build, so the screen
	/// opens in the plain team view rather than one of UpdateTeam's hand-off modes.
	/// </summary>
	void Start () {
		GameGlobal.NumberCase = 1;
		GameGlobal.EditFightTeam = false;
		GameGlobal.IsOpenBag = false;
		GameGlobal.IsCompose = false;
		GameGlobal.IsOpenMachineBag = false;
		UpdateAttackTeam();
	}



	/// <summary>
	/// Hides the frames on the weapon, equip, necklace and ring slots first, so a frame left
	/// visible by ShowPowerUpEffect does not carry over into the rebuilt view.
	/// </summary>
	public void UpdateAttackTeam(){
		HideEffect(WeaponBg);
		HideEffect(EquipBg);
		HideEffect(NeckLaceBg);
		HideEffect(RingBg);
		UpdateTeam();
	
	}


	/// <summary>
	/// Swaps panel 1 for panel 4 and then fills slots Pos_0 to Pos_7 in two passes. The first pass
	/// empties every slot it finds and sets the used or unused image from IsCanUseSmaller. The
	/// second pass fills slots from team 1's entries, keyed by each entry's pos field rather than
	/// the loop index, so an entry with pos 5 fills Pos_5.
	/// </summary>
	public void OpenSmallPartenUI(){
		FindObjectOfType<UI_TeamEdit> ().UI_TeamEdit_4.SetActive(true);
		FindObjectOfType<UI_TeamEdit> ().UI_TeamEdit_1.SetActive(false);
		int count = Robot.Hero.playerData.TeamManager.TeamDataList [1].TeamPosList.Count;
		for (int i=0;i<8; i++) {
			GameObject smallPosobj = GameObject.Find("Pos_" + i);
			if(smallPosobj==null) continue;

			GameGlobal.SmallParternLvLimit(i);
			bool isUse = GameGlobal.IsCanUseSmaller(i);
			if(isUse){
				smallPosobj.GetComponent<SmallPartern>().UnUseImg.SetActive(false);
				smallPosobj.GetComponent<SmallPartern>().UseImg.SetActive(true);
			}
			else{
				smallPosobj.GetComponent<SmallPartern>().UnUseImg.SetActive(true);
				smallPosobj.GetComponent<SmallPartern>().UseImg.SetActive(false);
			}
			smallPosobj.GetComponent<SmallPartern>().MachineName.text = string.Empty;
			smallPosobj.GetComponent<SmallPartern>().HeadImg.SetActive (false);
		}
		for (int i=0;i<count ; i++) {
			int pos = Robot.Hero.playerData.TeamManager.TeamDataList[1].TeamPosList[i].pos;

			int MachineIndex=Robot.Hero.playerData.TeamManager.TeamDataList[1].TeamPosList[i].MachineIndex;
			// Each entry's MachineIndex must be a valid index into MachineDataList. Entries whose
			// definition id is missing are skipped, so their slot stays in the emptied state from
			// the first pass.
			MachineData curMachineData=Robot.Hero.playerData.MachineDataList[MachineIndex];
			if(!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID)) continue;
			MachineDef curMachineDef=MachineParser.MachineDefInfos[curMachineData.MachineDefID];
			GameObject PosObj=GameObject.Find("Pos_" + pos);
			if(PosObj){
				PosObj.GetComponent<SmallPartern>().MachineIndex=MachineIndex;
				PosObj.GetComponent<SmallPartern>().MachineName.text = curMachineDef.MachineName;
				PosObj.GetComponent<SmallPartern>().UnUseImg.SetActive(false);
				PosObj.GetComponent<SmallPartern>().UseImg.SetActive(true);
				PosObj.GetComponent<SmallPartern>().HeadImg.SetActive (true);
				GameGlobal.SetItemIcon(PosObj.GetComponent<SmallPartern>().HeadImg ,curMachineDef.ImageName);
			}
		}
	}

	/// <summary>
	/// Hides the PowerDian child, then shows it only for a known item with LevelUpNum below the
	/// player level and a player level below 60. Example: player level 30 and item level 25 shows
	/// it; item level 30, or player level 60, leaves it hidden. Because every call hides the marker
	/// first, when several calls share one curBg the last call alone decides its state.
	/// </summary>
	public void ShowEquipDian(ItemData curItemData,GameObject curBg){
		if (curBg == null) {
			return;
		}
		int playerLv=Robot.Hero.playerData.GetPlayerMachineData().Level;
		Transform Obj=curBg.transform.FindChild("PowerDian");
		if (Obj == null) {
			return;
		}
		Obj.gameObject.SetActive (false);
		if (curItemData != null && ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId)) {
			if(curItemData.LevelUpNum < playerLv && playerLv < 60){
				Obj.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Picks the slot background from the item's type and plays a one-shot scale from 1.4 down to 1
	/// over 0.3 s, then starts the frame coroutine. Only weapon, equip, necklace and ring types map
	/// to a background; any other type leaves curBg null and nothing plays. PowerIndex must be a
	/// valid EquipBag.items index.
	/// </summary>
	public void UpdatePowerUpEquip(int PowerMachineIndex, int PowerIndex){
		if (PowerMachineIndex < 0 || PowerMachineIndex >= Robot.Hero.playerData.MachineDataList.Count) {
			return;
		}

		MachineData curMachineData = Robot.Hero.playerData.MachineDataList [PowerMachineIndex];
		
		ItemData curItemData = curMachineData.EquipBag.items [PowerIndex];
		if (curItemData == null) {
			return;
		}

		GameObject curBg = null;
		// The item's DefId must exist in ItemDefInfos, because this lookup has no ContainsKey
		// guard.
		ItemDef curItemDef= ItemParser.ItemDefInfos [curItemData.DefId];
		if (curItemDef.itemType == ItemType.Weapon) {
			curBg = WeaponBg;
		}else if(curItemDef.itemType == ItemType.Equip){
			curBg = EquipBg;
		}else if(curItemDef.itemType == ItemType.Necklace){
			curBg = NeckLaceBg;
		}else if(curItemDef.itemType == ItemType.Ring){
			curBg = RingBg;
		}
		
		if (curBg != null) {

			TweenScale curTween= curBg.GetComponent<TweenScale>();

			// The tween component is added on the first power-up only; later calls reuse it.
			if(curTween == null) {
				curBg.AddComponent<TweenScale>();
				curTween = curBg.GetComponent<TweenScale>();
			}
			
			curTween.style = UITweener.Style.Once;
			curTween.duration = 0.3f;
			
			curTween.from = new Vector3(1.4f,1.4f,1.4f);
			curTween.to = Vector3.one;
			
			// Resetting before Play restarts the scale from 1.4, even if a previous tween on this
			// slot is still running.
			curTween.ResetToBeginning();
			curTween.Play();
		
			StartCoroutine(ShowPowerUpEffect(curBg));
		}
	}
	/// <summary>
	/// Waits 0.25 s, just before the 0.3 s tween ends, then shows the slot's frame and hides it 0.6
	/// s later, about 0.85 s in all. The null test runs after the wait because the object may have
	/// been destroyed in the meantime, and Unity's overloaded equality reports destroyed objects as
	/// null.
	/// </summary>
	IEnumerator ShowPowerUpEffect(GameObject curBg){
		yield return new WaitForSeconds (0.25f);
		if (curBg == null) {
			yield break;
		}
		PlayCardSound curPlayCardSound = curBg.GetComponent<PlayCardSound>();
		if (curPlayCardSound && curPlayCardSound.WaiKuang != null) {
			curPlayCardSound.WaiKuang.SetActive(true);
		}
		
		yield return new WaitForSeconds (0.6f);
		HideEffect(curBg);
	}

	/// <summary>
	/// Null-safe. It does nothing when the object lacks PlayCardSound or its WaiKuang reference.
	/// </summary>
	void HideEffect(GameObject curBg){
		if (curBg == null) {
			return;
		}
		PlayCardSound curPlayCardSound = curBg.GetComponent<PlayCardSound>();
		if (curPlayCardSound && curPlayCardSound.WaiKuang != null) {
			curPlayCardSound.WaiKuang.SetActive(false);
		}
	}


	/// <summary>
	/// Rebuilds the whole team view for the selected slot of team 0. The two flag checks at the top
	/// are consumed and return early. After that, the order is: choose the slot, draw the heads,
	/// draw the equipment, draw the fetters, draw the stats, load the model, and finally normalise
	/// the GameGlobal selection fields.
	/// </summary>
	public void UpdateTeam(){
		GameGlobal.HideUIBackBoxCollider ();
		// Equipment-change mode clears its flag before LoadEquipItem. Small-partner mode clears
		// its flag after opening that UI. Both return without touching the team view.
		if (GameGlobal.isChangeEquipInTeam) {
			WeaponInfo.SetActive(true);

			GameGlobal.DoSomethingBeforeLoadMore(0, false);
			GameGlobal.AddSomeItem("WeaponOffset", "BagItem");
			GameGlobal.isChangeEquipInTeam = false;
			GameGlobal.LoadEquipItem(GameGlobal.SelectEquipPos, false);
			return;
		}else if (GameGlobal.IsSmallPartern) {
			GameGlobal.OpenSmallPartenUI ();
			GameGlobal.IsSmallPartern=false;
			return;
		}
		UI_TeamEdit_1.SetActive(true);
		// Panel 1 is shown even when there is no team data. Past this point, team 0 must have at
		// least one entry, because slot 0 is indexed unconditionally.
		if (Hero.playerData.TeamManager.TeamDataList.Count == 0) {
			return;
		}
		// When ChangeMachinePos is -1, the slot comes from AddNewMachineIndex, which is also
		// stored into ChangeMachinePos. A value of -1 or one beyond the team size falls back to
		// slot 0. Example: ChangeMachinePos -1, AddNewMachineIndex 1 and 3 entries selects slot 1
		// and sets ChangeMachinePos to 1. With both at -1, slot 0 is used.
		int curCommanderIndx=-1;
		if (GameGlobal.ChangeMachinePos == -1) {
			curCommanderIndx = GameGlobal.AddNewMachineIndex;
			GameGlobal.ChangeMachinePos = GameGlobal.AddNewMachineIndex;
		}else{
			curCommanderIndx = GameGlobal.ChangeMachinePos;
		}
		if (curCommanderIndx == -1) {
			curCommanderIndx = 0;
		}
		if (curCommanderIndx >= Hero.playerData.TeamManager.TeamDataList [0].TeamPosList.Count) {
			curCommanderIndx = 0;
		}
		GameGlobal.SelectMachineIndex=Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[curCommanderIndx].MachineIndex;
		if (curCommanderIndx == -1) {
			return;
		}


		// Every head is cleared before the chosen head's Alpha is turned on, so exactly one head
		// appears selected.
		SelectMachineHead[] allMachineHeads = GameObject.FindObjectsOfType<SelectMachineHead>();
		foreach(SelectMachineHead curMachineHead in allMachineHeads){
			curMachineHead.Clear();
		}
		if (GameObject.Find ("CommandHead_" + curCommanderIndx))
						GameObject.Find ("CommandHead_" + curCommanderIndx).GetComponent<SelectMachineHead> ().Alpha.SetActive (true);

		int machineCount = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
		
		MachineData curMachineData = null;
		// Sets each team head's icon, frame level and MachineIndex, and captures the selected
		// slot's machine data. Each machine's MachineDefID must exist in MachineDefInfos, because
		// it is indexed directly.
		for (int i = 0; i < machineCount; i++) {
			MachineData tmpMachineData= Hero.playerData.MachineDataList[Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex];
			MachineDef tmpMachineDef = MachineParser.MachineDefInfos[tmpMachineData.MachineDefID];
			if(i == curCommanderIndx){
				curMachineData = tmpMachineData;
			}
			
			GameObject tmpRootBgObj = GameObject.Find("CmmandHeadBg_" + i);
			GameObject tmpHeadObj = GameObject.Find("CommandHead_" + i);
			
			if (tmpRootBgObj != null && tmpHeadObj != null) {
				GameGlobal.SetItemIcon(tmpRootBgObj, tmpMachineDef.ImageName);
				
				SelectMachineHead tmpSelectHead = tmpHeadObj.GetComponent<SelectMachineHead>();
				if(tmpSelectHead != null){
					tmpSelectHead.SetMachineKuang((int)tmpMachineDef.itemLevel);
					tmpHeadObj.GetComponent<SelectMachineHead>().MachineIndex = Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
				}
			}
		}
		// When the player owns more machines than the team holds, the head just past the last team
		// slot shows the add-role state. Example: 3 in the team and 5 owned updates CommandHead_3.
		if (Hero.playerData.MachineDataList.Count > machineCount) {
			GameObject tmpHeadObj = GameObject.Find("CommandHead_" + machineCount);
			if(tmpHeadObj != null && tmpHeadObj.GetComponent<SelectMachineHead>()){
				tmpHeadObj.GetComponent<SelectMachineHead>().UpdateAddRole();
			}
		}

		if (curMachineData == null) {
			return;
		}
		// The change-machine button is hidden when the selected machine is the first entry of
		// MachineDataList.
		if (Hero.playerData.MachineDataList.IndexOf (curMachineData) == 0) {
			ChangeMachineBtn.SetActive (false);
		} else {
			ChangeMachineBtn.SetActive (true);
		}

		MachineDef curMachineDef = MachineParser.MachineDefInfos [curMachineData.MachineDefID];
		// Each of the six equipment blocks below follows the same pattern. A known item shows its
		// background, icon, name and level. Otherwise the block clears them and shows JiaBg only
		// when IsHaveCurItemType finds an item for that EquipPos. The level label shows LevelUpNum
		// for weapon, equip, necklace and ring, and PhaseUpNum for book and magic.
		ItemData machineWeaponItemData=curMachineData.EquipBag.items[0];
		
		GameObject MecaineNameLabel = GameObject.Find ("MecaineNameLabel");
		if (MecaineNameLabel != null)
			MecaineNameLabel.GetComponent<UILabel> ().text = curMachineData.GetName ();
		
		GameObject MachineLV = GameObject.Find ("MachineLV");
		if (MachineLV != null)
			MachineLV.GetComponent<UILabel> ().text = "Lv:" + curMachineData.Level.ToString ();
		
		if (machineWeaponItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineWeaponItemData.DefId)) {
			WeaponBg.SetActive(true);
			ItemDef tmpEquipDef= ItemParser.ItemDefInfos[machineWeaponItemData.DefId];
			GameGlobal.SetItemIcon(WeaponBg, tmpEquipDef.ImageName);
		
			GameObject WeaponName = GameObject.Find ("WeaponName");
			if (WeaponName != null)
				WeaponName.GetComponent<UILabel>().text = tmpEquipDef.ItemName;
			// The slot background's parent must have a LevelLabel child with a UILabel.
			WeaponBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineWeaponItemData.LevelUpNum.ToString ();
		}else{
			WeaponBg.SetActive(false);
			WeaponBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text =string.Empty;
			GameObject WeaponName = GameObject.Find ("WeaponName");
			if (WeaponName != null)
				WeaponName.GetComponent<UILabel>().text = string.Empty;

			GameObject Weapon=GameObject.Find("Weapon");
			GameObject JiaBg = null;
			// An active object named Weapon is required, since it is dereferenced here. JiaBg is
			// hidden first and re-shown only when the player has a weapon-type item to equip.
			if(GameObject.Find("Weapon").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("Weapon").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}

			if (Weapon != null && GameGlobal.IsHaveCurItemType(EquipPos.Weapon)&& JiaBg){
				GameObject.Find("Weapon").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}
		// The same PowerUpAllEquip marker is passed for the weapon, equip, necklace and ring
		// items. Since ShowEquipDian hides it before each check, the ring item's check is the one
		// that leaves it visible or hidden.
		GameObject PowerUpAllEquip = GameObject.Find ("PowerUpAllEquip");
		ShowEquipDian (machineWeaponItemData , PowerUpAllEquip);
		
		ItemData machineEquipItemData=curMachineData.EquipBag.items[1];
		if (machineEquipItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineEquipItemData.DefId)) {
			EquipBg.SetActive(true);
			ItemDef tmpBookDef= ItemParser.ItemDefInfos[machineEquipItemData.DefId];
			GameGlobal.SetItemIcon(EquipBg, tmpBookDef.ImageName);
		
			GameObject EquipName = GameObject.Find ("EquipName");
			if (EquipName != null)
				EquipName.GetComponent<UILabel>().text = tmpBookDef.ItemName;
			
			EquipBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineEquipItemData.LevelUpNum.ToString ();
		}else{
			EquipBg.SetActive(false);
			EquipBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = string.Empty;
			GameObject EquipName = GameObject.Find ("EquipName");
			if (EquipName != null)
				EquipName.GetComponent<UILabel>().text = string.Empty;

			GameObject Equip=GameObject.Find("Equip");
			GameObject JiaBg = null;
			if(GameObject.Find("Equip").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("Equip").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}
			
			if (Equip != null && GameGlobal.IsHaveCurItemType(EquipPos.Item_Equip)&& JiaBg){
				GameObject.Find("Equip").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}
		ShowEquipDian (machineEquipItemData , PowerUpAllEquip);
		
		// The book slot is not passed to ShowEquipDian.
		ItemData machineBookItemData=curMachineData.EquipBag.items[2];
		if (machineBookItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineBookItemData.DefId)) {
			BookBg.SetActive(true);
			ItemDef tmpBookDef= ItemParser.ItemDefInfos[machineBookItemData.DefId];
			GameGlobal.SetItemIcon(BookBg, tmpBookDef.ImageName);

			GameObject BookName = GameObject.Find ("BookName");
			if (BookName != null)
				BookName.GetComponent<UILabel> ().text = tmpBookDef.ItemName;
			BookBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineBookItemData.PhaseUpNum.ToString ();
		}else{
			BookBg.SetActive(false);
			BookBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = string.Empty;
			GameObject BookName = GameObject.Find ("BookName");
			if (BookName != null)
				BookName.GetComponent<UILabel> ().text = string.Empty;

			GameObject Obj=GameObject.Find("BooK");
			GameObject JiaBg = null;
			if(GameObject.Find("BooK").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("BooK").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}
			
			if (Obj != null && GameGlobal.IsHaveCurItemType(EquipPos.Book)&& JiaBg){
				GameObject.Find("BooK").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}

		ItemData machineNecklaceItemData=curMachineData.EquipBag.items[3];
		if (machineNecklaceItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineNecklaceItemData.DefId)) {
			NeckLaceBg.SetActive(true);
			ItemDef tmpBookDef= ItemParser.ItemDefInfos[machineNecklaceItemData.DefId];
			GameGlobal.SetItemIcon(NeckLaceBg, tmpBookDef.ImageName);
			
			GameObject NeckLaceName = GameObject.Find ("NeckLaceName");
			if (NeckLaceName != null)
				NeckLaceName.GetComponent<UILabel> ().text = tmpBookDef.ItemName;
			NeckLaceBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineNecklaceItemData.LevelUpNum.ToString ();
		}else{
			NeckLaceBg.SetActive(false);
			NeckLaceBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text =  string.Empty;
			GameObject NeckLaceName = GameObject.Find ("NeckLaceName");
			if (NeckLaceName != null)
				NeckLaceName.GetComponent<UILabel> ().text = string.Empty;

			GameObject Obj=GameObject.Find("NeckLace");
			GameObject JiaBg = null;
			if(GameObject.Find("NeckLace").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("NeckLace").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}
			
			if (Obj != null && GameGlobal.IsHaveCurItemType(EquipPos.Item_Necklace)&& JiaBg){
				GameObject.Find("NeckLace").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}
		ShowEquipDian (machineNecklaceItemData , PowerUpAllEquip);

		ItemData machineRingItemData=curMachineData.EquipBag.items[4];
		if (machineRingItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineRingItemData.DefId)) {
			RingBg.SetActive(true);
			ItemDef tmpBookDef= ItemParser.ItemDefInfos[machineRingItemData.DefId];
			GameGlobal.SetItemIcon(RingBg, tmpBookDef.ImageName);
			
			GameObject RingName = GameObject.Find ("RingName");
			if (RingName != null)
				RingName.GetComponent<UILabel> ().text = tmpBookDef.ItemName;
			RingBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineRingItemData.LevelUpNum.ToString ();
		}else{
			RingBg.SetActive(false);
			RingBg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = string.Empty;
			GameObject RingName = GameObject.Find ("RingName");
			if (RingName != null)
				RingName.GetComponent<UILabel> ().text = string.Empty;
			
			GameObject Obj=GameObject.Find("Ring");
			GameObject JiaBg = null;
			if(GameObject.Find("Ring").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("Ring").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}
			
			if (Obj != null && GameGlobal.IsHaveCurItemType(EquipPos.Ring)&& JiaBg){
				GameObject.Find("Ring").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}
		ShowEquipDian (machineRingItemData , PowerUpAllEquip);

		// The magic slot is also not passed to ShowEquipDian.
		ItemData machineMagic_ItemData=curMachineData.EquipBag.items[5];
		if (machineMagic_ItemData != null && ItemParser.ItemDefInfos.ContainsKey(machineMagic_ItemData.DefId)) {
			Magic_Bg.SetActive(true);
			ItemDef tmpBookDef= ItemParser.ItemDefInfos[machineMagic_ItemData.DefId];
			GameGlobal.SetItemIcon(Magic_Bg, tmpBookDef.ImageName);
			
			GameObject Magic_Name = GameObject.Find ("Magic_Name");
			if (Magic_Name != null)
				Magic_Name.GetComponent<UILabel> ().text = tmpBookDef.ItemName;
			Magic_Bg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = machineMagic_ItemData.PhaseUpNum.ToString ();
		}else{
			Magic_Bg.SetActive(false);
			Magic_Bg.transform.parent.FindChild ("LevelLabel").GetComponent<UILabel> ().text = string.Empty;
			GameObject Magic_Name = GameObject.Find ("Magic_Name");
			if (Magic_Name != null)
				Magic_Name.GetComponent<UILabel> ().text = string.Empty;
			
			GameObject Obj=GameObject.Find("Magic");
			GameObject JiaBg = null;
			if(GameObject.Find("Magic").transform.FindChild("JiaBg")){
				JiaBg = GameObject.Find("Magic").transform.FindChild("JiaBg").gameObject;
				JiaBg.SetActive(false);
			}
			
			if (Obj != null && GameGlobal.IsHaveCurItemType(EquipPos.Magic)&& JiaBg){
				GameObject.Find("Magic").transform.FindChild("JiaBg").gameObject.SetActive(true);
			}
		}

		
		
		// All fetter labels are blanked and their effect children hidden first, so a machine with
		// fewer fetters leaves no stale names behind.
		int[] FettersArray = curMachineDef.FettersArray;

		foreach(GameObject curJiBan in JiBanList){
			if(curJiBan == null || curJiBan.GetComponent<UILabel>() == null) continue;
				
			curJiBan.GetComponent<UILabel> ().text=string.Empty;
			// Each fetter label object must have at least one child, because GetChild(0) is called
			// without a count check.
			Transform jibanObj=curJiBan.transform .GetChild(0);
			if(jibanObj){
				jibanObj.gameObject.SetActive(false);
			}
		}
		if (FettersArray.Length > 0) {
			int showIndx=0;

			// A zero id, or an id missing from FettersDefInfos, is skipped without using up a
			// label. An active fetter (GetFetters returns non-null) is written in green and its
			// effect refreshed; an inactive one uses its plain definition in grey. GetFetters
			// receives the array index m, not the label index. Example: ids [0, 12, 7] with 12
			// active gives label 0 the green name of 12 and label 1 the grey name of 7.
			for (int m = 0; m < FettersArray.Length; m++) {
				if (FettersArray[m]==0) {				//羁绊不存在就跳过
					continue;
				}
				int CurFetterID=FettersArray[m];

				if (!FettersParser.FettersDefInfos.ContainsKey(CurFetterID)) {
					continue;
				}

				FettersDef tmpFetterDef=curMachineData.GetFetters(Robot.Hero.playerData.TeamManager,m);

				string CurFetterColor="[909090]";
				if(tmpFetterDef != null){
					CurFetterColor="[00ff00]";
					if(showIndx < JiBanList.Count && JiBanList[showIndx] != null){
						Transform jibanObj=JiBanList[showIndx].transform .GetChild(0);
						if(jibanObj && jibanObj.GetComponent<EffectShowControl>()){
							jibanObj.GetComponent<EffectShowControl>().UpdateEffectShow(Hero.playerData.GetPlayerMachineData().Level,3.0f);
						}
					}
				}else{
					tmpFetterDef = FettersParser.FettersDefInfos [CurFetterID];
				}
				// Fetters beyond the number of labels are skipped.
				if (showIndx >= JiBanList.Count) {
					continue;
				}
				if(JiBanList[showIndx] == null || JiBanList[showIndx].GetComponent<UILabel>() == null){
					continue;
				}
				JiBanList[showIndx].GetComponent<UILabel> ().text = CurFetterColor+tmpFetterDef.Name;

				showIndx++;
			}
			
		}



		GameObject ExpericeObj = GameObject.Find ("MachineExperice");
		if (ExpericeObj != null) {
			// The machine's Level must be a key of ExpDefInfos. Example: Exp 150 with maxExp 600
			// shows "150/600" and a bar value of 0.25; the float cast prevents integer division
			// from producing 0.
			ExpDef exp=ExpParser.ExpDefInfos[curMachineData.Level];
			ExpericeObj.transform.FindChild("Num").GetComponent<UILabel>().text=curMachineData.Exp.ToString()+"/"+exp.maxExp;
			ExpericeObj.transform.FindChild("ExpericeBar").GetComponent<UISlider>().value=curMachineData.Exp/(float)exp.maxExp;
		}

		GameObject DescLabel_2 = GameObject.Find ("DescLabel_2");
		if (DescLabel_2 != null) {
			DescLabel_2.GetComponent<UILabel>().text=curMachineDef.Desc_2;
			// A Desc_2 of "0" is shown as an empty description.
			if(curMachineDef.Desc_2 == "0"){
				DescLabel_2.GetComponent<UILabel>().text=string.Empty;
			}
		}

		GameObject WeaponTypeLabel = GameObject.Find ("WeaponTypeLabel");
		if (WeaponTypeLabel != null) {
			WeaponTypeLabel.GetComponent<UILabel>().text=GameGlobal.GetWeaponTypeInfo(curMachineDef);
		}
		if (GameObject.Find ("PhaseLabel")) {
			// A phase of 0 shows nothing; a phase of 3 shows "+3".
			string Phase=(curMachineData.PhaseUpNum==0)?string.Empty:"+"+curMachineData.PhaseUpNum.ToString();
			GameObject.Find ("PhaseLabel").GetComponent<UILabel>().text=Phase;
		}
			

		GameObject MachineFightValueObj = GameObject.Find ("MachineFightValue");
		if (MachineFightValueObj != null) {
			MachineFightValueObj.GetComponentInChildren<UILabel>().text="".ToString() + "战斗力:" + curMachineData.GetAttackPower(Robot.Hero.playerData.TeamManager);
		}

		GameObject RoleTypeObj = GameObject.Find ("RoleType");
		if (RoleTypeObj != null) {
			RoleTypeObj.GetComponent<UILabel>().text=GameGlobal.GetRoleType(curMachineDef);
		}
		// Every stat label below is prefixed with this padded separator.
		string addRateBonusStr="                 : ";

		// Holds per-stat bonus fractions for the selected machine. formulaBonus is reset before
		// each stat, to 1 plus that stat's fraction or to 1 when the entry is absent.
		Dictionary<string, float> PlayerFormula = GameGlobal.GetAddValue (GameGlobal.SelectMachineIndex);

		float formulaBonus = 1.0f;
		
		GameObject Info_1 = GameObject.Find ("Info_1");
		if (Info_1 != null) {
			//攻击力
			if (PlayerFormula != null && PlayerFormula.ContainsKey("Attack")) {
				// Example: Attack fraction 0.2, GetAttack 500 and talent bonus 30 gives (int)(1.2
				// × 500) + 30 = 630. The cast truncates before the talent bonus is added.
				formulaBonus = 1.0f+PlayerFormula["Attack"];
			}else formulaBonus=1.0f;
					
				int appendVal=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.AttackPower,true);
				int CurValue=(int)(formulaBonus*curMachineData.GetAttack(Hero.playerData.TeamManager))+appendVal;
				Info_1.transform.FindChild("BasicLabel").GetComponent<UILabel>().text=addRateBonusStr+CurValue;

			Info_1.transform.FindChild("AddLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineDef.Attack_Add.ToString();
		}

		GameObject Info_2 = GameObject.Find ("Info_2");
		if (Info_2 != null) {
			if (PlayerFormula != null && PlayerFormula.ContainsKey("Def")) {
				formulaBonus = 1.0f+PlayerFormula["Def"];
			}else formulaBonus=1.0f;
			
			//物防
			int appendVal=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.AllDef,true);
			int CurValue=(int)(formulaBonus*curMachineData.GetDef(Hero.playerData.TeamManager))+appendVal;
			Info_2.transform.FindChild("BasicLabel").GetComponent<UILabel>().text=addRateBonusStr+CurValue;
			Info_2.transform.FindChild("AddLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineDef.Def_Add.ToString();
		}

		GameObject Info_3 = GameObject.Find ("Info_3");
		if (Info_3 != null) {
			if (PlayerFormula != null && PlayerFormula.ContainsKey("DefMagic")) {
				formulaBonus = 1.0f+PlayerFormula["DefMagic"];
			}else formulaBonus=1.0f;

			//法防
			int appendVal=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.AllDef,false);
			int CurValue=(int)(formulaBonus*curMachineData.GetDefMagic(Hero.playerData.TeamManager))+appendVal;
			Info_3.transform.FindChild("BasicLabel").GetComponent<UILabel>().text=addRateBonusStr+CurValue;
			Info_3.transform.FindChild("AddLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineDef.DefMagic_Add.ToString();
		}

		
		GameObject Info_4 = GameObject.Find ("Info_4");
		if (Info_4 != null) {
			//生命
			if (PlayerFormula != null && PlayerFormula.ContainsKey("Life")) {
				formulaBonus = 1.0f+PlayerFormula["Life"];
			}else formulaBonus=1.0f;
			
			int appendVal=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.HP,true);
			int CurValue=(int)(formulaBonus*curMachineData.GetLife(Hero.playerData.TeamManager))+appendVal;
			Info_4.transform.FindChild("BasicLabel").GetComponent<UILabel>().text=addRateBonusStr+CurValue;
			Info_4.transform.FindChild("AddLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineDef.Life_Add.ToString();
		}

		GameObject Info_6 = GameObject.Find ("Info_6");
		if (Info_6 != null) {
			//速度
			Info_6.transform.FindChild("BasicLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineData.GetSpeed().ToString();
			Info_6.transform.FindChild("AddLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineDef.Speed_Add.ToString();
		}

		GameObject Info_5 = GameObject.Find ("Info_5");
		if (Info_5 != null) {
			if (PlayerFormula != null && PlayerFormula.ContainsKey("AttackRate")) {
				formulaBonus = 1.0f+PlayerFormula["AttackRate"];
			}else formulaBonus=1.0f;
				//命中
				int appendVal=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.AttackRate,true);
				int CurValue=(int)(formulaBonus*curMachineData.GetAttackRate())+appendVal;
			Info_5.transform.FindChild("AttackRateLabel").GetComponent<UILabel>().text=addRateBonusStr+CurValue;
			Info_5.transform.FindChild("CriticalNotRateLabel").GetComponent<UILabel>().text=addRateBonusStr+curMachineData.GetCriticalNotRate();
			//buff减免
			Info_5.transform.FindChild("DamageLabel").GetComponent<UILabel>().text=addRateBonusStr+GameGlobal.GetFinallyDamage(curMachineData,true);
			Info_5.transform.FindChild("DamageNotLabel").GetComponent<UILabel>().text=addRateBonusStr+GameGlobal.GetFinallyDamage(curMachineData,false);

			//闪避 & 暴击
			if (PlayerFormula != null && PlayerFormula.ContainsKey("DodgeRate")) {
				formulaBonus = 1.0f+PlayerFormula["DodgeRate"];
			}else formulaBonus=1.0f;
			int DodgeRateIn=0;
				
			if(formulaBonus>1.0){
				DodgeRateIn=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.Dodge,true)+15+curMachineData.GetDodgeRate();
			}else{
				DodgeRateIn=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.Dodge,true)+curMachineData.GetDodgeRate();
			}
			Info_5.transform.FindChild("dodgeLabel").GetComponent<UILabel>().text=addRateBonusStr+DodgeRateIn;


			if (PlayerFormula != null && PlayerFormula.ContainsKey("CriticalRate")) {
				formulaBonus = 1.0f+PlayerFormula["CriticalRate"];
			}else formulaBonus=1.0f;
			int CriticalRateIn=0;
					
			// Critical follows the same switch, with a flat 20 instead of 15.
			if(formulaBonus>1.0){
				CriticalRateIn=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.Critical,true)+20+curMachineData.GetCriticalRate();
			}else{
				CriticalRateIn=GameGlobal.GetTalentAddValue(curMachineData,GameGlobal.TalentType.Critical,true)+curMachineData.GetCriticalRate();
			}
			Info_5.transform.FindChild("CriticalRateLabel").GetComponent<UILabel>().text=addRateBonusStr+CriticalRateIn;
		}
		
		float curSpeed = 0;

		if (PlayerFormula != null && PlayerFormula.ContainsKey("Speed")) {
			formulaBonus = 1.0f+PlayerFormula["Speed"];
		}else formulaBonus=1.0f;

		// Team speed is the sum of GetSpeed over every team 0 member. Example: 100, 120 and 90
		// shows 310.
		for(int i = 0; i <machineCount ; i ++){
			MachineData tmpMachineData = Hero.playerData.MachineDataList[Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex];
			curSpeed+= tmpMachineData.GetSpeed();
		}
		
		if (GameObject.Find ("TeamSpeed")) {
			GameObject.Find ("TeamSpeed").GetComponent<UILabel> ().text = curSpeed.ToString ();
		}
		
		UpdateEquip (curMachineData);	
		
		// curMachineIndex records the machine now displayed, so LookMachineInfo can open its
		// details; the model is loaded at the TeamRobotPos anchor.
		curMachineIndex = GameGlobal.SelectMachineIndex;
		GameGlobal.LoadMachine (GameGlobal.SelectMachineIndex, true,"TeamRobotPos");
		
		// A -1 position becomes 0 so later rebuilds read the slot directly. AddNewMachineIndex is
		// reset so a newly added machine drives the selection only once.
		if(GameGlobal.ChangeMachinePos == -1){
			GameGlobal.ChangeMachinePos = 0;
		}
		GameGlobal.AddNewMachineIndex = -1;
		
	}



	/// <summary>
	/// Targets team 0 and clears the machine-bag flag before opening the bag interface; a -1
	/// position is normalised to 0, as in UpdateTeam.
	/// </summary>
	public void OpenMachineBag(){
		GameGlobal.CurrTeamIndex=0;
		GameGlobal.IsOpenMachineBag = false;
		GameGlobal.OpenInterface ("UI_MachineBag",true);
		if (GameGlobal.ChangeMachinePos == -1) {
			GameGlobal.ChangeMachinePos = 0;
		}
		
	}
	
	public void UpdateEquip(MachineData curMachineData){
		if (curMachineData == null) {
			return;
		}
	}



	/// <summary>
	/// Sets a scroll target of 3 before opening the machine details.
	/// </summary>
	public void LookMachineInfoFromJiBan ()
	{
		GameGlobal.MoveToPosIndex = 3;
		LookMachineInfo ();
	}
	 /// <summary>
	 /// Sets a scroll target of 0 before opening the machine details.
	 /// </summary>
	 public void LookMachineInfoFromBg ()
	{
		GameGlobal.MoveToPosIndex = 0;
		LookMachineInfo ();
	}

	/// <summary>
	/// Rebuilds GameGlobal's machine lists from team 0 in slot order and sets curSelectIndex to the
	/// slot whose MachineIndex equals SelectMachineIndex; if no slot matches, curSelectIndex keeps
	/// its previous value. The lists are cleared first so entries from an earlier call do not
	/// accumulate before UpdateRobotInfo reads them.
	/// </summary>
	public void LookMachineInfo(){

		if (curMachineIndex < 0 || curMachineIndex >= Robot.Hero.playerData.MachineDataList.Count) {
			return;
		}
		
		GameGlobal.IsSmallPartern = false;
		GameGlobal.AllMachineIndexs.Clear ();
		GameGlobal.AllMachineDatas.Clear ();
		
		for (int i = 0, Max=Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count ; i < Max; i++) {
			int machineIndex=Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex;
			GameGlobal.AllMachineDatas.Add (Robot.Hero.playerData.MachineDataList [machineIndex]);
			GameGlobal.AllMachineIndexs.Add (machineIndex);
			if(GameGlobal.SelectMachineIndex==machineIndex){
				GameGlobal.curSelectIndex=i;
			}
		}
		
		GameGlobal.UpdateRobotInfo ();
	}

}
