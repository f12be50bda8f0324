/*
 * Fills the reward panel for one star reward of a dungeon and claims that reward. Each time the
 * panel is enabled, UpdateFBReward builds AchievementID from the global star and reward-slot
 * selection and looks up that definition. It then shows the required star count and rebuilds the
 * grid of reward icons. Last, it shows the claim button only when the stage's star count reaches
 * the requirement, and disables it if the player's achievement list already holds that ID.
 * OnClickOK uses the AchievementID stored by the last refresh to send the claim, then destroys the
 * panel.
 */
using UnityEngine;
using Robot;

/// <summary>
/// Star reward panel for one dungeon reward slot.
/// </summary>
public class FBReward : MonoBehaviour {

	public GameObject OKBtn;
	public int AchievementID;
	/// <summary>
	/// Caches the button label's first text, so that a label switched to the claimed text can be
	/// restored when a later refresh finds the reward unclaimed.
	/// </summary>
	private string okLabelText;
	void OnEnable()
	{
		// The panel reads the current GameGlobal selection again each time it is enabled.
		UpdateFBReward();
	}
	public void UpdateFBReward()
	{
		// ID formula: e.g. starID 3 and reward index 2 give 10000 + 30 + 2 = 10032; indices above
		// 9 would run into the next star's IDs.
		AchievementID = 10000 + GameGlobal.starID * 10 + GameGlobal.SelectFBRewardIndex;
		// AchievementID is already stored, so an unknown ID leaves the old icons and button in
		// place, and OnClickOK rejects it.
		if(!AchievementParser.AchievementInfos.ContainsKey(AchievementID))
			return;
		AchievementDef ad = AchievementParser.AchievementInfos[AchievementID];
		GameObject needLabel = GameObject.Find("Label_Need");
		
		if(needLabel == null) return;
		needLabel.GetComponent<UILabel>().text = ad.LimitDef.MaxNum.ToString();

		GameObject GiveGrid = GameObject.Find("ItemGiveGrid");
		if(GiveGrid == null) return;
		// Old reward icons are removed first so repeated refreshes do not pile up entries.
		Common.Helper.DestroyChildren(GiveGrid);
		// Each reward gets its own ItemGive instance; the money rows show only a fixed icon and
		// name, not the amount.
		if(ad.Rewards_Money1 > 0)
		{
			GameObject itemGive = Resources.Load(GameGlobal.GameUIPath + "ItemGive") as GameObject;
			itemGive = (GameObject) GameObject.Instantiate(itemGive);
			Common.Helper.Bind(GiveGrid.transform, itemGive, false);
			GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"Img"),"Money_1");
			Common.Helper.FindChild(itemGive,"Label").GetComponent<UILabel>().text = "金币";
		}
		
		if(ad.Rewards_Money2 > 0)
		{
			GameObject itemGive = Resources.Load(GameGlobal.GameUIPath + "ItemGive") as GameObject;
			itemGive = (GameObject) GameObject.Instantiate(itemGive);
			Common.Helper.Bind(GiveGrid.transform, itemGive, false);
			GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"Img"),"Money_2");
			Common.Helper.FindChild(itemGive,"Label").GetComponent<UILabel>().text = "灵石";
		}
		
		// A machine reward is shown only when its ID has a definition, and its frame sprite is
		// named after the level value.
		if(MachineParser.MachineDefInfos.ContainsKey(ad.RewardsMachineID))
		{
			MachineDef machineDef = MachineParser.MachineDefInfos[ad.RewardsMachineID];
			GameObject itemGive = Resources.Load(GameGlobal.GameUIPath + "ItemGive") as GameObject;
			itemGive = (GameObject) GameObject.Instantiate(itemGive);
			Common.Helper.Bind(GiveGrid.transform, itemGive, false);
			GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"Img"),machineDef.ImageName);
			Common.Helper.FindChild(itemGive,"Label").GetComponent<UILabel>().text = machineDef.MachineName;
			GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"KuangImg"),machineDef.itemLevel.ToString());
		}
		
		foreach(ItemArrayDef ad_2 in ad.RewardsItemArray)
		{
			if(ItemParser.ItemDefInfos.ContainsKey(ad_2.ItemID))
			{
				GameObject itemGive = Resources.Load(GameGlobal.GameUIPath + "ItemGive") as GameObject;
				itemGive = (GameObject) GameObject.Instantiate(itemGive);
				Common.Helper.Bind(GiveGrid.transform, itemGive, false);
				ItemDef itemDef = ItemParser.ItemDefInfos[ad_2.ItemID];
				GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"Img"),itemDef.ImageName);
				Common.Helper.FindChild(itemGive,"Label").GetComponent<UILabel>().text = itemDef.ItemName;
				GameGlobal.SetItemIcon(Common.Helper.FindChild(itemGive,"KuangImg"),itemDef.itemLevel.ToString());
			}
		}
		// The grid is repositioned once, after every icon has been added.
		GiveGrid.GetComponent<UIGrid>().repositionNow = true;

		//按钮的描述显示
		if(GameGlobal.CurrentStageStar < ad.LimitDef.MaxNum)
		{
			OKBtn.SetActive(false);
		}else
		{
			OKBtn.SetActive(true);
			UILabel okLabel = Common.Helper.FindChild(OKBtn,"Label").GetComponent<UILabel>();
			if(okLabelText == null) okLabelText = okLabel.text;
			okLabel.text = okLabelText;
			OKBtn.GetComponent<BoxCollider>().enabled = true;
			//是否存在ID唯一的成就信息
			foreach(AchievementData temp in Hero.playerData.MyAchevementInfo.AchievementList)
			{
				// A match disables the collider, shows the claimed text and returns, so the search
				// stops at the first match.
				if(temp._id==AchievementID)
				{
					OKBtn.GetComponent<BoxCollider>().enabled = false;
					Common.Helper.FindChild(OKBtn,"Label").GetComponent<UILabel>().text = "已领取";
					return;
				}
			}

		}

	}
	public void OnClickOK()
	{
		//往服务器发包子来领取成就
		if(!Robot.AchievementParser.AchievementInfos.ContainsKey(AchievementID))	return;
		
		PK_GetAchievementRewards_CMD sendValue = new PK_GetAchievementRewards_CMD();
		sendValue.AchievementID= AchievementID;
		
		
		Game_RecvState.GetAchievementRewards_CMD(sendValue);
		Global.Send(sendValue, false);
		// The panel is destroyed right after sending, without waiting for the server reply.
		Destroy(gameObject);
	}
}
