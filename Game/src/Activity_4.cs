/*
 * Shows the VIP daily reward as an achievement entry. OnEnable starts a coroutine that refreshes
 * the corner list and waits for a VIP_Reward object. It then clears the object's pieces and binds
 * it to the achievement for the player's VIP level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Robot;

public class Activity_4 : MonoBehaviour 
{
    public GameObject AchieveView;
    public GameObject VIP_Reward;
    public UILabel Tit;

    void Awake()
    {
        
    }
    
    public void OnEnable()
    {
        this.StartCoroutine(OpenAchievement_VIP());
    }

    private void GetVIP_Reward()
    {
    }

    IEnumerator OpenAchievement_VIP()
    {
        GameGlobal.UpdateCornerList(AchieveView, GameGlobal.CameraObj);

        GameObject VIP_Reward = GameObject.Find("VIP_Reward");
        // The local VIP_Reward shadows the field. The loop yields one frame at a time until a
        // scene object named VIP_Reward exists or the field is assigned, and a found scene object
        // is used ahead of the field.
        while (VIP_Reward == null && this.VIP_Reward == null)
        {
            yield return null;
            VIP_Reward = GameObject.Find("VIP_Reward");
        }
        if (VIP_Reward == null) VIP_Reward = this.VIP_Reward;

        AchievementItem curAchievementItem = VIP_Reward.GetComponent<AchievementItem>();
        curAchievementItem.PhaseTxt.gameObject.SetActive(false);
        foreach (GameObject item in curAchievementItem.AchievePiece)
        {
            GameGlobal.SetItemIcon(item, string.Empty);
            item.SetActive(false);
        }
        // There is one achievement per VIP level: level 3 maps to 4003 and level 0 to 4000.
        int AchievementID = 4000 + Robot.Hero.playerData.vipData.Level;
        
        Tit.text = "VIP每日福利";
        if(Robot.Hero.playerData.vipData.Level == 0)
            Tit.text = "对不起！你的VIP等级为0";
        
        // With no definition the item stays cleared and only the title is set.
        if (!AchievementParser.AchievementInfos.ContainsKey(AchievementID))
            yield break;
        AchievementDef curAchievementDef = AchievementParser.AchievementInfos[AchievementID];
        
        curAchievementItem.AchievemetId = AchievementID;
        curAchievementItem.isActive = true;
        curAchievementItem.UpdateItem();
    }
}
