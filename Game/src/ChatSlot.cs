/*
 * Renders one chat line in one of two layouts. The m layout is used when the talker's name equals
 * the player's name. Any other talker gets the n layout, which also lets ShowFriend open the
 * UI_Chat friend popup for that item.
 */
using System;
using UnityEngine;
using Common;
using Robot;

public class ChatSlot : MonoBehaviour
{
    public UILabel nTalker;
    public UILabel nTalkInfo;
    public GameObject nTalkerHead;
    public UILabel mTalker;
    public UILabel mTalkInfo;
    public GameObject mTalkerHead;
    public ChatItem item;
    private bool isCouldClick;


    public void UpdateItem()
    {
        if (nTalker == null || nTalkInfo == null || item == null)
        {
            return;
        }
        // Both layouts are hidden and the click flag is reset first, so a reused slot shows only
        // the layout for its current item.
        isCouldClick = false;
        mTalkerHead.transform.parent.gameObject.SetActive(false);
        nTalkerHead.transform.parent.gameObject.SetActive(false);
        // The sender is identified only by comparing name strings.
        if (item.talker == Hero.playerData.playername)
        {
            mTalkerHead.transform.parent.gameObject.SetActive(true);
            mTalker.text = item.talker;
            if (item.talker != string.Empty)
            {
                mTalkInfo.text = item.text;
            }
            else
            {
                mTalkInfo.text = item.text;
            }
            GameGlobal.SetItemIcon(mTalkerHead, item.HeadImgName);
        }
        else
        {
            // Only lines from other talkers can open the friend popup.
            isCouldClick = true;
            nTalkerHead.transform.parent.gameObject.SetActive(true);
            nTalker.text = item.talker;
            if (item.talker != string.Empty)
            {
                nTalkInfo.text = item.text;
            }
            else
            {
                nTalkInfo.text = item.text;
            }
            GameGlobal.SetItemIcon(nTalkerHead, item.HeadImgName);
        }
    }

    public void ShowFriend()
    {
        if (isCouldClick == false)
        {
            return;
        }
        if (item == null)
        {
            return;
        }
        UI_Chat curChat = UnityEngine.Object.FindObjectOfType<UI_Chat>();
        GameObject mFriend = curChat.ChatFriend;
        // The item is assigned before SendCurrMessage, which returns early without one.
        mFriend.GetComponent<ChatFriend>().mChatItem = item;
        mFriend.SetActive(true);
        mFriend.GetComponent<ChatFriend>().SendCurrMessage();
    }
}
