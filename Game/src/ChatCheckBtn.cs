/*
 * Chat channel tab toggle. The guild tab is unclickable while the player's GuildID is 0. Clicking
 * a tab points GameGlobal.NowChatList at that channel's list and makes UI_Chat refresh.
 */
using UnityEngine;
using Common;
using Robot;

public class ChatCheckBtn : MonoBehaviour
{
    public ChatChannel chatchannel;


    void OnEnable()
    {
        if (chatchannel == ChatChannel.Guild)
        {
            if (Robot.Hero.playerData.GuildID == 0)
            {
                this.transform.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                this.transform.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }

    void OnClick()
    {
        UIToggle uiToggle = GetComponent<UIToggle>();
        // The channel changes only when the toggle ends up checked; otherwise the list for the
        // current global channel is reloaded.
        if (uiToggle.isChecked)
        {
            GameGlobal.MyChatChannel = chatchannel;
        }

        if (GameGlobal.MyChatChannel == ChatChannel.General)
        {
            GameGlobal.NowChatList = GameGlobal.GeneralChatList;

        }
        else if (GameGlobal.MyChatChannel == ChatChannel.Character)
        {
            GameGlobal.NowChatList = GameGlobal.PrivateChatList;

        }
        else if (GameGlobal.MyChatChannel == ChatChannel.Guild)
        {
            GameGlobal.NowChatList = GameGlobal.GuildChatList;
        }
        // UI_Chat's timer and flags are set before UpdateChat so that call runs with them in
        // place.
        GameObject.FindObjectOfType<UI_Chat>().diffTime = 0;
        GameObject.FindObjectOfType<UI_Chat>().isAuto = true;
        GameObject.FindObjectOfType<UI_Chat>().isResetPosition = true;
        GameObject.FindObjectOfType<UI_Chat>().UpdateChat();
    }

}
