/*
 * Shows the month card activity. Enabling refreshes the corner list and starts a coroutine that
 * binds achievement 5000 to the VIP_Reward object. It then shows either the remaining days of a
 * bought card or the shop entry for buying one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Robot;
using System;

public class Activity_7 : MonoBehaviour 
{
    public GameObject AchieveView;
    public GameObject HavedBuy;
    public GameObject NotBuy;
    public GameObject MonthCardReward;
    public GameObject BuyBtn;
    public UILabel TimeLabel;
    private bool isHaveBuy;

    void Awake()
    {

    }

    public void OnEnable()
    {
        UpdateAchievement_MonthCard();
    }

    public void UpdateAchievement_MonthCard()
    {
        GameGlobal.UpdateCornerList(AchieveView, GameGlobal.CameraObj);
        this.StartCoroutine(OpenAchievement_MonthCard());
    }

    IEnumerator OpenAchievement_MonthCard()
    {
        GameObject VIP_Reward = GameObject.Find("VIP_Reward");
        // Yields one frame at a time until an object named VIP_Reward exists in the scene.
        while (VIP_Reward == null)
        {
            yield return null;
            VIP_Reward = GameObject.Find("VIP_Reward");
        }
        int AchievementID = 5000;
        if (!AchievementParser.AchievementInfos.ContainsKey(AchievementID))
            yield break;

        NotBuy.SetActive(false);
        
        AchievementDef curAchievementDef = AchievementParser.AchievementInfos[AchievementID];
        AchievementItem curAchievementItem = VIP_Reward.GetComponent<AchievementItem>();
        curAchievementItem.AchievemetId = AchievementID;
        curAchievementItem.isActive = true;
        curAchievementItem.UpdateItem();
        isHaveBuy = false;
        int CurNum=0;
        int MaxNum=0;
        // The card counts as bought when the achievement counter for this definition's limit type
        // reaches its MaxNum.
        CurNum = Robot.Hero.playerData.MyAchevementInfo.AchievementNum[(int)curAchievementDef.LimitDef.LimitType];
        MaxNum = curAchievementDef.LimitDef.MaxNum;
        if (CurNum >= MaxNum)
        {
            isHaveBuy = true;
        }

        if (isHaveBuy)
        {
            TimeSpan curTime = DateTime.Now - Robot.Hero.playerData.activityData.MonthCard_BuyTime;
            // A card bought 12 days ago shows 18 days left. After 30 days, neither panel is shown.
            if (curTime.Days <= 30)
            {
                HavedBuy.SetActive(true);
                TimeLabel.text = "购买月卡"+(30-curTime.Days)+"天";
            }
        }
        else
        {
            // Shop 6, entry 0 is the purchase item bound to the NotBuy panel.
            int ShopID = 6;
            int index = 0;
            NotBuy.SetActive(true);
            ShopItem curShopItem = NotBuy.GetComponent<ShopItem>();
            curShopItem.gameObject.GetComponent<ShopItem>().index = index;
            curShopItem.gameObject.GetComponent<ShopItem>().ShopID = ShopID;
            curShopItem.gameObject.GetComponent<ShopItem>().UpdateItem(); 
        }
    }
    void Buy()
    {
        // Only the already-bought case is handled here, with a reminder.
        if (isHaveBuy)
        {
            GameGlobal.Remind("您已购买");
            return;
        }
    }
}
