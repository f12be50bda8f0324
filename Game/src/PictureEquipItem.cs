/*
 * Shows one stat-boosting item in a list row and, on click, spends one of it on a hero.
 * UpdateEquipItem fills the labels from the item definition table and the player's bag count.
 * OnClick looks for the hero given by CurrMachieDef in the first two teams and stores its machine
 * index in CurrMachineIndex. It then builds a one-item add-point command, passes it to
 * Game_RecvState.AddPoint_CMD and sends it with Global.Send. If the hero is in neither team, a
 * reminder is shown and nothing is sent.
 */
using UnityEngine;
using Robot;

public class PictureEquipItem : MonoBehaviour {

	public UILabel Desc;
	public UILabel ItemNum;
	public UILabel ItemName;
	public GameObject Image;
    public int mItemDefID;
	public MachineDef CurrMachieDef;
	public int CurrMachineIndex = -1;	// 当前英雄的index

	public void Clear()
	{
		Desc.text = string.Empty;
		ItemNum.text = string.Empty;
		ItemName.text = string.Empty;
        GameGlobal.SetItemIcon(Image,null);
	}

	public void UpdateEquipItem()
	{
        // An ID missing from the definition table leaves the labels as they were, so call Clear
        // first if stale text must not remain.
        if(! ItemParser.ItemDefInfos.ContainsKey(mItemDefID))
        {
            return;
        }
        ItemDef curItemDef = ItemParser.ItemDefInfos[mItemDefID] ;
        GameGlobal.SetItemIcon(Image,curItemDef.ImageName);
		ItemName.text = curItemDef.ItemName + "+1";
		ItemNum.text = Hero.playerData.InventoryBag.GetItemNum( mItemDefID ).ToString();
		string curDesc = string.Empty;

        // Only IDs 3000 to 3004 get a description; any other ID ends with an empty Desc.
        if(mItemDefID == 3000)
		{
			curDesc = "攻击 + 1";
        }
	    else if(mItemDefID == 3001)
		{
			curDesc = "物防 + 1";
        }
	    else if(mItemDefID == 3002)
		{
			curDesc = "法防 + 1";
        }
	    else if(mItemDefID == 3003)
		{
			curDesc = "生命 + 1";
        }
	    else if(mItemDefID == 3004)
		{
			curDesc = "先攻 + 1";
		}

		Desc.text = curDesc;
	}

	void OnClick()
	{
		bool IsOnTeam = false;
		// Entries 0 and 1 of TeamDataList are searched; the list must hold at least two teams or
		// the indexer throws.
		TeamData CurrAttackTeam = Hero.playerData.TeamManager.TeamDataList[0];
		TeamData CurrDefenseTeam = Hero.playerData.TeamManager.TeamDataList[1];
		foreach(TeamPos curTeamPos in CurrAttackTeam.TeamPosList)
		{
			// A negative MachineIndex marks an empty slot.
			if(curTeamPos.MachineIndex <= -1)
			{
				continue;
			}

			MachineData curMachineData = Hero.playerData.MachineDataList[curTeamPos.MachineIndex];
			// This loop matches by DefID, while the second loop compares definition objects looked
			// up in MachineParser. The first match wins, and this team is searched first.
			if(curMachineData.MachineDefID == CurrMachieDef.DefID)
			{
				IsOnTeam = true;
				CurrMachineIndex = curTeamPos.MachineIndex;
				break;
			}
		}

		foreach(TeamPos curTeamPos in CurrDefenseTeam.TeamPosList)
		{
			// Skips the whole second scan once the first team already matched.
			if(IsOnTeam)
			{
				break;
			}

			if(curTeamPos.MachineIndex <= -1)
			{
				continue;
			}

			MachineData curMachineData = Hero.playerData.MachineDataList[curTeamPos.MachineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                continue;
            }
            if (MachineParser.MachineDefInfos[curMachineData.MachineDefID] == CurrMachieDef)
			{
				IsOnTeam = true;
				CurrMachineIndex = curTeamPos.MachineIndex;
				break;
			}
		}

		if(! IsOnTeam)
		{
            GameGlobal.Remind("英雄未出战");
			return;
		}

		// Requests one unit of mItemDefID for the hero that was found.
		PK_AddPoint_CMD curPK_AddPoint_CMD = new PK_AddPoint_CMD();
		curPK_AddPoint_CMD.MachineIndex = CurrMachineIndex;
		ItemArrayDef itemDef = new ItemArrayDef();
		itemDef.ItemID = mItemDefID;
		itemDef.ItemNum = 1;
		curPK_AddPoint_CMD.ItemList.Add(itemDef);
		Game_RecvState.AddPoint_CMD ( curPK_AddPoint_CMD );

        Global.Send(curPK_AddPoint_CMD, false);
    }

}
