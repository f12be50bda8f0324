/*
 * Controls the guild window. Enabling it asks the server for guild data only when
 * GameGlobal.EnterBattleID is 0. Each Open method hides GuildMain, shows one named child panel of
 * UI_Guild, and fills it from Hero.MyGuildData, Hero.playerData and GameGlobal. The manage panel
 * enables buttons by rank, matching the president checks UI_Confirm applies, and UpdateGuildInfo
 * refreshes the header labels one frame after it is called.
 */
using System.Collections.Generic;
using System.Collections;
using Common;
using Robot;
using UnityEngine;

public class UI_Guild : MonoBehaviour 
{
    public GameObject GuildMain;
    public GameObject Camera3D;
    public GameObject GuildListTips;

    void OnEnable()
    {
        if (GameGlobal.EnterBattleID == 0)
        {
            PK_GuildSelect_SYN pk = new PK_GuildSelect_SYN();
            Global.Send(pk); 
        }
    }

    #region 进入到工会页
    public void OpenHall()
    {
        // Both panels are looked up by name under UI_Guild, and if either is missing nothing
        // changes.
        GameObject obj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildHall");
        GameObject tempObj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildMain");
        if (obj == null || tempObj == null)
        {
            return;
        }
        tempObj.SetActive(false);
        obj.SetActive(true);
        GameGlobal.UpdateGuildHall();
    }
    #endregion

    #region 工会商店
    /******************/
    /**进入到工会商店**/
    /******************/
    public void OpenGuildShop()
    {
        GameObject obj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildShop");
        GameObject tempObj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildMain");
        if (obj == null || tempObj == null)
        {
            return;
        }
        tempObj.SetActive(false);
        obj.SetActive(true);
        // This is the id that UI_Confirm.GuildExchange later sends as ShopIndex.
        GameGlobal.ShopID = 50;//工会商店ID
        GameGlobal.UpdateGuildShop(true);
    }
    #endregion

    #region 工会副本
    /******************/
    /**进入到工会副本**/
    /******************/
    public void OpenGuildFB()
    {
        GameObject obj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildFB");
        GameObject tempObj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildMain");
        if (obj == null || tempObj == null)
        {
            return;
        }
        tempObj.SetActive(false);
        obj.SetActive(true);

        // GameObject.Find returns only active objects, so this lookup has to follow the panel's
        // activation.
        GameObject GuildFBListOffset = GameObject.Find("GuildFBListOffset");
        if (GuildFBListOffset == null)
        {
            return;
        }
        // The list is rebuilt from scratch every time the panel opens.
        Helper.DestroyChildren(GuildFBListOffset);

        // Sums today's play counts from BattleList_EveryDay across every listed battle.
        int todayNum = 0;
        //这里只显示订单活动103000-103009
        for (int i = 103000; i < 103010; i++)
        {
            //加活动
            if (!BattleParser.BattleDefInfos.ContainsKey(i))
            {
                continue;
            }
            BattleDef CurDef = BattleParser.BattleDefInfos[i];
            if (CurDef == null)
            {
                continue;
            }

            // One item is created for each id in the range that has a BattleDef.
            GameObject CurBossItem = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "GuildFBItem", typeof(GameObject))) as GameObject;
            Helper.Bind(GuildFBListOffset.transform, CurBossItem, false);
            CurBossItem.GetComponent<GuildFBItem>().BattleID = i;
            CurBossItem.GetComponent<GuildFBItem>().BattleData = CurDef;
            CurBossItem.GetComponent<GuildFBItem>().UpdateItem();

