/*
 * Builds the screens and network messages around a battle and the team editor, using static state
 * shared through the partial GameGlobal class. The equipment picker fills a fixed pool of bag
 * slots: first with items already equipped on any machine, then with sorted inventory items,
 * paging through shared counters. The end-of-battle handlers each pick a message type and either
 * send it with Global.Send or open a result panel, and GameEnd turns surviving units into a star
 * rating. Skill release spends the attacker's MP once it reaches 100, and AddAllPlayerMP adds MP
 * capped at that same value. Targeting helpers scan the six attack positions in AttackPosList,
 * skipping empty or dead ones.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Robot;
using System.Reflection;

using Object = UnityEngine.Object;

using methodInfo = System.Reflection.MethodInfo;

public static partial class GameGlobal
{

    /// <summary>
    /// Fills the weapon bag view with items that fit curEquipPos for the selected machine. Paging
    /// uses shared counters that must be set before the call: the first curStartIndex matches are
    /// skipped through curIndexx, and slots come from BagItems through CurBagItemIndex until
    /// ShowBagItemNum are in use. For example, with curStartIndex 10, ShowBagItemNum 10 and 25
    /// matches (both counters starting at 0), matches 11–20 are shown and isCouldLoadMore is set by
    /// the rest.
    /// </summary>
    public static void LoadEquipItem(EquipPos curEquipPos,bool isNotReset=false)
    {
        
        GameObject.FindObjectOfType<UI_TeamEdit>().gameObject.SetActive(true);
        GameObject.FindObjectOfType<UI_TeamEdit>().WeaponInfo.SetActive(true);
        GameObject.FindObjectOfType<UI_TeamEdit>().UI_TeamEdit_1.SetActive(false);

        // If either the scroll view or its grid is not in the scene, the method stops here, after
        // the team edit panels above were already switched.
        GameObject BagView = GameObject.Find("WeaponView");
        if (BagView == null)
        {
            return;
        }
        GameObject BagGrid = GameObject.Find("WeaponOffset");
        if (BagGrid == null)
        {
            return;
        }


        // SelectMachineIndex must be a valid index into MachineDataList. The machine's weaponType
        // later filters the hand weapons.
        MachineData machdata = Hero.playerData.MachineDataList[SelectMachineIndex];
        if (!MachineParser.MachineDefInfos.ContainsKey(machdata.MachineDefID))
        {
            return;
        }
        MachineDef curMachineDef = MachineParser.MachineDefInfos[machdata.MachineDefID];

 

        // Stored globally so later handlers know which slot this list was built for. The more-flag
        // is cleared here and set again only when a match finds no free slot.
        GameGlobal.curEquipPos = curEquipPos;
        isCouldLoadMore = false;
      
        
        List<MachineData> machdatalist;
        machdatalist = Hero.playerData.MachineDataList;
        // Works on a copy of the machine list, so the list is not enumerated directly while items
        // are gathered.
        List<MachineData> machdatalist2 = new List<MachineData>();
        machdatalist2.AddRange(machdatalist);
        // Keyed by machine, so each machine can give at most one matching item. A second match in
        // the same machine's EquipBag would make Add throw.
        Dictionary<MachineData, ItemData> Showitemdatalist = new Dictionary<MachineData, ItemData>();
        for (int i = 0; i < machdatalist2.Count; ++i)
        {
            MachineData curMachineData = machdatalist2[i];
            
            for (int j = 0; j < curMachineData.EquipBag.items.Length; ++j)
            {
                ItemData curitemdata = curMachineData.EquipBag.items[j];
                if (curitemdata == null) continue;
                
                if (!ItemParser.ItemDefInfos.ContainsKey(curitemdata.DefId)) continue;
                ItemDef curitemdef = ItemParser.ItemDefInfos[curitemdata.DefId];
                // Only items for the requested slot are kept. For the 左手右手 slot, the weapon type
                // must also match the selected machine's type.
                if (curitemdef.EquipPos != curEquipPos)
                    continue;//不加入

                if (curitemdef.EquipPos == EquipPos.左手右手 && curitemdef.weaponType != curMachineDef.weaponType)
                    continue;//不加入舰炮

                Showitemdatalist.Add(curMachineData, curitemdata);
                

            }


        }
        int BagViewIndex = 0;

        // Equipped items fill slots before any inventory item, and they use the same skip and
        // limit rules as the inventory loop below.
        foreach (MachineData curmachdata in Showitemdatalist.Keys)
        {
            if (curIndexx < curStartIndex)
            {
               
                curIndexx++;
                continue;
            }

            // The loop continues instead of breaking, so no more slots are filled. The flag only
            // records that at least one match did not fit.
            if (CurBagItemIndex >= ShowBagItemNum)
            {
                isCouldLoadMore = true;
                continue;
            }


            GameObject BagItemObj = BagItems[CurBagItemIndex];
            BagItemObj.SetActive(true);
            CurBagItemIndex++;
            BagItem BagScript = BagItemObj.GetComponent<BagItem>();
            // Records which machine owns the item so that the slot can act on that machine's bag.
            // Img is renamed with a running position for lookups by name.
            BagScript.MachineIndex = Hero.playerData.MachineDataList.IndexOf(curmachdata);
            BagScript.Img.name = "ImgBg_" + BagViewIndex.ToString();

            BagScript.curItemData = Showitemdatalist[curmachdata];
            BagScript.isChangeEquip = true;
            BagScript.isHaveEquiped = true;
            BagScript.UpdateItem();

            BagViewIndex++;
        }


        //按物品类型排序
        List<ItemData> CurItemList = new List<ItemData>();
        // The copy is sorted by SortEquipItem, so the sort does not reorder the player's real
        // inventory list.
        CurItemList.AddRange(Hero.playerData.InventoryBag.items);
        SortEquipItem(CurItemList);

        for (int i = 0; i < CurItemList.Count; ++i)//未装备列表
        {
            ItemData curitemdata = CurItemList[i];

            if (!ItemParser.ItemDefInfos.ContainsKey(curitemdata.DefId))
            {
                continue;
            }
           
            ItemDef curitemdef = ItemParser.ItemDefInfos[curitemdata.DefId];
            if (curitemdef.EquipPos != curEquipPos)
                continue;//不加入
            if (curitemdef.EquipPos == EquipPos.左手右手 && curitemdef.weaponType != curMachineDef.weaponType)
                continue;//不加入舰炮


            if (curIndexx < curStartIndex)
            {
                
                curIndexx++;

                continue;
            }
           
            if (CurBagItemIndex >= ShowBagItemNum)
            {
                isCouldLoadMore = true;
                continue;
            }
      
            ///////将寻找出来的替换到对应的物品显示影响上/////
            GameObject BagItemObj = BagItems[CurBagItemIndex];
            BagItemObj.SetActive(true);
            CurBagItemIndex++;
            BagItem BagScriptNotEquiped = BagItemObj.GetComponent<BagItem>();
            // A MachineIndex of -1 and isHaveEquiped false mark this slot as an unequipped
            // inventory item. ItemIndex points back into the unsorted InventoryBag list.
            BagScriptNotEquiped.MachineIndex = -1;
            
            BagScriptNotEquiped.isChangeEquip = true;
            BagScriptNotEquiped.isHaveEquiped = false;
            BagScriptNotEquiped.ItemIndex = Hero.playerData.InventoryBag.items.IndexOf(curitemdata);
            BagScriptNotEquiped.Img.name = "ImgBg_" + BagViewIndex.ToString();

            ///////更新/////
            
            BagScriptNotEquiped.curItemData = curitemdata;
            BagScriptNotEquiped.UpdateItem();


            BagViewIndex++;
            
        }

        UI_TeamEdit uiTeamScript = GameObject.FindObjectOfType<UI_TeamEdit>();
       
        // Both paging buttons are hidden first. Then "more" shows only if some match overflowed,
        // and "less" shows only when the page does not start at 0.
        uiTeamScript.LoadMoreObj.SetActive(false);
        uiTeamScript.LoadLessObj.SetActive(false);
        if (isCouldLoadMore)
        {
            uiTeamScript.LoadMoreObj.SetActive(true);
        }

        if (curStartIndex != 0)
        {
            uiTeamScript.LoadLessObj.SetActive(true);
        }
        // Passing isNotReset as true keeps the current scroll position, for example when loading
        // more into the same view.
        if (!isNotReset)
        {
            BagView.GetComponent<UIScrollView>().ResetPosition();  
        }
        
        // This NGUI flag makes the grid lay out its children again on its next update, so newly
        // activated slots are placed.
        BagGrid.GetComponent<UIGrid>().repositionNow = true;
       

        DoSomethingAffterLoadMore();

        ResetList(BagView, BagGrid, true);

    }
    /// <summary>
    /// Handles a tap on an equipment slot of the selected machine. It opens the item detail tool
    /// when the slot holds a known item, and otherwise refreshes the team view.
    /// </summary>
    public static void LoadItemToolType(EquipPos curEquipPos, String ItemTile)
    {
        GameGlobal.IsOpenBag = false;
        GameGlobal.isEquipInTeam = false;
        if (SelectMachineIndex == -1) return;

        SelectEquipPos = curEquipPos;
        // The EquipPos value is used directly as the index into the machine's EquipBag.items.
        GameGlobal.CurrSelectItemIndex = (int)curEquipPos;//每一个位置对应一个数值
        
        MachineData machdata = Hero.playerData.MachineDataList[SelectMachineIndex];
        ItemData curitemdata = machdata.EquipBag.items[(int)curEquipPos];

        
        // An empty slot, null or DefId 0, does not open a detail view. It sets isChangeEquipInTeam
        // and rebuilds the team UI.
        if (curitemdata == null || curitemdata.DefId == 0)
          {

            isChangeEquipInTeam = true;
            GameObject.FindObjectOfType<UI_TeamEdit>().UpdateTeam();
            return;
          }
       

        if (!ItemParser.ItemDefInfos.ContainsKey(curitemdata.DefId))
        {
            return;
        }

        // These globals are read by the item tool. They must be set before OpenInterface creates
        // it.
        GameGlobal.DetailName = ItemTile;
        GameGlobal.SmeltUpType = 1;
        GameGlobal.isEquipItem =true;
       	GameGlobal.curOpenItemTool = "ItemDetailInTeam";
        GameGlobal.OpenInterface("UI_ItemTool", true);
    }

    public static void DestroyEdit()
    {
        GameObject UIAnchorRoot = GameObject.Find("UI_TeamEdit");

        if (UIAnchorRoot != null)
        {
            GameObject.Destroy(UIAnchorRoot);
        }
        

    }



    


    /// <summary>
    /// Opens the card screen as if its city button had been pressed. The last open interface is
    /// destroyed first.
    /// </summary>
    public static void GoCardFromMachineBag()//////////////////////////抽卡赠送卡片-方法二
    {

        if (CityObj == null) return;
      GameObject  CardObj = Common.Helper.FindChild(CityObj, "Card");
     
      if (CardObj == null) return;
     

      Object.Destroy(LastOpenInterface);
      // Each of the three click handlers is triggered only if that component is on the Card
      // object, in this fixed order.
      if(CardObj.GetComponent<CloseAndOpen>())
      {
          CardObj.GetComponent<CloseAndOpen>().OnClick();
       
      }
      if(CardObj.GetComponent<OpenInterface>())
      {
          CardObj.GetComponent<OpenInterface>().OnClick();
         
      }
	  
      if (CardObj.GetComponent<CloseMainCityUI>())
      {
          CardObj.GetComponent<CloseMainCityUI>().OnClick();
         
      }
		
    }



    /// <summary>
    /// Opens the UI_PlayerPhaseUp screen through a new OpenInterface. The info type is set before
    /// OnClick so that the opened screen can read it.
    /// </summary>
    public static void UpdateRobotInfo()  // 更改机器人进阶  车辆信息界面
    {

        GameGlobal.JumpCommand = false;
        // ShowGroupNum goes back to the first group only when JumpShowGroupNum asks for it.
        if (GameGlobal.JumpShowGroupNum)
        {
            GameGlobal.ShowGroupNum = 0; 
        }
        GameGlobal.ShopID = 3;
        Object.Destroy(LastOpenInterface);

        OpenInterface m_openinterface = new OpenInterface();
        m_openinterface.EventName = "UI_PlayerPhaseUp";
        GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInTeam"; 
        m_openinterface.OnClick();
    }

    /// <summary>
    /// Tries to fire the attacker's active skill. It returns true only when MP is at least 100, the
    /// attacker is not frozen and both the machine and skill definitions exist.
    /// </summary>
    public static bool ReleaseSkill()           //node 战斗主动技能释放
    {
        // SelectSKill is cleared first, so every path that returns false leaves no skill selected.
        AttackObj.GetComponent<CharacterStatus>().SelectSKill = 0;
        if (AttackObj.GetComponent<CharacterStatus>().MP >= 100)
        {

            AttackObj.GetComponent<CharacterStatus>().IsUseSkill = true;
            // A frozen attacker processes the 冰冻 debuff through CalcDeBuff and uses no skill.
            if (GameGlobal.IsHaveBuffState(AttackObj, AbilityState.冰冻))
            {
                GameGlobal.CalcDeBuff(AttackObj, AbilityState.冰冻);
                return false;
            }

            MachineData machineData = AttackObj.GetComponent<CharacterStatus>().MachineData;
            if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
            {
                return false;
            }
            MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

            // The active skill is always the second entry of the machine's InitSkillID list.
            int SkillID = machineDef.InitSkillID[1];
            if (!SkillParser.SkillDefInfos.ContainsKey(SkillID))
            {
                return false;
            }
            AttackObj.GetComponent<CharacterStatus>().SelectSKill = SkillID;
            SkillDef curSkillDef = SkillParser.SkillDefInfos[AttackObj.GetComponent<CharacterStatus>().SelectSKill];
          

            //左按钮按下播放特效
            string path = UnityEngine.Application.persistentDataPath + "/Effect_Begin.assetbundle";
            // The start effect is loaded from an asset bundle in persistent storage and then
            // instantiated. Unload(false) frees the bundle but keeps the assets already loaded
            // into the new object.
            AssetBundle newbundle = AssetBundle.CreateFromFile(path);
            GameObject newObj = Object.Instantiate(newbundle.mainAsset) as GameObject;
            if (!IsSoundEffect)
            {
                (newObj.GetComponent<AudioSource>()).enabled = false; 
            }

            ClearNuQi(AttackObj);


            EffectNum = 0;
            SetEffectPos(newObj, AttackObj, AttackObj, true);
            newbundle.Unload(false);

            //播到技能名
            string skillName = curSkillDef.SkillName;
            // AI units get no skill sound and no skill name label. Only the player's own units
            // announce their skills.
            bool ai = AttackObj.transform.parent.gameObject.GetComponent<CameraPos>().IsAI;
            Color purple = new Color(125, 0, 255, 255);
            // At normal speed (timeScale 1), the animated SkillName_Effect label is tweened. At
            // other time scales, only the static SkillName label is set. The tween duration
            // shrinks with BattleSpeed: speed 2 gives 0.45 / 2 = 0.225 seconds.
            if (Time.timeScale == 1)
            {
                // A sound name of "0" or an empty string means the skill has no sound.
                if (curSkillDef.SkillSound != "0" && curSkillDef.SkillSound != string.Empty && !ai)
                {

                    AttackObj.GetComponent<CharacterStatus>().PlaySkillSound(curSkillDef.SkillSound);
                }

                int defId = AttackObj.GetComponent<CharacterStatus>().MachineData.MachineDefID;
                MachineDef our_machinedef = MachineParser.MachineDefInfos[defId];
                if (!ai)
                {
                    GameObject skillname = GameObject.Find("SkillName_Effect");
                    if (skillname != null)
                    {
                        // The label color depends on machine type. Types not listed keep whatever
                        // color the label already has.
                        if (machineDef.machineType == MachineType.坦克)
                        {
                            skillname.GetComponent<UILabel>().color = Color.red;
                        }
                        else if (machineDef.machineType == MachineType.自走炮)
                        {
                            skillname.GetComponent<UILabel>().color = purple;
                        }
                        else if (machineDef.machineType == MachineType.战斗机)
                        {
                            skillname.GetComponent<UILabel>().color = Color.yellow;
                        }

                        skillname.GetComponent<UILabel>().text = skillName;
                        skillname.GetComponent<TweenPosition>().duration = (float)(0.45 / GameGlobal.BattleSpeed);
                        skillname.GetComponent<TweenPosition>().Play();
                    }
                }
            }
            else
            {
                if (!ai)
                {
                    GameObject skillname = GameObject.Find("SkillName");
                    if (skillname != null)
                    {
                        skillname.GetComponent<UILabel>().text = skillName;
                        if (machineDef.machineType == MachineType.坦克)
                        {
                            skillname.GetComponent<UILabel>().color = Color.red;
                        }
                        else if (machineDef.machineType == MachineType.自走炮)
                        {
                            skillname.GetComponent<UILabel>().color = purple;
                        }
                        else if (machineDef.machineType == MachineType.战斗机)
                        {
                            skillname.GetComponent<UILabel>().color = Color.yellow;
                        }
                    }
                }
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// Reports a successful snatch to the server as one unit of SnatchComposeID, sent for the
    /// ComposeFinishID of the current ComposeID.
    /// </summary>
    public static void Snatch_Win()
    {
        if (IsSnatchMonster)
        {
            // In a monster snatch, an unknown EnterBattleID stops the method before anything is
            // sent.
            if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
            {
                return;
            }

            BattleDef curBattleDef = BattleParser.BattleDefInfos[EnterBattleID];
            

        }
    
        
        if (!ComposeParser.ComposeDefInfos.ContainsKey(ComposeID))
        {
            return;
        }

        ComposeDef curComposeDef = ComposeParser.ComposeDefInfos[ComposeID];
        // This also covers a key that exists but maps to a null definition.
        if (curComposeDef == null)
        {
            return;
        }
        Global.Send(new PK_BattleSnatchFinish_SYN { SnatchNum = 1, ItemDefID = SnatchComposeID, TargetUserID = GameGlobal.SnatchTargetUserID, ComposeItemDefID = curComposeDef.ComposeFinishID}, true);
    }

    public static void Snatch_Lose()
    {
        EnterBattleID = 50;

        GameObject.FindObjectOfType<UiCtrl>().UI_SnatchLose.SetActive(true);
    }



    /// <summary>
    /// Ends a won PVE battle through GameEnd, but only when EnterBattleID is a known battle.
    /// </summary>
    public static void PVE_Win()
    {

        if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
        {
            return;
        }

        BattleDef curBattleDef = BattleParser.BattleDefInfos[EnterBattleID];

        GameEnd();
      
      
    }

    /// <summary>
    /// Handles a lost PVE battle. A trial battle reports its progress to the server. Any other
    /// battle shows the UI_Lose panel.
    /// </summary>
    public static void PVE_Lose()
    {
  

        if (!BattleParser.BattleDefInfos.ContainsKey(EnterBattleID))
        {
            return;
        }

        if (IsGoTestingBattle)//闯关战斗
        {
            IsFirstMonster = true;
         
            PK_BattleFinish_SYN Netmsg = new PK_BattleFinish_SYN();
            int cur = 0;
            // Progress is the battle's offset from the fixed base of the trial type. When
            // skipping, the larger of the current and skip offsets is used. Example: current at
            // base + 12 and skip at base + 15 gives 15.
            if (IsSkipBattle)
            {
                if (TestingType == 1)
                {
                    int MaxCanSkip = TesingBattleID - Common.GlobalDefine.BattleTestingBeginID;
                    int MaxSkip = SkipBattleId - Common.GlobalDefine.BattleTestingBeginID;
                    cur = Mathf.Max(MaxCanSkip, MaxSkip);
                }
                else
                {
                    int MaxCanSkip = TesingBattleID - 101000;
                    int MaxSkip = SkipBattleId - 101000;
                    cur = Mathf.Max(MaxCanSkip, MaxSkip);
                }

            }
            else
            {
                if (TestingType == 1)
                {
                    cur = TesingBattleID - Common.GlobalDefine.BattleTestingBeginID;
                }
                else
                {
                    cur = TesingBattleID - 101000;
                }

            }


            // The local "BoShu" value keeps the higher of this run's progress and the stored
            // BattleTestingNum. The message carries this run's value either way.
            if (cur > Hero.playerData.battleData.BattleTestingNum)
            {
                PlayerPrefs.SetInt("BoShu", cur);
            }
            else
            {
                PlayerPrefs.SetInt("BoShu", Hero.playerData.battleData.BattleTestingNum);
            }
            Netmsg.BattleTestingNum = cur;

            if (IsGoTestingBattle)
            {
                // A trial result is sent with the base battle ID of its type, not the exact battle
                // fought.
                if (TestingType == 1)
                {
                    Netmsg.BattleID = Common.GlobalDefine.BattleTestingBeginID;
                   
                    Global.Send(Netmsg, true);

                }
                else
                {
                    Netmsg.BattleID = 101000;
                    
                    Global.Send(Netmsg, true);
                }
            }
            else
            {
                Netmsg.BattleID = EnterBattleID;
                Global.Send(Netmsg, true);
            }
          

        }
        else
        {

            GameObject UI_AnchorCenter = GameObject.Find("UI_Anchor_Center");
            if (UI_AnchorCenter == null)
            {
                return;
            }
            // The skill name display is reset before the lose panel is created under the centre
            // anchor.
            ResetSkillName(MachineType.NullType);

            GameObject temple = Object.Instantiate(Resources.Load(GameUIPath + "UI_Lose", typeof(GameObject))) as GameObject;
            Common.Helper.Bind(UI_AnchorCenter.transform, temple, false);
        }

    }


    public static void PVE_Ore_Lose()
    {
        GameObject.FindObjectOfType<UiCtrl>().UI_SnatchLose.SetActive(true);
    }

    /// <summary>
    /// Switches the camera, marks the fight as over and reports the online PVP win with the death
    /// and kill counts.
    /// </summary>
    public static void PVP_OnLine_Win()
    {
        Set3DCamera(4);
        GameGlobal.FightOver = true;

        Global.Send(new PK_PVP_OnLineScore_BattleFinish_SYN { IsWin = true,DeadNum=DeadNum,KillNum=KillNum}, true);
        
    }

    /// <summary>
    /// Same as the win path, except for the camera mode and IsWin being false.
    /// </summary>
    public static void PVP_OnLine_Lose()
    {
        Set3DCamera(5);
        GameGlobal.FightOver = true;


        PK_PVP_OnLineScore_BattleFinish_SYN msg = new PK_PVP_OnLineScore_BattleFinish_SYN { IsWin = false, DeadNum = DeadNum, KillNum = KillNum };
        Global.Send(msg, true);
    }

    /// <summary>
    /// The end panel is shown with its SnatchWin child hidden. The finish message is sent with no
    /// fields set.
    /// </summary>
    public static void PVP_Ore_Win()
    {
        GameGlobal.IsUnlinePvPWin = true;

        PK_Ore_SnatchFinish_SYN msg = new PK_Ore_SnatchFinish_SYN();

        
        GameObject EndUI = GameObject.FindObjectOfType<UiCtrl>().UI_SnatchEndUI;
		EndUI.SetActive(true);
		EndUI.GetComponent<UI_SnatchEnd>().SnatchWin.SetActive(false);
        Global.Send(msg, true);
    }

    public static void PVP_UnLine_Win()
    {
        GameGlobal.IsUnlinePvPWin = true;
        GameObject EndUI = GameObject.FindObjectOfType<UiCtrl>().UI_SnatchEndUI;
        EndUI.SetActive(true);
        EndUI.GetComponent<UI_SnatchEnd>().SnatchWin.SetActive(false);
        // The first team in TeamDataList is reported as the team used, so the list must not be
        // empty.
        Global.Send(new PK_PVP_UnLineSports_BattleFinish_SYN{TargetSportID = GameGlobal.SportID, SelectTeamID = Hero.playerData.TeamManager.TeamDataList[0].TeamID }, true);
    }

    public static void PVP_UnLine_Lose()
    {
        // The city button is hidden when present, before the snatch lose panel is shown.
        if (GameObject.Find("City_Btn") != null)
        { 
                GameObject.Find("City_Btn").SetActive(false); 
        }
        GameObject.FindObjectOfType<UiCtrl>().UI_SnatchLose.SetActive(true);
    }

    public static int GetMinHpBodyPart(int Machineindex)
    {
        GameObject Target = AttackPosList[Machineindex].GetComponent<CameraPos>().MyObj;

        // Returns -1 when the position is empty or its unit is dead.
        if (Target == null || Target.GetComponent<CharacterStatus>().IsDead())
        {
             return -1;
        }
        int dangerousPoint = 0;
        List<int> HpList = new List<int>();
        for (int i = 0; i < 6; ++i)
        {
            if (Target.GetComponent<CharacterStatus>().HP <= 0)
            {
                continue;
                
            }

            dangerousPoint = Target.GetComponent<CharacterStatus>().HP;

            HpList.Add(dangerousPoint);
           
        }

       
        HpList.Sort();

        for (int i = 0; i < 6; ++i)
        {
            if (Target.GetComponent<CharacterStatus>().HP <= 0)
            {
                continue;
            }
            dangerousPoint = Target.GetComponent<CharacterStatus>().HP;
           
            if (dangerousPoint == HpList[0])
            {
                return i;
            }

         

        }
        return -1;

    }

    /// <summary>
    /// Returns the index of the living unit with the lowest HP among the six attack positions, or
    /// -1 if none is alive.
    /// </summary>
    public static int FindMinHpMachine()
    {
        List<int> HpList = new List<int>();
        for (int MechineIndex = 0; MechineIndex < 6; ++MechineIndex)
        {
            GameObject Target = AttackPosList[MechineIndex].GetComponent<CameraPos>().MyObj;

            if (Target == null || Target.GetComponent<CharacterStatus>().IsDead())
            {
                continue;

            }

        

                int dangerousPoint = Target.GetComponent<CharacterStatus>().HP;

                HpList.Add(dangerousPoint);
           
        }



        // After the ascending sort, HpList[0] is the lowest HP. The second pass returns the first
        // position with that HP, so ties go to the lowest index. Example: HP values [dead, 40, 25,
        // 25, 80, empty] give 2.
        HpList.Sort();

        for (int MechineIndex = 0; MechineIndex < 6; ++MechineIndex)
        {

            GameObject Target = AttackPosList[MechineIndex].GetComponent<CameraPos>().MyObj;

            // Both passes skip the same positions. So when every position is skipped, HpList[0] is
            // never read and -1 is returned.
            if (Target == null || Target.GetComponent<CharacterStatus>().IsDead())
            {
                continue;

            }


                if (Target.GetComponent<CharacterStatus>().HP == HpList[0])
                {
                    return MechineIndex;
                }

            
        }
        return -1;

    }

    /// <summary>
    /// Redraws the team edit formation: head images, names, the first-attacker mark, layer depths,
    /// selection state and the formation highlight and icon.
    /// </summary>
    public static void UpdateCommandHeadImg()
    {
        UI_TeamEdit m_UIEditTeam = GameObject.FindObjectOfType<UI_TeamEdit>();
        CommandPos[] Pos = GameObject.FindObjectsOfType<CommandPos>();
        // All first-attacker marks are cleared first, so only the current first attacker is marked
        // below.
        foreach (CommandPos tempPos in Pos)
        {
            tempPos.XianFengIcon.SetActive(false);
        }


        int curFirstAttacker = Hero.playerData.TeamManager.TeamDataList[0].FirstAttackerIndex; 
        for (int i = 0; i < CommandPosGroup.Length; ++i)
        {
            // A CommandPosGroup value of -1 means an empty slot. Any other value is an index into
            // MachineDataList.
            if (CommandPosGroup[i]!= -1)
            {
                MachineData machdata = Hero.playerData.MachineDataList[CommandPosGroup[i]];
              
                MachineDef curMachineDef = MachineParser.MachineDefInfos[machdata.MachineDefID];

                m_UIEditTeam.HeadRootList[i].SetActive(true);

                SetItemIcon(GameObject.Find("HeadImg_" + i), curMachineDef.ImageName);
                GameObject.Find("CommandName_" + i).GetComponent<UILabel>().text = machdata.GetName();

                // FirstAttackerIndex of the first team is compared with machine indexes, not slot
                // numbers.
                if (curFirstAttacker == CommandPosGroup[i])
                {
                    GameObject LastTeamPos = GameObject.Find("Pos_" + i);
                    if (LastTeamPos != null)
                    {
                        GameObject XianFengIcon = LastTeamPos.GetComponent<CommandPos>().XianFengIcon;
                        XianFengIcon.SetActive(true);
                    }
                     
                }
            }
            else
            {
                if (!IsChangePos)//当有拖动时也进入次方法，初次将控制箭头关掉，不加这个会导致随
                                 //机位置不显示箭头
                {
                    GameObject RootObj = m_UIEditTeam.HeadRootList[i];
                    RootObj.SetActive(false);
                    Vector3 originPos = RootObj.transform.localPosition;
                    RootObj.transform.localPosition = originPos;
                }
            }
        }

      
        CommandPosPress[] PressPoss =  GameObject.FindObjectsOfType<CommandPosPress>();

        foreach (CommandPosPress PressPos in PressPoss)
        {
            /////////////深度更改
            PressPos.HeadImg.GetComponent<UITexture>().depth = 26;
            PressPos.HeadKuang.GetComponent<UITexture>().depth = 25;
            PressPos.NameLbl.GetComponent<UILabel>().depth = 26;
            PressPos.NameBg.GetComponent<UITexture>().depth = 25;
            PressPos.XianFengIcon.GetComponent<UITexture>().depth = 28;
        }



        for(int i = 0;i<6;++i)
        {
            m_UIEditTeam.PosList[i].GetComponent<CommandPos>().SelectAlpha.SetActive(false);
        }
        GameObject CurSelectMachineName = GameObject.Find("SelectMachineName");
        if(CurSelectMachineName != null)
        {
            CurSelectMachineName.GetComponent<UILabel>().text =string.Empty;
        }

        // The drag flag is cleared only after the empty-slot check above has used it.
        IsChangePos = false;

        int Zhenfatype = GetTeamKindID();
        // Formation types of 6 or more use the icon of type minus 6. For example, 8 uses icon 2,
        // while -1 stays -1.
        int ZhenfaIconType = Zhenfatype < 6 ? Zhenfatype : Zhenfatype -6 ;
        string ZhenfaName = string.Empty;
        if (Zhenfatype != -1)
        {
            
            ChangeTeamPos[] ChangeTeamPoss = GameObject.FindObjectsOfType<ChangeTeamPos>();
            foreach (ChangeTeamPos curChangeTeam in ChangeTeamPoss)
            {
                // Only the ChangeTeamPos whose TeamPosIndex matches the formation is highlighted.
                // The icon name is taken from the texture of the entry that matches the icon type.
                if (curChangeTeam.TeamPosIndex == Zhenfatype)
                {
                    curChangeTeam.AlphaImg.SetActive(true);

                }
                else
                {
                    curChangeTeam.AlphaImg.SetActive(false);
                }

                if (curChangeTeam.TeamPosIndex == ZhenfaIconType)
                {
                    if (curChangeTeam.Img != null)
                    {
                        ZhenfaName = curChangeTeam.Img.GetComponent<UITexture>().mainTexture.name;
                    }
                }
            }

            // The detail call goes through the first ChangeTeamPos found, so at least one must be
            // in the scene.
            ChangeTeamPoss[0].ZhenFaDetail(Zhenfatype);
            
        }
        else
        {
            ChangeTeamPos[] ChangeTeamPoss = GameObject.FindObjectsOfType<ChangeTeamPos>();
            foreach (ChangeTeamPos curChangeTeam in ChangeTeamPoss)
            {
                curChangeTeam.AlphaImg.SetActive(false);
               
            }
            ChangeTeamPoss[0].ZhenFaDetail(-1);//说明当前没选阵法
        }

        GameObject ZhenfaIcon = GameObject.Find("ZhenFaIcon");
        if (ZhenfaIcon != null)
        {
            SetItemIcon(ZhenfaIcon, ZhenfaName);
        }

   

     }


    /// <summary>
    /// Re-runs the OnEnable check of every NewPlayerEnable in the hide lists. Destroyed entries
    /// compare equal to null and are skipped.
    /// </summary>
    public static void UpdateNewPlayerTeachList()
    {
        foreach (List<GameObject> curList in NewPlayerHideList.Values)
        {
            foreach (GameObject curEnableObj in curList)
            {
                if (curEnableObj == null)
                {
                    continue;
                }
                curEnableObj.GetComponent<NewPlayerEnable>().OnEnable();

            }
        }
    }

    /// <summary>
    /// Starts a tutorial step unconditionally. After this, only the new-player UI camera takes
    /// input.
    /// </summary>
    public static void DirectonCheckTeach(int TeachID)
    {
        GameCtrl m_gameCtrl = GameObject.FindObjectOfType<GameCtrl>();
        if (m_gameCtrl != null)
        {
            // DontRequireReceiver makes SendMessage silent when nothing on the object handles
            // CreateTeach.
            m_gameCtrl.gameObject.SendMessage("CreateTeach", SendMessageOptions.DontRequireReceiver);

        }
        UICamera[] uicamers = GameObject.FindObjectsOfType<UICamera>();
        foreach (UICamera cam in uicamers)
        {
            cam.enabled = false;
        }


        // Every UICamera, including this one, was just disabled, so the new-player camera is
        // enabled again afterwards.
        GameObject.Find("Camera_NewPlayer").GetComponent<UICamera>().enabled = true;
    }

    /// <summary>
    /// Like DirectonCheckTeach, but it acts only when TeachID is the player's current tutorial
    /// step. It also stops the main city rotation and camera movement scripts.
    /// </summary>
    public static void CheckTeach(int TeachID)
    {
        if (Hero.playerData.NewPlayerTeachID != TeachID)
        {
            return;

        }
        GameCtrl m_gameCtrl = GameObject.FindObjectOfType<GameCtrl>();
        if (m_gameCtrl != null)
        {
            m_gameCtrl.gameObject.SendMessage("CreateTeach", SendMessageOptions.DontRequireReceiver);
           
        }
        UICamera[] uicamers = GameObject.FindObjectsOfType<UICamera>();
        foreach (UICamera cam in uicamers)
        {
            cam.enabled = false;
        }

        
        GameObject.Find("Camera_NewPlayer").GetComponent<UICamera>().enabled = true;

        MainCityRotation m_CityRotationScript = GameObject.FindObjectOfType<MainCityRotation>();
        MainCityChangeCameraPos m_CityChangeScript = GameObject.FindObjectOfType<MainCityChangeCameraPos>();

        if (m_CityRotationScript != null)
        {
            m_CityRotationScript.enabled = false;
        }
        if (m_CityChangeScript != null)
        {
            m_CityChangeScript.enabled = false;
        }


    }
    /// <summary>
    /// Returns true only when there is an attacker with a selected weapon whose definition exists.
    /// </summary>
    public static bool AutoAttackByShield(bool IsPlayerAutoAttack)
    {
       
        if (AttackObj == null)
            return false;
        if (AttackObj.GetComponent<CharacterStatus>().WeaponSelect == null)
        {
            return false;
        }
        if (!ItemParser.ItemDefInfos.ContainsKey(AttackObj.GetComponent<CharacterStatus>().WeaponSelect.DefId))
        {
            return false;
        }
        ItemDef curMeleeItem = ItemParser.ItemDefInfos[AttackObj.GetComponent<CharacterStatus>().WeaponSelect.DefId];
        return true;
    }

    
    
    
    /// <summary>
    /// Rebuilds the robot models in the Pos_ slots for one page of machines. Page ShowGroupNum
    /// covers indexes from ShowGroupNum × ShowRobotCount onwards.
    /// </summary>
    public static void UpdateAllRobotEquipItem()
    {
        int Machines = 0;
        if (Hero.playerData.MachineDataList.Count <= ShowRobotCount)
        {
            Machines = Hero.playerData.MachineDataList.Count;
        }
        else
        {
            Machines = ShowRobotCount;
        }

        for (int i = 0; i < Machines; ++i)
        {
            if (GameObject.Find("Pos_" + i) == null) continue;
            GameObject curRobotPos = GameObject.Find("Pos_" + i);
            // The slot is emptied before the range check. So on the last page, slots past the end
            // of the list are left empty.
            if (curRobotPos.transform.childCount > 0)
            {
                Common.Helper.DestroyChildren(curRobotPos);
            }

            

            // Example: with ShowRobotCount 6, ShowGroupNum 1 and 8 machines, slots 0–1 show
            // machines 6–7 and slots 2–5 stay empty.
            int machineIndex = i + ShowGroupNum * ShowRobotCount;
            if (machineIndex >= Hero.playerData.MachineDataList.Count)
            {
                continue;
            }
            MachineData machdata = Hero.playerData.MachineDataList[machineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(machdata.MachineDefID))
            {
                continue;
            }

            MachineDef curMachineDef = MachineParser.MachineDefInfos[machdata.MachineDefID];


            GameObject tempMachine = Object.Instantiate(Resources.Load(GameNpcPrefabPath + curMachineDef.PrefabName, typeof(GameObject))) as GameObject;
            Common.Helper.Bind(curRobotPos.transform, tempMachine, false);

            // MachineData must be assigned before EquipAllItem, which equips that machine's items
            // on the model.
            tempMachine.GetComponent<CharacterStatus>().MachineData = machdata;//获取机器人信息
            tempMachine.GetComponent<CharacterStatus>().EquipAllItem();             //为机器人装备
            tempMachine.AddComponent<MachineClick>();
            tempMachine.GetComponent<CharacterStatus>().MachineIndex = machineIndex;
        }
    }


    /// <summary>
    /// Sends the PVE battle result with a star rating. A trial battle also records its progress,
    /// using the same offset rules as PVE_Lose.
    /// </summary>
    public static void GameEnd()
    {
        PK_BattleFinish_SYN Netmsg = new PK_BattleFinish_SYN();


        if (IsGoTestingBattle)//闯关战斗
        {
            IsFirstMonster = true;
            int cur = 0;
            int skip=0;
            if (TestingType == 1)
            {
                skip = SkipBattleId - Common.GlobalDefine.BattleTestingBeginID;
            }
            else
            {
                skip = SkipBattleId - 101000;
            }
            // Progress and the skip value both use the fixed base for the trial type.
            int cur1 = TesingBattleID - (TestingType == 1 ? Common.GlobalDefine.BattleTestingBeginID : 101000);
            
            if (IsSkipBattle)
            {
                if (skip < cur1)
                {
                    cur = cur1;
                }
                else
                {
                    cur = skip;
                }
            }
            else
            {
                cur = cur1;
            }

            // Unlike PVE_Lose, BattleTestingNum goes into the message only when this run beats the
            // stored progress.
            if (cur > Hero.playerData.battleData.BattleTestingNum)
            {
                Netmsg.BattleTestingNum = cur;
                PlayerPrefs.SetInt("BoShu", cur);
            }
            else
            {
                PlayerPrefs.SetInt("BoShu", Hero.playerData.battleData.BattleTestingNum);
            }

        }

        // Counts living units across the six attack positions. Empty and dead positions are
        // skipped.
        int currAliveCount = 0;
        for (int i = 0; i < 6; ++i)
        {
           GameObject Target = AttackPosList[i].GetComponent<CameraPos>().MyObj;
           

           if (Target == null || Target.GetComponent<CharacterStatus>().IsDead())
           {
               continue;
              
           }
           currAliveCount++;
        }

        // With LifePlayerNum at 0, the method returns before anything is sent. The local "BoShu"
        // value has already been written by then.
        int totalCount = curUictrl.LifePlayerNum;
        if (totalCount == 0) return;
        // The count now holds units lost: 0 lost gives 3 stars, 1 gives 2 and more gives 1.
        // Example: 5 units at start and 3 alive means 2 lost, so 1 star.
        currAliveCount = totalCount - currAliveCount;
        if (currAliveCount == 0)
        {
            Netmsg.StarNum = 3;
        }
        else if (currAliveCount == 1)
        {
            Netmsg.StarNum = 2;
        }
        else
        {
            Netmsg.StarNum = 1;
        }
        BattleStarNum = Netmsg.StarNum;

        if (IsGoTestingBattle)//闯关战斗
        {
            if (TestingType == 1)
            {
                Netmsg.BattleID = Common.GlobalDefine.BattleTestingBeginID;
                Global.Send(Netmsg, true);

            }
            else
            {
                Netmsg.BattleID = 101000;
                Global.Send(Netmsg, true);
            }
        }
        else
        {
            Netmsg.BattleID = EnterBattleID;
            Global.Send(Netmsg, true);
        }


    }

    /// <summary>
    /// A unit counts as front line when its parent is one of RobotPos_3, RobotPos_4 or RobotPos_5.
    /// The unit must have a parent transform.
    /// </summary>
    public static bool IsFristLinePlayer(GameObject Player)
    {
        if (Player == null)
        {
            return false;
        }

        string CurParentName = Player.transform.parent.gameObject.name;
        if (CurParentName == "RobotPos_3" || CurParentName == "RobotPos_4" || CurParentName == "RobotPos_5")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks a random part index from those collected in the loop, using Random.Range with an
    /// exclusive upper bound.
    /// </summary>
    public static int RandomTargetPartIndex(GameObject Target)
    {
        if (Target == null || Target.GetComponent<CharacterStatus>().IsDead())
        {
            return -1;
        }

        List<int> index = new List<int>();
        for (int i = 0; i < 6; ++i)
        {
            if (Target.GetComponent<CharacterStatus>().HP <= 0)
            {
                continue;

            }

            index.Add(i);
        }

        int Result = 0;

        int rand = UnityEngine.Random.Range(0, index.Count);

        Result = index[rand];
        return Result;

    }

    /// <summary>
    /// Turns the attacker and the target toward each other. After LookRotation, the 180° turn about
    /// local Y leaves each object's local −Z pointing at the other.
    /// </summary>
    public static void LookAtTarget()
    {
        if (TargetObj != null && AttackObj != null)
        {
            Vector3 directionAt = TargetObj.transform.position - AttackObj.transform.position;
            float magnitude = directionAt.magnitude;
            // Very close positions are skipped, so LookRotation is never given a near-zero vector.
            if (magnitude > 0.001f)
            {
                Quaternion LookRotation = Quaternion.LookRotation(directionAt);
                AttackObj.transform.rotation = LookRotation;
                AttackObj.transform.Rotate(new Vector3(0, 180, 0));
            }
        }

        if (AttackObj != null && TargetObj != null)
        {
            Vector3 directionAt = AttackObj.transform.position - TargetObj.transform.position;
            float magnitude = directionAt.magnitude;
            if (magnitude > 0.001f)
            {
                Quaternion LookRotation = Quaternion.LookRotation(directionAt);
                TargetObj.transform.rotation = LookRotation;
                TargetObj.transform.Rotate(new Vector3(0, 180, 0));
            }
        }


    }

    /// <summary>
    /// Adds the ability's DamageValue to the unit's MP, capped at 100, the value ReleaseSkill
    /// needs. Example: 80 + 30 is clamped to 100, but the floating text still shows 30.
    /// </summary>
    public static void AddAllPlayerMP(AbilityDef curAbilityDef, GameObject Obj)
    {
        // A null ability, or one with SkillID 0, grants nothing.
        if (curAbilityDef == null || curAbilityDef.SkillID == 0)
        {
            return;
        }

        Obj.GetComponent<CharacterStatus>().MP += curAbilityDef.DamageValue;

        if (Obj.GetComponent<CharacterStatus>().MP > 100)
        {
            Obj.GetComponent<CharacterStatus>().MP = 100;
        }

        Obj.GetComponent<CharacterStatus>().AddFloatingText("回蓝" + curAbilityDef.DamageValue, 1, new Color(1, 1, 1, 1));

    }
}
