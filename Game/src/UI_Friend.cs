/*
 * Drives a friend list window and a panel of up to four suggested players. On enable it resets the
 * shared item pool in GameGlobal. On the first open it sends a friend request to the server; on
 * later opens it draws the list it already holds. OpenFriendList filters
 * Hero.playerData.MyFriendList by GameGlobal.MyFriendType and fills reused pooled items, with
 * GameGlobal counters deciding which entries are skipped, shown, or left for loading more.
 * ShowFriendItems cycles through Hero.MyFriendCenterList, skipping current friends and players
 * already shown, and wraps to the start when it runs out.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Common;
using Robot;

using UnityEngine;

public class UI_Friend : MonoBehaviour 
{
    public GameObject GoodFriendNum;
    public GameObject SearchedFriend;
    public GameObject TheFriendNotExist;
    public GameObject FriendMess;
    public GameObject FriendItemsParent;

    /// <summary>
    /// These are suggestion slots. ShowFriendItems indexes the first four, so the list needs at
    /// least four.
    /// </summary>
    public List<GameObject> CurShowFriendItems = new List<GameObject>();
    public List<FriendData> ShowFriendList = new List<FriendData>();

    /// <summary>
    /// Tracks suggestions shown in earlier rounds. It is cleared on enable so cycling restarts at
    /// the top of the list.
    /// </summary>
    public List<FriendCenterData> HaveShowFriendDatas = new List<FriendCenterData>();

    void OnEnable()
    {
        HaveShowFriendDatas.Clear();
        GameGlobal.curFriendItemObj = null;
        GameGlobal.MyFriendType = FriendType.Good;
        StartCoroutine(WaitFriend());
    }

    IEnumerator WaitFriend()
    {
        GameObject FriendOffset = GameObject.Find("FriendOffset");
        if (FriendOffset == null)
        {
            // A missing FriendOffset only delays setup by one frame, because the object is not
            // looked up again.
            yield return FriendOffset;
        }

        // The pooled items under FriendOffset are emptied and refilled with FriendItem entries
        // before anything is drawn.
        GameGlobal.BagItems.Clear();
        GameGlobal.DoSomethingBeforeLoadMore(0, false);
        GameGlobal.AddSomeItem("FriendOffset", "FriendItem");

        // Only the first open asks the server for the list; later opens draw from Hero.playerData
        // directly.
        if (!GameGlobal.IsGetFriend)
        {
            GameGlobal.IsGetFriend = true;
            PK_SelectFriend_SYN pk = new PK_SelectFriend_SYN();
            Global.Send(pk);
        }
        else
        {
            OpenFriend(); 
        }
    }

    public void OpenFriend()
    {
        GameObject FriendOffset = GameObject.Find("FriendOffset");
        if (FriendOffset == null)
        {
            return;
        }
        OpenFriendList(true);
    }

    public void OpenFriendList(bool isResetPosition = false)
    {
        GameObject curDrag = GameObject.Find("FriendUIDrag");
        if (curDrag == null)
        {
            return;
        }
        GameObject FriendOffset = GameObject.Find("FriendOffset");
        if (FriendOffset == null)
        {
            return;
        }

        int curIndex = 0;
        UpdateFriendList();
        GameGlobal.UpdatecurStartIndex(ShowFriendList.Count);
        GameGlobal.isCouldLoadMore = false;

        // Entries are skipped until curIndexx reaches curStartIndex, then items are filled until
        // CurBagItemIndex reaches ShowBagItemNum, and any later entry only sets isCouldLoadMore.
        // For example, with both counters at 0, a start index of 10, a limit of 20 and 35 matches,
        // ten entries are skipped, twenty are shown and load-more is set.
        foreach (FriendData info in ShowFriendList)
        {
            // Gives each item its index in the full MyFriendList, not in the filtered list.
            curIndex = Hero.playerData.MyFriendList.IndexOf(info);
            //从开始的index开始显示
            //忽略一定数目的数据，而达到某一页的数据
            if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
            {
                GameGlobal.curIndexx++;
                continue;
            }
            else
            {
                //当前显示的个数已经达到初始化的个数
                if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
                {
                    GameGlobal.isCouldLoadMore = true;
                    continue;
                }
                else
                {
                    //当前显示的个数还没有达到已经初始化的个数，就不断重用数据
                    GameObject curItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
                    curItem.SetActive(true);
                    GameGlobal.CurBagItemIndex++;

                    FriendItem curSale = curItem.GetComponent<FriendItem>();
                    curSale.FriendIndex = curIndex;
                    curSale.curFriendData = info;
                    curSale.UpdateItem();
                }
            }
        }

        // The scroll position is reset only when asked, as OpenFriend does.
        if (isResetPosition)
        {
            curDrag.GetComponent<UIScrollView>().ResetPosition();
        }

        GameGlobal.DoSomethingAffterLoadMore();
        FriendOffset.GetComponent<UIGrid>().repositionNow = true;
        GameGlobal.ResetList(curDrag, FriendOffset, false);
    }

    private void UpdateFriendList()
    {
        int nCount = 0;
        ShowFriendList.Clear();
        foreach (FriendData info in Hero.playerData.MyFriendList)
        {
            // The label counts good friends across the whole list, whatever MyFriendType currently
            // filters.
            if (info.friendType == FriendType.Good)
            {
                nCount++;
            }
            if (info.friendType != GameGlobal.MyFriendType)
            {
                continue;
            }

            ShowFriendList.Add(info);
        }

        GoodFriendNum.GetComponent<UILabel>().text = nCount.ToString();
    }

    #region 显示有可能感兴趣的朋友

    IEnumerator WaitFriendViewSort()
    {
        GameObject FriendOffset = GameObject.Find("FriendOffset");
        if (FriendOffset == null)
        {
            yield break;
        }
        UIGrid curUIGrid = FriendOffset.GetComponent<UIGrid>();
        // Waits while the grid stays enabled, then hides the pooled items before curStartIndex.
        while (curUIGrid.enabled)
        {
            if (curUIGrid == null)
            {
                yield break;
            }
            yield return null;
        }

        for (int i = 0; i < GameGlobal.curStartIndex; i++)
        {
            GameGlobal.BagItems[i].SetActive(false);
        }
    }

    public void ShowFriendItems()
    {
        // Suggestions are left unchanged while a search result is showing.
        if (SearchedFriend.activeSelf)
        {
            return;
        }
        FriendItemsParent.SetActive(true);
        SearchedFriend.SetActive(false);       
        TheFriendNotExist.SetActive(false);

        for (int i = 0; i < CurShowFriendItems.Count; i++)
        {
            CurShowFriendItems[i].SetActive(false);
        }
        List<FriendCenterData> curFriendList = new List<FriendCenterData>();

        int nCount = 0;
        foreach (FriendCenterData info in Hero.MyFriendCenterList)
        {
            // The first pass fills slots in list order with players who are neither friends nor
            // shown before.
            if (nCount >= 4)
            {
                break;
            }
            if (IsInMyFriendList(info))
            {
                continue;
            }
            else
            {
                if (HaveShowFriendDatas.Contains(info))
                {
                    continue;
                }
                curFriendList.Add(info);
                HaveShowFriendDatas.Add(info);
                CurShowFriendItems[nCount].SetActive(true);
                CurShowFriendItems[nCount].GetComponent<FriendCenterItem>().ChangName(info);
                nCount++;
            }
        }
        // Fewer than four means the candidates ran out. The history is reset to this round's picks
        // and the remaining slots are filled again from the start. For example, with candidates A
        // to F and A to D already shown, this round shows E, F, A and B.
        if (nCount >= 4)
        {
            return;
        }
        else
        {
            HaveShowFriendDatas.Clear();
            HaveShowFriendDatas.AddRange(curFriendList);
            foreach (FriendCenterData info in Hero.MyFriendCenterList)
            {
                if (nCount >= 4)
                {
                    break;
                }
                if (IsInMyFriendList(info))
                {
                    continue;
                }
                else
                {
                    if (HaveShowFriendDatas.Contains(info))
                    {
                        continue;
                    }
                    HaveShowFriendDatas.Add(info);
                    CurShowFriendItems[nCount].SetActive(true);
                    CurShowFriendItems[nCount].GetComponent<FriendCenterItem>().ChangName(info);
                    nCount++;
                }
            }
        }
    }

    private bool IsInMyFriendList(FriendCenterData curData)
    {
        bool isIn = false;
        foreach (FriendData info in Hero.playerData.MyFriendList)
        {
            // Friendship is judged only by matching names.
            if (info.name == curData.playername)
            {
                isIn = true;
                break;
            }
        }

        return isIn;
    }
    
    public void ShuangXinFriend()
    {
        ShowFriendItems();
    }
    #endregion
}
