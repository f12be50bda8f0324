/*
 * A popup with a chat sender's details. SendCurrMessage fills the fight value, level, name and
 * head icon from mChatItem. A click hides the popup, and TurnToTalkSelf hides it and then sends
 * OnClick to TalkSelf.
 */
using UnityEngine;
using Robot;
using Common;

public class ChatFriend : MonoBehaviour
{
    public string ChatName = string.Empty;
    public GameObject HeadImage;
    public UILabel PlayerName;
    public GameObject TalkSelf;
    public ChatItem mChatItem;
    public UILabel FightValue;
    public UILabel LV;
    public void SendCurrMessage()
    {
        // ChatSlot.ShowFriend assigns the item before calling this method.
        if (mChatItem == null)
        {
            return;
        }
        FightValue.text = "战斗力：" + mChatItem.AttackPower.ToString();
        LV.text = "LV:" + mChatItem.Level.ToString();
        PlayerName.text = mChatItem.talker;
        ChatName = mChatItem.talker;
        GameGlobal.SetItemIcon(HeadImage, mChatItem.HeadImgName);
    }

    void OnClick()
    {
        gameObject.SetActive(false);
    }

    void TurnToTalkSelf()
    {
        gameObject.SetActive(false);
        TalkSelf.SendMessage("OnClick");
    }
}
