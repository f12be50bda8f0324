/*
 * Builds the achievement list views. OnEnable first rebuilds GameGlobal.CouldGetAchieveIDs in
 * display order: completable ids, then not completable ids, then ids already in the player's
 * AchievementList. It then starts one of three coroutines, chosen by `type` and by this object's
 * name. The "other" view fills pooled GameGlobal.BagItems in pages, using the shared counters
 * curIndexx, curStartIndex and CurBagItemIndex. The "level" view fills
 * GameGlobal.AchieveItemLevelList, and the daily view instantiates a fresh prefab for each id.
 * Every filled item gets its id, an UpdateItem call and a name built from a per-call index. The
 * UIGrid is then told to reposition.
 */
using Robot;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Achievement : MonoBehaviour {
    public AchievementType type;
    public GameObject AchieveView;

    public List<GameObject> AchieveItemLevelList = new List<GameObject>();

    public Vector3 TopPos = Vector3.zero;
    public Vector3 BotPos = Vector3.zero;


    public void OnEnable() {
        // This must run before any coroutine starts, because all three loop over the
        // CouldGetAchieveIDs list it rebuilds.
        GetCouldHaveAchieveItemID();
        GameGlobal.curAchievementItem = null;

        switch (type) {
            case AchievementType.C_Count:
                // C_Count serves two views, told apart by the GameObject's name. Any other name
                // starts no coroutine.
                if (transform.name == "UI_Achievement_Other") {

                    StartCoroutine(OpenAchievement_Other());
                } else if (transform.name == "UI_Achievement_Level") {

                    StartCoroutine(OpenAchievement_Level());
                }
                break;
            case AchievementType.C_Day:
                StartCoroutine(OpenAchievement_EveryDay());
                break;
            default: break;
        }
    }

    void Start() {
        // Start runs once per component, unlike OnEnable, so this corner-list update is not
        // repeated when the view is reopened.
        GameGlobal.UpdateCornerList(AchieveView, GameGlobal.CameraObj);
    }

    #region 成就(其他)
    IEnumerator OpenAchievement_Other() {
        GameObject UI_Achievement_Other = GameObject.Find("UI_Achievement_Other");
        // Yielding the object when it was not found pauses the coroutine for one frame before it
        // carries on.
        if (UI_Achievement_Other == null) { yield return UI_Achievement_Other; }
        GameObject AchievementOffset = GameObject.Find("AchievementOffset");
        if (AchievementOffset == null) {
            yield return AchievementOffset;
        }

        ShowNewDian();

        // Runs before the list is filled. OpenOtherAchieveList relies on GameGlobal's curIndexx,
        // curStartIndex and CurBagItemIndex, and this coroutine does not set any of them itself.
        GameGlobal.DoSomethingBeforeLoadMore(0, false);

        // Items are added only while the grid has no children, so reopening the view reuses the
        // children that already exist.
        if (AchievementOffset.transform.childCount == 0) {
            GameGlobal.AddSomeItem("AchievementOffset", "AchievementItem");
        }

        // Passing true also resets the scroll view, so the first page opens at its start.
        OpenOtherAchieveList(true);
     }
    /// <summary>
    /// Fills pooled items for C_Count achievements whose limit type is not C_Count. The first
    /// matches are skipped until curIndexx reaches curStartIndex, and filling stops at
    /// ShowBagItemNum. Example: curIndexx 0, curStartIndex 2, CurBagItemIndex 0, ShowBagItemNum 3
    /// and six matching ids. Two ids are skipped, three fill BagItems[0..2], and the sixth sets
    /// isCouldLoadMore.
    /// </summary>
    public void OpenOtherAchieveList(bool isReset = false) {
        GameObject AchievementView = GameObject.Find("AchievementView");
        if (AchievementView == null) { return; }
        GameObject AchievementOffset = GameObject.Find("AchievementOffset");
        if (AchievementOffset == null) { return; }

        // This becomes true only when a match remains after every shown slot is used.
        GameGlobal.isCouldLoadMore = false;
        int curAchieveIndex = 0;

        foreach (int id in GameGlobal.CouldGetAchieveIDs) {
            AchievementDef curAchievementDef = AchievementParser.AchievementInfos[id];
            if (curAchievementDef.achievementType != AchievementType.C_Count) { continue; }
            // Limit type C_Count belongs to the level view, whose filter is the opposite of this
            // one.
            if (curAchievementDef.LimitDef.LimitType == AchievementLimitType.C_Count) { continue; }

            if (GameGlobal.curIndexx < GameGlobal.curStartIndex) {
                GameGlobal.curIndexx++;
                continue;
            }
            // The loop uses continue rather than break, so the remaining matches are still walked.
            // The flag is simply set again for each of them.
            if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum) {
                GameGlobal.isCouldLoadMore = true;
                continue;
            }

            GameObject AchievementItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
            AchievementItem.SetActive(true);
            GameGlobal.CurBagItemIndex++;
            AchievementItem curAchievementItem = AchievementItem.GetComponent<AchievementItem>();
            curAchievementItem.AchievemetId = id;                
            curAchievementItem.UpdateItem();
            // curAchieveIndex restarts at 0 on each call, so item and button names number this
            // call's filled items, not achievement ids.
            AchievementItem.name = "AchievementItem_" + curAchieveIndex;
            curAchievementItem.GoBtn.name = "Go_" + curAchieveIndex;

            curAchieveIndex++;
        }

        if (isReset) { AchievementView.GetComponent<UIScrollView>().ResetPosition(); }//reset swipe view

        // repositionNow makes the NGUI UIGrid lay out its children again on its next update.
        AchievementOffset.GetComponent<UIGrid>().repositionNow = true;

        GameGlobal.DoSomethingAffterLoadMore();

        GameGlobal.ResetList(AchievementView, AchievementOffset, false);//再次处理可移动数据
    }

    IEnumerator WaitAchieveListSort() {
        GameObject AchievementOffset = GameObject.Find("AchievementOffset");
        if (AchievementOffset == null) {
            yield break;
        }

        UIGrid curUIGrid = AchievementOffset.GetComponent<UIGrid>();
        while (curUIGrid.enabled) {
            if (curUIGrid == null) {
                yield break;
            }
            yield return null;
        }

        for (int i = 0; i < GameGlobal.curStartIndex; i++) {
            GameGlobal.BagItems[i].SetActive(false);
        }
    }
    #endregion

    #region 成就(等级)
    /// <summary>
    /// Destroys the previous level items and resets the shared counters. It then creates a new item
    /// set and fills one item for each C_Count achievement whose limit type is also C_Count. This
    /// view has no paging limit.
    /// </summary>
    IEnumerator OpenAchievement_Level() {
        // The old objects are destroyed while the list still holds them. Clearing it afterwards
        // drops the stale references before AddSomeAchieveLevelItems refills it.
        foreach (GameObject go in GameGlobal.AchieveItemLevelList) {
            if (go == null) { continue; }
            Destroy(go);
        }

        GameObject Achievement_Level = GameObject.Find("UI_Achievement_Level");
        if (Achievement_Level == null) { yield return Achievement_Level; }
        GameObject AchievementView = GameObject.Find("AchievementView");
        if (AchievementView == null) { yield return AchievementView; }

        ShowNewDian();
        GameObject AchievementOffset = GameObject.Find("AchievementOffset");

        // These counters are shared with the "other" view's paging, so they are zeroed here to
        // make the indexing below start at item 0.
        GameGlobal.curStartIndex = 0;
        GameGlobal.CurBagItemIndex = 0;
        GameGlobal.AchieveItemLevelList.Clear();

        GameGlobal.AddSomeAchieveLevelItems();

        int curAchieveIndex = 0;
        foreach (int index in GameGlobal.CouldGetAchieveIDs) {
            AchievementDef curAchievementDef = AchievementParser.AchievementInfos[index];
            if (curAchievementDef.achievementType != AchievementType.C_Count) { continue; }
            if (curAchievementDef.LimitDef.LimitType != AchievementLimitType.C_Count) { continue; }


            // This assumes AddSomeAchieveLevelItems created at least as many items as there are
            // matching ids.
            GameObject AchievementItem = GameGlobal.AchieveItemLevelList[GameGlobal.CurBagItemIndex];
            GameGlobal.CurBagItemIndex++;
            AchievementItem.SetActive(true);
            AchievementItem curAchievementItem = AchievementItem.GetComponent<AchievementItem>();
            curAchievementItem.AchievemetId = index;
            curAchievementItem.UpdateItem();//更新界面数据
            AchievementItem.name = "AchievementItem_" + curAchieveIndex;
            curAchievementItem.GoBtn.name = "Go_" + curAchieveIndex;

            curAchieveIndex++;
        }

        AchievementView.GetComponent<UIScrollView>().ResetPosition();//reset swipe view
        AchievementOffset.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion

    #region 成就(每日)
    /// <summary>
    /// Yielding here waits one frame. The coroutine then removes every child of AchievementOffset
    /// and instantiates a new AchievementItem prefab for each C_Day id, with no pooling.
    /// </summary>
    IEnumerator OpenAchievement_EveryDay() {
        GameObject Achievement_EveryDay = GameObject.Find("UI_Achievement_EveryDay");
        yield return Achievement_EveryDay;

        GameObject AchievementOffset = GameObject.Find("AchievementOffset");
        Common.Helper.DestroyChildren(AchievementOffset);
        int curAchieveIndex = 0;//区别全局id,默认从0开始

        foreach (int index in GameGlobal.CouldGetAchieveIDs) {
            AchievementDef curAchievementDef = AchievementParser.AchievementInfos[index];
            if (curAchievementDef.achievementType != AchievementType.C_Day) { continue; }

            // The prefab is loaded from GameGlobal.GameUIPath + "AchievementItem" once per
            // matching id.
            GameObject AchievementItem = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "AchievementItem", typeof(GameObject)));
            Common.Helper.Bind(AchievementOffset.transform, AchievementItem, false);
            AchievementItem curAchievementItem = AchievementItem.GetComponent<AchievementItem>();
            curAchievementItem.AchievemetId = index;
            curAchievementItem.UpdateItem();//更新界面数据  
            AchievementItem.name = "AchievementItem_" + curAchieveIndex;
            curAchievementItem.GoBtn.name = "Go_" + curAchieveIndex;

            curAchieveIndex++;
        }

        AchievementOffset.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion

    /// <summary>
    /// 获取任务对应情况
    /// </summary>
    public void GetCouldHaveAchieveItemID() {
        // Hidden achievements are skipped. Progress comes from AchievementNum, or from
        // AchievementNum_EveryDay for daily ones, indexed by the limit type. C_MachineLelvel
        // counts as completable when the current value is at most the max, and other types when it
        // is at least the max. Example with max 10 and current 12: a normal achievement is
        // completable, a level one is not.
        List<int> multipleCouldGetAchieveList = new List<int>();//可完成的多次成就(C_Count)
        List<int> onceAchieveList = new List<int>();//已领取的一次成就(C_Ever)
        List<int> notCouldGetAchieveList = new List<int>();//无法完成成就

        foreach (int id in AchievementParser.AchievementInfos.Keys) {
            // For types other than C_Count and C_Day both values stay 0. A non-level one then
            // passes 0 >= 0 and is listed as completable.
            int CurCompleteNum = 0;//当前完成度
            int MaxCompleteNum = 0;//最大完成度
            AchievementDef curAchievementDef = AchievementParser.AchievementInfos[id];
            if (curAchievementDef.IsShow == false) { continue; }//是否显示成就
            switch(curAchievementDef.achievementType) {
                case AchievementType.C_Count:
                    CurCompleteNum = Robot.Hero.playerData.MyAchevementInfo.AchievementNum[(int)curAchievementDef.LimitDef.LimitType];
                    MaxCompleteNum = curAchievementDef.LimitDef.MaxNum;
                    break;
                case AchievementType.C_Day:
                    CurCompleteNum = Robot.Hero.playerData.MyAchevementInfo.AchievementNum_EveryDay[(int)curAchievementDef.LimitDef.LimitType];
                    MaxCompleteNum = curAchievementDef.LimitDef.MaxNum;
                    break;
                default: break;
            }
            //等级型
            if (curAchievementDef.LimitDef.LimitType == AchievementLimitType.C_MachineLelvel) {
                if (CurCompleteNum <= MaxCompleteNum) {
                    multipleCouldGetAchieveList.Add(id);
                } else {
                    notCouldGetAchieveList.Add(id);
                }
            }
            //普通型
            else {
                if (CurCompleteNum >= MaxCompleteNum) {
                    multipleCouldGetAchieveList.Add(id);
                } else {
                    notCouldGetAchieveList.Add(id);
                }
            }
            
        }

        // Only ids currently judged completable move to the claimed list. A claimed id that fails
        // its test stays among the not completable ones.
        foreach (AchievementData data in Robot.Hero.playerData.MyAchevementInfo.AchievementList) {
            if (multipleCouldGetAchieveList.Contains(data._id)) {
                onceAchieveList.Add(data._id);
                multipleCouldGetAchieveList.Remove(data._id);
            }
        }

        // The order of these three AddRange calls is the order in which the list views walk the
        // ids.
        GameGlobal.CouldGetAchieveIDs.Clear();
        GameGlobal.CouldGetAchieveIDs.AddRange(multipleCouldGetAchieveList);//先添加
        GameGlobal.CouldGetAchieveIDs.AddRange(notCouldGetAchieveList);
        GameGlobal.CouldGetAchieveIDs.AddRange(onceAchieveList);//已领取的最后添加
    }

    /// <summary>
    /// Both buttons' "Dian" children are turned off first. Each is turned back on only when its id
    /// list in GameGlobal is non-empty, and a button that is not found is skipped.
    /// </summary>
    public void ShowNewDian() {
        GameObject AchieveObj = GameObject.Find("AchieveBtn");
        GameObject AchieveLevelObj = GameObject.Find("AchieveLevelBtn");
        if (AchieveObj != null) AchieveObj.transform.FindChild("Dian").gameObject.SetActive(false);
        if (AchieveLevelObj != null) AchieveLevelObj.transform.FindChild("Dian").gameObject.SetActive(false);

        if (GameGlobal.CurShowAchieveOtherlIDs.Count != 0 && AchieveObj != null) AchieveObj.transform.FindChild("Dian").gameObject.SetActive(true);
        if (GameGlobal.CurShowAchieveLevelIDs.Count != 0 && AchieveLevelObj != null) AchieveLevelObj.transform.FindChild("Dian").gameObject.SetActive(true);
    }
}
