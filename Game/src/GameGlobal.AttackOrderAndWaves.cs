/*
 * Runs the battle-side helpers of a static game-wide class: attacker hand-off in exhibition
 * fights, the "skip/testing" simulation that tracks slots through SkipTestingData, wave spawning
 * for testing battles, reward and confirm UI, magic-item unlocking and the battle-speed toggle.
 * Nearly everything reads or writes shared static state, mainly AttackPosList, where the code
 * treats slots 0–5 as one side and slots 6–11 as the slots that monsters are spawned into. Wave
 * loading picks slots, instantiates prefabs from asset bundles, binds them under "RobotPos_N"
 * objects and registers HP bars in curUictrl.HpBarList. BattleWin and the exhibition end path both
 * tear those HP bars down before switching the game state to "GameEnd".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Robot;
using Common;
using Object = UnityEngine.Object;
using GameObject = UnityEngine.GameObject;

public static partial class GameGlobal
{
    /// <summary>
    /// Picks the next AttackObj after the robot at PosName by walking a fixed fallback chain of
    /// AttackPosList slots and skipping empty or dead ones. When a chain runs out it lands on slot
    /// 7 and increments ExhibitionTurn. A second increment ends the fight. Otherwise the state
    /// moves to "AttackCD". For example, with PosName "RobotPos_4", slot 3 dead and slot 1 alive,
    /// AttackObj becomes slot 1's robot and ExhibitionTurn is unchanged.
    /// </summary>
    public static void FindExhibitionNext(string PosName)
    {
        // An empty name returns before any state change. An unmatched non-empty name skips the
        // switch but still reaches the turn check below.
        if (PosName == string.Empty)
        {
            return;
        }
        switch (PosName)
        {
            // This chain tries slots 5, 4, 3 and then 1 and never falls through to slot 7, so it
            // never advances ExhibitionTurn.
            case "RobotPos_7":
                AttackObj = AttackPosList[5].GetComponent<CameraPos>().MyObj;
                if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                {
                    AttackObj = AttackPosList[4].GetComponent<CameraPos>().MyObj;
                    if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        AttackObj = AttackPosList[3].GetComponent<CameraPos>().MyObj;
                        if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                        {
                            AttackObj = AttackPosList[1].GetComponent<CameraPos>().MyObj;
                        }
                    }
                }
                // During turn 1 each newly chosen attacker gets a full 100 MP. The same rule
                // repeats in every case.
                if (ExhibitionTurn == 1)
                {
                    AttackObj.GetComponent<CharacterStatus>().MP = 100;
                }
                break;
            case "RobotPos_5":
                AttackObj = AttackPosList[4].GetComponent<CameraPos>().MyObj;
                if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                {
                    AttackObj = AttackPosList[3].GetComponent<CameraPos>().MyObj;
                    if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        AttackObj = AttackPosList[1].GetComponent<CameraPos>().MyObj;
                        if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                        {
                            // Every earlier slot in the chain was empty or dead, so control passes
                            // to slot 7 and the exhibition advances one turn.
                            AttackObj = AttackPosList[7].GetComponent<CameraPos>().MyObj;
                            ExhibitionTurn++;
                        }
                    }
                }
                if (ExhibitionTurn == 1)
                {
                    AttackObj.GetComponent<CharacterStatus>().MP = 100;
                }
                break;
            case "RobotPos_4":
                AttackObj = AttackPosList[3].GetComponent<CameraPos>().MyObj;
                if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                {
                    AttackObj = AttackPosList[1].GetComponent<CameraPos>().MyObj;
                    if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                    {
                        AttackObj = AttackPosList[7].GetComponent<CameraPos>().MyObj;
                        ExhibitionTurn++;
                    }
                }
                if (ExhibitionTurn == 1)
                {
                    AttackObj.GetComponent<CharacterStatus>().MP = 100;
                }
                break;
            case "RobotPos_3":
                AttackObj = AttackPosList[1].GetComponent<CameraPos>().MyObj;
                if (AttackObj == null || AttackObj.GetComponent<CharacterStatus>().IsDead())
                {
                    AttackObj = AttackPosList[7].GetComponent<CameraPos>().MyObj;
                    ExhibitionTurn++;
                }
                if (ExhibitionTurn == 1)
                {
                    AttackObj.GetComponent<CharacterStatus>().MP = 100;
                }
                break;
            case "RobotPos_1":
                // From RobotPos_1 the hand-off always goes to slot 7 and counts as a turn change.
                AttackObj = AttackPosList[7].GetComponent<CameraPos>().MyObj;
                ExhibitionTurn++;
                if (ExhibitionTurn == 1)
                {
                    AttackObj.GetComponent<CharacterStatus>().MP = 100;
                }
                break;
        }
        // Reaching turn 2 ends the exhibition. HP bars are destroyed, the time scale is restored
        // to normal and the skip button is hidden before "GameEnd" is set.
        if (ExhibitionTurn == 2)
        {
            for (int i = 0; i < curUictrl.HpBarList.Count; i++)
            {
                GameObject hpBar = curUictrl.HpBarList[i];
                if (hpBar != null)
                {
                    GameObject.Destroy(hpBar);
                }
            }
            Time.timeScale = 1;
            GameObject.FindObjectOfType<UiCtrl>().SkipBtn.SetActive(false);
            SetGameState("GameEnd");
        }
        else
        {
            SetGameState("AttackCD");
        }
    }
	/// <summary>
	/// Fills the reward panel with index curIndex from the first five BattleItemList entries of
	/// BattleID. Only entries whose AddItemID exists in ItemDefInfos are kept, and they are
	/// compacted in order. For example, if only entries 0, 2 and 4 are known, Rows is 3 and they go
	/// into the Bag, Money and Item slots. The UI objects are looked up by name with the "_" +
	/// curIndex suffix, so every slot object must exist in the scene.
	/// </summary>
	public static void LoadTestRewardUI(int BattleID,int TestNum,int curIndex)
	{
		if(!BattleParser.BattleDefInfos.ContainsKey(BattleID))
		{
			return;
		}
		BattleDef RewardDef = BattleParser.BattleDefInfos[BattleID];
        BattleItem[] curBattleItemList = RewardDef.BattleItemList;
        List<ItemDef> curRewardItemDef = new List<ItemDef>();
        List<int> curRewardItemNum = new List<int>();
		// Assumes BattleItemList has at least five entries. Indexing past a shorter array throws.
		for(int i=0;i<5;i++)
		{
            int ItemID = curBattleItemList[i].AddItemID;
			if(!ItemParser.ItemDefInfos.ContainsKey(ItemID))
			{
				continue;
			}
			ItemDef curItemDef = ItemParser.ItemDefInfos[ItemID];
            curRewardItemDef.Add(curItemDef);
            curRewardItemNum.Add(curBattleItemList[i].AddItemNum);
		}
		// The floor label is written before the Rows check, so a battle with no known reward items
		// still shows its floor number but leaves the slot contents untouched.
		GameObject.Find("FloorTxt_"+curIndex).GetComponent<UILabel>().text = TestNum.ToString()+"层";
        int Rows = curRewardItemDef.Count;
		if(Rows == 0)
		{
			return;
		}
		GameObject RewardBag = GameObject.Find("RewardBag_"+curIndex);
		GameObject RewardBagTxt = GameObject.Find("RewardBagTxt_"+curIndex);
		GameObject RewardMoney = GameObject.Find("RewardMoney_"+curIndex);
		GameObject RewardMoneyTxt = GameObject.Find("RewardMoneyTxt_"+curIndex);
		GameObject RewardItem = GameObject.Find("RewardItem_"+curIndex);
		GameObject RewardItemTxt = GameObject.Find("RewardItemTxt_"+curIndex);
        GameObject RewardTwoItem = GameObject.Find("RewardTwoItem_" + curIndex);
        GameObject RewardTwoItemTxt = GameObject.Find("RewardTwoItemTxt_" + curIndex);
        GameObject RewardThirdItem = GameObject.Find("RewardThirdItem_" + curIndex);
        GameObject RewardThirdItemTxt = GameObject.Find("RewardThirdItemTxt_" + curIndex);
		// All five slots are cleared first so icons left over from a previous call don't stay
		// visible when fewer rewards are shown.
		SetItemIcon(RewardBag,string.Empty);
		SetItemIcon(RewardMoney,string.Empty);
		SetItemIcon(RewardItem,string.Empty);
        SetItemIcon(RewardTwoItem,string.Empty);
        SetItemIcon(RewardThirdItem,string.Empty);
		RewardBagTxt.GetComponent<UILabel>().text = string.Empty;
		RewardMoneyTxt.GetComponent<UILabel>().text = string.Empty;
		RewardItemTxt.GetComponent<UILabel>().text = string.Empty;
        RewardTwoItemTxt.GetComponent<UILabel>().text = string.Empty;
        RewardThirdItemTxt.GetComponent<UILabel>().text = string.Empty;
		// Above 120, the panel keeps only the floor number and the cleared slots.
		if(TestNum > 120)
		{
			return;
		}
        // Each branch fills the first Rows slots in the fixed order Bag, Money, Item, TwoItem,
        // ThirdItem, labelled as name + "x" + count.
        if (Rows == 1)
        {
            SetItemIcon(RewardBag, curRewardItemDef[0].ImageName);
            RewardBagTxt.GetComponent<UILabel>().text = curRewardItemDef[0].itemName+"x"+curRewardItemNum[0];
        }
        else if (Rows == 2)
        {
            SetItemIcon(RewardBag, curRewardItemDef[0].ImageName);
            SetItemIcon(RewardMoney, curRewardItemDef[1].ImageName);
            RewardBagTxt.GetComponent<UILabel>().text = curRewardItemDef[0].itemName + "x" + curRewardItemNum[0];
            RewardMoneyTxt.GetComponent<UILabel>().text = curRewardItemDef[1].itemName + "x" + curRewardItemNum[1];
        }
        else if (Rows == 3)
        {
            SetItemIcon(RewardBag, curRewardItemDef[0].ImageName);
            SetItemIcon(RewardMoney, curRewardItemDef[1].ImageName);
            SetItemIcon(RewardItem, curRewardItemDef[2].ImageName);
            RewardBagTxt.GetComponent<UILabel>().text = curRewardItemDef[0].itemName + "x" + curRewardItemNum[0];
            RewardMoneyTxt.GetComponent<UILabel>().text = curRewardItemDef[1].itemName + "x" + curRewardItemNum[1];
            RewardItemTxt.GetComponent<UILabel>().text = curRewardItemDef[2].itemName + "x" + curRewardItemNum[2];
        }
        else if (Rows == 4)
        {
            SetItemIcon(RewardBag, curRewardItemDef[0].ImageName);
            SetItemIcon(RewardMoney, curRewardItemDef[1].ImageName);
            SetItemIcon(RewardItem, curRewardItemDef[2].ImageName);
            SetItemIcon(RewardTwoItem, curRewardItemDef[3].ImageName);
            RewardBagTxt.GetComponent<UILabel>().text = curRewardItemDef[0].itemName + "x" + curRewardItemNum[0];
            RewardMoneyTxt.GetComponent<UILabel>().text = curRewardItemDef[1].itemName + "x" + curRewardItemNum[1];
            RewardItemTxt.GetComponent<UILabel>().text = curRewardItemDef[2].itemName + "x" + curRewardItemNum[2];
            RewardTwoItemTxt.GetComponent<UILabel>().text = curRewardItemDef[3].itemName + "x" + curRewardItemNum[3];
        }
        else if (Rows == 5)
        {
            SetItemIcon(RewardBag, curRewardItemDef[0].ImageName);
            SetItemIcon(RewardMoney, curRewardItemDef[1].ImageName);
            SetItemIcon(RewardItem, curRewardItemDef[2].ImageName);
            SetItemIcon(RewardTwoItem, curRewardItemDef[3].ImageName);
            SetItemIcon(RewardThirdItem, curRewardItemDef[4].ImageName);
            RewardBagTxt.GetComponent<UILabel>().text = curRewardItemDef[0].itemName + "x" + curRewardItemNum[0];
            RewardMoneyTxt.GetComponent<UILabel>().text = curRewardItemDef[1].itemName + "x" + curRewardItemNum[1];
            RewardItemTxt.GetComponent<UILabel>().text = curRewardItemDef[2].itemName + "x" + curRewardItemNum[2];
            RewardTwoItemTxt.GetComponent<UILabel>().text = curRewardItemDef[3].itemName + "x" + curRewardItemNum[3];
            RewardThirdItemTxt.GetComponent<UILabel>().text = curRewardItemDef[4].itemName + "x" + curRewardItemNum[4];
        }
	}
    /// <summary>
    /// Unlocks a magic item for use. It sets IsCanUse, shows its UI effect, enables its collider so
    /// it can be clicked, and plays the TweenColor on "FlyImage_" + FlyImageIndex in reverse. A
    /// second call on an already usable item returns early, so the tween isn't replayed.
    /// </summary>
    public static void MagicItemCanUse(GameObject curMagicItem)
    {
        if (curMagicItem == null)
        {
            return;
        }
        if (curMagicItem.GetComponent<MaigcFlayPath>().IsCanUse)
        {
            return;
        }
        curMagicItem.GetComponent<MaigcFlayPath>().IsCanUse = true;
        curMagicItem.GetComponent<MaigcFlayPath>().FaBaoUIEffect.SetActive(true);
        curMagicItem.GetComponent<BoxCollider>().enabled = true;
        int ImageIndex = curMagicItem.GetComponent<MaigcFlayPath>().FlyImageIndex;
        GameObject.Find("FlyImage_" + ImageIndex).GetComponent<TweenColor>().PlayReverse();
    }
    /// <summary>
    /// Scans the living robots in slots 0–5. It unlocks the magic item of each robot whose item in
    /// equipment slot 5 has a magicItemTriggerType equal to curMagicType. A robot with no item in
    /// that slot, or with an ID unknown to ItemDefInfos, is skipped.
    /// </summary>
    public static void PlayerCanUseMagic(MagicItemTriggerType curMagicType)
    {
        for (int i = 0; i < 6;i++)
        {
            GameObject curMachine = AttackPosList[i].GetComponent<CameraPos>().MyObj;
            if (curMachine == null || curMachine.GetComponent<CharacterStatus>().IsDead())
            {
                continue;
            }
            ItemData curEquip = curMachine.GetComponent<CharacterStatus>().MachineData.EquipBag.items[5];
            GameObject curMagicItem = curMachine.GetComponent<CharacterStatus>().MagicItem;
            if (curEquip != null)
            {
                if (ItemParser.ItemDefInfos.ContainsKey(curEquip.DefId))
                {
                    ItemDef curItemDef = ItemParser.ItemDefInfos[curEquip.DefId];
                    if (curItemDef.magicItemTriggerType == curMagicType)
                    {
                        if (!curMagicItem.GetComponent<MaigcFlayPath>().IsCanUse)
                        {
                            MagicItemCanUse(curMagicItem);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies BattleSpeed to the animators of every living robot in all 12 slots and refreshes the
    /// speed label. It also decides whether the "SpeedEffect" sprite is shown.
    /// </summary>
    public static void ChangeBattleSpeed()
    {
        GameObject SpeedTxt = GameObject.Find("SpeedTxt");
        if (SpeedTxt != null)
        {
            // The wrap from above 3 back to 1 only happens when a "SpeedTxt" object exists.
            // Without it, the unwrapped value still reaches the animators below.
            if (BattleSpeed>3)
            {
                BattleSpeed = 1;
            }
            SpeedTxt.GetComponent<UILabel>().text = "x" + BattleSpeed;
        }
        for (int i = 0; i < 12;i++)
        {
            GameObject curMachine = AttackPosList[i].GetComponent<CameraPos>().MyObj;
            if (curMachine == null || curMachine.GetComponent<CharacterStatus>().IsDead())
            {
                continue;
            }
            Animator curAnimator = curMachine.GetComponent<Animator>();
            curAnimator.speed = BattleSpeed;
        }
        // bRight is true only when EnterBattleID is 211 and that ID is not yet a key in the
        // player's BattleList.
        bool bRight = true;
        if(EnterBattleID == 211)
        {
            foreach (int BattleKey in Hero.playerData.battleData.BattleList.Keys)
            {
                if(BattleKey == EnterBattleID)
                {
                    bRight = false;
                    break;
                }
            }
        }else
        {
            bRight = false;
        }
        GameObject SpeedEffect = GameObject.Find("SpeedEffect");
        // The sprite is hidden first, so it stays hidden unless the check below turns it back on.
        if(SpeedEffect)
        {
            SpeedEffect.GetComponent<SpriteRenderer>().enabled = false;
        }
        // The sprite shows only when bRight holds and IsFirstChangeSpeed is still false. Because
        // the flag is set to true right after, later calls hide it again until something else
        // resets the flag.
        if(bRight&&SpeedEffect)
        {
            if(IsFirstChangeSpeed)
            {
                SpeedEffect.GetComponent<SpriteRenderer>().enabled = false;
            }else{
                SpeedEffect.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        IsFirstChangeSpeed = true;
    }
    /// <summary>
    /// Re-activates the object cached by HideUI_Back. The cached reference is needed because
    /// GameObject.Find does not return inactive objects, so "UI_Back" can't be found by name once
    /// hidden. Calling this before any HideUI_Back does nothing.
    /// </summary>
    public static void ShowUI_Back()
    {
        if (curHideUI_Back == null)
        {
            return;
        }
        curHideUI_Back.SetActive(true);
    }
    public static void HideUI_Back()
    {
        curHideUI_Back = GameObject.Find("UI_Back");
        if (curHideUI_Back == null)
        {
            return;
        }
        curHideUI_Back.SetActive(false);
    }
    /// <summary>
    /// Rebuilds MachineDefIDList from every position of the first three teams. The list can hold
    /// the same def ID more than once, and IsHaveSameRole relies on it being current.
    /// </summary>
    public static void UpdateNameList()
    {
        MachineDefIDList.Clear();
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < Robot.Hero.playerData.TeamManager.TeamDataList[i].TeamPosList.Count; j++)
            {
                int MachineIndex = Robot.Hero.playerData.TeamManager.TeamDataList[i].TeamPosList[j].MachineIndex;
                // MachineIndex from each team position indexes MachineDataList directly, so it
                // must be in range.
                MachineData curData = Robot.Hero.playerData.MachineDataList[MachineIndex];
                MachineDefIDList.Add(curData.MachineDefID);
            }
        }
    }
    /// <summary>
    /// Returns true when the machine at MachineIndex is not in any team but shares a MachineDefID
    /// with a machine that is. It returns false when no team is selected (CurrTeamIndex is -1) or
    /// when the machine is itself already placed.
    /// </summary>
    public static bool IsHaveSameRole(int MachineIndex)
    {
        bool curBool = false;
        if (CurrTeamIndex == -1)
        {
            return curBool;
        }
        MachineData curData = Robot.Hero.playerData.MachineDataList[MachineIndex];
        if (Robot.Hero.playerData.TeamManager.IsHave(MachineIndex))
        {
            return curBool;
        }
        if (MachineDefIDList.Contains(curData.MachineDefID))
        {
            curBool = true;
        }
        return curBool;
    }
    /// <summary>
    /// Checks all four currency balances against the per-card costs of the first CardPlayDef for
    /// nowIndex, multiplied by cardNum. For example, CostMoney_1 of 100 with cardNum 10 needs
    /// Money[0] of at least 1000, so 900 fails. Any shortfall shows a reminder and returns false. A
    /// missing definition returns false without a message.
    /// </summary>
    public static bool IsCardMoneyEnough(int nowIndex,int cardNum)
    {
        bool curBool = false;
        CardPlayDef curCardPlayDef = CardPlayParser.GetFirstCardPlayDef(nowIndex);
        if (curCardPlayDef == null)
        {
            return curBool;
        }
        if (Robot.Hero.playerData.Money[0] < curCardPlayDef.ObjRef.CostMoney_1 * cardNum || Robot.Hero.playerData.Money[1] < curCardPlayDef.ObjRef.CostMoney_2 * cardNum || Robot.Hero.playerData.Money[2] < curCardPlayDef.ObjRef.CostMoney_3 * cardNum || Robot.Hero.playerData.Money[3] < curCardPlayDef.ObjRef.CostMoney_4 * cardNum)
        {
            Remind("金币或灵石不足！");
        }
        else
        {
            curBool = true;
        }
        return curBool;
    }
    /// <summary>
    /// Replaces the children of RobotPos with a fresh instance of the machine prefab for
    /// MachineDefID, loaded from "&lt;PrefabName&gt;.assetbundle" in persistentDataPath.
    /// ClearMemory runs first, even when a later check returns early.
    /// </summary>
    public static void LoadConnectMachine(int Machineindex,int MachineDefID,GameObject RobotPos)
    {
        ClearMemory();
        GameObject curRobot = RobotPos;
        if (curRobot == null)
        {
            return;
        }
        if (!MachineParser.MachineDefInfos.ContainsKey(MachineDefID))
        {
            return;
        }
        MachineDef curDef = MachineParser.MachineDefInfos[MachineDefID];
        string bundlePath = Application.persistentDataPath + "/" + curDef.PrefabName + ".assetbundle";
        AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
        GameObject MachineObj = (GameObject)GameObject.Instantiate(bundle.mainAsset);
        // Unload(false) frees the bundle but keeps assets already loaded, so the instantiated
        // object stays intact.
        bundle.Unload(false);
        Helper.DestroyChildren(curRobot);
        Helper.Bind(curRobot.transform, MachineObj);
        MachineObj.GetComponent<CharacterStatus>().MachineIndex = Machineindex;
        // The collider is disabled on this instance so it doesn't receive clicks.
        MachineObj.GetComponent<BoxCollider>().enabled = false;
        // The shader value depends on whether a UI_Card component is present in the scene: 0.008
        // without one, 0.003 with one.
        if (GameObject.FindObjectOfType<UI_Card>() == null)
        {
            ChangeShaderValue(MachineObj,0.008F);
        }else
        {
            ChangeShaderValue(MachineObj,0.003F);
        }
    }
    /// <summary>
    /// Swaps whatever is under curEffectPos for a new instance of the card effect bundle.
    /// curEffectPos must not be null, since its children and transform are used unguarded.
    /// </summary>
    public static void AddCardEffect(GameObject curEffectPos)
    {
        Helper.DestroyChildren(curEffectPos);
        string barFile = Application.persistentDataPath + "/Effect_CardEffect_1.assetbundle";
        AssetBundle barBundle = AssetBundle.CreateFromFile(barFile);
        GameObject CardEffect = GameObject.Instantiate(barBundle.mainAsset) as GameObject;
        Helper.Bind(curEffectPos.transform, CardEffect);
        barBundle.Unload(false);
    }
    /// <summary>
    /// The text and callback are stored in static fields before instantiation, so they are already
    /// in place when the new UI object's scripts run during and after Instantiate.
    /// </summary>
    public static void UpdateConfirm(string txt, ConfirmFunc func)
    {
        ConfirmTxt = txt;
        CurConfirmFunc = func;
        GameObject ConfirmObj = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Confirm", typeof(GameObject)));
        // Removes the seven-character "(Clone)" suffix that Instantiate appends, so the object
        // carries the prefab's own name.
        ConfirmObj.name = ConfirmObj.name.Substring(0,ConfirmObj.name.Length-7);
    }
    /// <summary>
    /// Same flow as UpdateConfirm, but it spawns the "UI_Quit" prefab and shares the same
    /// ConfirmTxt and CurConfirmFunc fields.
    /// </summary>
    public static void UpdateQuitConfirm(string txt, ConfirmFunc func)
    {
        ConfirmTxt = txt;
        CurConfirmFunc = func;
        GameObject ConfirmObj = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Quit", typeof(GameObject)));
        ConfirmObj.name = ConfirmObj.name.Substring(0, ConfirmObj.name.Length - 7);
    }
    /// <summary>
    /// Returns true only when every one of slots 0–5 has a simulated Hp of zero or less. Any
    /// positive Hp makes it false.
    /// </summary>
    public static bool IsTestingPlayerLose()
    {
        bool curBool = true;
        for (int i = 0; i < 6;i++)
        {
            int CurHp = AttackPosList[i].GetComponent<SkipTestingData>().Hp;
            if(CurHp > 0)
            {
                curBool = false;
            }
        }
        if(curBool)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first position object in slots 6–11 whose simulated Hp is positive, not the
    /// robot on it. It returns null when all of those slots are at zero or below.
    /// </summary>
    public static GameObject FindCurAttacker()
    {
        for (int i = 6; i < 12; i++)
        {
            int CurHp = AttackPosList[i].GetComponent<SkipTestingData>().Hp;
            if(CurHp > 0)
            {
                return AttackPosList[i];
            }
        }
        return null;
    }
    public static void SetSettings(GameObject Obj, GameObject TextLabel)
    {
        if(Obj == null)
        {
            return;
        }
        if(TextLabel == null)
        {
            return;
        }
        bool Changebool = Obj.GetComponent<UIToggle>().value;
    }
    /// <summary>
    /// Ends FristAttacker's simulated round and records it in AllMachineListTest. It then chooses
    /// the next simulated attacker, or starts a new round.
    /// </summary>
    public static void FindNextAttackerInSkip(GameObject FristAttacker)
    {
        FristAttacker.GetComponent<SkipTestingData>().RoundEnd = true;
        AllMachineListTest.Add(FristAttacker);
        AttackPos = FristAttacker;
        if (IsNewTurnTest())
        {
            if (IsGoTestingBattle)
            {
                Attack_S = ChangeNextAttackTest(AttackPos);
            }else
            {
                // On a new turn outside IsGoTestingBattle, the round counter advances and Attack_S
                // is not reassigned, so the target search below uses the previous Attack_S.
                BattleRound++;
                ResetBattleRound();
            }
        }else
        {
            Attack_S = ChangeNextAttackTest(AttackPos);
        }
        if (Attack_S == null)
        {
            return;
        }
        Target_S = FindTargetObjTest(Attack_S);
    }
    /// <summary>
    /// Seeds simulated state for each slot in RandomPosList from the first BattleMonster entry.
    /// Each slot gets its own MachineData from GlobalFunc.GetMachine, with Hp and MaxHp from
    /// GetLife and Mp of 50. It then restarts the turn order and target from curAttacker.
    /// </summary>
    public static void SetRelifeMonster(List<int> RandomPosList,BattleMonster[] curBattleMonster,MachineDef curMachineDef,GameObject curAttacker)
    {
        for (int i = 0; i < RandomPosList.Count; i++)
        {
            MachineData curMachineData = GlobalFunc.GetMachine(curBattleMonster[0].MonsterID);
            int index = RandomPosList[i];
            GameObject curRobotPos = AttackPosList[index];
            curRobotPos.GetComponent<SkipTestingData>().curData = curMachineData;
            curRobotPos.GetComponent<SkipTestingData>().RoundEnd = false;
            curRobotPos.GetComponent<SkipTestingData>().IsMonster = true;
            curRobotPos.GetComponent<SkipTestingData>().Hp = curMachineData.GetLife(Robot.Hero.playerData.TeamManager);
            curRobotPos.GetComponent<SkipTestingData>().MaxHp = curMachineData.GetLife(Robot.Hero.playerData.TeamManager);
            curRobotPos.GetComponent<SkipTestingData>().Mp = 50;
        }
        FindNewTurnFirstAttackerTest(curAttacker);
        Target_S = FindTargetObjTest(curAttacker);
    }
    /// <summary>
    /// Spawns the next testing wave for TesingBattleID. It validates the battle and its first
    /// monster, chooses the spawn slots and, when not skipping, instantiates, binds and registers
    /// one monster per slot. It also sets up the simulated SkipTestingData and the round and wave
    /// labels.
    /// </summary>
    public static void LoadNextMonster()
    {
        // IsShuaGuai blocks re-entry. It is set below once the ID passes the type's base and is
        // cleared only on the spawn path, so an early return after setting it makes later calls
        // stop here.
        if(IsShuaGuai)
        {
            return;
        }
        if (TestingType == 1)
        {
            if (TesingBattleID > GlobalDefine.BattleTestingBeginID)
            {
                IsShuaGuai = true;
            }
        }
        else
        {
            if (TesingBattleID > 101000)
            {
                IsShuaGuai = true;
            }
        }
        if (TesingBattleID == 0)
        {
            return;
        }
        if (!BattleParser.BattleDefInfos.ContainsKey(TesingBattleID))
        {
            return;
        }
		BattleDef curBattleDefData = BattleParser.BattleDefInfos[TesingBattleID];
		BattleMonster[] curBattleMonster = curBattleDefData.BattleMonsterList;
        if (curBattleMonster[0].MonsterID == 0)
        {
            return;
        }
        if (!MachineParser.MachineDefInfos.ContainsKey(curBattleMonster[0].MonsterID))
        {
            return;
        }
        MachineDef curMachineDef = MachineParser.MachineDefInfos[curBattleMonster[0].MonsterID];
        List<int> RandomPosList = new List<int>();
        // TestRandomMonsterIndex -1, or an index past the end of TestRandomMonsterList, falls back
        // to a random slot set. Otherwise the stored preset is reused.
        if (TestRandomMonsterIndex == -1)
        {
            RandomPosList = GetRandomRelifeMonsterNum();
        }else if(TestRandomMonsterIndex < TestRandomMonsterList.Count)
        {
            RandomPosList = TestRandomMonsterList[TestRandomMonsterIndex];
        }else
        {
            RandomPosList = GetRandomRelifeMonsterNum();
        }
        // The wave size is recorded even when the upper-bound check below stops the spawn.
        TestRandomMonster = RandomPosList.Count;
        if (TestingType == 1)
        {
            if (TesingBattleID > 100119)
            {
                return;
            }
        }else
        {
            if (TesingBattleID > 101029)
            {
                return;
            }
        }
        if (!IsSkipBattle)
        {
            int round = GameGlobal.BattleRound;
            // No new wave is spawned once the round counter reaches 30.
            if (round >=30)
            {
                return;
            }
            GameObject Monster = null;
            List<GameObject> MonsterList = new List<GameObject>();
            string bundlePath = Application.persistentDataPath + "/" + curMachineDef.PrefabName + ".assetbundle";
            // The bundle is loaded once and instantiated per slot, then unloaded with false so the
            // instances keep their assets.
            AssetBundle bundle = AssetBundle.CreateFromFile(bundlePath);
            for (int i = 0;i < RandomPosList.Count;i++)
            {
                if(IsDownLoad)
                {
                    Monster = (GameObject)GameObject.Instantiate(bundle.mainAsset);
                }else
                {
                    Monster = (GameObject)GameObject.Instantiate(bundle.mainAsset);
                }
                MonsterList.Add(Monster);
            }
            bundle.Unload(false);
            IsShuaGuai = false;
			// Enemy slot references are cleared first so robots from the previous wave aren't
			// picked as targets in slots this wave doesn't fill.
			for (int i = 6; i < 12; i++)
			{
				AttackPosList[i].GetComponent<CameraPos>().MyObj = null;
			}
            for (int i = 0; i < MonsterList.Count; i++)
            {
                MonsterList[i].GetComponent<CharacterStatus>().MachineData = GlobalFunc.GetMachine(curBattleMonster[0].MonsterID);
                MonsterList[i].GetComponent<CharacterStatus>().MachineData._id = curBattleMonster[0].MonsterID;
                // MachineIndex is the monster's position in this wave's list, not its board slot.
                MonsterList[i].GetComponent<CharacterStatus>().MachineIndex = i;
                MonsterList[i].GetComponent<CharacterStatus>().EquipAllItem();
                MonsterList[i].GetComponent<CharacterStatus>().RoundEnd = false;
                MonsterList[i].GetComponent<Animator>().speed = BattleSpeed;
                GameObject curShadow = (GameObject)GameObject.Instantiate(Resources.Load(GameUIPath + "RoleShadow", typeof(GameObject)));
                Helper.Bind(MonsterList[i].transform, curShadow);
                MonsterList[i].GetComponent<CharacterStatus>().InitHUD();
                CalcSpeed curSpeed = new CalcSpeed();
                curSpeed.RobotSpeed = curMachineDef.Speed;
                curSpeed.RobotIndex = i;
                curSpeed.MachienID = curBattleMonster[0].MonsterID;
                // EnemySpeedList is appended to, not reset, so it grows across waves unless
                // cleared elsewhere.
                EnemySpeedList.Add(curMachineDef.Speed);
                MachineData curData = MonsterList[i].GetComponent<CharacterStatus>().MachineData;
                SetMachineHpAndDHp(MonsterList[i]);
                int MyHp = MonsterList[i].GetComponent<CharacterStatus>().HP;
                int pos = RandomPosList[i];
                // RandomPosList values (6–11 from the random generator) select the "RobotPos_N"
                // object. A missing one leaves that monster unbound.
                GameObject curPos = GameObject.Find("RobotPos_" + pos);
                if (curPos == null)
                {
                    continue;
                }
                Helper.DestroyChildren(curPos);
                Helper.Bind(curPos.transform, MonsterList[i]);
                MonsterList[i].name = "Robot_Guai";
                curPos.GetComponent<CameraPos>().MyObj = MonsterList[i];
                GameObject BarObj = (GameObject)GameObject.Instantiate(Resources.Load(GameUIPath + "HpBar", typeof(GameObject)));
                GameObject UI_Root = GameObject.Find("UI_Root");
                if (UI_Root != null)
                {
                    Helper.Bind(UI_Root.transform, BarObj);
                    BarObj.GetComponent<Hp_barContrl>().curMachine = MonsterList[i];
                    // Only the first wave's HP bars keep the command name visible.
                    if (!IsFirstMonster)
                    {
                        BarObj.GetComponent<Hp_barContrl>().Command_Name.SetActive(false);
                    }
                    // Registered bars are destroyed later by BattleWin or the exhibition end path.
                    curUictrl.HpBarList.Add(BarObj);
                }
                curPos.GetComponent<SkipTestingData>().curData = curData;
                curPos.GetComponent<SkipTestingData>().RoundEnd = false;
                curPos.GetComponent<SkipTestingData>().Hp = MyHp;
                curPos.GetComponent<SkipTestingData>().MaxHp = MyHp;
                curPos.GetComponent<SkipTestingData>().IsMonster = true;
                curPos.GetComponent<SkipTestingData>().Mp = 50;
            }
            // CurTotleIndex is the wave offset from the type's base ID. For example, with
            // TestingType not 1 and TesingBattleID 101005, it is 5, and the tip shows wave 6.
            int CurTotleIndex = 0;
            if (TestingType == 1)
            {
                CurTotleIndex = TesingBattleID - GlobalDefine.BattleTestingBeginID;
            }else
            {
                CurTotleIndex = TesingBattleID - 101000;
            }
            if(IsGoTestingBattle)
            {
                GameObject Label = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
                if(Label != null)
                {
                    Label.GetComponent<UILabel>().text = "波数:"+CurTotleIndex+"回合:"+ round+"/30";
                    GameObject BoShutip = GameObject.Find("BoShuTip");
                    if(BoShutip != null)
                    {
                        BoShutip.GetComponent<BoShuTip>().IsShow = true;
                        int TestRound = CurTotleIndex + 1;
                        // The first wave (TestRound 1) shows no tip text.
                        if(TestRound > 1)
                        {
                            BoShutip.GetComponent<UILabel>().text = "第"+TestRound+"波";
                        }
                    }
                }
            }else
            {
                GameObject Label = GameObject.FindObjectOfType<UiCtrl>().RoundCount;
                if(Label != null)
                {
                    Label.GetComponent<UILabel>().text = "回合:"+round+"/30";
                }   
            }
            IsFirstMonster = false;
            // The current attacker re-targets, since the old targets were removed from the slots
            // above.
            if (AttackObj != null)
            {
                TargetObj = FindTargetObj(AttackObj);
            }
        }
    }
    /// <summary>
    /// Returns distinct board slots from 6 to 11 for a new wave, using Random.Range with an
    /// exclusive upper bound. TestingType 1 yields 2–6 slots and the other types yield 1–3. The
    /// inner loop redraws until the number is not already in the list, so at most six distinct
    /// slots can be drawn.
    /// </summary>
    public static List<int> GetRandomRelifeMonsterNum()
    {
        List<int> curList = new List<int>();
        int MonsterNum = 0;
        if (TestingType == 1)
        {
            MonsterNum = UnityEngine.Random.Range(2, 7);
        }else
        {
            MonsterNum = UnityEngine.Random.Range(1, 4);
        }
        for (int i=0;i < MonsterNum; i++)
        {
            while (i < MonsterNum)
            {
                bool IsRepeat = false;
                int RandomNum = UnityEngine.Random.Range(6, 12);
                for(int j=0;j<curList.Count;j++)
                {
                    if(RandomNum == curList[j])
                    {
                        IsRepeat = true;
                    }
                }
                if(!IsRepeat)
                {
                    curList.Add(RandomNum);
                    break;
                }
            }
        }
        return curList;
    }
    /// <summary>
    /// Returns the FettersDef of every nonzero, known ID in the machine's FettersArray, whether or
    /// not it is active. It returns null, not an empty list, for null data or an empty array. The
    /// MachineDefID must be in MachineDefInfos, since the dictionary indexer throws otherwise.
    /// </summary>
    public static List<FettersDef> GetMachineFetter(MachineData curData)
    {
        List<FettersDef> curAppFetter = new List<FettersDef>();
        if (curData == null)
        {
            return null;
        }
        MachineDef curDef = MachineParser.MachineDefInfos[curData.MachineDefID];
        int[] FettersArr = curDef.FettersArray;
        if (FettersArr.Length ==0)
        {
            return null;
        }
        for (int i = 0; i < FettersArr.Length; i++)
        {
            if (FettersArr[i] == 0)
            {
                continue;
            }
            int fetterId = FettersArr[i];
            if (!FettersParser.FettersDefInfos.ContainsKey(fetterId))
            {
                continue;
            }
            FettersDef fetter = FettersParser.FettersDefInfos[fetterId];
            curAppFetter.Add(fetter);
        }
        return curAppFetter;
    }
    /// <summary>
    /// Like GetMachineFetter, but keeps only the fetters that MachineData.GetFetters returns for
    /// the current team at each array index. A null result skips that index.
    /// </summary>
    public static List<FettersDef> IsHaveFetter(MachineData curData)
    {
        List<FettersDef> curAppFetter =  new List<FettersDef>();
        if (curData == null)
        {
            return null;
        }
        MachineDef curDef = MachineParser.MachineDefInfos[curData.MachineDefID];
        int[] FettersArr = curDef.FettersArray;
        if (FettersArr.Length ==0)
        {
            return null;
        }
        for (int i = 0; i < FettersArr.Length; i++)
        {
            if (FettersArr[i] == 0)
            {
                continue;
            }
            int fetterId = FettersArr[i];
            if (!FettersParser.FettersDefInfos.ContainsKey(fetterId))
            {
                continue;
            }
            FettersDef fetter = curData.GetFetters(Robot.Hero.playerData.TeamManager, i);
            if (fetter != null)
            {
                curAppFetter.Add(fetter);
            }
        }
        return curAppFetter;
    }
	/// <summary>
	/// Writes 1 into consecutive DeadNum entries, starting at 0, for each dead robot in slots 0–5.
	/// For example, dead robots in slots 1 and 4 set DeadNum[0] and DeadNum[1]. Entries are never
	/// reset to 0 here, and empty slots are skipped.
	/// </summary>
	public static void DeadCount()
	{
		TeamData curTeamData = Robot.Hero.playerData.TeamManager.GetCurTeam();
        int DeadPos = 0;
        for (int i = 0; i < 6;i++)
        {
            if(AttackPosList[i].GetComponent<CameraPos>().MyObj == null)
            {
                continue;
            }
            if (AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
            {
                DeadNum[DeadPos] = 1;
                DeadPos++;
            }
        }
	}
    /// <summary>
    /// DeadCount runs first so the losses are recorded before the end state. HP bars are then
    /// destroyed, normal time scale is restored and the battle controls are hidden.
    /// </summary>
    public static void BattleWin()
    {
        DeadCount();
        IsFightWin = true;
        BattleRoundCount = 1;
        for(int i=0;i<curUictrl.HpBarList.Count;i++)
        {
            GameObject hpBar = curUictrl.HpBarList[i];
            if (hpBar != null)
            {
                GameObject.Destroy(hpBar);
            }
        }
        Time.timeScale = 1;
        GameObject.FindObjectOfType<UiCtrl>().SkipBtn.SetActive(false);
        GameObject.FindObjectOfType<UiCtrl>().ChangeSpeedBtn.SetActive(false);
        GameObject.FindObjectOfType<UiCtrl>().MagicUI.SetActive(false);
        GameObject.FindObjectOfType<UiCtrl>().RoundCount.SetActive(false);
        SetGameState("GameEnd");
        // The skip result is computed only after the state has switched to "GameEnd".
        if (IsSkipBattle)
        {
            SkipBattleResult();
        }
    }
}
