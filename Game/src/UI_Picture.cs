/*
 * Drives a picture catalogue screen. Each enable after the first resets the list type to the
 * people list and, through a coroutine, activates the matching root and refreshes every list
 * button. For the definition held in curMachineDef, ShowPlayerInfo fills the stat labels from the
 * player's machine of that definition. It also lays out the owned items from a fixed ID list into
 * the Items slots, with GoToPictrueEquip advancing the shared curItemIndex cursor. AddAllItems
 * finds that machine in the first two teams and sends one command carrying every nonzero count of
 * the same five item IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Picture : MonoBehaviour
{
	public Robot.MachineDef curMachineDef;
	public List<GameObject> PictureBtns = new List<GameObject>();

	public UILabel LifeLabel;
	public UILabel DefLabel;
	public UILabel DefMagicLabel;
	public UILabel AttackLabel;
	public UILabel SpeedLabel;
	public UILabel RobotName;

	public GameObject MainPicture;
	public GameObject PictureList;

	public GameObject ItemList;
	public List<GameObject> Items = new List<GameObject>();
	public GameObject NoneItem;

	public List<int> ItemDefIDs = new List<int>();
	public int curItemIndex;

	public GameObject PeopleRoot;
	public GameObject MonsterRoot;
	public GameObject GodRoot;
	public GameObject SelectMachineInfo;

	void OnEnable()
	{
		// The first enable while GameGlobal.isUpdate is false only sets the flag and skips the
		// refresh. Later enables reset the list type to the people list and refresh.
		if (!GameGlobal.isUpdate)
		{
			GameGlobal.isUpdate = true;
			return;
		}

		GameGlobal.curPictureListType = PictureBtn.PictureListType.PeoplePicture;
		StartCoroutine(UpdatePicture());
	}

	public void GoToPictureList()
	{
		PictureList.SetActive(true);

		// Only the root for the current list type is activated here. When reached through
		// UpdatePicture, which deactivates all three first, exactly one root ends up active for
		// the three listed types.
		switch (GameGlobal.curPictureListType)
		{
		case PictureBtn.PictureListType.GodPicture:
			GodRoot.SetActive(true);
			break;
		case PictureBtn.PictureListType.MonsterPicture:
            MonsterRoot.SetActive(true);
			break;
		case PictureBtn.PictureListType.PeoplePicture:
			PeopleRoot.SetActive(true);
            break;
		}

		foreach (GameObject each in PictureBtns)
		{
			each.GetComponent<PictureBtn>().UpdatePictureList();
		}
	}

	System.Collections.IEnumerator UpdatePicture()
	{
		GameObject picture = GameObject.Find("UI_Picture");
		// If the screen object is not yet in the scene, the coroutine waits one frame and then
		// carries on without checking again.
		if (picture == null)
		{
			yield return picture;
		}

		PeopleRoot.SetActive(false);
		MonsterRoot.SetActive(false);
		GodRoot.SetActive(false);
		GoToPictureList();
	}

	public void ShowPlayerInfo()
	{
		bool canShow = false;
		// Returns before touching any label when the definition is not in the parsed table, so the
		// labels keep whatever was shown before.
		if (!Robot.MachineParser.MachineDefInfos.ContainsKey(curMachineDef.DefID))
			return;

		ItemDefIDs.Clear();
		ItemDefIDs.Add(3003);
		ItemDefIDs.Add(3000);
		ItemDefIDs.Add(3001);
		ItemDefIDs.Add(3002);
		ItemDefIDs.Add(3004);

		// canShow becomes true as soon as the player owns any one of the five IDs. The order of
		// the list also sets the order in which the slots are filled.
		foreach (int itemdef in ItemDefIDs)
		{
			if (Robot.Hero.playerData.InventoryBag.IsHave(itemdef))
			{
				canShow = true;
				break;
			}
		}

		if (canShow)
		{
			// The cursor is reset before the loop because each GoToPictrueEquip call advances it
			// past the IDs it consumed, so the slots take successive owned IDs.
			curItemIndex = 0;
			ItemList.SetActive(true);
			NoneItem.SetActive(false);
			foreach (GameObject each in Items)
			{
				each.SetActive(false);
				GoToPictrueEquip(each);
			}
		}
		else
		{
			ItemList.SetActive(false);
			NoneItem.SetActive(true);
			var btn = NoneItem.transform.FindChild("GoToPvP");
            if (btn != null)
			{
				btn.gameObject.SetActive(true);
			}

			// The PvP shortcut is shown first and then hidden again when the player's machine is
			// below level 20.
			if(Robot.Hero.playerData.GetPlayerMachineData().Level < 20 && btn != null)
			{
				btn.gameObject.SetActive(false);
			}
		}


		// If more than one machine shares the def ID, the last one in the list wins. The stat
		// labels below stay empty when there is no match.
		Robot.MachineData machineData= null;
		foreach ( var machine in Robot.Hero.playerData.MachineDataList)
		{
			if(machine.MachineDefID == curMachineDef.DefID)
			{
				machineData = machine;
			}
		}
		if (machineData != null)
		{
			SpeedLabel.text = "先攻+"+machineData.Speed;
			DefLabel.text = "物防+" + machineData.Def;
			DefMagicLabel.text = "法防+" + machineData.DefMagic;
			LifeLabel.text = "生命+" + machineData.Life;
			AttackLabel.text = "攻击+" + machineData.Attack;
		}
		else
		{
			SpeedLabel.text = DefLabel.text = DefMagicLabel.text = LifeLabel.text = AttackLabel.text = string.Empty;
		}

		RobotName.text = curMachineDef.MachineName;
	}

	public void LoadRobot()
	{
		GameObject robotPos = GameObject.Find("RobotPos");
		if (robotPos == null)
			return;

		Common.Helper.DestroyChildren(robotPos);

		GameGlobal.LoadDynamicModel(curMachineDef, robotPos);
	}

	/// <summary>
	/// Fills one slot with the next owned ID at or after curItemIndex, skipping unowned IDs by
	/// recursion. Example: owning only 3000 and 3004 with the list 3003, 3000, 3001, 3002, 3004,
	/// the first slot skips index 0 and takes 3000 (cursor 2). The second skips 3001 and 3002 and
	/// takes 3004 (cursor 5). The third returns at once and stays hidden.
	/// </summary>
	void GoToPictrueEquip(GameObject other)
	{
		if (curItemIndex >= ItemDefIDs.Count)
		{
			return;
		}

		if (Robot.Hero.playerData.InventoryBag.IsHave(ItemDefIDs[curItemIndex]))
		{
			other.SetActive(true);
			other.GetComponent<PictureEquipItem>().CurrMachieDef = curMachineDef;
			other.GetComponent<PictureEquipItem>().mItemDefID = ItemDefIDs[curItemIndex];
			other.GetComponent<PictureEquipItem>().UpdateEquipItem();
			curItemIndex += 1;
		}
		else
		{
			curItemIndex += 1;
			if (curItemIndex >= ItemDefIDs.Count)
			{
				return;
			}
			GoToPictrueEquip(other);
		}

	}

	public void AddAllItems()
	{
		int machineIndex = 0;
		bool isFound = false;
		// Assumes TeamDataList has at least two entries. Team 0 is searched first, and team 1 only
		// if no slot in team 0 holds a machine of this definition.
		var team0 = Robot.Hero.playerData.TeamManager.TeamDataList[0];
		var team1 = Robot.Hero.playerData.TeamManager.TeamDataList[1];

		foreach (var teamPos in team0.TeamPosList)
		{
			// A negative MachineIndex marks an empty team slot; other values index directly into
			// MachineDataList.
			if (teamPos.MachineIndex <= -1)
			{
				continue;
			}

			var machineData = Robot.Hero.playerData.MachineDataList[teamPos.MachineIndex];
			if (machineData.MachineDefID == curMachineDef.DefID)
			{
				isFound = true;
				machineIndex = teamPos.MachineIndex;
				break;
			}
		}

		foreach (var teamPos in team1.TeamPosList)
		{
			if (isFound)
				break;

			if (teamPos.MachineIndex <= -1)
			{
				continue;
			}

			var machineData = Robot.Hero.playerData.MachineDataList[teamPos.MachineIndex];
			if (machineData.MachineDefID == curMachineDef.DefID)
			{
				isFound = true;
				machineIndex = teamPos.MachineIndex;
				break;
			}
		}

		if (!isFound)
		{
			GameGlobal.Remind("英雄未出战");
			return;
		}

		Robot.PK_AddPoint_CMD p = new Robot.PK_AddPoint_CMD();
		p.MachineIndex = machineIndex;

		// Counts of zero are left out of the command, so owning none of the five items sends a
		// command with an empty ItemList.
		Dictionary<int, int> dic = new Dictionary<int, int>();
		dic.Add(3000, Robot.Hero.playerData.InventoryBag.GetItemNum(3000));
		dic.Add(3001, Robot.Hero.playerData.InventoryBag.GetItemNum(3001));
		dic.Add(3002, Robot.Hero.playerData.InventoryBag.GetItemNum(3002));
		dic.Add(3003, Robot.Hero.playerData.InventoryBag.GetItemNum(3003));
		dic.Add(3004, Robot.Hero.playerData.InventoryBag.GetItemNum(3004));
		foreach (var key in dic.Keys)
		{
			if(dic[key] == 0)
			{
				continue;
			}
			var itemdef = new Robot.ItemArrayDef();
			itemdef.ItemID = key;
			itemdef.ItemNum = dic[key];
			p.ItemList.Add(itemdef);
		}

		// The command is handed to Game_RecvState before it is sent.
		Game_RecvState.AddPoint_CMD(p);
		Global.Send(p, false);
	}

	public void GoToShop()
	{
		// Unity defers Destroy to the end of the frame, so the interface request below still runs
		// from this component.
		Destroy(gameObject);
		OpenInterface i = new OpenInterface();
		i.EventName = "UI_Shop";
		i.OnClick();
	}

	public void GoToPvP()
	{
		Destroy(gameObject);
		OpenInterface i = new OpenInterface();
		i.EventName = "UI_PvpUnline";
		i.OnClick();
	}
}
