/*
 * Builds the paged mail list from the player's mailbox. UpdateMail clears the old items under
 * MailOffset, filters and reverses the mail with UpdateMailDatas, drops delete selections,
 * prepares the shared pool through GameGlobal, then calls OpenMailList. OpenMailList reads
 * CurMailDatas, so that list must be rebuilt first. Paging state is shared in GameGlobal:
 * curStartIndex, curIndexx, CurBagItemIndex, BagItems and isCouldLoadMore.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Robot;

public class UI_Mail : MonoBehaviour {
    public GameObject LoadMoreObj;
    public GameObject LoadLessObj;

    /// <summary>
    /// Rebuilt on each UpdateMailDatas call; its order, newest first, is the display order.
    /// </summary>
    public List<MailData> CurMailDatas = new List<MailData>();

    void Start()
    {
        // Loads once on start; UpdateMail does nothing if UI_Mail or MailOffset is not found yet.
        UpdateMail();
    }
    /// <summary>
    /// Old mail items are destroyed and the pool rebuilt before paging; delete selections are
    /// dropped with it.
    /// </summary>
    public void UpdateMail()
    {
        GameObject UI_Mail = GameObject.Find("UI_Mail");
        if (UI_Mail == null)
            return;

        GameObject MailOffset = GameObject.Find("MailOffset");
        if (MailOffset == null)
            return;
        Common.Helper.DestroyChildren(MailOffset);

        UpdateMailDatas();
        GameGlobal.curDeleteMailDatas.Clear();
        // These GameGlobal calls come after filtering and before OpenMailList, which fills
        // GameGlobal.BagItems slots by CurBagItemIndex.
        GameGlobal.DoSomethingBeforeLoadMore(0, false);
        GameGlobal.AddSomeItem("MailOffset", "MailItem");
        

        OpenMailList(true);
    }
    /// <summary>
    /// Battle hides common and game mail; System hides warning, system, advertising and common
    /// mail; All keeps everything.
    /// </summary>
    public void UpdateMailDatas()
    {
        CurMailDatas.Clear();
        foreach (MailData curData in Hero.playerData.MyMailList)
        {
            // There is no default case, so any other button type keeps every mail, as All does.
            switch (GameGlobal.curMailBtnType)
            {
                case MailBtn.MailBtnType.All:
                    break;
                case MailBtn.MailBtnType.Battle:
                    if (curData.mailType == MailType.MAIL_COMMON || curData.mailType == MailType.MAIL_GAME)
                        continue;
                    break;
                case MailBtn.MailBtnType.System:
                    if (curData.mailType == MailType.MAIL_WARNING || curData.mailType == MailType.System || curData.mailType == MailType.MAIL_ADVERTISING || curData.mailType == MailType.MAIL_COMMON)
                        continue;
                    break;
            }
            CurMailDatas.Add(curData);
        }
        // Reversed so the last mail in MyMailList is shown first.
        CurMailDatas.Reverse();
    }

    public void OpenMailList(bool isResetPosition = false)
    {
        GameObject MailUIDrag = GameObject.Find("MailUIDrag");
        if (MailUIDrag == null)
            return;
        GameObject MailOffset = GameObject.Find("MailOffset");
        if (MailOffset == null)
            return;
        GameGlobal.isCouldLoadMore = false;
        // The page start comes from the filtered count. If curStartIndex is 20 and curIndexx
        // starts at 0, the first 20 mails only count up, later ones fill slots until
        // CurBagItemIndex reaches ShowBagItemNum, and any mail past that only sets
        // isCouldLoadMore.
        GameGlobal.UpdatecurStartIndex(CurMailDatas.Count);
        foreach (MailData curData in CurMailDatas)
        {

            if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
                GameGlobal.curIndexx += 1;
            else
            {
                if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
                    GameGlobal.isCouldLoadMore = true;
                else
                {
                    GameObject curItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
                    curItem.SetActive(true);
                    GameGlobal.CurBagItemIndex++;
                    // MailIndex is the position in the full mail list, so item actions still apply
                    // after filtering.
                    curItem.GetComponent<MailItem>().MailIndex = Hero.playerData.MyMailList.IndexOf(curData);

                    curItem.GetComponent<MailItem>().UpdateItem(false);
                }
            }
        }
        GameGlobal.DoSomethingAffterLoadMore();
        MailOffset.GetComponent<UIGrid>().repositionNow = true;
        // UpdateMail passes true, so a rebuilt list returns the scroll view to its start.
        if (isResetPosition)
            MailUIDrag.GetComponent<UIScrollView>().ResetPosition();
        GameGlobal.ResetList(MailUIDrag, MailOffset, false);
    }
}