            if (Hero.playerData.MyAchevementInfo.BattleList_EveryDay.ContainsKey(i))
            {
                todayNum += Hero.playerData.MyAchevementInfo.BattleList_EveryDay[i];
            }
        }
        GuildFBListOffset.GetComponent<UIGrid>().repositionNow = true;

        GameObject CurMemberCount = Helper.FindChild(obj, "TodayTime");
        // Shows the tries left out of five; for example, plays of 2 and 1 display 3/5.
        CurMemberCount.GetComponent<UILabel>().text = "今日次数：" + (5 - todayNum).ToString() + "/5";
    }
    #endregion

    #region 成员管理
    /********************/
    /**进入到成员管理界面**/
    /********************/
    public void OpenMemberManage()
    {
        GameObject obj = Helper.FindChild(GameObject.Find("UI_Guild"), "MemberManage");
        GameObject tempObj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildMain");
        if (obj == null || tempObj == null)
        {
            return;
        }
        tempObj.SetActive(false);
        obj.SetActive(true);

        // Also found only after the panel is active.
        GameObject memberCount = GameObject.Find("MemberCount");
        if (memberCount == null)
        {
            return;
        }
        memberCount.GetComponent<UILabel>().text = "公会成员：" + Hero.MyGuildData.MemberList.Count.ToString() + "/" + Hero.MyGuildData.MaxMemberNum.ToString();

        GameGlobal.SortGuildMemberList(0);
        GameGlobal.UpdateMemberList();
    }
    #endregion

    #region 进入到公会管理界面
    /********************/
    /**进入到公会管理界面**/
    /********************/
    public void OpenGuildManage()
    {
        GameObject obj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildManage");
        GameObject tempObj = Helper.FindChild(GameObject.Find("UI_Guild"), "GuildMain");
        if (obj == null || tempObj == null)
        {
            return;
        }
        tempObj.SetActive(false);
        obj.SetActive(true);
        GuildMemberData curGuild = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curGuild == null)
        {
            return;
        }
        // These lookups also need the panel to be active. If any of the four buttons is missing,
        // none is changed.
        GameObject GuildDeclarationBtn = GameObject.Find("GuildDeclarationBtn");
        GameObject DisbandGuildBtn = GameObject.Find("DisbandGuildBtn");
        GameObject ExitGuildBtn = GameObject.Find("ExitGuildBtn");
        GameObject JoinCondition = GameObject.Find("JoinConditionBtn");
        if (GuildDeclarationBtn == null || DisbandGuildBtn == null || ExitGuildBtn==null||JoinCondition==null)
        {
            return;
        }
        // Disabling a BoxCollider stops clicks but leaves the button visible. The president gets
        // declaration, disband and join condition; every other rank gets only exit.
        if (curGuild.memberType == GuildMemberType.President)
        {
            GuildDeclarationBtn.GetComponent<BoxCollider>().enabled = true;
            DisbandGuildBtn.GetComponent<BoxCollider>().enabled = true;
            JoinCondition.GetComponent<BoxCollider>().enabled = true;
            ExitGuildBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            GuildDeclarationBtn.GetComponent<BoxCollider>().enabled = false;
            DisbandGuildBtn.GetComponent<BoxCollider>().enabled = false;
            JoinCondition.GetComponent<BoxCollider>().enabled = false;
            ExitGuildBtn.GetComponent<BoxCollider>().enabled = true;
        }
    }
    #endregion

    #region 刷新工会一些界面
    public void UpdateGuildInfo()
    {
        StartCoroutine(UpdateGuildView());
    }

    IEnumerator UpdateGuildView()
    {
        GameObject ui_Guild = GameObject.Find("UI_Guild");
        // Waits one frame before reading guild data.
        yield return ui_Guild;

        GuildMemberData curMember = Hero.MyGuildData.GetMember(Hero.playerData._id);
        if (curMember == null)
        {
            yield break;
        }

        GameObject EditNoticeBtn = Helper.FindChild(GameObject.Find("GuildMain"), "EditNoticeBtn");
        if (EditNoticeBtn == null)
        {
            yield break;
        }

        if (curMember.memberType == GuildMemberType.President)
        {
            EditNoticeBtn.SetActive(true);
        }
        else
        {
            EditNoticeBtn.SetActive(false);
        }

        GameObject GuildLv = Helper.FindChild(GameObject.Find("GuildInfo"), "GuildLv");
        GameObject MemberCount = Helper.FindChild(GameObject.Find("GuildInfo"), "MemberCount");
        GameObject GuildName = Helper.FindChild(GameObject.Find("GuildInfo"), "GuildName");
        GameObject GuildNotice = Helper.FindChild(GameObject.Find("GuildInfo"), "GuildNotice");

        if (GuildLv == null || MemberCount == null || GuildName == null || GuildNotice == null)
        {
            yield break;
        }

        GuildLv.GetComponent<UILabel>().text = "Lv." + Hero.MyGuildData.Level.ToString();
        GuildName.GetComponent<UILabel>().text = Hero.MyGuildData.Name;
        MemberCount.GetComponent<UILabel>().text = "成员：" + Hero.MyGuildData.MemberList.Count.ToString() + "/" + Hero.MyGuildData.MaxMemberNum.ToString();
        GuildNotice.GetComponent<UILabel>().text = Hero.MyGuildData.Notice;
        // Moves the tween's end point 30 left per character, starting from -40. A ten-character
        // notice ends at -340.
        GuildNotice.GetComponent<TweenPosition>().to.x = -40 - Hero.MyGuildData.Notice.Length * 30;
    }
    #endregion
}
