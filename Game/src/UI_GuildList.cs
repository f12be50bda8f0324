/*
 * Lists guilds. Enabling the window sends a guild search command, and UpdateGuildList rebuilds one
 * GuildListItem per GameGlobal.GuildList entry under GuildListOffset, showing the tips object
 * instead when the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Robot;
using Common;

public class UI_GuildList : MonoBehaviour 
{
    public GameObject GuildListTips;

	void OnEnable () 
    {
        PK_GuildSerch_CMD cmd = new PK_GuildSerch_CMD();
        Global.Send(cmd);
	}

    #region 更新工会列表信息
    public void UpdateGuildList()
    {
        StartCoroutine(UpdateGuildListItem());
    }

    IEnumerator UpdateGuildListItem()
    {
        GameObject ui_GuildList = GameObject.Find("UI_GuildList");
        // Each of the three yields waits one frame.
        yield return ui_GuildList;

        GameObject GuildListOffset = GameObject.Find("GuildListOffset");
        yield return GuildListOffset;

        // Old items are destroyed before the empty check, so an empty result leaves only the tips.
        Helper.DestroyChildren(GuildListOffset);
        GameObject tips = GameObject.FindObjectOfType<UI_GuildList>().GuildListTips;
        yield return tips;

        if (GameGlobal.GuildList.Count == 0)
        {
            tips.SetActive(true);
            yield break;
        }
        else
        {
            tips.SetActive(false);
        }

        for (int i = 0; i < GameGlobal.GuildList.Count; i++)
        {
            GuildShowData curGuildData = GameGlobal.GuildList[i];
            GameObject curGuildItem = GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "GuildListItem", typeof(GameObject))) as GameObject;

            Helper.Bind(GuildListOffset.transform, curGuildItem, false);
            GuildListItem GuildItem = curGuildItem.GetComponent<GuildListItem>();
            GuildItem.curGuildData = curGuildData;
            GuildItem.UpdateItem();
        }
        GuildListOffset.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion
}
