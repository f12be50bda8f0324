/*
 * Displays one achievement row. UpdateItem looks up the achievement definition by AchievemetId in
 * Robot.AchievementParser and fills the reward slots from item, machine and four currency
 * definitions. It then sets the row's state from the player's achievement data: a row whose ID is
 * in the player's AchievementList shows as claimed. Otherwise a counter, chosen by achievement
 * type and limit type, is compared with the limit's MaxNum, and the row shows either a claimable
 * state or a progress text with a shortcut button naming a target interface. OnClick sends the
 * claim request only for a finished, unclaimed row and records the row in the shared
 * GameGlobal.curAchievementItem, which UpdateItem later clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementItem : MonoBehaviour {

    /// 文本成就名称
    public UILabel NameTxt;

    /// 文本达成进度
    public UILabel PhaseTxt;

    /// <summary>
    /// Reward display slots, filled in order by UpdateItem. Each needs children named Num and Name
    /// that carry a UILabel, and there must be at least as many slots as rewards shown, or the
    /// indexing runs past the list.
    /// </summary>
    public List<GameObject> AchievePiece = new List<GameObject>();

    /// <summary>
    /// Item IDs already placed in a slot during the current UpdateItem pass, so a reward item that
    /// appears twice in the definition fills only one slot.
    /// </summary>
    public List<int> ShowAchievePiece = new List<int>();

    /// <summary>
    /// Hidden together on refresh, but only when both are assigned and this row is not the shared
    /// current item.
    /// </summary>
    public GameObject LoadMoreItem;
    public GameObject LoadLessItem;

    /// <summary>
    /// Shown together with the progress text while the achievement is not yet reached.
    /// </summary>
    public GameObject GetRewardsBtn;
    /// <summary>
    /// Shown when the achievement is reached but not yet claimed.
    /// </summary>
    public GameObject HaveGetReward;
    /// <summary>
    /// Optional and null-checked; shown only for a claimed achievement.
    /// </summary>
    public GameObject HaveReceiveReward;
    public GameObject GetRewardEffect;
    /// <summary>
    /// Shown only for a claimed achievement.
    /// </summary>
    public GameObject FinishImage;
    /// <summary>
    /// Shortcut button whose child label text and InterfaceName are chosen by limit type. It is
    /// hidden when no label text is chosen or when isActive is set.
    /// </summary>
    public GameObject GoBtn;

    /// 是否完成
    private bool bFinish = false;

    /// 是否已领取奖励
    private bool bGetRewards = false;

    /// 此成就是否可以领取奖励
    private bool isCouldHit = false;

    /// <summary>
    /// When true, an unfinished row still shows its progress but keeps GoBtn hidden and skips
    /// choosing InterfaceName.
    /// </summary>
    public bool isActive = false;

    public bool isCouldDrag = true;

    private Vector3 pos = Vector3.zero;

    /// 成就项对应界面名称
    public string InterfaceName = string.Empty;

    /// 成就项对应ID
    public int AchievemetId = -1;

    /// 控制成就项点击
    void OnClick()
    {
        //以下几种情况不进行操作
        if (AchievemetId == -1)
            return;

        // Unfinished and already claimed rows are ignored. Both flags come from the last
        // UpdateItem, so a row that was never refreshed cannot send a claim.
        if (!bFinish)
            return;

        if (bGetRewards)
            return;

        // The row is stored in shared state before sending, so later code can find which row made
        // the request; UpdateItem resets this to null.
        GameGlobal.curAchievementItem = this;
        Robot.PK_GetAchievementRewards_CMD curCMD = new Robot.PK_GetAchievementRewards_CMD();
        curCMD.AchievementID = AchievemetId;
        Game_RecvState.GetAchievementRewards_CMD(curCMD);
        Global.Send(curCMD,false);
    }

    /// 更新项信息
    public void UpdateItem()
    {
        //无成就项信息
        if (AchievemetId == -1)
        {
            return;
        }
        //从服务器下发的成就列表中获取成就信息
        if (!Robot.AchievementParser.AchievementInfos.ContainsKey(AchievemetId))
        {
            // Without a definition the row keeps whatever it showed last, since nothing has been
            // reset yet.
            return;
        }

        Robot.AchievementDef curMsgData = Robot.AchievementParser.AchievementInfos[AchievemetId];

        //初始化项
        bGetRewards = false;
        // All state flags restart false, so a refresh after a claim or a progress change
        // recomputes them from scratch.
        bFinish = false;
        isCouldHit = false;
        //清空信息
        if (GameGlobal.curAchievementItem == null || GameGlobal.curAchievementItem != this)
        {
            // The row that is the shared current item keeps its expand state; any other row
            // collapses both controls.
            if (LoadMoreItem != null && LoadLessItem != null)
            {
                LoadMoreItem.SetActive(false);
                LoadLessItem.SetActive(false);
            }
        }

        // Cleared unconditionally after the check above, so once any row is refreshed it no longer
        // points at any row.
        GameGlobal.curAchievementItem = null;
        GetRewardEffect.SetActive(false);
        GetRewardsBtn.SetActive(false);
        HaveGetReward.SetActive(false);
        if (HaveReceiveReward != null)
        {
            HaveReceiveReward.SetActive(false);
        }
        FinishImage.SetActive(false);
        GoBtn.SetActive(false);
        // Slots are filled from index 0 in a fixed order: distinct known items, then the reward
        // machine, then each nonzero currency from Money1 to Money4.
        ShowAchievePiece.Clear();
        int index = 0;
        // Example: for rewards A×2, A×3, B×1 with A and B both known, slot 0 shows A with 2 and
        // slot 1 shows B with 1. The second A entry is skipped, not summed, and unknown item IDs
        // take no slot.
        foreach (Robot.ItemArrayDef curItem in curMsgData.RewardsItemArray)
        {
            if (Robot.ItemParser.ItemDefInfos.ContainsKey(curItem.ItemID))
            {
                if (ShowAchievePiece.Contains(curItem.ItemID))
                {
                    continue;
                }
                Robot.ItemDef curDef = Robot.ItemParser.ItemDefInfos[curItem.ItemID];
                AchievePiece[index].SetActive(true);
                GameGlobal.SetItemIcon(AchievePiece[index], curDef.ImageName);
                AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = curItem.ItemNum.ToString();
                AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = curDef.ItemName.ToString();
                ShowAchievePiece.Add(curItem.ItemID);
                index++;
            }
        }

        // A machine reward always shows a count of 1 and is placed right after the items.
        if (Robot.MachineParser.MachineDefInfos.ContainsKey(curMsgData.RewardsMachineID)) {
            Robot.MachineDef curDef = Robot.MachineParser.MachineDefInfos[curMsgData.RewardsMachineID];
            AchievePiece[index].SetActive(true);
            GameGlobal.SetItemIcon(AchievePiece[index], curDef.ImageName);
            AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = "1";
            AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = curDef.MachineName;
            index++;
        }
        // Currencies with a zero amount take no slot; their icons use the fixed sprite names
        // Money_1 to Money_4.
        if (curMsgData.Rewards_Money1 != 0) {
            AchievePiece[index].SetActive(true);
            GameGlobal.SetItemIcon(AchievePiece[index], "Money_1");
            AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = curMsgData.Rewards_Money1.ToString();
            AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = "金币";
            index++;
        }
        if (curMsgData.Rewards_Money2 != 0)
        {
            AchievePiece[index].SetActive(true);
            GameGlobal.SetItemIcon(AchievePiece[index], "Money_2");
            AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = curMsgData.Rewards_Money2.ToString();
            AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = "灵石";
            index++;
        }
        if (curMsgData.Rewards_Money3 != 0)
        {
            AchievePiece[index].SetActive(true);
            GameGlobal.SetItemIcon(AchievePiece[index], "Money_3");
            AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = curMsgData.Rewards_Money3.ToString();
            AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = "精魂";
            index++;
        }
        if (curMsgData.Rewards_Money4 != 0)
        {
            AchievePiece[index].SetActive(true);
            GameGlobal.SetItemIcon(AchievePiece[index], "Money_4");
            AchievePiece[index].transform.FindChild("Num").GetComponent<UILabel>().text = curMsgData.Rewards_Money4.ToString();
            AchievePiece[index].transform.FindChild("Name").GetComponent<UILabel>().text = "將魂";
            index++;
        }
        // Slots beyond the last filled one get an empty icon and are hidden, so a row reused for a
        // shorter reward list shows no leftovers.
        for (int i = index; i < AchievePiece.Count; i++) {
            GameGlobal.SetItemIcon(AchievePiece[i], string.Empty);
            AchievePiece[i].SetActive(false);
        }
        //设置控件信息
        NameTxt.text = curMsgData.name;

        // Being listed in the player's AchievementList counts as claimed. The row is marked
        // finished and claimed, so OnClick ignores it, and the method returns before progress is
        // read.
        foreach (Robot.AchievementData curMsg in Robot.Hero.playerData.MyAchevementInfo.AchievementList)
        {
            if (curMsg._id == AchievemetId)
            {
                bGetRewards = true;
                //成就已完成
                bFinish = true;
                PhaseTxt.text = string.Empty;
                //收回领取奖励按钮
                GetRewardsBtn.SetActive(false);
                //显示已领取图标
                HaveGetReward.SetActive(false);
                if (HaveReceiveReward != null)
                {
                    HaveReceiveReward.SetActive(true);
                }
                FinishImage.SetActive(true);
                return;
            }
        }

        //在服务器下发的成就类型列表中查找由curMsgParam限定类型下的的成就次数
        int CurNum = 0;
        // Only two achievement types supply a counter, each from an array indexed by the limit
        // type. For any other type both values stay 0, which the general check below treats as
        // reached, since 0 >= 0.
        int MaxNum = 0;
        //判断当前成就类型在服务器下发的计数列表中
        switch (curMsgData.achievementType)
        {
            case Robot.AchievementType.Type_MapCounter:
                CurNum = Robot.Hero.playerData.MyAchevementInfo.AchievementNum[(int)curMsgData.LimitDef.LimitType];
                MaxNum = curMsgData.LimitDef.MaxNum;
                break;

            case Robot.AchievementType.Type_Achievement_EveryLogin:
                // Daily counters come from a separate per-day array.
                CurNum = Robot.Hero.playerData.MyAchevementInfo.AchievementNum_EveryDay[(int)curMsgData.LimitDef.LimitType];
                MaxNum = curMsgData.LimitDef.MaxNum;
                break;
        }

        //碎片特殊处理
        if (curMsgData.LimitDef.LimitType == Robot.AchievementLimitType.AddPiece)
        {
            // This limit type counts as reached when CurNum <= MaxNum. With MaxNum 5, a count of 3
            // shows the claimable state and 6 shows the progress text; the Go button here always
            // targets PVP_UnLine.
            if (CurNum <= MaxNum)
            {
                bFinish = true;
                isCouldHit = true;

                PhaseTxt.gameObject.SetActive(false);
                GetRewardEffect.SetActive(true);
                GetRewardsBtn.SetActive(false);
                HaveGetReward.SetActive(true);
            }
            else
            {
                GetRewardsBtn.SetActive(true);
                HaveGetReward.SetActive(false);
                PhaseTxt.gameObject.SetActive(true);
                PhaseTxt.text = "完成进度:" + "\n" + CurNum + "/" + MaxNum;
                if (isActive)
                {
                    return;
                }
                GoBtn.SetActive(true);
                UILabel CurText = GoBtn.GetComponentInChildren<UILabel>();
                CurText.text = string.Empty;
                InterfaceName = string.Empty;
                //GoBtn有点击响应
                CurText.text = "前往竞技";
                InterfaceName = "PVP_UnLine";
                if (CurText.text == string.Empty)
                {
                    GoBtn.SetActive(false);
                }
            }
            // Returns so the general comparison below is not applied to this limit type.
            return;
        }
        //何种情况下成就完成
        if (CurNum >= MaxNum)
        {
            // Example: with MaxNum 10, a CurNum of 10 or more marks the row finished, hides the
            // progress text and shows the claim effect and icon.
            bFinish = true;
            isCouldHit = true;
            //隐藏当前进度
            PhaseTxt.gameObject.SetActive(false);
            //显示可领取图标
            GetRewardEffect.SetActive(true);
            GetRewardsBtn.SetActive(false);
            //显示已领取图标
            HaveGetReward.SetActive(true);

        }
        //成就页面初始化
        else
        {
            // The progress text puts CurNum/MaxNum on a second line, for example 3/10.
            GetRewardsBtn.SetActive(true);
            HaveGetReward.SetActive(false);
            PhaseTxt.gameObject.SetActive(true);
            PhaseTxt.text = "完成进度:" + "\n" + CurNum + "/" + MaxNum;
            // With isActive set, GoBtn stays hidden from the reset above.
            if (isActive)
            {
                return;
            }
            GoBtn.SetActive(true);
            UILabel CurText = GoBtn.GetComponentInChildren<UILabel>();
            // Label and InterfaceName are cleared first, so limit types absent from the switch end
            // with an empty label and a hidden button.
            CurText.text = string.Empty;
            InterfaceName = string.Empty;
            switch (curMsgData.LimitDef.LimitType)
            {
                //消灭5只指定怪物
                case Robot.AchievementLimitType.KillMonster:
                    CurText.text = "前往战斗";
                    InterfaceName = "Battle";
                    break;
                case Robot.AchievementLimitType.UpLevel:
                    CurText.text = "前往合成";
                    InterfaceName = "Compose";
                    break;
                case Robot.AchievementLimitType.Create:
                    CurText.text = "前往招募";
                    InterfaceName = "MachineBag";
                    break;
                case Robot.AchievementLimitType.CombineSuccess:
                    CurText.text = "前往合成";
                    InterfaceName = "Compose";
                    break;
                case Robot.AchievementLimitType.AllNewPlayerReward:
                    CurText.text = "前往活动";
                    InterfaceName = "Activity";
                    break;
                case Robot.AchievementLimitType.MasterLevelUp:
                    CurText.text = "前往战斗";
                    InterfaceName = "Battle";
                    break;
                case Robot.AchievementLimitType.Dungeon:
                    CurText.text = "前往推图";
                    InterfaceName = "Battle";
                    break;
                //无此限定
                case Robot.AchievementLimitType.Skill:
                    // Skill has no target, so its button is hidden by the check after the switch.
                    CurText.text = string.Empty;
                    InterfaceName = string.Empty;
                    break;
                case Robot.AchievementLimitType.KillBoss:
                    CurText.text = "前往推图";
                    InterfaceName = "Battle";
                    break;
                case Robot.AchievementLimitType.Conquer:
                    CurText.text = "前往抢夺";
                    InterfaceName = "Compose";
                    break;
                case Robot.AchievementLimitType.Testing:
                    CurText.text = "前往试练";
                    InterfaceName = "BattleTesting";
                    break;
                case Robot.AchievementLimitType.Arena:
                    CurText.text = "前往竞技";
                    InterfaceName = "PVP_UnLine";
                    break;
                case Robot.AchievementLimitType.Friend:
                    CurText.text = "前往好友";
                    InterfaceName = "Friend";
                    break;
                case Robot.AchievementLimitType.Card:
                    CurText.text = "前往抽卡";
                    InterfaceName = "Card";
                    break;
                case Robot.AchievementLimitType.SKillEat:
                    CurText.text = "前往洗练";
                    InterfaceName = "Bag";
                    break;
                case Robot.AchievementLimitType.Steel:
                    CurText.text = "前往抽卡";
                    InterfaceName = "Card";
                    break;
                case Robot.AchievementLimitType.AllBattle:
                    CurText.text = "前往战斗";
                    InterfaceName = "Battle";
                    break;
                case Robot.AchievementLimitType.Team:
                    CurText.text = "前往小队";
                    InterfaceName = "Team";
                    break;
                case Robot.AchievementLimitType.BackMaterialProduction:
                    CurText.text = "前往进阶";
                    InterfaceName = "MachineBag";
                    break;
                case Robot.AchievementLimitType.FromOre:
                    CurText.text = "前往夺矿";
                    InterfaceName = "Ore";
                    break;
                case Robot.AchievementLimitType.EveryLogin:
                    CurText.text = "前往升级";
                    InterfaceName = "Battle";
                    break;
                case Robot.AchievementLimitType.CashCow:
                    CurText.text = "前往摇钱树";
                    InterfaceName = "ActivityBtn";
                    break;
                case Robot.AchievementLimitType.TeamSpirit:
                    CurText.text = "前往小队";
                    InterfaceName = "Team";
                    break;
                case Robot.AchievementLimitType.AddPiece:
                    CurText.text = "前往竞技";
                    InterfaceName = "PVP_UnLine";
                    break;
                case Robot.AchievementLimitType.Total:
                    CurText.text = "前往竞技";
                    InterfaceName = "PVP_UnLine";
                    break;
            }
            // Any case that leaves the label empty hides the shortcut button.
            if (CurText.text == string.Empty)
            {
                GoBtn.SetActive(false);
            }
        }
    }

}
