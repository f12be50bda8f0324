/*
 * Drives a card-draw activity with a free draw every 24 hours and a paid draw priced from card
 * play entry 50. OnEnable sets the price, hides the result panels and asks the server for the
 * ranking list. UpdateList starts the cooldown display, which Update then refreshes once a second.
 * UpdateAllReward fills the reward and card preview slots. GetCard and GetCardWithOutMoney send a
 * draw command and clear the result panel that UpdateRoleCard fills from
 * GameGlobal.newCardPlayData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Robot;
using Common;

public class Activity_5 : MonoBehaviour 
{
    public List<int> CardIDs        = new List<int>();
    public List<int> RewardIDs      = new List<int>();
    public List<string> StringList  = new List<string>();
    
    public UISprite MoneyImg;
    public UILabel MoneyLabel;
    public List<GameObject> RewardItems      = new List<GameObject>();
    public List<GameObject> CouldGetCardItems      = new List<GameObject>();
    public UILabel NameLabel;
    public GameObject RobotPos;

    public GameObject CardRewardUI;
    public GameObject ConfirmCardReward;
    
    /// <summary>
    /// Seconds until the next label refresh in Update. A value of 0 forces a refresh on the next
    /// frame.
    /// </summary>
    private float ShowTime;
    /// <summary>
    /// Set once 24 hours have passed since GetCardTime. It gates the free draw and stops the Update
    /// timer.
    /// </summary>
    private bool isCouldGetCard;
    public UILabel TimeText;
    public UILabel ListLabel;
    private bool isStart;
    private int costMoney;
    public UILabel mCardNumLabel;
    /// <summary>
    /// Card play entry holding the paid draw price.
    /// </summary>
    int cardIndex = 50;
    private void OnEnable()
    {
        // Without this entry the method returns before any panel is reset or any request is sent.
        if (!CardPlayParser.CardPlayDefInfos.ContainsKey(cardIndex))
            return;
        Robot.CardPlayData info = CardPlayParser.GetCardPlayData(cardIndex);
        
        MoneyLabel.text = info.CostMoney_2.ToString();
        costMoney = info.CostMoney_2;
        CardRewardUI.SetActive(false);
        ConfirmCardReward.SetActive(false);
        TimeText.gameObject.SetActive(false);
        isStart = false;

        PK_CardTime_RankingList_CMD cmd = new  PK_CardTime_RankingList_CMD();
        Global.Send(cmd, true);
        UpdateAllReward();
    }
    
    void Update()
    {
        // The timer ticks only after UpdateList has started it, and stops once the free draw is
        // ready.
        if (!isStart)
            return;
        if(isCouldGetCard)
            return;

        ShowTime-= Time.deltaTime;
        if (ShowTime <= 0)
        {
            TimeSpan curTime = DateTime.Now - Robot.Hero.playerData.activityData.GetCardTime;
            if (curTime.TotalHours >= 24)
            {
                TimeText.text ="可免费抽取神将";
                this.isCouldGetCard = true;
            }
            else
            {
                // Shows the time remaining to 24 hours. After 5:10:20 elapsed this shows 18:49:39.
                TimeText.text = (23-curTime.Hours).ToString() + ":" + (60 - curTime.Minutes - 1).ToString() + ":" + (60 - curTime.Seconds - 1).ToString()+"后可免费抽将";
                ShowTime = 1;
            }
        }
    }

    public void UpdateRoleCard()
    {
        ConfirmCardReward.SetActive(true);
        // Only the first drawn entry is shown. An item result leaves the panel enabled but
        // otherwise unchanged.
        switch (GameGlobal.newCardPlayData[0].curCardPlayData.CardType)
        {
            case CardPlayType.CardPlayType_Item:
                break;
            case CardPlayType.CardPlayType_Machine:
                MachineDef info = MachineParser.MachineDefInfos[GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum];
                
                NameLabel.text = info.MachineName;

                RobotPos.SetActive(true);
                // The old model is removed before the new one is loaded into RobotPos.
                Helper.DestroyChildren(RobotPos);
                GameGlobal.LoadDynamicModel(info, RobotPos);
                break;
        }
       
    }

    public void UpdateTime()
    {
        this.isCouldGetCard = false;
         // Zero makes the next Update recompute the cooldown at once, provided UpdateList has set
         // isStart.
         ShowTime = 0;
    }
    
    public void UpdateList()
    {
        isStart = true;
        TimeText.gameObject.SetActive(true);
        TimeSpan curTime = DateTime.Now - Robot.Hero.playerData.activityData.GetCardTime;
        if (curTime.TotalHours >= 24)
        {
            TimeText.text = "可免费抽取神将";
            this.isCouldGetCard = true;
        }
        else
        {
            TimeText.text = (23 - curTime.Hours).ToString() + ":" + (60 - curTime.Minutes - 1).ToString() + ":" + (60 - curTime.Seconds - 1).ToString() + "后可免费抽将";
        }

        //上一次免费抽将获得物品均显示
        ListLabel.text = string.Empty;

        // StringList holds the lines shown for the last free draw. An empty list shows a
        // placeholder instead.
        if (StringList.Count == 0)
        {
            ListLabel.text = "无";
            return;
        }
        foreach (string str in StringList)
        {
            ListLabel.text += str + '\n';
        }
    }

    public void UpdateAllReward()
    {
        // These defaults are used only when the inspector list is empty.
        if (RewardIDs.Count == 0)
        {
            RewardIDs.Add(1000);
            RewardIDs.Add(1001);
            RewardIDs.Add(1002);
            RewardIDs.Add(1003);
        }
        mCardNumLabel.text = "积分 : " + Robot.Hero.playerData.activityData.GetCardTime_Num.ToString();
        int i = 0;
        foreach (int id in RewardIDs)
        {
            // i advances only for IDs found in RewardDefInfos, so missing rewards leave no gaps in
            // the slots. IDs beyond the slot count are ignored.
            if (i == RewardItems.Count)
                break;
            if (!Robot.RewardParser.RewardDefInfos.ContainsKey(id))
                continue;
            UILabel text = RewardItems[i].GetComponent<UILabel>();
            text.text = string.Empty;
            RewardDef curRewardDef = Robot.RewardParser.RewardDefInfos[id];
            // Zero amounts are left out, so each slot lists only the currencies and items actually
            // given.
            if (curRewardDef.Rewards_Money1 != 0)
            {
                text.text += "金币 X " + curRewardDef.Rewards_Money1.ToString()+"    ";
            }
            if (curRewardDef.Rewards_Money2 != 0)
            {
                text.text += "灵石 X " + curRewardDef.Rewards_Money2.ToString() + "    ";
            }
            foreach (ItemArrayDef arr in curRewardDef.ItemArray)
            {
                if (!ItemParser.ItemDefInfos.ContainsKey(arr.ItemID))
                    continue;
                ItemDef iteminfo = ItemParser.ItemDefInfos[arr.ItemID];
                text.text += iteminfo.ItemName + " X " + arr.ItemNum.ToString()+"    ";
            }
            i++;
        }

        //卡将类
        i = 0;
        if (CardIDs.Count == 0)
        {
            CardIDs.Add(6001);
            CardIDs.Add(6004);
            CardIDs.Add(6006);
        }
        
        // As in the reward loop, a slot is used only for IDs found in MachineDefInfos.
        foreach (int id in CardIDs)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(id))
                continue;
            MachineDef info = MachineParser.MachineDefInfos[id];
            GameGlobal.SetItemIcon(CouldGetCardItems[i].transform.FindChild("Img").gameObject, info.ImageName);
            CouldGetCardItems[i].transform.FindChild("NameText").GetComponent<UILabel>().text = info.MachineName;
            i++;
        }
        
    }

    public void GetCardWithOutMoney()
    {
        // The flag is set only by the cooldown checks in UpdateList and Update.
        if (!isCouldGetCard)
        {
            GameGlobal.Remind("时间未到");
            return;
        }
        PK_Activity_GetCard_CMD cmd = new PK_Activity_GetCard_CMD();
        cmd.IsCostMoney = false;
        Global.Send(cmd, true);
        // The result panel opens empty because the previous model and name are cleared here.
        CardRewardUI.SetActive(true);

        Helper.DestroyChildren(RobotPos);
        NameLabel.text = string.Empty;
    }
   
    

    public void GetCard()
    {
        // Money[1] is compared with the price read in OnEnable.
        if (Robot.Hero.playerData.Money[1] < costMoney)
        {
            GameGlobal.Remind("灵石不足");
            return;
        }
        PK_Activity_GetCard_CMD cmd = new PK_Activity_GetCard_CMD();
        cmd.IsCostMoney = true;
        Global.Send(cmd, true);
        CardRewardUI.SetActive(true);
        Helper.DestroyChildren(RobotPos);
        NameLabel.text = string.Empty;
    }
}
