/*
 * Carries out game actions on machines, their equipment and the inventory: building, equipping,
 * swapping, phase-up, breakdown, exp, breach and level-up. Nothing is kept between calls. Callers
 * pass in machine lists, bags, team data and an int array of currency slots, of which these
 * methods read slots 0, 2, 3 and 7. Every definition comes from the static tables of
 * MachineParser, ItemParser and SkillParser. Most actions validate indexes and lookups first and
 * report refusal by returning false or null. Machine removals go from the highest index down, each
 * reported to TeamManager.UpdateAllMachineIndex, and item exchanges move contents with
 * ItemData.Copy rather than moving the objects.
 */
using System;
using System.Collections.Generic;

namespace Robot
{
    public static class GlobalFunc
    {
        /// <summary>
        /// Returns the machine at curMachineIndex, or null when the index is negative or at least
        /// Count; PhaseUp relies on that null to refuse. MachineList itself must not be null.
        /// </summary>
        public static MachineData GetMachineData(List<MachineData> MachineList, int curMachineIndex)
        {
            if( !( curMachineIndex < 0 || curMachineIndex >= MachineList.Count ) )
            {
                MachineData curMachineData = MachineList[curMachineIndex];
                return curMachineData;
            }
            return null;
        }

        /// <summary>
        /// Builds a fresh machine from the definition table entry for MachineDefID, or returns null
        /// when no such entry exists. The result is not added to any list, so the caller decides
        /// where it goes.
        /// </summary>
        public static MachineData GetMachine(int MachineDefID)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
                return null;

            MachineDef machineDef = MachineParser.MachineDefInfos[MachineDefID];

            MachineData machineData = new MachineData();
            // _id is zeroed here, and every worn item's _id is zeroed below, so the returned
            // machine and all its equipment start with _id 0.
            machineData._id = 0;
            machineData.MachineDefID = MachineDefID;
            machineData.name = machineDef.machineName;
            machineData.Level = machineDef.Level;

            //技能操作
            for (int i = 0; i < machineDef.InitSkillID.Length; i++)
            {
                // Skill IDs missing from SkillParser.SkillDefInfos are skipped one by one rather
                // than failing the whole build.
                if (!SkillParser.SkillDefInfos.ContainsKey(machineDef.InitSkillID[i]))
                {
                    continue;
                }
                machineData.SkillBag.AddSkill(machineDef.InitSkillID[i]);
            }

            //装备操作
            for (int i = 0; i < machineDef.EquipID.Length; i++)
            {
                // EquipID is read by position, one entry per slot: a zero entry leaves slot i
                // empty, and any other value is passed to AddItem together with its slot index i.
                if (machineDef.EquipID[i] == 0)
                {
                    continue;
                }
                //先找到位置索引
                int equipPos = machineDef.EquipID[i];
                machineData.EquipBag.AddItem(i, equipPos);
            }

            // Runs only after every AddItem call has finished; null entries are empty slots and
            // are left alone.
            foreach (ItemData tempItemData in machineData.EquipBag.items)
            {
                if (tempItemData == null)
                {
                    continue;
                }
                tempItemData._id = 0;
            }

            return machineData;
        }

        /// <summary>
        /// Members of team 0 gain the full AddExp and members of team 1 gain a tenth of it,
        /// truncated toward zero: AddExp 95 gives 95 and 9. TeamDataList must hold at least two
        /// teams. Positions whose MachineIndex falls outside MachineDataList are skipped, and a
        /// machine placed in both teams gains both amounts.
        /// </summary>
        public static void GiveCurTeamExp(TeamManagerData curTeamManagerData, List<MachineData> MachineDataList, int AddExp)
        {
            TeamData curTeamData = curTeamManagerData.TeamDataList[0];
            foreach (TeamPos tempPos in curTeamData.TeamPosList)
            {
                if (tempPos.MachineIndex < 0 || tempPos.MachineIndex >= MachineDataList.Count)
                {
                    continue;
                }
                MachineData tempMachineData = MachineDataList[tempPos.MachineIndex];
                tempMachineData.AddExp(AddExp);
            }

            curTeamData = curTeamManagerData.TeamDataList[1];
            foreach (TeamPos tempPos in curTeamData.TeamPosList)
            {
                if (tempPos.MachineIndex < 0 || tempPos.MachineIndex >= MachineDataList.Count)
                {
                    continue;
                }
                MachineData tempMachineData = MachineDataList[tempPos.MachineIndex];
                // The float product is cast to int, so any AddExp from 1 to 9 gives team 1 nothing
                // (9 * 0.1 = 0.9, cast to 0).
                tempMachineData.AddExp((int)(AddExp * 0.1f));
            }
        }

