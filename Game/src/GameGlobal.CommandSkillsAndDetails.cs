/*
 * Refreshes the game's NGUI screens from player and definition data: the command, skill,
 * equipment, bag, reward, rank and level-map panels, plus achievement lists. Most refresh methods
 * follow one pattern. They find a container by name and return quietly if it is absent, call
 * Helper.DestroyChildren on it, and instantiate one prefab from Resources per entry found in
 * Hero.playerData or a parser dictionary. They then set UITable.repositionNow so the table re-lays
 * out its children. Selection lives in static fields such as SelectMachineID_Skill,
 * SelectMachineIndex, IsFirst and SelectItem_ItemIndex, and a rebuild restores it by calling
 * OnClick on the matching slot. Achievement methods only sort IDs into four static lists, leaving
 * the drawing to other code.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using Robot;
public static partial class GameGlobal
{
    public static void UpdateCommandGrid()
    {
        // Unity's GameObject.Find returns null when no active object has this name, so the method
        // does nothing while the command panel is closed or inactive.
        GameObject mCommandGridObj = GameObject.Find("CommandOffset");
        if (mCommandGridObj == null)
        {
            return;
        }

        //按钮内容初始化
        Helper.DestroyChildren(mCommandGridObj);

        // Assigns the shared CommandMachineDict before the loop, so other code reading it sees the
        // same set of machines these slots were built from.
        CommandMachineDict = LoadAllMachine(false);
        foreach (var mPair in CommandMachineDict)
        {
            MachineData mData1 = mPair.Value;
            // Entries whose definition ID is unknown get no slot at all, so the grid can hold
            // fewer items than the dictionary.
            if (!MachineParser.MachineDefInfos.ContainsKey(mData1.MachineDefID))
            {
                continue;
            }
            MachineDef tmpMachine1 = MachineParser.MachineDefInfos[mData1.MachineDefID];

            GameObject mobj = Object.Instantiate(Resources.Load("CommandItem", typeof(GameObject))) as GameObject;
            Helper.Bind(mCommandGridObj.transform, mobj);

            CommandItemSlot mSlot = mobj.GetComponent<CommandItemSlot>();
            PropsItemIndex mPropsItemIndex = mobj.transform.FindChild("CommandItemExp").GetComponent<PropsItemIndex>();
            // Here the slot index is the dictionary key, not a list position. The child
            // "CommandItemExp" component gets the same key, and both are set before UpdateItem
            // runs.
            mSlot.MachineIndex = mPair.Key;
            mPropsItemIndex.MachineIndex = mPair.Key;
            mSlot.UpdateItem();
        }
        // Both calls come after the loop, so the table re-lays out once with all new items rather
        // than once per item.
        TweenPositionChange();
        mCommandGridObj.GetComponent<UITable>().repositionNow = true;
    }


    public static void UpdateCommandSkillGrid()
    {
        GameObject mCommandSkillGridObj = GameObject.Find("CommandSkillOffset");
        if (mCommandSkillGridObj == null)
        {
            return;
        }

        //按钮内容初始化
        Helper.DestroyChildren(mCommandSkillGridObj);

        // Unlike the command grid, this grid indexes Hero.playerData.MachineDataList directly, so
        // MachineIndex is a list position.
        for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
        {
            MachineData mData1 = Hero.playerData.MachineDataList[i];
            if (!MachineParser.MachineDefInfos.ContainsKey(mData1.MachineDefID))
            {
                continue;
            }
            MachineDef tmpMachine1 = MachineParser.MachineDefInfos[mData1.MachineDefID];

            GameObject mobj = Object.Instantiate(Resources.Load("CommandSkillItem", typeof(GameObject))) as GameObject;
            Helper.Bind(mCommandSkillGridObj.transform, mobj);

            CommandSkillItemSlot mSlot = mobj.GetComponent<CommandSkillItemSlot>();
            mSlot.MachineIndex = i;
            mSlot.UpdateItem();
            // Auto-selects only list entry 0. If entry 0 has an unknown definition, the continue
            // above skips it and no slot is clicked at all.
            if (i == 0)
            {
                mSlot.OnClick();
            }
        }
        mCommandSkillGridObj.GetComponent<UITable>().repositionNow = true;
    }

    public static void UpdateSingleCommandSkillGrid()
    {
        GameObject mCommandSkillGridObj = GameObject.Find("CommandSkillOffset");
        if (mCommandSkillGridObj == null)
        {
            return;
        }

        //按钮内容初始化
        Helper.DestroyChildren(mCommandSkillGridObj);

        // The camera check runs after DestroyChildren, so a missing "SkillViewCamera" leaves this
        // call having bound no new items.
        GameObject mSkillCamera = GameObject.Find("SkillViewCamera");
        if (mSkillCamera == null)
        {
            return;
        }
        // Sets a fixed local position for the skill-view camera before the slots are built.
        mSkillCamera.transform.localPosition = new Vector3(3242.031f, 5367.69f, 0f);
        for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
        {
            MachineData mData1 = Hero.playerData.MachineDataList[i];
            if (!MachineParser.MachineDefInfos.ContainsKey(mData1.MachineDefID))
            {
                continue;
            }
            MachineDef tmpMachine1 = MachineParser.MachineDefInfos[mData1.MachineDefID];

            GameObject mobj = Object.Instantiate(Resources.Load("CommandSkillItem", typeof(GameObject))) as GameObject;
            Helper.Bind(mCommandSkillGridObj.transform, mobj);

            CommandSkillItemSlot mSlot = mobj.GetComponent<CommandSkillItemSlot>();
            mSlot.MachineIndex = i;
            mSlot.UpdateItem();
            // Re-clicks the slot whose list index equals the stored SelectMachineID_Skill, which
            // keeps the earlier selection across a rebuild instead of always choosing entry 0.
            if (SelectMachineID_Skill == i)
            {
                mSlot.OnClick();
            }
        }
        mCommandSkillGridObj.GetComponent<UITable>().repositionNow = true;
    }

    public static void UpdateSkillInfo()
    {
        if (!SkillParser.SkillDefInfos.ContainsKey(SelectSkillID_Skill))
        {
            return;
        }

        // The selected machine is looked up through GlobalFunc.GetMachineData using
        // SelectMachineID_Skill; without it no skill panel text is written.
        MachineData mData1 = GlobalFunc.GetMachineData(Hero.playerData.MachineDataList, SelectMachineID_Skill);
        if (null == mData1)
        {
            return;
        }
        // Skill levels are treated as consecutive IDs: ID - 1 is the previous level and ID + 1 the
        // next. A missing neighbour in SkillDefInfos marks the first or the last level.
        int SkillID_Last = SelectSkillID_Skill - 1;
        int SkillID_Current = SelectSkillID_Skill;
        int SkillID_Next = SelectSkillID_Skill + 1;

        SkillDef tmpDef = SkillParser.SkillDefInfos[SkillID_Current];

        bool isOpenCompose = false;
        // Example: with 2002 and 2004 defined, selecting 2003 reaches the else branch whether
        // owned or not. With 2004 undefined and 2003 owned, the second branch runs. With 2004
        // undefined and 2003 not owned, the else branch still runs, because 2002 exists.
        if (!mData1.SkillBag.IsHave(SkillID_Current) && !SkillParser.SkillDefInfos.ContainsKey(SkillID_Last))
        {
            //未拥有且为 入门技能(第一级技能) 解锁
            GameObject.Find("SkillName").GetComponent<UILabel>().text = tmpDef.SkillName;
            GameObject.Find("SkillImg").GetComponent<UISprite>().spriteName = tmpDef.ImageName.ToString();
            // An unowned entry-level skill is shown at level 0 of its MaxLevel, and its
            // description label is left unchanged.
            GameObject.Find("ThisLevelTxt").GetComponent<UILabel>().text = "" + 0 + "/" + tmpDef.MaxLevel;
            isOpenCompose = true;
            if (tmpDef.CurLevel > tmpDef.MaxLevel)
            {
                return;
            }
        }
        else if (mData1.SkillBag.IsHave(SkillID_Current) && !SkillParser.SkillDefInfos.ContainsKey(SkillID_Next))
        {
            //有该技能 且没有下一级 表示技能已经满级
            GameObject.Find("SkillName").GetComponent<UILabel>().text = tmpDef.SkillName;
            GameObject.Find("SkillImg").GetComponent<UISprite>().spriteName = tmpDef.ImageName.ToString();
            // "[00FF00]" is NGUI colour markup, so a maxed skill's level text is drawn in green.
            GameObject.Find("ThisLevelTxt").GetComponent<UILabel>().text = "[00FF00]" + tmpDef.CurLevel + "/" + tmpDef.MaxLevel;
            GameObject.Find("ThisSkillDesc").GetComponent<UILabel>().text = tmpDef.Desc;

            if (tmpDef.CurLevel > tmpDef.MaxLevel)
            {
                return;
            }
        }
        else
        {
            if (!SkillParser.SkillDefInfos.ContainsKey(SkillID_Last))
            {
                return;
            }
            // In this branch the panel shows the previous level's definition, meaning the level
            // the player currently holds, rather than the selected ID itself.
            SkillDef tmpDef_Last = SkillParser.SkillDefInfos[SkillID_Last];
            GameObject.Find("SkillName").GetComponent<UILabel>().text = tmpDef_Last.SkillName;
            GameObject.Find("SkillImg").GetComponent<UISprite>().spriteName = tmpDef_Last.ImageName.ToString();

            GameObject.Find("ThisLevelTxt").GetComponent<UILabel>().text = "" + tmpDef_Last.CurLevel + "/" + tmpDef_Last.MaxLevel;
            GameObject.Find("ThisSkillDesc").GetComponent<UILabel>().text = tmpDef_Last.Desc;

            // Compose is flagged only while that held level is still below its MaxLevel.
            if (tmpDef_Last.CurLevel < tmpDef_Last.MaxLevel)
            {
                isOpenCompose = true;
            }


            if (tmpDef.CurLevel > tmpDef.MaxLevel)
            {
                return;
            }
        }


    }
    //出发
    public static void GoBattle()
    {
        // Validates EnterBattleID before anything else, so an unknown battle leaves the death
        // counters untouched and loads nothing.
        if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
        {
            return;
        }
        //重置当前战斗的玩家阵亡数
        MachineDeadNum = 0;
        BodyDeadNum = 0;
        BattleDef mDef = BattleParser.BattleDefInfos[EnterBattleID];
        // In testing mode the map comes from a separate battle definition chosen by TestingType,
        // and the entered battle's own MapName is not used.
        if (IsGoTestingBattle)
        {
            BattleDef battleMdef = null;
            if (TestingType == 1)
            {
                if (!BattleParser.BattleDefInfos.ContainsKey(GlobalDefine.BattleTestingBeginID))
                {
                    return;
                }
                battleMdef = BattleParser.BattleDefInfos[GlobalDefine.BattleTestingBeginID];
            }
            else
            {
                if (!BattleParser.BattleDefInfos.ContainsKey(101000))
                {
                    return;
                }
                battleMdef = BattleParser.BattleDefInfos[101000];
            }
            LoadLevel(battleMdef.MapName);
        }
        else
        {
            LoadLevel(mDef.MapName);
        }
    }

    public static void UpdateAchieveList()
    {
        // All four lists are cleared first, so each achievement ID reaches UpdateCouldGetAchieve
        // once per refresh and its Contains checks take the add path.
        CurShowAchieveLevelIDs.Clear();
        CurShowAchieveOtherlIDs.Clear();
        CurShowAchieveEveryDayIDs.Clear();
        CurNotShowAchieveEveryDayIDs.Clear();
        foreach (int mId in AchievementParser.AchievementInfos.Keys)
        {
            // Achievements already recorded in AchievementList are left out of every list.
            if (IsHaveGetAchieve(mId))
            {
                continue;
            }
            UpdateCouldGetAchieve(mId);
        }
    }

    public static void UpdateCouldGetAchieve(int AchieveId)
    {
        int curNum = 0;
        int maxNum = 0;
        // Uses the dictionary indexer directly, so callers must pass an ID that exists in
        // AchievementInfos.
        AchievementDef mDef = AchievementParser.AchievementInfos[AchieveId];

        if (!mDef.IsShow)
        {
            return;
        }

        switch (mDef.achievementType)
        {
            case AchievementType.Achievement:
                // Progress is read from AchievementNum, indexed by the numeric value of the limit
                // type, so each limit type has its own counter shared by all achievements of that
                // type.
                curNum = Hero.playerData.MyAchevementInfo.AchievementNum[(int)mDef.LimitDef.LimitType];
                maxNum = mDef.LimitDef.MaxNum;

                // GetMoney uses the reverse test, listing while the counter is at or below the
                // target. Example: with MaxNum 1000, a counter of 800 lists the ID and a counter
                // of 1200 does not.
                if (mDef.LimitDef.LimitType == AchievementLimitType.GetMoney)
                {
                    if (curNum <= maxNum)
                    {
                        // Each add is paired with a remove, so a second call for the same ID
                        // without clearing the lists first removes it again.
                        if (!CurShowAchieveOtherlIDs.Contains(AchieveId))
                        {
                            CurShowAchieveOtherlIDs.Add(AchieveId);
                        }
                        else
                        {
                            CurShowAchieveOtherlIDs.Remove(AchieveId);
                        }
                    }
                }
                else
                {
                    if (curNum >= maxNum)
                    {
                        // Reached level achievements go to their own list; every other reached
                        // type shares the "other" list with GetMoney.
                        if (mDef.LimitDef.LimitType == AchievementLimitType.GetLevel)
                        {
                            if (!CurShowAchieveLevelIDs.Contains(AchieveId))
                            {
                                CurShowAchieveLevelIDs.Add(AchieveId);
                            }
                            else
                            {
                                CurShowAchieveLevelIDs.Remove(AchieveId);
                            }
                        }
                        else
                        {
                            if (!CurShowAchieveOtherlIDs.Contains(AchieveId))
                            {
                                CurShowAchieveOtherlIDs.Add(AchieveId);
                            }
                            else
                            {
                                CurShowAchieveOtherlIDs.Remove(AchieveId);
                            }
                        }
                    }
                }

                break;
            case AchievementType.DailyCheck:
                // Daily achievements read the separate AchievementNum_EveryDay counters. They are
                // sorted into reached and not-reached lists with no removal step, so they depend
                // on UpdateAchieveList clearing first.
                curNum = Hero.playerData.MyAchevementInfo.AchievementNum_EveryDay[(int)mDef.LimitDef.LimitType];
                maxNum = mDef.LimitDef.MaxNum;
                if (curNum >= maxNum)
                {
                    if (!CurShowAchieveEveryDayIDs.Contains(AchieveId))
                    {
                        CurShowAchieveEveryDayIDs.Add(AchieveId);
                    }
                }
                else
                {
                    if (!CurNotShowAchieveEveryDayIDs.Contains(AchieveId))
                    {
                        CurNotShowAchieveEveryDayIDs.Add(AchieveId);
                    }
                }
                break;
        }

    }

    public static bool IsHaveGetAchieve(int AchieveId)
    {
        bool isHave = false;

        // A linear scan over obtained achievements that returns false for an empty list.
        // UpdateAchieveList calls it once per defined achievement.
        foreach (AchievementData tmpData in Hero.playerData.MyAchevementInfo.AchievementList)
        {
            if (tmpData._id == AchieveId)
            {
                isHave = true;
                break;
            }
        }

        return isHave;
    }

    public static void OpenComposeMachine()
    {

    }
    public static void UpdateOtherTeamRank(GameObject curObj, UnLineSportsData curUnLineSportsData, int index)
    {
        // The prefab path is prefixed with GameUIPath, and the new item is bound under curObj.
        GameObject mS1Obj = Object.Instantiate(Resources.Load(GameUIPath + "OtherTeamRankItem", typeof(GameObject))) as GameObject;
        if (mS1Obj == null)
        {
            return;
        }
        Helper.Bind(curObj.transform, mS1Obj);
        OtherTeamRankItem mOtherTeamRankItem = mS1Obj.GetComponent<OtherTeamRankItem>();
        if (mOtherTeamRankItem == null)
        {
            return;
        }
        // A UserID of 0 marks an offline opponent, whose display is built from the battle
        // definition at EnterBattleMapIDList[index] rather than from the stored player fields.
        if (curUnLineSportsData.UserID == 0)
        {
            BattleDef tmpBattleDef = BattleParser.BattleDefInfos[EnterBattleMapIDList[index]];
            int curAttack = 0;
            int curLv = 0;
            // Example: a monster list of [0, 501, 502] skips slot 0, sums the attack power of 501
            // and 502, and leaves the level at 0, because the level is taken only from slot 0.
            for (int i = 0; i < tmpBattleDef.BattleMonsterList.Length; i++)
            {
                BattleMonster tmpMonster = tmpBattleDef.BattleMonsterList[i];
                if (tmpMonster.MonsterID == 0)
                {
                    continue;
                }
                MachineData curMachineData = GlobalFunc.GetMachine(tmpMonster.MonsterID);
                if (curMachineData == null)
                {
                    continue;
                }
                // Attack power is computed against the local player's TeamManager, not against any
                // team of the opponent.
                curAttack += curMachineData.GetAttackPower(Hero.playerData.TeamManager);
                if (i == 0)
                {
                    curLv = curMachineData.Level;
                }
            }
            mOtherTeamRankItem.PlayerName = tmpBattleDef.TeamName;
            mOtherTeamRankItem.SportID = curUnLineSportsData.SportID;
            mOtherTeamRankItem.UserID = 0;
            mOtherTeamRankItem.PlayerLv = curLv;
            mOtherTeamRankItem.AttackPower = curAttack;
        }
        else
        {
            mOtherTeamRankItem.SportID = curUnLineSportsData.SportID;
            mOtherTeamRankItem.UserID = curUnLineSportsData.UserID;
            mOtherTeamRankItem.PlayerName = curUnLineSportsData.PlayerName;
            mOtherTeamRankItem.PlayerLv = curUnLineSportsData.Level;
            mOtherTeamRankItem.AttackPower = curUnLineSportsData.AttackPower;
        }
        // ItemIndex is set in both branches, and UpdateItem runs last so it sees all assigned
        // fields.
        mOtherTeamRankItem.ItemIndex = index;
        mOtherTeamRankItem.UpdateItem();
    }

    public static void SetLayer(GameObject TargetObj, string LayerName)
    {
        // GetComponentsInChildren includes the root transform, but by default skips inactive
        // children, so those keep their old layer.
        Transform[] mTransformColls = TargetObj.GetComponentsInChildren<Transform>();

        foreach (Transform curItem in mTransformColls)
        {
            curItem.gameObject.layer = LayerMask.NameToLayer(LayerName);
        }
    }

    public static void UpdateMachineEquipmentInformation(List<ItemType> curItemTypeList, EquipPos curEquipPos = EquipPos.Head)
    {
        // A value of -1 means no machine is selected; otherwise it must be a valid index into
        // MachineDataList.
        if (SelectMachineIndex == -1)
        {
            return;
        }
        MachineData mMachineData = Hero.playerData.MachineDataList[SelectMachineIndex];
        if (!MachineParser.MachineDefInfos.ContainsKey(mMachineData.MachineDefID))
        {
            return;
        }
        MachineDef mMachineDef = MachineParser.MachineDefInfos[mMachineData.MachineDefID];

        GameObject mTargetObj = GameObject.Find("EquipmentView");
        if (mTargetObj == null)
        {
            return;
        }
        // The scroll view, its position and its clip range are reset to fixed values before the
        // list is rebuilt, so a new list starts at the top.
        mTargetObj.GetComponent<UIScrollView>().ResetPosition();
        mTargetObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        mTargetObj.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 543.95f, 470.04f);
        GameObject mTargetOffsetObj = GameObject.Find("EquipmentOffset");
        if (mTargetOffsetObj == null)
        {
            return;
        }
        Helper.DestroyChildren(mTargetOffsetObj);

        foreach (ItemType i in curItemTypeList)
        {
            // ItemType.None ends the whole method, not just this type. No later types are shown,
            // the table is not repositioned and no item is clicked.
            if (i == ItemType.None)
            {
                return;
            }
            // Equipment slots from 6 upward hold the equipped items listed here.
            // UpdateMachinedetailInformation reads slot k + 6 as the gun paired with the body in
            // slot k.
            for (int i1 = 6; i1 < mMachineData.EquipBag.items.Length; i1++)
            {
                if (mMachineData.EquipBag.items[i1] == null)
                {
                    continue;
                }
                ItemData tmpData = mMachineData.EquipBag.items[i1];

                if (!ItemParser.ItemDefInfos.ContainsKey(tmpData.DefId))
                {
                    continue;
                }
                ItemDef tmpItemDef = ItemParser.ItemDefInfos[tmpData.DefId];
                if (tmpItemDef.itemType == i)
                {
                    // An equipped item qualifies only if its slot index equals the numeric value
                    // of curEquipPos. Since the loop starts at 6, positions whose value is below 6
                    // never match in this pass.
                    if (i1 != (int)curEquipPos)
                    {
                        continue;
                    }

                    GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "EquipmentItem", typeof(GameObject))) as GameObject;
                    if (mobj == null)
                    {
                        return;
                    }
                    Helper.Bind(mTargetOffsetObj.transform, mobj);

                    EquipmentItem curSlot = mobj.GetComponent<EquipmentItem>();
                    if (curSlot == null)
                    {
                        return;
                    }
                    // Only the first item created while IsFirst is false is recorded. This method
                    // never sets IsFirst back to false, so callers must reset it to get a fresh
                    // auto-selection.
                    if (!IsFirst)
                    {
                        IsFirst = true;
                        FirstEquipmentObj = mobj;
                    }
                    curSlot.EquipmentItemIndex = i1;
                    // Equipped items carry their machine index and name; the inventory items below
                    // get an empty name and no MachineIndex.
                    curSlot.MachineIndex = SelectMachineIndex;
                    curSlot.SelectMachineIndex = SelectMachineIndex;
                    curSlot.MachineName.GetComponent<UILabel>().text = mMachineData.name;
                    curSlot.curEquipPos = curEquipPos;
                    curSlot.UpdateItem(tmpData);
                }
            }
        }

        foreach (ItemType i in curItemTypeList)
        {
            if (i == ItemType.None)
            {
                return;
            }
            for (int i1 = 0; i1 < Hero.playerData.InventoryBag.items.Count; i1++)
            {
                ItemData tmpData = Hero.playerData.InventoryBag.items[i1];
                if (tmpData == null)
                {
                    continue;
                }
                if (!ItemParser.ItemDefInfos.ContainsKey(tmpData.DefId))
                {
                    continue;
                }
                ItemDef tmpItemDef = ItemParser.ItemDefInfos[tmpData.DefId];
                if (tmpItemDef.itemType == i)
                {
                    // Guns from the inventory are listed for any position, while other types must
                    // match curEquipPos exactly.
                    if (i != ItemType.Gun)
                    {
                        if (tmpItemDef.EquipPos != curEquipPos)
                        {
                            continue;
                        }
                    }

                    GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "EquipmentItem", typeof(GameObject))) as GameObject;
                    if (mobj == null)
                    {
                        return;
                    }
                    Helper.Bind(mTargetOffsetObj.transform, mobj);

                    EquipmentItem curSlot = mobj.GetComponent<EquipmentItem>();
                    if (curSlot == null)
                    {
                        return;
                    }
                    if (!IsFirst)
                    {
                        IsFirst = true;
                        FirstEquipmentObj = mobj;
                    }
                    curSlot.SelectMachineIndex = SelectMachineIndex;
                    curSlot.EquipmentItemIndex = i1;
                    curSlot.MachineName.GetComponent<UILabel>().text = string.Empty;
                    curSlot.curEquipPos = curEquipPos;
                    curSlot.UpdateItem(tmpData);
                }
            }
        }
        mTargetOffsetObj.GetComponent<UITable>().repositionNow = true;
        // If IsFirst was already true on entry, no new object was recorded, and the click goes to
        // whatever FirstEquipmentObj already holds.
        if (IsFirst)
        {
            FirstEquipmentObj.GetComponent<EquipmentItem>().OnClick();
        }
    }

    public static void UpdateMachinedetailInformation(MachineData curMachineData, int curMachineBodyIndex)
    {
        GameObject mMachineDes = GameObject.Find("MachineDes");
        if (mMachineDes == null)
        {
            return;
        }
        if (null == curMachineData)
        {
            return;
        }

        // Slot curMachineBodyIndex holds the body and slot curMachineBodyIndex + 6 its gun. Both
        // must be present for the label to update, although only the body's definition is shown.
        ItemData curBodyItem = curMachineData.EquipBag.items[curMachineBodyIndex];
        if (null == curBodyItem)
        {
            return;
        }
        ItemData curGunItem = curMachineData.EquipBag.items[curMachineBodyIndex + 6];
        if (null == curGunItem)
        {
            return;
        }

        if (!ItemParser.ItemDefInfos.ContainsKey(curBodyItem.DefId))
        {
            return;
        }
        ItemDef curDef = ItemParser.ItemDefInfos[curBodyItem.DefId];

        string mTxt = "机体信息        ";
        if (curDef.Def > 0)
        {
            // Def is stored in hundredths of a percent. Example: Def 250 becomes 2.50, shown as
            // "2.50%", and a Def of 0 or less adds nothing.
            mTxt += "防御减伤:" + ((float)curDef.Def / 100f).ToString("#0.00") + "%";
        }

        mMachineDes.GetComponent<UILabel>().text = mTxt;
    }

    public static void UpdateEquipmentDetailInformation(ItemData curItemData)
    {
        if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
        {
            return;
        }
        ItemDef curDef = ItemParser.ItemDefInfos[curItemData.DefId];

        string mTxt = "装备信息        ";

        // The head label is added only when both the item type and the equip position are Head;
        // guns get the weapon label.
        if (curDef.itemType == ItemType.Head)
        {
            switch (curDef.EquipPos)
            {
                case EquipPos.Head:
                    mTxt += "头部\n";
                    break;
            }
        }
        else if (curDef.itemType == ItemType.Gun)
        {
            mTxt += "武器\n";
        }
        // Each stat line is added only when its value is positive. Example: Attack 30 with Life 0
        // yields only the attack line.
        if (curDef.Attack > 0)
        {
            mTxt += "攻击力:" + curDef.Attack + "\n";
        }
        if (curDef.Life > 0)
        {
            mTxt += "装甲耐久:" + curDef.Life + "\n";
        }
        if (curDef.AttackRate > 0)
        {
            mTxt += "命中:" + curDef.AttackRate + "\n";
        }
        if (curDef.CriticalRate > 0)
        {
            mTxt += "暴击:" + curDef.CriticalRate + "\n";
        }
        GameObject.Find("EquipmentDes").GetComponent<UILabel>().text = mTxt;
    }

    public static void UpdateMachineBodyUseParts()
    {
        GameObject PartItemGrid = GameObject.Find("ComponentsOffset");
        if (PartItemGrid == null)
        {
            return;
        }
        Helper.DestroyChildren(PartItemGrid);
        // When IsHaveItems reports false, a reminder is shown and the method returns with no items
        // bound.
        if (!IsHaveItems())
        {
            Remind("请收集珀尔修斯、赫尔墨斯、海格力斯、波塞冬、哈迪斯组件碎片!");
            return;
        }
        foreach (var curDefData in curItemsDict)
        {
            GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "ComponentItem", typeof(GameObject))) as GameObject;
            Helper.Bind(PartItemGrid.transform, mobj);

            ComponentItem curSlot = mobj.GetComponent<ComponentItem>();
            // The dictionary key is the item definition ID and the value is passed to UpdateItem.
            // The slot whose key equals BodyPartUseItemDefId is re-clicked to keep the earlier
            // choice.
            curSlot.DefId = curDefData.Key;
            curSlot.UpdateItem(curDefData.Value);

            if (BodyPartUseItemDefId == curDefData.Key)
            {
                curSlot.OnClick();
            }
        }
        PartItemGrid.GetComponent<UITable>().repositionNow = true;
    }

    //关卡地图选择后的更新处理
    public static void EnterLevelMap(int EnterBattleID)
    {
        // This parameter hides the static EnterBattleID field that GoBattle and RewardItemUpdate
        // read, so this method does not change that field.
        if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
        {
            return;
        }
        BattleDef mBattleDef = BattleParser.BattleDefInfos[EnterBattleID];
        GameObject.Find("EXP_Show").GetComponent<UILabel>().text = mBattleDef.AddExp.ToString();
        // Only the minimum money reward is shown, followed by "+".
        GameObject.Find("God_Show").GetComponent<UILabel>().text = mBattleDef.AddMoney_Min.ToString() + "+";

        string mText = string.Empty;
        if (mBattleDef.AddMachineID > 0)
        {
            if (MachineParser.MachineDefInfos.ContainsKey(mBattleDef.AddMachineID))
            {
                MachineDef tmpMachineDef = MachineParser.MachineDefInfos[mBattleDef.AddMachineID];
                mText += tmpMachineDef.MachineName + "\n";
            }
        }

        // With no battle items the method returns here. The award label, enemy slots and team
        // toggles are then not updated, and any machine name gathered above is never shown.
        if (mBattleDef.BattleItemList.Length <= 0)
        {
            return;
        }

        foreach (BattleItem curBItem in mBattleDef.BattleItemList)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(curBItem.AddItemID))
            {
                continue;
            }
            // IDs of 0 or less are skipped, even when such an ID is present in ItemDefInfos.
            if (curBItem.AddItemID <= 0)
            {
                continue;
            }
            ItemDef tmpItemDef = ItemParser.ItemDefInfos[curBItem.AddItemID];
            mText += tmpItemDef.ItemName + "\n";
        }

        GameObject.Find("Award_Show").GetComponent<UILabel>().text = mText;

        GameObject.Find("Enemy_Team_Explain").GetComponent<UILabel>().text = "敌方部队:" + mBattleDef.TeamName;

        // Clears six enemy toggles named from 0 and six player toggles named from 1, before any
        // are switched on again below.
        for (int i1 = 0; i1 < 6; i1++)
        {
            GameObject.Find("Enemy_" + i1).GetComponent<UIToggle>().value = false;
            GameObject.Find("Self_" + (i1 + 1)).GetComponent<UIToggle>().value = false;
        }

        int index = 0;
        for (int i = 0; i < mBattleDef.BattleMonsterList.Length; i++)
        {
            // Only the display slots whose index is below both 3 and the monster count are
            // blanked. With two monster entries, slot 2 keeps its earlier content.
            if (i < 3)
            {
                GameObject.Find("Background_Enemy_S" + (i + 1)).GetComponent<UISprite>().spriteName = string.Empty;
                GameObject.Find("Enemy_Sprite_" + i).GetComponent<UISprite>().spriteName = string.Empty;
                GameObject.Find("Enemy_label_" + i).GetComponent<UILabel>().text = string.Empty;
            }

            #region  敌人图标显示
            if (mBattleDef.BattleMonsterList[i].MonsterID == 0)
            {
                continue;
            }
            MachineData curMachineDate = GlobalFunc.GetMachine(mBattleDef.BattleMonsterList[i].MonsterID);
            if (curMachineDate == null)
            {
                continue;
            }
            string mContent = string.Empty;
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineDate.MachineDefID))
            {
                continue;
            }
            MachineDef mMachine1Def = MachineParser.MachineDefInfos[curMachineDate.MachineDefID];
            // The level shown comes from the machine definition rather than from the MachineData
            // returned by GetMachine.
            int curLevel = mMachine1Def.Level;
            mContent = mContent + "等级:" + curLevel.ToString() + "\n";
            mContent = mContent + "角色:" + mMachine1Def.MachineName + "\n";

            // Enemy toggles follow the monster's position i, while the sprite, label and
            // background use the compacted counter index. Example: monsters [0, 301, 302] set
            // Enemy_1 and Enemy_2 and fill display slots 0 and 1 with "ui_numb_2" and "ui_numb_3".
            GameObject.Find("Enemy_" + i).GetComponent<UIToggle>().value = true;
            GameObject.Find("Enemy_Sprite_" + index).GetComponent<UISprite>().spriteName = "ui_numb_" + (i + 1);
            GameObject.Find("Enemy_label_" + index).GetComponent<UILabel>().text = mContent;

            GameObject.Find("Background_Enemy_S" + (index + 1)).GetComponent<UISprite>().spriteName = "Small_buttons";
            index += 1;
            #endregion
        }

        int curTeamID = Hero.playerData.TeamManager.SelectTeamID;
        // Without a selected team the player toggles stay cleared.
        if (Hero.playerData.TeamManager.SelectTeamID == -1)
        {
            return;
        }

        #region 玩家显示
        int curFirstTeamID = -1;
        // In rank mode the first team in TeamDataList is shown instead of the selected team.
        if (!isRank)
        {
            curFirstTeamID = Hero.playerData.TeamManager.SelectTeamID;
        }
        else
        {
            curFirstTeamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID;
        }

        TeamData curTeamData = Hero.playerData.TeamManager.GetOtherTeam(curFirstTeamID);

        if (curTeamData.TeamPosList.Count != 0)
        {
            for (int i = 0; i < curTeamData.TeamPosList.Count; i++)
            {
                TeamPos curPos = new TeamPos();

                curPos = curTeamData.TeamPosList[i];
                // Team positions are zero-based while the toggle names start at 1, so pos 0
                // switches on "Self_1".
                int pos = curPos.pos + 1;

                GameObject.Find("Self_" + pos).GetComponent<UIToggle>().value = true;
            }
        }
        #endregion
    }
    //更新奖励
    public static void RewardItemUpdate()
    {
        // Reads the static EnterBattleID, which EnterLevelMap's parameter does not set.
        if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
        {
            return;
        }
        BattleDef mBattleDef = BattleParser.BattleDefInfos[EnterBattleID];
        GameObject tmpRewardView = GameObject.Find("RewardView");
        if (tmpRewardView == null)
        {
            return;
        }
        GameObject PartItemGrid = tmpRewardView.transform.FindChild("RewardOffset").gameObject;
        if (PartItemGrid == null)
        {
            return;
        }
        Helper.DestroyChildren(PartItemGrid);
        // An empty reward list returns after the grid was passed to DestroyChildren, without
        // repositioning.
        if (mBattleDef.BattleItemList.Length <= 0)
        {
            return;
        }

        foreach (BattleItem curBItem in mBattleDef.BattleItemList)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(curBItem.AddItemID))
            {
                continue;
            }
            if (curBItem.AddItemID <= 0)
            {
                continue;
            }
            GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "RewardItem", typeof(GameObject))) as GameObject;
            Helper.Bind(PartItemGrid.transform, mobj);

            ItemDef tmpItemDef = ItemParser.ItemDefInfos[curBItem.AddItemID];
            // The "RewardItem" prefab must have children named "RewardL" and "RewardIcon", which
            // take the item name and sprite.
            GameObject tmpRewardL = mobj.transform.FindChild("RewardL").gameObject;
            GameObject tmpRewardIcon = mobj.transform.FindChild("RewardIcon").gameObject;
            tmpRewardL.GetComponent<UILabel>().text = tmpItemDef.ItemName;
            tmpRewardIcon.GetComponent<UISprite>().spriteName = tmpItemDef.ImageName;
        }
        PartItemGrid.GetComponent<UITable>().repositionNow = true;
    }

    public static void UpdateBagItem()
    {
        GameObject mBagGridObj = GameObject.Find("BagOffset");
        if (mBagGridObj == null)
        {
            return;
        }

        Helper.DestroyChildren(mBagGridObj);


        for (int i = 0; i < Hero.playerData.MachineDataList.Count; i++)
        {
            MachineData tmpMachineData = Hero.playerData.MachineDataList[i];
            for (int j = 0; j < tmpMachineData.EquipBag.items.Length; j++)
            {
                // Slots 0 to 5 are skipped, so only equipment from slot 6 upward appears in the
                // bag.
                if (j < 6)
                {
                    continue;
                }
                ItemData curItemData = tmpMachineData.EquipBag.items[j];
                if (curItemData == null)
                {
                    continue;
                }
                if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
                {
                    continue;
                }
                ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
                GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "ItemSlot", typeof(GameObject))) as GameObject;
                Helper.Bind(mBagGridObj.transform, mobj);

                ItemSlot curSlot = mobj.GetComponent<ItemSlot>();
                curSlot.MachineIndex = i;
                curSlot.ItemIndex = j;
                curSlot.UpdateItem(curItemData);

                // UpdateBag turns on selection restore. The matching slot is clicked once, and
                // SelectItem_ItemIndex is reset to -1 before OnClick so later slots in this
                // rebuild stop matching, unless OnClick sets it again.
                if (UpdateBag)
                {
                    if (SelectItem_MachineIndex == curSlot.MachineIndex && SelectItem_ItemIndex == curSlot.ItemIndex)
                    {
                        SelectItem_ItemIndex = -1;
                        curSlot.OnClick();
                    }
                }

            }
        }
        // Inventory slots get no MachineIndex, and the restore below compares only ItemIndex.
        for (int i = 0; i < Hero.playerData.InventoryBag.items.Count; i++)
        {
            ItemData curItemData = Hero.playerData.InventoryBag.items[i];
            if (curItemData == null)
            {
                continue;
            }
            if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            {
                continue;
            }
            ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
            GameObject mobj = Object.Instantiate(Resources.Load(GameUIPath + "ItemSlot", typeof(GameObject))) as GameObject;
            Helper.Bind(mBagGridObj.transform, mobj);

            ItemSlot curSlot = mobj.GetComponent<ItemSlot>();
            curSlot.ItemIndex = i;
            curSlot.UpdateItem(curItemData);

            if (UpdateBag)
            {
                // Example: with SelectItem_ItemIndex 7, a match on machine slot 7 in the pass
                // above resets the index, so inventory item 7 is not clicked. If no machine slot
                // matched, inventory item 7 is clicked whatever SelectItem_MachineIndex holds.
                if (SelectItem_ItemIndex == curSlot.ItemIndex)
                {
                    SelectItem_ItemIndex = -1;
                    curSlot.OnClick();
                }
            }
        }
        mBagGridObj.GetComponent<UITable>().repositionNow = true;
    }

    public static void AddFriend()
    {
        // Expects a UI_Friend in the scene. It shows the searched-friend view in place of the
        // friend list, then fills it from the shared mFriendCenterData, which must be set
        // beforehand.
        GameObject mSearchedFriend = GameObject.FindObjectOfType<UI_Friend>().SearchedFriend;
        GameObject mFriendItemParents = GameObject.FindObjectOfType<UI_Friend>().FriendItemsParent;
        mSearchedFriend.SetActive(true);
        mFriendItemParents.SetActive(false);
        mSearchedFriend.GetComponent<FriendCenterItem>().ChangName(mFriendCenterData);
    }
}
