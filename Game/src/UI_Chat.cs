/*
 * Runs the chat panel. On enable it switches to the general channel and fills pooled ChatSlot
 * objects with matching messages from GameGlobal.NowChatList. OnEnable waits for ChatOffset,
 * builds the slots and then calls UpdateChat. Meanwhile, Update asks the server for the current
 * channel's list every 3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

public class UI_Chat : MonoBehaviour 
{
    public GameObject ChatFriend;
    public List<ChatItem> CurrChatItems = new List<ChatItem>();

    public bool isResetPosition = true;

    public bool isAuto = true;

    public float diffTime;

    void OnEnable()
    {
        // The panel always reopens on the general channel and its list, whatever channel was used
        // last.
        GameGlobal.MyChatChannel = ChatChannel.General;
        GameGlobal.NowChatList = GameGlobal.GeneralChatList;        
        StartCoroutine(WaitChatList());
    }

    void Update()
    {
        // The first request goes out once diffTime drops below zero, and then every 3 s while this
        // component is enabled.
        diffTime -= Time.deltaTime;
        if (diffTime < 0)
        {
            PK_ChatList Data = new PK_ChatList();
            Data.ChatType = GameGlobal.MyChatChannel;
            Data.IsAuto = true;
            Global.Send(Data, true);
            diffTime = 3f;
        }
    }

    IEnumerator WaitChatList()
    {
        GameObject curUI_Chat = GameObject.Find("UI_Chat");
        if (curUI_Chat == null)
        {
            yield return curUI_Chat;
        }

        GameObject ChatOffset = GameObject.Find("ChatOffset");
        // The slot parent may not exist yet, so it is polled each frame. ChatSlot items are added
        // under it only once it is found.
        while (ChatOffset == null)
        {
            yield return null;
            ChatOffset = GameObject.Find("ChatOffset");
        }
        GameGlobal.DoSomethingBeforeLoadMore(0, false);
        GameGlobal.AddSomeItem("ChatOffset", "ChatSlot");
        UpdateChat();
    }
       
    public void UpdateChat()
    {
        GameGlobal.DoSomethingBeforeLoadMore(0, false);

        StartCoroutine(UpdateChatList());
        
    }

    IEnumerator UpdateChatList()
    {
        GameObject curUI_Chat = GameObject.Find("UI_Chat");
        if (curUI_Chat == null)
        {
            yield return curUI_Chat;
        }

        GameObject ChatOffset = GameObject.Find("ChatOffset");
        while (ChatOffset == null)
        {
            yield return null;
            ChatOffset = GameObject.Find("ChatOffset");
        }

        GameObject ChatUIDrag = GameObject.Find("ChatUIDrag");
        
        // Only messages on the current channel are shown. CurBagItemIndex counts the pooled slots
        // used, and once it reaches ShowBagItemNum the remaining messages are skipped.
        foreach (var curChat in GameGlobal.NowChatList)
        {            
            if (curChat.channel != GameGlobal.MyChatChannel)
            {
                continue;
            }
            if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
            {
                continue;
            }
            GameObject chatSlotObj = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
            chatSlotObj.SetActive(true);
            GameGlobal.CurBagItemIndex ++;
            ChatSlot curChatSlot = chatSlotObj.GetComponent<ChatSlot>();
            curChatSlot.item = curChat;
            curChatSlot.UpdateItem();
        }
        GameGlobal.DoSomethingAffterLoadMore();
        //重新定位
       
        ListAwaysDown mListAwaysDown = FindObjectOfType<ListAwaysDown>();
        ChatOffset.GetComponent<UIGrid>().repositionNow = true;

        // Scroll position and list size are reset only on the first update, because this class
        // never sets isResetPosition back to true.
        if (isResetPosition)
        {
            isResetPosition = false;
            ChatUIDrag.GetComponent<UIScrollView>().ResetPosition();
            mListAwaysDown.ResetSize();
        }
        if (!isAuto)
        {
            StartCoroutine(MoveScrollBar());
        }
    }

    IEnumerator MoveScrollBar()
    {
        GameObject ChatBar = GameObject.Find("ChatBar");
        yield return ChatBar;
        if (ChatBar == null)
        {
            yield break;
        }

        UIScrollBar curUIScrollBar = ChatBar.GetComponent<UIScrollBar>();
        // If the bar fills 90% or more, the content nearly fits and no scrolling is done.
        if (curUIScrollBar.barSize >= 0.9f)
        {
            yield break;
        }
        while (true)
        {
            if (ChatBar == null)
            {
                yield break;
            }
            // Each frame moves the value 10% closer to 1; starting from 0, it passes 0.995 after
            // about 51 frames and then snaps to the bottom.
            curUIScrollBar.value = Mathf.Lerp(curUIScrollBar.value, 1f, 0.1f);
            if (Mathf.Abs(curUIScrollBar.value) > 0.995f)
            {
                curUIScrollBar.value = 1f;
                break;
            }
            yield return null;
        }
    }
}