        /// <summary>
        /// Always renames the machine at index 0 and always returns true. The list must hold at
        /// least one machine, and ChangeName is stored exactly as given.
        /// </summary>
        public static bool ChangeMachineName(List<MachineData> MachineDataList, string ChangeName)
        {
            MachineData curMachineData = MachineDataList[0];
            curMachineData.name = ChangeName;
            return true;
        }

        /// <summary>
        /// Turns the machine at MachineIndex into newMachineDefID in place. Only MachineDefID and
        /// the DefId of worn items change; other fields stay as they are. A bad index or an unknown
        /// ID returns without changing anything.
        /// </summary>
        public static void ComposeMachine(int MachineIndex, List<MachineData> MachineDataList, int newMachineDefID)
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return;
            }

            //检测新的机体ID。
            if (!MachineParser.MachineDefInfos.ContainsKey(newMachineDefID))
            {
                return;
            }
            MachineDef curMachineDef = MachineParser.MachineDefInfos[newMachineDefID];

            MachineData tempMachineData = MachineDataList[MachineIndex];

            tempMachineData.MachineDefID = newMachineDefID;

            //重新装配道具
            #region 给机体指定装备      
            for (int i = 0; i < curMachineDef.EquipID.Length; i++)
            {
                // For each nonzero entry of the new definition's EquipID, the item already in slot
                // i takes that value as its DefId. An empty slot stays empty, and a zero entry
                // keeps the old item as it was. Example: EquipID {0, 305} keeps slot 0 and gives
                // the item in slot 1 DefId 305.
                if (curMachineDef.EquipID[i] == 0)
                {
                    continue;
                }
                //先找到位置索引
                int equipPos = curMachineDef.EquipID[i];
                ItemData tempItemData = tempMachineData.EquipBag.items[i];
                if (tempItemData == null)
                {
                    continue;
                }
                tempItemData.DefId = equipPos;
            }
            #endregion
        }

        /// <summary>
        /// Puts inventory item ItemIndex into the machine slot numbered by its definition's
        /// EquipPos. A weapon must share the machine definition's weaponType. If the slot is empty,
        /// the item is copied into a new ItemData and removed from ItemDataList, shrinking it by
        /// one. Otherwise the two items' contents are exchanged through Copy and the list keeps its
        /// length, with the old slot item now sitting at ItemIndex.
        /// </summary>
        public static bool EquipItem(int MachineIndex, List<MachineData> MachineDataList, int ItemIndex, List<ItemData> ItemDataList)
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return false;
            }
            if (ItemIndex < 0 || ItemIndex >= ItemDataList.Count)
            {
                return false;
            }
            MachineData curMachineData = MachineDataList[MachineIndex];
            ItemData curItemData = ItemDataList[ItemIndex];
            if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            {
                return false;
            }
            ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                return false;
            }
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            if (curItemDef.EquipPos == EquipPos.Item_Weapon)//如果是武器
            {
                if (curMachineDef.weaponType != curItemDef.weaponType)//武器类型需要相同
                {
                    return false;
                }
            }
            // Only these item types may be worn; any other type returns false after all lookups,
            // with nothing changed.
            if (curItemDef.itemType == ItemType.Equip
                || curItemDef.itemType == ItemType.Weapon
                || curItemDef.itemType == ItemType.Magic
                           || curItemDef.itemType == ItemType.Accessory
            || curItemDef.itemType == ItemType.Book
            || curItemDef.itemType == ItemType.Magic
            || curItemDef.itemType == ItemType.Necklace
            || curItemDef.itemType == ItemType.Ring)
            {
                //如果原来没装备，就直接换上去。如果已有装备，就换了物品。
                if (curMachineData.EquipBag.items[(int)curItemDef.EquipPos] == null)
                {
                    //直接装备
                    curMachineData.EquipBag.items[(int)curItemDef.EquipPos] = new ItemData();
                    curMachineData.EquipBag.items[(int)curItemDef.EquipPos].Copy(ItemDataList[ItemIndex]);
                    ItemDataList.RemoveAt(ItemIndex);
                }
                else
                {
                    //换装备
                    ItemData swapItemData = new ItemData();//保存机体装备
                    // The slot's contents go to a temporary first, since the next Copy overwrites
                    // them. The ItemData objects in the slot and in the list stay the same
                    // instances.
                    swapItemData.Copy(curMachineData.EquipBag.items[(int)curItemDef.EquipPos]);
                    curMachineData.EquipBag.items[(int)curItemDef.EquipPos].Copy(ItemDataList[ItemIndex]);
                    ItemDataList[ItemIndex].Copy(swapItemData);
                }
            }
            else
            {
                //装备失败。不属于任何装备类型。
                return false;
            }

            return true;
        }

        /// <summary>
        /// Exchanges the items in two slots of two different machines. Both slots must lie inside
        /// their bags and be non-null, both machine definitions and both item definitions must
        /// exist, and the items must share weaponType and itemType. The two positions themselves
        /// may differ. Any failed check returns false before anything changes.
        /// </summary>
        public static bool EquipItemSwap(int MachineIndex
                , int TargetMachineIndex
                , List<MachineData> MachineDataList
                , List<ItemData> ItemDataList
                , EquipPos curEquipPos
                , EquipPos targetEquipPos
            )
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return false;
            }
            if (TargetMachineIndex < 0 || TargetMachineIndex >= MachineDataList.Count)
            {
                return false;
            }
            if (curEquipPos == EquipPos.EquipPos_Null || targetEquipPos == EquipPos.EquipPos_Null)
            {
                return false;
            }
            if (MachineIndex == TargetMachineIndex)//自己和自己换，交换没有意义。
            {
                return false;
            }

            MachineData curMachine = MachineDataList[MachineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachine.MachineDefID))
            {
                return false;
            }

            MachineData targetMachine = MachineDataList[TargetMachineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(targetMachine.MachineDefID))
            {
                return false;
            }

            MachineDef targetMachineDef = MachineParser.MachineDefInfos[targetMachine.MachineDefID];

            if ((int)curEquipPos < 0 || (int)curEquipPos >= curMachine.EquipBag.items.Length
                || (int)targetEquipPos < 0 || (int)targetEquipPos >= targetMachine.EquipBag.items.Length)
            {
                return false;
            }
            if (curMachine.EquipBag.items[(int)curEquipPos] == null || targetMachine.EquipBag.items[(int)targetEquipPos] == null)
            {
                return false;
            }
            ItemData curItemData = curMachine.EquipBag.items[(int)curEquipPos];
            ItemData targetItemData = targetMachine.EquipBag.items[(int)targetEquipPos];

            if (!ItemParser.ItemDefInfos.ContainsKey(curItemData.DefId))
            {
                return false;
            }
            ItemDef curItemDef = ItemParser.ItemDefInfos[curItemData.DefId];
            if (!ItemParser.ItemDefInfos.ContainsKey(targetItemData.DefId))
            {
                return false;
            }
            ItemDef targetItemDef = ItemParser.ItemDefInfos[targetItemData.DefId];


            #region 换装备
            if (curItemDef.weaponType != targetItemDef.weaponType)
            {
                return false;
            }
            if (curItemDef.itemType != targetItemDef.itemType)
            {
                return false;
            }

            // A three-step Copy through a temporary exchanges contents while each ItemData object
            // stays in its own slot.
            ItemData swapItemData = new ItemData();//保存机体装备
            swapItemData.Copy(curItemData);
            curItemData.Copy(targetItemData);
            targetItemData.Copy(swapItemData);

            return true;
            #endregion

        }

        /// <summary>
        /// Costs 1000 from Money[0], deducted at the very end and only when the chosen branch
        /// succeeds. With MachineIndex -1, ItemIndex names an inventory item. Otherwise, ItemIndex
        /// -1 targets the machine itself and any other ItemIndex targets that machine's equipment
        /// slot. Each branch raises PhaseUpNum by one and consumes something: currency, duplicate
        /// machines or a duplicate item.
        /// </summary>
        public static bool PhaseUp(int[] Money, int MachineIndex, List<MachineData> MachineDataList, int ItemIndex, BagData_Item InventoryBag, TeamManagerData TeamManager)
        {
            if (Money[0] < 1000)
            {
                return false;
            }
            if (MachineIndex != -1)//机体
            {
                MachineData curMachineData = GetMachineData(MachineDataList, MachineIndex);
                if (curMachineData == null)
                {
                    return false;
                }

                if (ItemIndex == -1)
                {
                    if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
                    {
                        return false;
                    }
                    MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
                    int oldPhaseUpNum = curMachineData.PhaseUpNum;

                    // Machine 0 pays from Money[3] by the table below instead of consuming copies.
                    // Example: at PhaseUpNum 3 it costs 1000 from Money[3] on top of the 1000 from
                    // Money[0]. A PhaseUpNum not listed keeps the default of 100.
                    if (MachineIndex == 0)
                    {
                        #region 觉醒操作
                        //进行钻石消耗的觉醒
                        if (curMachineData.PhaseUpNum >= Common.GlobalDefine.PhaseUpMaxNum)//是否满级
                        {
                            return false;
                        }
                        int CostMoney = 100;
                        switch (curMachineData.PhaseUpNum)
                        {
                            case 0: CostMoney = 100; break;
                            case 1: CostMoney = 300; break;
                            case 2: CostMoney = 500; break;
                            case 3: CostMoney = 1000; break;
                            case 4: CostMoney = 3000; break;
                            case 5: CostMoney = 5000; break;
                            case 6: CostMoney = 10000; break;
                            case 7: CostMoney = 20000; break;
                            case 8: CostMoney = 50000; break;
                            case 9: CostMoney = 100000; break;
                        }
                        // An unaffordable cost returns false with both currency slots untouched.
                        if (Money[3] < CostMoney)
                        {
                            return false;
                        }

                        curMachineData.PhaseUpNum++;
                        Money[3] -= CostMoney;
                        #endregion
                    }
                    else
                    {
                        #region 觉醒操作
                        // The cap comes from the definition's itemLevel: 1, 3, 5, 7 or 10 for
                        // levels 2 to 6. Any other level leaves 0, so such a machine can never
                        // phase up here. Because PhaseUpNum stays below this cap, temp below runs
                        // from 1 to 10 and NeedNum always starts at 1 or more.
                        int maxNum = 0;
                        switch (curMachineDef.itemLevel)
                        {
                            case ItemLevel.ItemLevel_2: maxNum = 1; break;
                            case ItemLevel.ItemLevel_3: maxNum = 3; break;
                            case ItemLevel.ItemLevel_4: maxNum = 5; break;
                            case ItemLevel.ItemLevel_5: maxNum = 7; break;
                            case ItemLevel.ItemLevel_6: maxNum = 10; break;
                        }

                        if (curMachineData.PhaseUpNum >= maxNum)//是否满级
                        {
                            return false;
                        }


                        int NeedNum = 0;

                        // Copies needed by the next level: 1 for levels 1-3, 2 for 4-6, 3 for 7-9,
                        // 5 for 10.
                        int temp = curMachineData.PhaseUpNum + 1;
                        if (1 <= temp && temp <= 3)
                        {
                            NeedNum = 1;
                        }
                        else if (4 <= temp && temp <= 6)
                        {
                            NeedNum = 2;
                        }
                        else if (7 <= temp && temp <= 9)
                        {
                            NeedNum = 3;
                        }
                        else if (temp == 10)
                        {
                            NeedNum = 5;
                        }
                        //进行消耗同类机体的觉醒
                        List<int> ID_List = new List<int>();
                        // A copy qualifies only if it is in no team, is not the target, has the
                        // same MachineDefID, and is still at Level 1 with PhaseUpNum 0. Indexes
                        // are collected in ascending order.
                        for (int i = 0; i < MachineDataList.Count; i++)
                        {
                            if (TeamManager.IsHave(i))//在队中
                            {
                                continue;
                            }
                            if (i == MachineIndex)
                            {
                                continue;
                            }
                            MachineData tempData = MachineDataList[i];
                            if (tempData.MachineDefID != curMachineData.MachineDefID)
                            {
                                continue;
                            }
                            if (tempData.Level != 1 || tempData.PhaseUpNum != 0)
                            {
                                continue;
                            }

                            ID_List.Add(i);

                            NeedNum--;
                            // The loop stops once the needed number of copies is found.
                            if (NeedNum == 0)
                            {
                                break;
                            }
                        }
                        // Fewer matching copies than needed are refused.
                        if (ID_List.Count == 0 || NeedNum > 0)
                        {
                            return false;
                        }
                        // Removing from the highest index down keeps the other collected indexes
                        // pointing at the same machines, and each removal is reported to
                        // TeamManager.UpdateAllMachineIndex with the removed index. curMachineData
                        // is held by reference, so it stays correct even when a lower index is
                        // removed.
                        ID_List.Sort();
                        ID_List.Reverse();
                        foreach (int tempIndex in ID_List)
                        {
                            MachineDataList.RemoveAt(tempIndex);
                            TeamManager.UpdateAllMachineIndex(tempIndex);
                        }

                        curMachineData.PhaseUpNum++;
                        #endregion
                    }

                    #region 增加觉醒技能
                    // oldPhaseUpNum was read before the increment, so going from 0 to 1 grants
                    // PassiveSkillID[0]. An ID missing from SkillDefInfos grants no skill, but the
                    // phase-up still counts.
                    int skillID = curMachineDef.PassiveSkillID[oldPhaseUpNum];
                    if (SkillParser.SkillDefInfos.ContainsKey(skillID))
                    {
                        curMachineData.PassiveSkillID_List.Add(skillID);
                    }
                    #endregion
                }
                else
                {
                    #region 对装备进行觉醒
                    // Here ItemIndex is an equipment slot index into EquipBag.items, not an
                    // inventory index.
                    if (ItemIndex < 0 || ItemIndex >= curMachineData.EquipBag.items.Length)
                    {
                        return false;
                    }
                    // An empty slot is refused.
                    ItemData curItemData = curMachineData.EquipBag.items[ItemIndex];
                    if (curItemData == null)
                    {
                        return false;
                    }
                    if (curItemData.PhaseUpNum >= Common.GlobalDefine.PhaseUpMaxNum)//是否满级
                    {
                        return false;
                    }
                    List<int> ID_List = new List<int>();
                    // Needs exactly one inventory item with the same DefId; the worn item is not
                    // in the inventory.
                    for (int i = 0; i < InventoryBag.items.Count; i++)
                    {
                        // The first inventory item with the same DefId is consumed; its own level
                        // and PhaseUpNum are not checked.
                        ItemData tempData = InventoryBag.items[i];
                        if (curItemData.DefId != tempData.DefId)
                        {
                            continue;
                        }
                        ID_List.Add(i);

                        break;
                    }
                    // The break keeps the list at most one index long, so this check fails only
                    // when no copy exists.
                    if (ID_List.Count != 1)
                    {
                        return false;
                    }
                    foreach (int tempIndex in ID_List)
                    {
                        InventoryBag.items.RemoveAt(tempIndex);
                    }

                    curItemData.PhaseUpNum++;
                    #endregion
                }
            }
            else
            {
                #region 对背包进行觉醒
                // Inventory branch: another inventory item with the same DefId is consumed, and
                // the target itself is excluded. If that copy sits before ItemIndex, the target
                // moves down one place in the list, but curItemData is already held by reference.
                if (ItemIndex < 0 || ItemIndex >= InventoryBag.items.Count)
                {
                    return false;
                }
                ItemData curItemData = InventoryBag.items[ItemIndex];
                if (curItemData.PhaseUpNum >= Common.GlobalDefine.PhaseUpMaxNum)//是否满级
                {
                    return false;
                }
                List<int> ID_List = new List<int>();
                for (int i = 0; i < InventoryBag.items.Count; i++)
                {
                    if (i == ItemIndex)
                    {
                        continue;
                    }
                    ItemData tempData = InventoryBag.items[i];
                    if (curItemData.DefId != tempData.DefId)
                    {
                        continue;
                    }
                    ID_List.Add(i);

                    break;
                }
                if (ID_List.Count != 1)
                {
                    return false;
                }
                foreach (int tempIndex in ID_List)
                {
                    InventoryBag.items.RemoveAt(tempIndex);
                }

                curItemData.PhaseUpNum++;
                #endregion

            }


            Money[0] -= 1000;
            return true;
        }

        /// <summary>
        /// Moves a copy of the slot into the inventory and empties the slot. An empty slot is
        /// refused.
        /// </summary>
        public static bool UnEquipItem(int MachineIndex, List<MachineData> MachineDataList, List<ItemData> ItemDataList, EquipPos curEquipPos)
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return false;
            }

            MachineData curMachineData = MachineDataList[MachineIndex];

            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                return false;
            }

            if ((int)curEquipPos < 0 || (int)curEquipPos >= curMachineData.EquipBag.items.Length)
            {
                return false;
            }

            if (curMachineData.EquipBag.items[(int)curEquipPos] == null)
            {
                return false;
            }
            // The inventory receives a new ItemData filled by Copy, appended at the end, rather
            // than the slot's own instance.
            ItemData tempItemData = new ItemData();
            tempItemData.Copy(curMachineData.EquipBag.items[(int)curEquipPos]);
            ItemDataList.Add(tempItemData);
            curMachineData.EquipBag.items[(int)curEquipPos] = null;


            return true;
        }

        /// <summary>
        /// Breaks down inventory items (IsItem true) or machines (IsItem false), named by index in
        /// ID_List, and credits currency. Item mode adds GetAnalyzeMoney_1 to Money[0] and
        /// GetAnalyzeMoney to Money[2]. Machine mode adds GetAnalyzeMoney to Money[3] and totals
        /// GetAnalyzeExpItemNum into ExpItemNum, which stays 0 in item mode. ID_List is sorted in
        /// place, so the caller's list ends up in descending order.
        /// </summary>
        public static bool Analyze(
                    bool IsItem//是否道具解析
                    , List<int> ID_List
                    , int[] Money
                    , List<MachineData> MachineDataList
                    , BagData_Item InventoryBag
                    , TeamManagerData TeamManager
                    , out int ExpItemNum
        )
        {
            //如果返回false，代表解析失败。返回true代表解析成功，增加了相应复杂度。
            ExpItemNum = 0;
            // Descending order lets each RemoveAt leave the still-pending lower indexes pointing
            // at the same entries. Example: {1, 4} becomes {4, 1}; removing 4 first keeps index 1
            // valid.
            ID_List.Sort();
            ID_List.Reverse();
            //先试试能不能解析成功。
            if (IsItem)
            {
                // Item mode checks as it goes. An out-of-range index is skipped, but an unknown
                // DefId returns false after the entries before it have already been removed and
                // credited.
                foreach (int tempIndex in ID_List)
                {
                    if (tempIndex < 0 || tempIndex >= InventoryBag.items.Count)//-1代表是身上装备
                    {
                        continue;
                    }
                    ItemData tempItemData = InventoryBag.items[tempIndex];
                    if (!ItemParser.ItemDefInfos.ContainsKey(tempItemData.DefId))
                    {
                        return false;
                    }
                    ItemDef curItemDef = ItemParser.ItemDefInfos[tempItemData.DefId];

                    Money[0] += tempItemData.GetAnalyzeMoney_1();
                    Money[2] += tempItemData.GetAnalyzeMoney();

                    InventoryBag.items.RemoveAt(tempIndex);
                }
            }
            else
            {
                // Machine mode validates every index and team membership in a first pass, so one
                // machine that is in a team refuses the whole batch before anything is removed.
                foreach (int tempIndex in ID_List)
                {
                    if (tempIndex < 0 || tempIndex >= MachineDataList.Count)
                        return false;
                    if (TeamManager.IsHave(tempIndex))
                        return false;
                }
                foreach (int tempIndex in ID_List)
                {
                    MachineData tempMachineData = MachineDataList[tempIndex];
                    //判断机体是否可以分解
                    if (!MachineParser.MachineDefInfos.ContainsKey(tempMachineData.MachineDefID))
                    {
                        return false;
                    }
                    MachineDef tempMachineDef = MachineParser.MachineDefInfos[tempMachineData.MachineDefID];
                    Money[3] += tempMachineData.GetAnalyzeMoney();
                    ExpItemNum += tempMachineData.GetAnalyzeExpItemNum();
                    // Each removal is passed to TeamManager.UpdateAllMachineIndex right away,
                    // before the next, lower index is handled.
                    MachineDataList.RemoveAt(tempIndex);
                    TeamManager.UpdateAllMachineIndex(tempIndex);
                }
            }


            return true;
        }

        /// <summary>
        /// Feeds UseCount exp items of UseItemDefID to a machine. The machine's Level must be below
        /// that of machine 0, so machine 0 itself is always refused. Only IDs 9000, 9001 and 9002
        /// are accepted, and the exp gained is the definition's Attack times UseCount: Attack 50
        /// and UseCount 3 give 150.
        /// </summary>
        public static bool UseExpItem(int MachineIndex
                , List<MachineData> MachineDataList
                , BagData_Item InventoryBag
                , int UseItemDefID
                , int UseCount)
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return false;
            }
            MachineData tempMachineData = MachineDataList[MachineIndex];
            if (tempMachineData == null)
            {
                return false;
            }
            if (tempMachineData.Level >= MachineDataList[0].Level)
            {
                return false;
            }
            if (!ItemParser.ItemDefInfos.ContainsKey(UseItemDefID))
            {
                return false;
            }
            ItemDef tempItemDef = ItemParser.ItemDefInfos[UseItemDefID];
            if (InventoryBag.GetItemNum(UseItemDefID) < UseCount)
            {
                return false;
            }

            int UseValue = 0;
            switch (UseItemDefID)
            {
                case 9000:
                case 9001:
                case 9002:
                    UseValue = tempItemDef.Attack * UseCount;
                    break;

                default:
                    return false;
            }
            // A zero product, from Attack 0 or UseCount 0, is refused before any item is deleted.
            if (UseValue == 0)//没有强化数值，需要提示警告
            {
                return false;
            }

            // Items are deleted before exp is added, so a failed delete grants no exp.
            if (!InventoryBag.DelItemByCode(UseItemDefID, UseCount))
            {
                return false;
            }

            tempMachineData.AddExp(UseValue);
            return true;

        }

        /// <summary>
        /// Costs 5 from Money[7] and raises the breach count through UnderstandBreachUp. It is
        /// refused once BreachUpNum reaches GetBreachUpMaxNum. Money is checked first and deducted
        /// only after the call.
        /// </summary>
        public static bool UnderstandBreachUp(int MachineIndex, int[] Money, List<MachineData> MachineDataList)
        {
            if (Money[7] < 5)
            {
                return false;
            }
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
            {
                return false;
            }
            MachineData curMachineData = MachineDataList[MachineIndex];
            if (curMachineData == null)
            {
                return false;
            }
            //先检测需要的数量是否足够
            if (curMachineData.BreachUpNum >= curMachineData.GetBreachUpMaxNum())
            {
                return false;
            }

            //减少钻石
            //加一
            curMachineData.UnderstandBreachUp();
            Money[7] -= 5;
            return true;
        }

        /// <summary>
        /// Evolves a machine into its definition's BreachID once BreachUpNum has reached
        /// GetBreachUpMaxNum, the count that UnderstandBreachUp raises. The BreachID must itself be
        /// a known definition, and no currency is spent here.
        /// </summary>
        public static bool BreachUp(int MachineIndex, List<MachineData> MachineDataList)
        {
            if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)//没有查询到这个机体号
            {
                return false;
            }
            MachineData curMachineData = MachineDataList[MachineIndex];
            if (curMachineData == null)
            {
                return false;
            }
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                return false;
            }
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineDef.BreachID))
            {
                return false;
            }

            //进化需要满足升级个数
            if (curMachineData.BreachUpNum < curMachineData.GetBreachUpMaxNum())
            {
                return false;
            }
            //修改机体ID
            curMachineData.MachineDefID = curMachineDef.BreachID;
            curMachineData.BreachUp();
            return true;
        }

        /// <summary>
        /// Raises LevelUpNum of one item by AddNum. The item is slot ItemIndex of machine
        /// MachineIndex or, with MachineIndex -1, inventory item ItemIndex. Money[0] is only
        /// compared against the cost and never reduced here. The cost goes back through CostMoney,
        /// which is set even when the call fails for lack of money.
        /// </summary>
        public static bool LevelUp(byte AddNum, int Level, int[] Money, int MachineIndex, List<MachineData> MachineDataList, int ItemIndex, BagData_Item InventoryBag, out int CostMoney)
        {
            //消耗石币，通过这个接口。计算消耗值
            CostMoney = 0;
            if (ItemIndex == -1)
            {
                return false;
            }

            ItemData curItemData = null;
            if (MachineIndex != -1)//机体的装备，我们需要找到机体
            {
                if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
                {
                    return false;
                }
                MachineData curMachineData = MachineDataList[MachineIndex];
                if (ItemIndex < 0 || ItemIndex >= curMachineData.EquipBag.items.Length)
                {
                    return false;
                }
                curItemData = curMachineData.EquipBag.items[ItemIndex];
                if (curItemData == null)
                {
                    return false;
                }

            }
            else//否则是从背包里找到
            {
                if (ItemIndex < 0)
                {
                    return false;
                }
                if (ItemIndex >= InventoryBag.items.Count)
                {
                    return false;
                }
                curItemData = InventoryBag.items[ItemIndex];
            }
            // CanLevelUp decides with the caller's Level and AddNum before any cost is worked out;
            // a refusal leaves CostMoney at 0.
            if (!curItemData.CanLevelUp(Level, AddNum))
            {
                return false;
            }
            CostMoney = curItemData.GetLevelUpCostMoney(AddNum);

            if (Money[0] < CostMoney)
            {
                return false;//缺币
            }

            //容错完毕
            curItemData.LevelUpNum += (byte)AddNum;
            List<ItemData> curItemDataList = new List<ItemData>();
            curItemDataList.Add(curItemData);
            if (MachineIndex != -1)//机体身上
            {
                if (MachineIndex < 0 || MachineIndex >= MachineDataList.Count)
                {
                    return false;
                }
                MachineData curMachineData = MachineDataList[MachineIndex];
                if (ItemIndex < 0 || ItemIndex >= curMachineData.EquipBag.items.Length)
                {
                    return false;
                }
                curMachineData.EquipBag.UpdateItemList(curItemDataList);
            }
            else
            {
                InventoryBag.UpdateItemList(curItemDataList);
            }

            return true;
        }

        /// <summary>
        /// Registers packet types. The shared Common registration runs first, then
        /// PackTool.RegAllPack is given this assembly under the name Robot, with the
        /// Common.PacketType enum, start number 2 and send count 163.
        /// </summary>
        public static void RegPacket()
        {
            Common.GlobalDefine.RegPacket();
            string FileName = "Robot";
            System.Reflection.Assembly Ass = System.Reflection.Assembly.GetExecutingAssembly();
            int PacketType_StartNum = 2;
            int PacketSendNum = 163;
            Type TempType = typeof( Common.PacketType );
            Common.PackTool.RegAllPack(FileName, Ass, PacketType_StartNum, PacketSendNum, TempType);

        }

    }
}
