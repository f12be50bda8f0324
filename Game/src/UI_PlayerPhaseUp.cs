/*
 * Switches a machine detail screen between role info and the phase-up, level-up, breach-up and eat
 * panels, according to the string in GameGlobal.curOpenMachineInfoType. Enabling records the
 * MachineDec panel's position and clip offset, then starts a coroutine that waits a frame if the
 * screen object is not yet found and calls OpenCurrUI. Every branch that opens a panel rewires its
 * close button to the RestartOpenMachineBag event. The content is then filled by GameGlobal update
 * calls or, for items, by the PhaseMachine component.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PlayerPhaseUp : MonoBehaviour
{
	public GameObject CurrRoleInfo;
	public GameObject CurrItemInfo;
	public GameObject SelectMachineInfo;

	public GameObject UIPhaseUp;
	public GameObject UILevelUp;
	public GameObject UIEat;
	public GameObject UIBreachUp;

	public GameObject MachineDec;
	public GameObject ChangeMachineBtn;
	public GameObject RoleInfoBtn;
	public GameObject PhaseUpBtn;
	public GameObject LevelUpBtn;
	public GameObject EatBtn;
	public GameObject BreachBtn;

	public Vector3 StartLocalPos = Vector3.zero;
	public Vector2 StartOffset = Vector2.zero;
	private static Dictionary<string, int> pc;

	void OnEnable()
	{
		// The starting position and clip offset are captured only when MachineDec exists and
		// carries a UIPanel; otherwise the previous values are kept.
		if (MachineDec && MachineDec.GetComponent<UIPanel>())
		{
			StartLocalPos = MachineDec.transform.localPosition;
			StartOffset = MachineDec.GetComponent<UIPanel>().clipOffset;
		}
		UpdatePlayerPhaseUp();
	}

	public void UpdatePlayerPhaseUp()
	{
		StartCoroutine(WaitPlayerLoad());
	}

	System.Collections.IEnumerator WaitPlayerLoad()
	{
		GameObject curUI_PlayerPhaseUp = GameObject.Find("UI_PlayerPhaseUp");
		// Waits at most one frame; OpenCurrUI runs whether or not the object was found.
		if (curUI_PlayerPhaseUp == null)
		{
			yield return curUI_PlayerPhaseUp;
		}

		OpenCurrUI();
	}

	public void OpenCurrUI()
	{
		// Each open resets the experience button type and hides both info roots, so an
		// unrecognised type string leaves both hidden.
		GameGlobal.curExpBtnType = ExpBtn.BtnType.SmallExp;

		CurrRoleInfo.SetActive(false);
		CurrItemInfo.SetActive(false);

		switch (GameGlobal.curOpenMachineInfoType)
		{
			// The panel types go to the shared panel methods; MachineLevelUp and
			// MachineLevelUpInBag both end in LevelUp.
			case "MachinePhaseUp":
				PhaseUp();
				break;
			case "MachineLevelUp":
				LevelUp();
				break;
			case "MachineBreachUp":
				BreachUp();
				break;
			case "MachineLevelUpInBag":
				LevelUp();
				break;
			case "MachineEatXianDanInBag":
				Eat();
				break;
			case "SelectMachineInfoInTeam":
				// The team and machine-bag variants point the arrows at stepping through the
				// machine bag and refresh by GameGlobal.SelectMachineIndex. These Select branches
				// activate role info without deactivating the four sub-panels.
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close = p.CloseBtn.GetComponent<CloseAndOpen>();
				close.EventName = "RestartOpenMachineBag";

				var leftMark = p.LeftMark.GetComponent<CloseAndOpen>();
				leftMark.EventName = "LastMachineInMachineBag";

				var rightMark = p.RightMark.GetComponent<CloseAndOpen>();
				rightMark.EventName = "NextMachineInMachineBag";

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
				GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
				break;
			case "SelectMachineInfoInMachineBag":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p1 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close1 = p1.CloseBtn.GetComponent<CloseAndOpen>();
				close1.EventName = "RestartOpenMachineBag";

				var leftMark1 = p1.LeftMark.GetComponent<CloseAndOpen>();
				leftMark1.EventName = "LastMachineInMachineBag";

				var rightMark1 = p1.RightMark.GetComponent<CloseAndOpen>();
				rightMark1.EventName = "NextMachineInMachineBag";

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
				GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
				break;
			// This branch and the analyze branch rewire only the close button, leaving the arrows'
			// events as they were.
			case "SelectMachineInfoInMachineBagInTeam":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p2 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close2 = p2.CloseBtn.GetComponent<CloseAndOpen>();
				close2.EventName = "RestartOpenMachineBag";

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
				GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
				break;
			case "SelectMachineInfoInAnalyze":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p3 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close3 = p3.CloseBtn.GetComponent<CloseAndOpen>();
				close3.EventName = "RestartOpenMachineBag";

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
				GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
				break;
			// The card, picture and piece variants refresh through UpdateSelectPictureMachine
			// instead of the selected index. Card hides both arrows, picture shows them, and piece
			// leaves them unchanged.
			case "SelectMachineInfoInCard":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p4 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close4 = p4.CloseBtn.GetComponent<CloseAndOpen>();
				close4.EventName = "RestartOpenMachineBag";
				p4.LeftMark.SetActive(false);
				p4.RightMark.SetActive(false);

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectPictureMachine();
				break;
			case "SelectMachineInfoInPicture":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p6 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close6 = p6.CloseBtn.GetComponent<CloseAndOpen>();
				close6.EventName = "RestartOpenMachineBag";
				p6.LeftMark.SetActive(true);
				p6.RightMark.SetActive(true);

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectPictureMachine();
				break;
			case "SelectMachinePieceInfoInMachneBag":
				CurrRoleInfo.SetActive(true);
				SelectMachineInfo.SetActive(true);

				PlayerInfo p5 = SelectMachineInfo.GetComponent<PlayerInfo>();
				var close5 = p5.CloseBtn.GetComponent<CloseAndOpen>();
				close5.EventName = "RestartOpenMachineBag";

				GameGlobal.IsPhaseUpItem = false;
				GameGlobal.UpdateSelectPictureMachine();
				break;
			case "ItemPhaseUpInTeam":
				CurrItemInfo.SetActive(true);
				UIPhaseUp.SetActive(true);

				// Both indices come from GameGlobal and must be valid for the machine list and
				// that machine's equip bag.
				Robot.MachineData machine = Robot.Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex];
				Robot.ItemData selectItem = machine.EquipBag.items[GameGlobal.CurrSelectItemIndex];
				// The item panel is already active when this returns for an undefined item, so it
				// opens without being filled.
				if (!Robot.ItemParser.ItemDefInfos.ContainsKey(selectItem.DefId))
				{
					return;
				}

				PhaseMachine m_11 = UIPhaseUp.GetComponent<PhaseMachine>();
				var closeBtn11 = m_11.PhaseCloseBtn.GetComponent<CloseAndOpen>();
				closeBtn11.EventName = "RestartOpenMachineBag";

				// IsPhaseUpItem is set true only in the two item branches. The role-info branches
				// set it false, and the panel methods leave it alone.
				GameGlobal.IsPhaseUpItem = true;
				m_11.ItemIndex = GameGlobal.CurrSelectItemIndex;
				m_11.curItemData = selectItem;
				m_11.UpdateItemPhaseUp();
				break;
			case "ItemPhaseUp":
				CurrItemInfo.SetActive(true);
				UIPhaseUp.SetActive(true);

				Robot.ItemData currItem = null;
				// GameGlobal.isEquipItem chooses whether CurrSelectItemIndex indexes the selected
				// machine's equip bag or the inventory bag.
				if (GameGlobal.isEquipItem)
				{
					currItem = Robot.Hero.playerData.MachineDataList[GameGlobal.SelectMachineIndex].EquipBag.items[GameGlobal.CurrSelectItemIndex];
				}
				else
				{
					currItem = Robot.Hero.playerData.InventoryBag.items[GameGlobal.CurrSelectItemIndex];
				}

				if (!Robot.ItemParser.ItemDefInfos.ContainsKey(currItem.DefId))
				{
					return;
				}

				PhaseMachine m_12 = UIPhaseUp.GetComponent<PhaseMachine>();
				var closeBtn12 = m_12.PhaseCloseBtn.GetComponent<CloseAndOpen>();
				closeBtn12.EventName = "RestartOpenMachineBag";

				GameGlobal.IsPhaseUpItem = true;
				m_12.ItemIndex = GameGlobal.CurrSelectItemIndex;
				m_12.curItemData = currItem;
				m_12.UpdateItemPhaseUp();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Unlike the Select branches of OpenCurrUI, this hides all four sub-panels and does not change
	/// IsPhaseUpItem.
	/// </summary>
	public void OpenRoleInfo()
	{
		CurrRoleInfo.SetActive(true);
		SelectMachineInfo.SetActive(true);
		UILevelUp.SetActive(false);
		UIPhaseUp.SetActive(false);
		UIBreachUp.SetActive(false);
		UIEat.SetActive(false);

		PlayerInfo p = SelectMachineInfo.GetComponent<PlayerInfo>();
		var close = p.CloseBtn.GetComponent<CloseAndOpen>();
		close.EventName = "RestartOpenMachineBag";

		var leftMark = p.LeftMark.GetComponent<CloseAndOpen>();
		leftMark.EventName = "LastMachineInMachineBag";

		var rightMark = p.RightMark.GetComponent<CloseAndOpen>();
		rightMark.EventName = "NextMachineInMachineBag";

		GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
		GameGlobal.UpdateSelectedMachine(GameGlobal.SelectMachineIndex);
	}

	public void PhaseUp()
	{
		SelectMachineInfo.SetActive(false);
		UILevelUp.SetActive(false);

		CurrRoleInfo.SetActive(true);
		UIPhaseUp.SetActive(true);
		UIBreachUp.SetActive(false);
		UIEat.SetActive(false);
		// The lookup comes after the panel switch because FindObjectOfType returns only active
		// objects.
		PhaseMachine m = FindObjectOfType<PhaseMachine>();
		var closeBtn = m.PhaseCloseBtn.GetComponent<CloseAndOpen>();
		closeBtn.EventName = "RestartOpenMachineBag";

		GameGlobal.UpdatePhaseUpInfo();
	
	}

	public void LevelUp()
	{
		SelectMachineInfo.SetActive(false);

		CurrRoleInfo.SetActive(true);
		UILevelUp.SetActive(true);
		UIPhaseUp.SetActive(false);
		UIBreachUp.SetActive(false);
		UIEat.SetActive(false);
		PhaseMachine m = FindObjectOfType<PhaseMachine>();
		// Level-up uses the level close button and the level-up refresh; BreachUp below reuses
		// both.
		var closeBtn = m.LevelCloseBtn.GetComponent<CloseAndOpen>();
		closeBtn.EventName = "RestartOpenMachineBag";

		GameGlobal.UpdateLevelUpInfo();

	}

	public void BreachUp()
	{
		SelectMachineInfo.SetActive(false);

		CurrRoleInfo.SetActive(true);
		UIBreachUp.SetActive(true);
		UILevelUp.SetActive(false);
		UIPhaseUp.SetActive(false);
		UIEat.SetActive(false);
		PhaseMachine m = FindObjectOfType<PhaseMachine>();
		var closeBtn = m.LevelCloseBtn.GetComponent<CloseAndOpen>();
		closeBtn.EventName = "RestartOpenMachineBag";

		GameGlobal.UpdateLevelUpInfo();

	}

	public void Eat()
	{
		SelectMachineInfo.SetActive(false);
		UILevelUp.SetActive(false);
		UIPhaseUp.SetActive(false);
		UIBreachUp.SetActive(false);

		CurrRoleInfo.SetActive(true);
		UIEat.SetActive(true);
		// As with PhaseMachine, this lookup runs after the panels are switched, since inactive
		// objects are not found.
		UI_AddPoint m = FindObjectOfType<UI_AddPoint>();
		var closeBtn = m.CloseBtn.GetComponent<CloseAndOpen>();
		closeBtn.EventName = "RestartOpenMachineBag";
		m.LeftMark.SetActive(false);
		m.RightMark.SetActive(false);

		// Arrows show only where a neighbour exists. With three machines, index 0 shows only the
		// right arrow, 1 shows both and 2 shows only the left; a single machine shows neither.
		if (GameGlobal.AllMachineIndexs.Count > 1)
		{
			if (GameGlobal.curSelectIndex < GameGlobal.AllMachineIndexs.Count - 1)
			{
				m.RightMark.SetActive(true);
			}
			if (GameGlobal.curSelectIndex > 0)
			{
				m.LeftMark.SetActive(true);
			}
		}
		GameGlobal.UpdateSelectedRoleInfo(GameGlobal.SelectMachineIndex, true);
	}


}
