/*
 * Builds the list of growth-plan achievement items each time this panel is enabled, then sets the
 * buy button and price display depending on whether the plan was already bought. OnEnable calls
 * UpdateAchievement_GrowUp, which refreshes global achievement data before starting the coroutine
 * that fills the grid. The coroutine also sets isHaveBuy, which Buy reads to refuse a repeat
 * purchase before it sends the buy command.
 */
using UnityEngine;
using System.Collections;

public class Activity_1 : MonoBehaviour {
    public GameObject AchievementOffset;
    public GameObject AchieveView;
    public GameObject Money;
    public GameObject BuyBtn;
    /// <summary>
    /// Set only by the coroutine, so Buy sees false until the coroutine has run.
    /// </summary>
    bool isHaveBuy;
    public void OnEnable()
    {
        UpdateAchievement_GrowUp();
    }
    public void UpdateAchievement_GrowUp()
    {
        GameGlobal.UpdateCornerList(AchieveView,GameGlobal.CameraObj);
        // Called before the coroutine starts because its loop reads GameGlobal.CouldGetAchieveIDs.
        GameGlobal.GetCouldHaveAchieveItemID();
        StartCoroutine(OpenAchievement_GrowUp());
    }
    IEnumerator OpenAchievement_GrowUp()
    {
        if (AchievementOffset == null)
            yield return AchievementOffset;
        // Clearing old children first keeps each re-enable from stacking duplicate items.
        Common.Helper.DestroyChildren(AchievementOffset);
        foreach (int Achievement in GameGlobal.CouldGetAchieveIDs)
        {
            Robot.AchievementDef curAchievementDef = Robot.AchievementParser.AchievementInfos[Achievement];
            // An item is shown only when both the achievement type and its limit type are growth
            // kinds; any other achievement is skipped.
            if (curAchievementDef.achievementType != Robot.AchievementType.AD_GROWTH)
            {
                continue;
            }
            if (curAchievementDef.LimitDef.LimitType != Robot.AchievementLimitType.AL_GROWTH)
            {
                continue;
            }
            GameObject AchievementItem = Instantiate(Resources.Load(GameGlobal.GameUIPath + "AchievementItem", typeof(GameObject))) as GameObject;
            Common.Helper.Bind(AchievementOffset.transform, AchievementItem, false);
            global::AchievementItem curAchievementItem = AchievementItem.GetComponent<global::AchievementItem>();
            curAchievementItem.AchievemetId = Achievement;
            curAchievementItem.isActive = true;
            curAchievementItem.UpdateItem();;                        
        }
        GameObject AchievementView = GameObject.Find("AchievementView");
        if (AchievementView != null)
            AchievementView.GetComponent<UIScrollView>().ResetPosition();
        AchievementOffset.GetComponent<UIGrid>().repositionNow = true;
        //判断按钮状态
        isHaveBuy = false;
        // A count above zero in the growth slot of AchievementNum counts as bought; zero shows the
        // PlanLevelCostMoney2 price instead.
        if (Robot.Hero.playerData.MyAchevementInfo.AchievementNum[(int)Robot.AchievementLimitType.AL_GROWTH] > 0)
        {//购买
            BuyBtn.GetComponentInChildren<UILabel>().text = "已购买";
            Money.SetActive(false);
            isHaveBuy = true;
        }
        else
        {
            BuyBtn.GetComponentInChildren<UILabel>().text = "购买";
            Money.SetActive(true);
            Money.GetComponentInChildren<UILabel>().text =Common.GlobalDefine.PlanLevelCostMoney2.ToString();
        }
    }
    void Buy()
    {
        if(isHaveBuy)
        {//已购买
            GameGlobal.Remind("您已购买");
            return;
        }
        else if(Robot.Hero.playerData.Money[(int)Robot.MoneyType.Stone] < Common.GlobalDefine.PlanLevelCostMoney2)
        {//灵石不足
            GameGlobal.Remind("购买成长计划所需灵石不足");
            return;
        }
        Common.PK_PlanLevelBuy_CMD cmd = new Common.PK_PlanLevelBuy_CMD();
        Global.Send(cmd, true);
    }
}
