/*
 * Shows sign-in information: the repair-sign count on enable and, once the longest run of
 * consecutive sign-ins is found, a reward panel for that run's length. Rewards come from
 * SignParser keyed by day count, and item and machine names and icons are looked up in their own
 * parsers.
 */
using UnityEngine;
using Robot;
using Common;

public class UI_Sign : MonoBehaviour {

    public UILabel RewardItemName;
    public UILabel RewardMachineName;
    public GameObject RewardItemImage;
    public GameObject RewardMachineImage;
    public GameObject RewardUI;
	// Use this for initialization
    void OnEnable()
    {
        // The displayed value is five times RepairSignNum, so 3 shows as 15.
        GameObject.Find("RepairSginNum").GetComponent<UILabel>().text = (Hero.playerData.signData.RepairSignNum * 5).ToString();
    }
    public void UpdateShowSignRewardInfo()
    {
        bool isContinued = false;
        int num = 0;
        int ContinueSignNum = 0;
        // A 1 in SignList extends the current run, and any other value ends it and keeps the
        // longer of that run and the best so far. For example, 1,1,0,1,1,1,0 gives runs of 2 and
        // 3, so num is 3.
        for (int i = 0; i < Hero.playerData.signData.SignList.Length; ++i)
        {
            if (Hero.playerData.signData.SignList[i] == 1)
            {
                ContinueSignNum += 1;
                isContinued = true;
            }
            else
            {
                if (isContinued == true && num < ContinueSignNum)
                {
                    num = ContinueSignNum;
                    isContinued = false;
                }
                ContinueSignNum = 0;
            }
        }
        // Only runs of exactly 7, 14, 21 or 28 days open the reward panel.
        if (num == 7 || num == 14 || num == 21 || num == 28)
        {
            ShowSignRewardInfo(num);
        }
        
    }
    /// <summary>
    /// These four open the reward for the fixed keys 5, 10, 20 and 28.
    /// </summary>
    private void ShowSignRewardInfo_1()
    {
        ShowSignRewardInfo(5);
    }
    private void ShowSignRewardInfo_2()
    {
        ShowSignRewardInfo(10);
    }
    private void ShowSignRewardInfo_3()
    {
        ShowSignRewardInfo(20);
    }
    private void ShowSignRewardInfo_4()
    {
        ShowSignRewardInfo(28);
    }
    private void ShowSignRewardInfo(int SignNum)
    {
        if (!SignParser.SignDefInfos.ContainsKey(SignNum))
        {
            return;
        }
        SignDef curSignDef = SignParser.SignDefInfos[SignNum];
        RewardUI.SetActive(true);
        // Both names and both icons are cleared first, so a reward part without a definition shows
        // blank.
        RewardMachineName.text = string.Empty;
        RewardItemName.text = string.Empty;
        GameGlobal.SetItemIcon(RewardItemImage, string.Empty);
        GameGlobal.SetItemIcon(RewardMachineImage, string.Empty);
        if (ItemParser.ItemDefInfos.ContainsKey(curSignDef.RewardsItem.ItemID))
        {
            ItemDef curItemDef = ItemParser.ItemDefInfos[curSignDef.RewardsItem.ItemID];
            GameGlobal.SetItemIcon(RewardItemImage, curItemDef.ImageName);
            RewardItemName.text = curItemDef.ItemName;
        }
        if (MachineParser.MachineDefInfos.ContainsKey(curSignDef.RewardsMachineID))
        {
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curSignDef.RewardsMachineID];
            GameGlobal.SetItemIcon(RewardMachineImage, curMachineDef.ImageName);
            RewardMachineName.text = curMachineDef.MachineName;
        }
    }
}
