/*
 * Fills NGUI screens for the player's machines (body parts, advancement preview, composition cost
 * and materials) and runs a paged list of pooled item slots for the bag and related lists. The
 * AddSome* methods create hidden slot objects in the shared BagItems pool.
 * DoSomethingBeforeLoadMore resets the per-pass counters and moves the 10-item window kept in
 * curStartIndex. LoadInventoryBag then fills slots from CurBagItemIndex upward, hides unused slots
 * with DoSomethingAffterLoadMore, and shifts the scroll view in ResetList. Most methods find scene
 * objects by name and return silently when one is absent, which skips any later steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Robot;

    public static partial class GameGlobal
    {
        /// <summary>
        /// 加载机甲身体零件
        /// </summary>
        public static void LoadMachineFuse(int index)
        {
            // Each lookup below returns early, so the name label, slot icons and button sprite are
            // set only when every named object and the machine def exist.
            GameObject RobotPos = GameObject.Find("RobotPos");
            if (RobotPos == null) return;
            // Guards the index before MachineDataList is read, so a stale selection does nothing
            // instead of throwing.
            if (index < 0 || index >= Hero.playerData.MachineDataList.Count) return;
            MachineData cureMachineData = Hero.playerData.MachineDataList[index];
            if (!MachineParser.MachineDefInfos.ContainsKey(cureMachineData.MachineDefID)) return;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[cureMachineData.MachineDefID];
            // Runs only after the def check above, so LoadMachine is called only for a machine
            // whose MachineDefID is present in MachineDefInfos.
            LoadMachine(index,true,"RobotPos");
            GameObject MachineName = GameObject.Find("MachineName");
            if (MachineName == null) return;
            MachineName.GetComponent<UILabel>().text = cureMachineData.name;
            // Only equipment slots 0 to 5 are shown, each on the object "Body_i". An empty slot or
            // an unknown def id leaves that object as it was. EquipBag.items must hold at least
            // six entries.
            for (int i = 0; i < 6; i++)
            {
                if (cureMachineData.EquipBag.items[i] == null) continue;
                ItemData itemData = cureMachineData.EquipBag.items[i];
                if (!ItemParser.ItemDefInfos.ContainsKey(itemData.DefId)) continue;
                ItemDef itemDef = ItemParser.ItemDefInfos[itemData.DefId];

                GameObject obj = GameObject.Find("Body_" + i);
                if (obj == null) continue;
                // Stores both the slot number and the machine index on the clicked object's
                // BodyClick component.
                BodyClick bodyClick = obj.GetComponent<BodyClick>();
                bodyClick.bodyIndex = i;
                bodyClick.machineIndex = index;
                if (obj.transform.FindChild("Img") == null) continue;
                Transform img = obj.transform.FindChild("Img");
                img.GetComponent<UISprite>().spriteName = itemDef.ImageName;
            }
            GameObject AdvanceBtn = GameObject.Find("AdvanceBtn");
            if (AdvanceBtn == null) return;
            // The sprite is "queding" when IsPartsFuseFinish returns false and "queding2" when it
            // returns true.
            if (!IsPartsFuseFinish(cureMachineData)) 
            {
                AdvanceBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "queding";
            }
            else
            {
                AdvanceBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "queding2";
            }
        }
        /// <summary>
        /// 机甲进阶按钮
        /// </summary>
        public static bool IsMachineAdvance(int SelectMachineIndex, List<ComposeDef> curComposeDefList)
        {
            // Returns true when the selected machine's MachineDefID equals the NeedMachineID of
            // any entry. An empty list gives false. SelectMachineIndex is not range-checked here,
            // so it must be a valid index.
            bool isMachine = false;
            List<int> allPossibleMachineDefID = new List<int>();
            foreach (ComposeDef Compose in curComposeDefList)
            {
                allPossibleMachineDefID.Add(Compose.NeedMachineID);
            }
            if (allPossibleMachineDefID.Contains(Hero.playerData.MachineDataList[SelectMachineIndex].MachineDefID))
                isMachine = true;
            return isMachine;
        }
        /// <summary>
        /// 加载机甲进阶
        /// </summary>
        public static void LoadMachineAdvance(ComposeDef curComposeDef, int SelectMachineIndex)
        {
            if (SelectMachineIndex < 0 || SelectMachineIndex >= Hero.playerData.MachineDataList.Count || curComposeDef == null ) return;
            MachineData cureMachineData = Hero.playerData.MachineDataList[SelectMachineIndex];
            if (cureMachineData == null) return;
            // OldMachineData is set before the UI lookups, so it changes even when a later missing
            // object makes the method return.
            OldMachineData = cureMachineData;

            GameObject MachineName = GameObject.Find("OriginalMachineName");
            if (MachineName == null) return;
            GameObject RobotPos = GameObject.Find("OriginalRobotPos");
            if (RobotPos == null) return ;
            LoadMachine(SelectMachineIndex,true,"OriginalRobotPos");
            MachineName.GetComponent<UILabel>().text = Hero.playerData.MachineDataList[SelectMachineIndex].name;

            GameObject AdvancedMachineName = GameObject.Find("UpgradeMachineName");
            if (AdvancedMachineName == null) return;
            GameObject AdvancedRobotPos = GameObject.Find("UpgradeRobotPos");
            if (AdvancedRobotPos == null) return;
            // Clears the previous preview before building a new one, so repeated calls do not
            // stack robots. If the finished def is missing, the slot stays empty.
            Common.Helper.DestroyChildren(AdvancedRobotPos);
            // The preview prefab is GameNpcPrefabPath plus the PrefabName of the machine def for
            // ComposeFinishID.
            if (!MachineParser.MachineDefInfos.ContainsKey(curComposeDef.ComposeFinishID)) return;  //curComposeDef.ComposeFinishID:进阶后的MachineID  MachineDefInfos存放的是MachineDef数据
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curComposeDef.ComposeFinishID];
            GameObject robot = GameObject.Instantiate(Resources.Load(GameNpcPrefabPath + curMachineDef.PrefabName, typeof(GameObject))) as GameObject;
            Common.Helper.Bind(AdvancedRobotPos.transform, robot, false);
            // Only equipment slots 12 and 13 carry over from the current machine, and only when
            // they are filled. Every other slot keeps what GetMachine returned.
            MachineData machineData = GlobalFunc.GetMachine(curComposeDef.ComposeFinishID);
            if (cureMachineData.EquipBag.items[12]!=null)
                machineData.EquipBag.items[12] = cureMachineData.EquipBag.items[12];
            if (cureMachineData.EquipBag.items[13] != null)
                machineData.EquipBag.items[13] = cureMachineData.EquipBag.items[13];
            // Each call appends to NewMachineData, so the list grows by one per preview built.
            NewMachineData.Add(machineData);
            // MachineData is assigned before EquipAllItem, so the preview is equipped from the
            // advanced machine's bag.
            robot.GetComponent<CharacterStatus>().MachineData = machineData;
            robot.GetComponent<CharacterStatus>().EquipAllItem();
            SetLayer(robot, "UI");  //让其强制跑到UI层，显示在UI界面上
            AdvancedMachineName.GetComponent<UILabel>().text = curMachineDef.MachineName;

        }
        public static void LoadMachineAdvanceCompare(MachineData curOldMachineData, MachineData curNewMachineData)
        {
            // Makes no change unless both data objects are non-null and both def ids exist. It
            // then clears "MachineCompareOffset" and sets repositionNow so the UITable lays out
            // its remaining children on its next update.
            if (curOldMachineData == null || curNewMachineData == null) return;
            if (!MachineParser.MachineDefInfos.ContainsKey(curOldMachineData.MachineDefID)) return; 
            MachineDef OldMachineDef = MachineParser.MachineDefInfos[curOldMachineData.MachineDefID];
            if (!MachineParser.MachineDefInfos.ContainsKey(curNewMachineData.MachineDefID)) return;
            MachineDef NewMachineDef = MachineParser.MachineDefInfos[curNewMachineData.MachineDefID];
            GameObject obj = GameObject.Find("MachineCompareOffset");
            if (obj==null) return ;
            Common.Helper.DestroyChildren(obj);
            obj.GetComponent<UITable>().repositionNow = true;
        }
        public static void LoadComposeMachine(MachineData curMachineData, ComposeDef curComposeDef)
        {
            // Rebuilds the composition screen in order: robot preview, name, cost colouring, then
            // the material slots.
            if (curMachineData == null || curComposeDef == null) return;
            GameObject RobotPos = GameObject.Find("ComposeRobotPos");
            if (RobotPos == null) return;
            Common.Helper.DestroyChildren(RobotPos);
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))return;
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            GameObject robot = GameObject.Instantiate(Resources.Load(GameNpcPrefabPath + curMachineDef.PrefabName, typeof(GameObject))) as GameObject;
            Common.Helper.Bind(RobotPos.transform, robot, false);
            robot.GetComponent<CharacterStatus>().MachineData = curMachineData;
            robot.GetComponent<CharacterStatus>().EquipAllItem();
            SetLayer(robot, "UI");  //让其强制跑到UI层，显示在UI界面上
            GameObject machineName = GameObject.Find("ComposeMachineName");
            if (machineName == null) return;
            machineName.GetComponent<UILabel>().text = curMachineDef.MachineName;

            GameObject btn = GameObject.Find("ComposeConfirmBtn");
            if (btn == null) return;
            GameObject gold = GameObject.Find("Gold");
            if (gold == null) return;
            // Only Money[0] is compared with NeedMoney_1. For example, Money[0]=900 and
            // NeedMoney_1=1000 greys the button label to 0.5 and shows "[FF0000]1000[-]", an NGUI
            // colour tag for red. Otherwise the label is white and the cost is shown in white.
            if (Hero.playerData.Money[0] < curComposeDef.NeedMoney_1)
            {
                btn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
                gold.GetComponent<UILabel>().text = "[FF0000]" + curComposeDef.NeedMoney_1 + "[-]";
            }
            else
            {
                btn.transform.FindChild("Label").GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                gold.GetComponent<UILabel>().text = "[FFFFFF]" + curComposeDef.NeedMoney_1 + "[-]";
            }
            // Empties the four slots Item_1 to Item_4 first. If any slot is missing, the whole
            // method returns before materials are added.
            for (int i = 0; i < 4; i++)
            {
                GameObject Item = GameObject.Find("Item_" + (i + 1));
                if (Item == null) return;
                Common.Helper.DestroyChildren(Item);
            }
            // Entries with NeedItem ≤ 0 are dropped, and the rest are packed into consecutive
            // slots. If only entries 1 and 3 are valid, they go to Item_1 and Item_2.
            List<ComposeItem> temp = new List<ComposeItem>();
            foreach (ComposeItem compose in curComposeDef.NeedComposeItems)
            {
               if (compose.NeedItem<=0)continue;
               temp.Add(compose);
            }
            // A fifth valid entry would look for "Item_5" and return when it is not found.
            for (int i = 0; i < temp.Count;i++ )
            {
                GameObject Item = GameObject.Find("Item_" + (i + 1));
                if (Item == null) return;
                ComposeItem compose=temp[i];
                GameObject obj = GameObject.Instantiate(Resources.Load(GameUIPath + "NeedItemSlot", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(Item.transform, obj, false);
                // The slot gets its ComposeItem before UpdateItem, so UpdateItem reads the new
                // entry.
                NeedItemSlot slot = obj.GetComponent<NeedItemSlot>();
                slot.curComposeItem = compose;
                slot.UpdateItem();
            }
        }
        public static void OpenOtherUI()
        {
            // Each case first closes all GUIs and then opens one through the same named object.
            // GoMonsterTeam does nothing. The named object must be present, because Find's result
            // is not checked.
            switch (CurrBtnType)
            {
                case BtnType.GoEquiptLevelUp:
                    GameObject.Find("Bag").GetComponent<CloseAllGUI>().OnClick();
                    GameObject.Find("Bag").GetComponent<CloseAndOpen>().OnClick();
                    break;
                case BtnType.GoMachineLevelUp:
                    GameObject.Find("MachineBag").GetComponent<CloseAllGUI>().OnClick();
                    GameObject.Find("MachineBag").GetComponent<CloseAndOpen>().OnClick();
                    break;
                case BtnType.GoMonsterTeam:
                    break;
                case BtnType.GoTeamPos:
                    GameObject.Find("Team").GetComponent<CloseAllGUI>().OnClick();
                    CloseAndOpen c=GameObject.Find("Team").GetComponent<CloseAndOpen>();
                    c.OnClick();
                    break;
            }
        }
        /// <summary>
        /// 添加预制物品
        /// </summary>
        public static void AddSomeItem(string ParentName, string PrefabName)
        {
            // Rebuilds the pool from scratch: old children are destroyed, BagItems is emptied, and
            // ShowBagItemNum hidden copies named "PrefabName_i" are created.
            GameObject ParentObj = GameObject.Find(ParentName);
            if (ParentObj == null) return;
            Common.Helper.DestroyChildren(ParentObj);
            // Clearing here also drops references to pooled slots that other methods placed under
            // other parents.
            BagItems.Clear();
            for (int i = 0; i < ShowBagItemNum; i++)  
            {
                GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + PrefabName, typeof(GameObject))) as GameObject;
                Common.Helper.Bind(ParentObj.transform, Item, false);
                Item.SetActive(false);    //隐藏
                Item.name = PrefabName + "_" + i;
                BagItems.Add(Item);   //存入列表
            }
            // The grid lays out its new children on its next update.
            ParentObj.GetComponent<UIGrid>().repositionNow = true;  
        }
        /// <summary>
        /// 加载子物体
        /// </summary>
        public static void AddSomeBagItems(bool isChange=false)
        {
            GameObject obj = null;
            GameObject obj_1 = null;
            // isChange chooses the weapon view and grid instead of the bag view and grid.
            if (isChange)
            {
                obj = GameObject.Find("WeaponView");  //ItemView 物品节点
                if (obj == null) return;
                obj_1 = GameObject.Find("WeaponOffset");  //ItemGrid 物品的 父节点
            }
            else
            {
                obj = GameObject.Find("BagView");  //ItemView 物品节点
                obj_1 = GameObject.Find("BagOffset_1");  //ItemGrid 物品的 父节点  BagOffset_1
            }
           
            if (obj == null) return;
            if (obj_1 == null) return;
            // Starts at BagItems.Count, so only the shortfall is created. For example, Count 12
            // with ShowBagItemNum 20 makes 8 new slots, and Count 20 makes none.
            for (int i = BagItems.Count; i < ShowBagItemNum; i++) //在这里屏蔽就行,只有多出来的时候，才加载多出来的子物体
            {
                GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + "BagItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(obj_1.transform, Item, false);
                Item.SetActive(false);    //隐藏
                BagItems.Add(Item);   //存入列表
            }           
            //物品Grid重新布局  
            obj_1.GetComponent<UIGrid>().repositionNow = true;          
        }
        /// <summary>
        /// 主界面加载好友
        /// </summary>
        public static void AddSomeFriendItems()
        {
            GameObject obj = null;
            GameObject obj_1 = null;
            // Uses the same BagItems pool as the bag methods, so slots already made by any of them
            // count toward ShowBagItemNum.
            obj = GameObject.Find("FriendUIDrag");  //ItemView 物品节点
            obj_1 = GameObject.Find("FriendOffset");  //ItemGrid 物品的 父节点
            if (obj == null) return;
            if (obj_1 == null) return;
            for (int i = BagItems.Count; i < ShowBagItemNum; i++) //在这里屏蔽就行,只有多出来的时候，才加载多出来的子物体
            {
                 GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + "FriendItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(obj_1.transform, Item, false);
                Item.SetActive(false);    //隐藏
                BagItems.Add(Item);   //存入列表
            }

            //物品Grid重新布局  
            obj_1.GetComponent<UIGrid>().repositionNow = true;
        }
        /// <summary>
        /// 加载随机成就
        /// </summary>
        public static void AddSomeAchieveItems() 
        {
            GameObject obj = null;
            GameObject obj_1 = null;
                // Fills the shared BagItems pool under "AchievementOffset". The top-up rule is the
                // same as for the bag.
                obj = GameObject.Find("UI_Achievement_Other");
            obj_1 = GameObject.Find("AchievementOffset");
            if (obj == null) return;
            if (obj_1 == null) return;
            for (int i = BagItems.Count; i < ShowBagItemNum; i++) //在这里屏蔽就行,只有多出来的时候，才加载多出来的子物体
            {
                GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + "AchievementItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(obj_1.transform, Item, false);
                Item.SetActive(false);    //隐藏
                BagItems.Add(Item);   //存入列表
            }
            //物品Grid重新布局  
            obj_1.GetComponent<UIGrid>().repositionNow = true;
        }
        /// <summary>
        /// 加载等级成就
        /// </summary>
        public static void AddSomeAchieveLevelItems() 
        {
            GameObject obj = null;
            GameObject obj_1 = null;
            obj = GameObject.Find("UI_Achievement_Level");
            obj_1 = GameObject.Find("AchievementOffset");
            if (obj == null) return;
            if (obj_1 == null) return;
            // Unlike the other AddSome* methods, this one adds a fixed 20 slots to
            // AchieveItemLevelList without clearing it, so each call appends 20 more.
            for (int i = 0; i< 20; i++)
            {
                GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + "AchievementItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(obj_1.transform, Item, false);
                Item.SetActive(false);    //隐藏
                AchieveItemLevelList.Add(Item);
            }
            //物品Grid重新布局  
            obj_1.GetComponent<UIGrid>().repositionNow = true;
        
        }
        /// <summary>
        /// 加载机甲子物体
        /// </summary>
        public static void AddSomeMachineBagItems(bool isChangeGrid = false)
        {
            GameObject obj = null;
            GameObject obj_1 = null;
            // The flag swaps the machine bag's view and grid for the general bag's view and grid.
            if (!isChangeGrid)
            {
                obj = GameObject.Find("MachineBagItems");  //ItemView 物品背包节点
                obj_1 = GameObject.Find("MachineBagGrid");  //ItemGrid 物品背包的 父节点
            }
            else
            {
                obj = GameObject.Find("BagView");  //ItemView 物品节点
                obj_1 = GameObject.Find("BagOffset_1");  //ItemGrid 物品的 父节点
            }
            if (obj == null) return;
            if (obj_1 == null) return;
            for (int i = BagItems.Count; i < ShowBagItemNum; i++) //在这里屏蔽就行,只有多出来的时候，才加载多出来的子物体
            {
                GameObject Item = GameObject.Instantiate(Resources.Load(GameUIPath + "UI_MachineItem", typeof(GameObject))) as GameObject;
                Common.Helper.Bind(obj_1.transform, Item, false);
                Item.SetActive(false);    //隐藏
                BagItems.Add(Item);   //存入列表
            }
            //物品Grid重新布局  
            obj_1.GetComponent<UIGrid>().repositionNow = true;
        }
        public static void DoSomethingBeforeLoadMore(int dir, bool isUpdateItem = false)
        {
            //加载前把加载的参数清0
            LoadDir = dir;
            curIndexx = 0;
            // Twenty slots are shown while the window moves 10 items per step, so pages next to
            // each other share 10 items.
            ShowBagItemNum = 20;
            CurBagItemIndex = 0;
            // An update resets only the fill counters and keeps curStartIndex and isCouldLoadLess,
            // so the list is refilled in place.
            if (isUpdateItem) return;   //更新时就退出，使得可以重新更新角标而不影响刷新位置
            isCouldLoadLess = false;      //加载少的 的开关关闭
            // dir 0 returns to the first item, and ±1 moves the window by 10. For example,
            // curStartIndex 10 with dir +1 becomes 20 and opens load-less; dir -1 from 10 becomes
            // 0 and leaves it closed.
            if (dir == 0)
            {
                curStartIndex = 0;
            }
            else  //dir：+1,-1 ,0    
            {
                curStartIndex += 10 * dir;
            }
            if (curStartIndex != 0)
            {
                isCouldLoadLess = true;   //加载少的 的开关打开
            }
        }
        public static void DoSomethingAffterLoadMore()
        {
            // Hides every pooled slot from CurBagItemIndex on, meaning the slots this pass did not
            // fill. It must run after the load that advanced CurBagItemIndex.
            for (int i = CurBagItemIndex; i < BagItems.Count; i++)
            {
                if (BagItems[i] == null) continue;
                BagItems[i].SetActive(false);
            }
        }
        /// <summary>
        /// 加载后把多余的物品隐藏
        /// </summary>
        public static void DoSomethingAffterLoadMorePiece()
        {
            // Uses the same CurBagItemIndex counter, applied to the MachinePieceItems list.
            for (int i = CurBagItemIndex; i < MachinePieceItems.Count; i++)
            {
                if (MachinePieceItems[i] == null) continue;
                MachinePieceItems[i].SetActive(false);
            }
        }
        /// <summary>
        /// 更新curStartIndex
        /// </summary>
        public static void UpdatecurStartIndex(int ListCount)
        {
            int n = 0;
            // t is how many items remain from the window start. ListCount 25 with start 40 gives
            // t=-15, n=15/10+2=3 and a new start of 10. ListCount 35 with start 30 gives t=5, so
            // the start becomes 20. With t above 10, the start is unchanged.
            int t = ListCount - curStartIndex;
            if (t <= 0)
            {
                n = Mathf.Abs(t) / 10 + 2;
                curStartIndex -= 10 * n;  
            }
            else if (t <= 10) 
            {
                curStartIndex -= 10 ;
            }
            // Clamps at zero. Reaching the first page closes load-less.
            if (curStartIndex < 0) curStartIndex = 0;
            if (curStartIndex == 0) isCouldLoadLess = false;
        }
       
        /// <summary>
        /// 加载完后，Panel复原
        /// </summary>
        public static void ResetList(GameObject ItemView, GameObject ItemGrid, bool isHorizontal = false)
        {
            if (ItemView == null || ItemGrid == null) return;
            UIPanel panel1 = ItemView.GetComponent<UIPanel>();
            UIGrid grid3 = ItemGrid.GetComponent<UIGrid>();
            // A fresh load (LoadDir 0) keeps the view where it is, and only paged loads are
            // shifted.
            if (LoadDir == 0) return;
            if (panel1.GetComponent<SpringPanel>() != null)  //在加载子物体时把弹簧效果时刻关闭
            {
                // Turns off the spring and presses the scroll view, so an active spring or scroll
                // motion does not undo the offset set below.
                panel1.GetComponent<SpringPanel>().enabled = false;
                if (ItemView.GetComponent<UIScrollView>() != null)  //按下一下为了把代码开启时运行的协同程序停掉
                    ItemView.GetComponent<UIScrollView>().Press(true);
            }
            float x = grid3.cellWidth;
            float c = grid3.cellHeight;
            float y = panel1.clipOffset.y;
            float s = panel1.clipOffset.x;
            float y2 = ItemView.transform.localPosition.x;  //视图的位置
            float pos = ItemView.transform.localPosition.y;  //视图的位置

            //当前的移动方式是左右，还是上下
            if (ItemView.GetComponent<UIScrollView>().movement == UIScrollView.Movement.Horizontal)
            {
                ItemView.transform.localPosition = new Vector3(y2 + moveCount * x * LoadDir, pos, 0);
                panel1.clipOffset = new Vector2(s - moveCount * x * LoadDir, y);  //视窗的位置
            }
            else if (ItemView.GetComponent<UIScrollView>().movement == UIScrollView.Movement.Vertical)
            {
                ItemView.transform.localPosition = new Vector3(y2, pos - 10*c*LoadDir, 0);
                panel1.clipOffset = new Vector2(s, y + 10 * c * LoadDir);  //视窗的位置
            }
        }
        public static void HideMainCityBtnPanel()
        {
            // The reference is cached because GameObject.Find does not return inactive objects.
            // Without the cache, Show could not find the panel again after Hide.
            if (Anchor_BottomLeft == null)
            {
                Anchor_BottomLeft = GameObject.Find("MainCityPanel");
            }
            if (Anchor_BottomLeft != null)
            {
                Anchor_BottomLeft.SetActive(false);
            }
        }
        //隐藏的是底部右下角的
        public static void HideOtherCityBtnPanel()
        {
            // Caches Anchor_BottomRight for the same reason, so ShowOtherCityBtnPanel can
            // reactivate it.
            if (Anchor_BottomRight == null)
            {
                Anchor_BottomRight = GameObject.Find("Anchor_BottomRight");
            }
            if (Anchor_BottomRight != null)
            {
                Anchor_BottomRight.SetActive(false);
            }
        }
        public static void ShowMainCityBtnPanel()
        {
            // If Show runs before any lookup while the panel is already inactive, Find returns
            // null and nothing is shown.
            if (Anchor_BottomLeft == null)
            {
                Anchor_BottomLeft = GameObject.Find("MainCityPanel");
            }
            if (Anchor_BottomLeft != null)
            {
                Anchor_BottomLeft.SetActive(true);
            }
        }
        public static void ShowOtherCityBtnPanel()
        {

            // Reactivates only through the cached reference when the object is already inactive.
            if (Anchor_BottomRight == null)
            {
                Anchor_BottomRight = GameObject.Find("Anchor_BottomRight");
            }
            if (Anchor_BottomRight != null)
            {
                Anchor_BottomRight.SetActive(true);
            }

        }
        
        
        /// <summary>
        /// 背包中加载非装备物品
        /// </summary>
        public static void LoadNotEquipItem(GameObject BagOffset, List<ItemType> ItemTypeList)
        {
            if (BagOffset == null) return;
            // Selecting either machine-piece type shows compose recipes for all four piece types
            // (machine and weapon, aux and main). Any other selection lists inventory items.
            if (ItemTypeList.Contains(ItemType.MachineItem_PieceAux) || ItemTypeList.Contains(ItemType.MachineItem_PieceMain))
            {  
                List<ComposeDef> mDatas = new List<ComposeDef>();
                List<ComposeDef> mAuxDatas = ComposeParser.GetComposeByItemType(ComposeType.C_PieceMaster, ItemType.MachineItem_PieceAux, true);
                List<ComposeDef> mMainDatas = ComposeParser.GetComposeByItemType(ComposeType.C_PieceMaster, ItemType.MachineItem_PieceMain, true);

                List<ComposeDef> wAuxDatas = ComposeParser.GetComposeByItemType(ComposeType.C_PieceMaster, ItemType.WeaponItem_PieceAux, true);
                List<ComposeDef> wMainDatas = ComposeParser.GetComposeByItemType(ComposeType.C_PieceMaster, ItemType.WeaponItem_PieceMain, true);
                mDatas.AddRange(mAuxDatas);
                mDatas.AddRange(mMainDatas);
                mDatas.AddRange(wAuxDatas);
                mDatas.AddRange(wMainDatas);
                mDatas = SortComposeDef(mDatas);
                foreach (ComposeDef curDef in mDatas)
                {
                    // Skips recipes whose result is not a known item. Each shown recipe gets a new
                    // ItemData carrying only the first required piece's id.
                    if (!ItemParser.ItemDefInfos.ContainsKey(curDef.ComposeFinishID)) continue;
                    ItemData curItemData = new ItemData();
                    curItemData.DefId = curDef.NeedComposeItems[0].NeedItem;
                    // curIndexx is shared and reset only by DoSomethingBeforeLoadMore, so items
                    // skipped by earlier loads in the same pass count toward curStartIndex.
                    if (curIndexx < curStartIndex)  //从curIndexx以后才加载物品
                    {
                        curIndexx++;  //这个是用于生成角标，具有线性增长特性   
                        continue;
                    }
                    // Once all ShowBagItemNum slots are filled, this branch flags more-to-load and
                    // stops.
                    if (CurBagItemIndex >= ShowBagItemNum) 
                    {
                        isCouldLoadMore = true; //那些角标超出范围的加载不出来，所以要做一下判断，如果子物体数不够用就中止，并提示可以继续加载
                        break;   //就停止加载
                    }
                    // BagItems must already hold ShowBagItemNum slots, which the AddSome* methods
                    // create, or this index throws.
                    GameObject obj = BagItems[CurBagItemIndex];  //从没有隐藏的物品开始加载
                    CurBagItemIndex++;  //加载完一个 这个数量就加1
                    obj.SetActive(true);  //显示
                    // MachineIndex, ItemIndex and Itemdefid are set to -1, and the slot draws from
                    // curComposeDef and curItemData instead.
                    obj.GetComponent<BagItem>().MachineIndex = -1;
                    obj.GetComponent<BagItem>().ItemIndex = -1;
                    obj.GetComponent<BagItem>().Itemdefid = -1;
                    obj.GetComponent<BagItem>().curComposeDef = curDef;
                    obj.GetComponent<BagItem>().curItemData = curItemData;
                    obj.GetComponent<BagItem>().UpdateItem();  //根据数据设置数值
                }       
            }
            else 
            {
                // Works on a copy, so sorting and UpdateItemWithType do not reorder the player's
                // InventoryBag.
                List<ItemData> AllItemList = new List<ItemData>();
                AllItemList.AddRange(Hero.playerData.InventoryBag.items);
                SortEquipItem(AllItemList);   
                UpdateItemWithType(AllItemList,ItemTypeList);
                int ItemDefID = 0;
                int Index = 0; //角标
                foreach (ItemData itemData in AllItemList)
                {
                    // Each DefId seen for the first time is added to both CurShowItemDefIDs and
                    // NewItemDefIDs. NewItemDefIDs is not cleared here, so its marks persist.
                    if (!CurShowItemDefIDs.Contains(itemData.DefId))
                    {
                        CurShowItemDefIDs.Add(itemData.DefId);
                        NewItemDefIDs.Add(itemData.DefId);
                    }            
                    if (curIndexx < curStartIndex)  //从curIndexx以后才加载物品
                    {
                        curIndexx++;  //这个是用于生成角标，具有线性增长特性   
                        continue;
                    }
                    // Uses continue rather than break, so the loop still visits the remaining
                    // items and records their DefIds in CurShowItemDefIDs.
                    if (CurBagItemIndex >= ShowBagItemNum) 
                    {
                        isCouldLoadMore = true; //那些角标超出范围的加载不出来，所以要做一下判断，如果子物体数不够用就中止，并提示可以继续加载
                        continue;   //就停止加载
                    }
                    // ItemDefID holds the item's position in InventoryBag.items from IndexOf, not
                    // a def id.
                    ItemDefID = Hero.playerData.InventoryBag.items.IndexOf(itemData);
                    GameObject obj = BagItems[CurBagItemIndex];  //从没有隐藏的物品开始加载
                    CurBagItemIndex++;  //加载完一个 这个数量就加1
                    obj.SetActive(true);  //显示
                    // Index counts only the items shown in this call, starting from 0, so names
                    // run Use_0, Use_1 and so on.
                    obj.GetComponent<BagItem>().BtnUse.name = "Use_" + Index;
                    obj.GetComponent<BagItem>().Img.name = "ImgBg_" + Index;
                    obj.GetComponent<BagItem>().curComposeDef = null;
                    obj.GetComponent<BagItem>().MachineIndex = -1;
                    obj.GetComponent<BagItem>().ItemIndex = ItemDefID;
                    obj.GetComponent<BagItem>().Itemdefid = -1;
                    obj.GetComponent<BagItem>().curItemData = itemData;
                    obj.GetComponent<BagItem>().UpdateItem();  //根据数据设置数值
                    // Shows the slot's Dian marker when its DefId is in NewItemDefIDs.
                    if (NewItemDefIDs.Contains(itemData.DefId)) 
                    {
                        obj.GetComponent<BagItem>().Dian.SetActive(true);
                    }
                    Index++;   
                }
            }
        }
       //保证两个序列的排序正确无误
        public static List<ComposeDef> SortComposeDef(List<ComposeDef> ComposeDefs)
        {
            // Recipes whose owned piece count n meets the first requirement come first, in input
            // order. The rest follow grouped by n from highest to lowest, each group keeping input
            // order. For example, A 5/10, B 12/10, C 5/8 and D 7/10 sort as B, D, A, C.
            int n = 0;
            List<ComposeDef> NotEnough = new List<ComposeDef>();
            List<ComposeDef> NewList = new List<ComposeDef>();
            Dictionary<int, List<ComposeDef>> EnoughList = new Dictionary<int, List<ComposeDef>>(); //物品数量，相应物品碎片数据
            foreach (ComposeDef curDef in ComposeDefs)
            {
                // Only NeedComposeItems[0] is checked, so each recipe must have at least one
                // entry.
                n = Hero.playerData.InventoryBag_PieceItem.GetItemNum(curDef.NeedComposeItems[0].NeedItem);
                if (n >= curDef.NeedComposeItems[0].NeedItemNum)
                {
                    NewList.Add(curDef);
                }
                else
                {
                    NotEnough.Add(curDef);
                    if (EnoughList.ContainsKey(n))
                    {
                        EnoughList[n].Add(curDef);
                    }
                    else
                    {
                        List<ComposeDef> NewComposeDef = new List<ComposeDef>();
                        NewComposeDef.Add(curDef);
                        EnoughList.Add(n, NewComposeDef); 
                    }
                }
            }
            List<int> TempNum = new List<int>();
            TempNum.AddRange(EnoughList.Keys);
            TempNum.Sort();  //升序
            TempNum.Reverse(); //反序
            foreach(int a in TempNum)
            {
                NewList.AddRange(EnoughList[a]);
            }
            return NewList;
        }
             /// <summary>
        /// 加载物品仓库
        /// </summary>
        public static void LoadInventoryBag(List<ItemType> ItemTypeList, bool isReset = false)
        {
            // An empty type list loads nothing.
            if (ItemTypeList.Count <= 0) return;
            GameObject ItemView = GameObject.Find("BagView");  //ItemView 物品节点
            if (ItemView == null) return;
            GameObject BagOffset = GameObject.Find("BagOffset_1");  //ItemGrid 物品的 父节点  BagOffset_1
            if (BagOffset == null) return;
            // Cleared before the loads so that only this pass can set it.
            isCouldLoadMore = false;
            // Equipment loads first, and non-equipment continues from the same CurBagItemIndex and
            // curIndexx, so both fill one run of slots.
            LoadEquipItem(BagOffset, ItemTypeList); //加载物品种子类型是装备
            LoadNotEquipItem(BagOffset, ItemTypeList);//加载物品种子类型非装备，例如合成物品
            // Hides the slots that were left over after both loads.
            DoSomethingAffterLoadMore();
            // A UI_Bag must exist in the scene, because its fields are used without a null check.
            UI_Bag script = Transform.FindObjectOfType<UI_Bag>();
            script.LoadMoreObj.SetActive(false);
            script.LoadLessObj.SetActive(false);
            // A reset scrolls back to the top and refreshes the button markers.
            if (isReset) 
            {
                ItemView.GetComponent<UIScrollView>().ResetPosition();
                ShowBagBtnDian();
            }
            BagOffset.GetComponent<UIGrid>().repositionNow = true;
            // Shows the item count against 200, for example "37/200".
            script.CurrBagItemNum.text = Hero.playerData.InventoryBag.items.Count + "/200";
            // Runs last so the shift is applied after the grid has its new content.
            ResetList(ItemView, BagOffset, true);
        }

        public static void ShowBagBtnDian()
        {
            if (UnityEngine.Object.FindObjectOfType<UI_Bag>() == null) return;
            // Fills the six bag button names once. Later calls reuse them.
            if (AllBagBtnNames.Count == 0)
            {
                AllBagBtnNames.Add("EquipBtn");
                AllBagBtnNames.Add("WasteBtn");
                AllBagBtnNames.Add("BookBtn");
                AllBagBtnNames.Add("MagicBtn");
                AllBagBtnNames.Add("PieceItem");
                AllBagBtnNames.Add("SellBtn");
            }
            string name = string.Empty;
            List<string> BtnNames = new List<string>();
            // Collects the button name of each inventory item whose DefId is not yet in
            // CurShowItemDefIDs, with each name counted once.
            foreach (Robot.ItemData de in Hero.playerData.InventoryBag.items)
            {
                if (CurShowItemDefIDs.Contains(de.DefId)) continue;
                name = GetBtnName(de.DefId);
                if (BtnNames.Contains(name)) continue;
                BtnNames.Add(name);
            }
            // The PieceItem button is marked when IsHaveCouldCompleteItemPiece returns true,
            // whatever the inventory holds.
            if (IsHaveCouldCompleteItemPiece())
            {
                BtnNames.Add("PieceItem");
            }
            GameObject obj = null;
            Transform BtnDian = null;
            foreach(string curName in AllBagBtnNames)
            {
                obj = GameObject.Find(curName);
                if (obj == null) continue;
                BtnDian = obj.transform.FindChild("Dian");
                if (BtnDian == null) continue;
                // Each found marker is first hidden and then shown only if its button was
                // collected, so markers from earlier calls are cleared.
                BtnDian.gameObject.SetActive(false);
                if (BtnNames.Contains(curName))
                {
                    BtnDian.gameObject.SetActive(true);
                }
            }
        }
    }
