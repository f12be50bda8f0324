/*
 * Picks who acts in battle and fills the bag, sell and machine-shard panels. AttackPosList holds
 * twelve slots, read as indices 0–5 and 6–11. The live methods treat each slot as a position
 * object whose CameraPos.MyObj is the occupant, and they set the shared AttackObj and AttackPos.
 * The *Test methods instead treat each slot as the unit itself, carrying SkipTestingData, and set
 * Attack_S or return the result. The bag loaders page through pooled icon objects using shared
 * counters: curIndexx, curStartIndex, CurBagItemIndex, ShowBagItemNum and isCouldLoadMore. The
 * AddSome* methods must have grown those pools to ShowBagItemNum before a loader indexes into
 * them.
 */
using UnityEngine;
using System;
using Robot;
using Common;
using System.Collections.Generic;

public static partial class GameGlobal
{

    #region Skip OtherScene testData    

    /// <summary>
    /// Returns the first living occupant in the attacker's target order, or null if there is no
    /// attacker, the order is empty or every entry is empty or dead.
    /// </summary>
    public static GameObject FindTargetObj(GameObject Attacker)
    {
        if(Attacker == null)
        {
            return null;
        }
        // The attacker is the child of its position object. The position's CameraPos holds the
        // ordered list of target positions.
        GameObject curPos = Attacker.transform.parent.gameObject;
        // Each entry is a position object. The unit is read from its CameraPos.MyObj, and order in
        // the list is priority: index 0 is tried first.
        List<GameObject> TargetOrders = curPos.GetComponent<CameraPos>().TargetObjOrder;
        int i = 0;

        if (TargetOrders.Count == 0)
        {
            return null;
        }

        // Empty slots are skipped before IsDead is called, so the status lookup never runs on a
        // missing occupant.
        for (i = 0; i < TargetOrders.Count; i++)
        {
            var targetPos = TargetOrders[i];

            if (targetPos.GetComponent<CameraPos>().MyObj == null)
                continue;
            
            if (targetPos.GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
                continue;
            
            var tempObj = targetPos.GetComponent<CameraPos>().MyObj;
            return tempObj;
        }
        return null;
    }
  
    /// <summary>
    /// Test-mode counterpart of FindTargetObj. Here the attacker object itself carries CameraPos,
    /// and TargetObjOrder holds the target units directly. A target counts as alive while
    /// SkipTestingData.Hp is above 0.
    /// </summary>
    public static GameObject FindTargetObjTest(GameObject Attacker)
    {
        
        if (Attacker == null)
        {
            return null;
        }

        // Unlike FindTargetObj, this reads CameraPos from the attacker itself rather than from its
        // parent.
        List<GameObject> TargetOrders = Attacker.GetComponent<CameraPos>().TargetObjOrder;
        int i = 0;
        if (TargetOrders.Count == 0)
        {
            return null;
        }
        GameObject Target = null;
        for (i = 0; i < TargetOrders.Count; i++)
        {
            var targetPos = TargetOrders[i];
            if (targetPos == null )
            {
                continue;
            }
            // Hp of exactly 0 counts as defeated. For example, targets with Hp 0, −5 and 12 yield
            // the third.
            if (targetPos.GetComponent<SkipTestingData>().Hp <= 0)
            {
                continue;
            }
            Target = targetPos;           
            return Target;
        }
        return null;
    }

    /// <summary>
    /// Sets Attack_S to the first usable unit in one half of AttackPosList. If no slot qualifies,
    /// Attack_S keeps its previous value.
    /// </summary>
    public static void FindNewTurnFirstAttackerTest(GameObject curAttacker)
    {       
        // This is read before either branch, so curAttacker must be non-null and carry
        // SkipTestingData even when IsGoTestingBattle makes the flag irrelevant.
        bool isai = curAttacker.GetComponent<SkipTestingData>().IsMonster;

        // In a testing battle, only slots 0–5 are scanned, and units already marked RoundEnd are
        // passed over.
        if (IsGoTestingBattle)
        {
            for (int i = 0; i < 6; i++)
            {
                var AttObj1 = AttackPosList[i];
                if (AttObj1 == null)
                {
                    continue;
                }
                if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                {
                    continue;
                }
                if (AttObj1.GetComponent<SkipTestingData>().RoundEnd)
                {
                    continue;
                }
                Attack_S = AttObj1;
                break;
            }
        }           
        else
        {
            // Outside a testing battle, the side follows the current attacker: a monster leads to
            // slots 0–5, anything else to slots 6–11. RoundEnd is not checked on this path.
            if (isai)
            {
                for (int i = 0; i < 6; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    Attack_S = AttObj1;
                    break;
                }
            }
            else
            {
                for (int i = 6; i < 12; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    Attack_S = AttObj1;
                    break;
                }
            }
        }                       
    }


    /// <summary>
    /// Live version of the new-turn pick: it chooses the first living occupant of one half of
    /// AttackPosList and stores it in AttackObj. It does nothing when AttackObj is null, and it
    /// leaves AttackObj unchanged when no slot qualifies.
    /// </summary>
    public static void FindNewTurnFirstAttacker()
    {
        if (AttackObj == null)
        {
            return;
        }

        // The side is decided by the IsAI flag on the current attacker's position (its parent
        // object), not on the unit itself.
        GameObject curPos = AttackObj.transform.parent.gameObject;
        bool isai = curPos.GetComponent<CameraPos>().IsAI;
       
        if (isai == true)
        {
            for (int i = 0; i < 6; i++)
            {
                // Every AttackPosList entry in the scanned range must exist and carry CameraPos.
                // Only its MyObj may be empty. RoundEnd is not consulted here.
                GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (AttObj1 == null)
                {
                    continue;
                }
                if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }
                AttackObj = AttObj1;
                break;
            }
        }
        else
        {
            for (int i = 6; i < 12; i++)
            {
                GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (AttObj1 == null)
                {
                    continue;
                }
                if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }
                AttackObj = AttObj1;
                break;
            }
        }      
        
    }
    

    /// <summary>
    /// Sets AttackObj for the first action by comparing summed speeds. It returns without choosing
    /// anyone if either speed list is empty. The enemy-side branch and the random tie branch leave
    /// AttackObj unchanged if no slot qualifies.
    /// </summary>
    public static void FindFirstAttacker()
    {
        if (EnemySpeedList.Count == 0 || PlayerSpeedList.Count == 0)
        {
            return;
        }

        // Totals are plain sums. For example, enemy speeds [10, 20] give 30 and player speeds [15,
        // 12] give 27, so slots 6–11 are scanned.
        int Enemyspeed = 0;
        int Playerspeed = 0;
        // This is an index into the player's MachineDataList. The machine stored there gets
        // priority when slots 0–5 move first, and it gains 25 MP.
        int xiangong_0 = Robot.Hero.playerData.TeamManager.TeamDataList[0].FirstAttackerIndex;

        for (int i = 0; i < EnemySpeedList.Count; i++)
        {
            Enemyspeed += EnemySpeedList[i];
        }

        for (int i = 0; i < PlayerSpeedList.Count; i++)
        {
            Playerspeed += PlayerSpeedList[i];
        }

        if (Enemyspeed > Playerspeed)
        {
            for (int i = 6; i < 12; i++)
            {
                GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (AttObj1 == null)
                {
                    continue;
                }
                if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }
                AttackObj = AttObj1;
                break;
            }
        }
        else if (Playerspeed > Enemyspeed)
        {            
            for (int i = 0; i < 6; i++)
            {
                GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                if (AttObj1 == null)
                {
                    continue;
                }
                if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                {
                    continue;
                }
             
                // Each occupant's MachineData is looked up in the player's list with IndexOf, and
                // that index is compared with FirstAttackerIndex. A machine not in the list yields
                // −1 and never matches a valid index.
                var machineData = AttObj1.GetComponent<CharacterStatus>().MachineData;
                int index = Robot.Hero.playerData.MachineDataList.IndexOf(machineData);
                if (index == xiangong_0)
                {
                    AttackObj = AttObj1;
                    // Only the unit chosen by this index match gets the 25 MP. The fallback pick
                    // below gets none.
                    AttackObj.GetComponent<CharacterStatus>().MP += 25;
                    break;
                }
            }
            // This fallback runs only while AttackObj is still null, so it takes effect only if
            // AttackObj was cleared before this method was called. It picks the living unit whose
            // MachineDefID equals that of the player's first machine.
            if (AttackObj == null)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().MachineData.MachineDefID == Robot.Hero.playerData.MachineDataList[0].MachineDefID)
                    {
                        AttackObj = AttObj1;
                        break;
                    }
                }
            }
        }
        else if (Playerspeed == Enemyspeed)
        {            
            // Unity's integer Random.Range excludes the upper bound, so it yields 1–99. Values up
            // to 50 (50 of the 99 outcomes) hand the first move to slots 6–11.
            if (UnityEngine.Random.Range(1, 100) <= 50)
            {
                for (int i = 6; i < 12; i++)
                {
                    GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    AttackObj = AttObj1;
                    break;
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    var machineData = AttObj1.GetComponent<CharacterStatus>().MachineData;
                    int index = Robot.Hero.playerData.MachineDataList.IndexOf(machineData);
                    if (index == xiangong_0)
                    {
                        AttackObj = AttObj1;
                        AttackObj.GetComponent<CharacterStatus>().MP += 25;
                        break;
                    }
                }
                if (AttackObj == null)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        GameObject AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                        if (AttObj1 == null)
                        {
                            continue;
                        }
                        if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                        {
                            continue;
                        }
                        if (AttObj1.GetComponent<CharacterStatus>().MachineData.MachineDefID == Robot.Hero.playerData.MachineDataList[0].MachineDefID)
                        {
                            AttackObj = AttObj1;
                            break;
                        }
                        
                    }
                }
            }
        }

        #region support vs other player 

        // Player-versus-player only: shows both team panels and writes each side's summed speed
        // into the found labels. Each label is updated only when its objects are present in the
        // scene.
        if (IsVsOtherPlayer == true)
        {
            GameObject.FindObjectOfType<UiCtrl>().MyTeam.SetActive(true);
            GameObject.FindObjectOfType<UiCtrl>().OtherTeam.SetActive(true);
            GameObject MyTeamXianGong = UnityEngine.GameObject.Find("MyTeamSpeed");
            GameObject OtherTeamXianGong = UnityEngine.GameObject.Find("OtherTeamSpeed");
            GameObject FirstAttackTeam = UnityEngine.GameObject.Find("XianGong_0");
            GameObject SecondAttackTeam = UnityEngine.GameObject.Find("XianGong_1");
            // The comparison is >=, so a tie always marks the XianGong_0 label, even though the
            // tie branch above picks the side at random.
            if (Playerspeed>=Enemyspeed)
            {                
                if (MyTeamXianGong != null&& FirstAttackTeam!=null)
                {
                    FirstAttackTeam.GetComponent<UILabel>().text = "先手";
                    MyTeamXianGong.GetComponent<UILabel>().text = "先攻:"+ Playerspeed.ToString();
                }
                if (OtherTeamXianGong != null)
                {
                    OtherTeamXianGong.GetComponent<UILabel>().text = "先攻:" + Enemyspeed.ToString();

                }

            }
            else
            {                
                if (MyTeamXianGong != null && SecondAttackTeam != null)
                {
                    SecondAttackTeam.GetComponent<UILabel>().text = "先手";
                    MyTeamXianGong.GetComponent<UILabel>().text = "先攻:" + Playerspeed.ToString();

                }
                if (OtherTeamXianGong != null)
                {
                    OtherTeamXianGong.GetComponent<UILabel>().text = "先攻:" + Enemyspeed.ToString();

                }
            }
        }

        #endregion
    }   
    

    /// <summary>
    /// 找到下一个可攻击  
    /// 用在一回合没结束时 使用
    /// </summary>
    public static GameObject ChangeNextAttackTest(GameObject curPos)
    {
        // Test-mode lookup of the next actor within a round, switching sides on each step.
        // Position names 0–5 search slots 6–11, and names 6–11 search slots 0–5. The result starts
        // as curPos so that a failed search can be detected by comparing names afterwards.
        GameObject NextPerson = curPos;
        // An empty name returns null. Any other name not matched below falls to the default case
        // and goes straight to the same-side fallback.
        if (curPos.name == string.Empty)
        {
            return null;
        }
        switch (curPos.name)
        {
            case "RobotPos_0":
            case "RobotPos_1":
            case "RobotPos_2":
            case "RobotPos_3":
            case "RobotPos_4":
            case "RobotPos_5":
                for (int i = 6; i < 12; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().RoundEnd)
                    {
                        continue;
                    }
                    NextPerson = AttObj1;
                    break;
                }
                break;
            case "RobotPos_6":
            case "RobotPos_7":
            case "RobotPos_8":
            case "RobotPos_9":
            case "RobotPos_10":
            case "RobotPos_11":
                for (int i = 0; i < 6; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().RoundEnd)
                    {
                        continue;
                    }
                    NextPerson = AttObj1;
                    break;
                }

                break;
            default:

                break;
        }
        // Equal names mean the other side had no living unit without RoundEnd. The search then
        // stays on curPos's own side: a non-monster scans 0–5, a monster scans 6–11. If that also
        // fails, curPos itself is returned.
        if (NextPerson.name == curPos.name)
        {
            if (!NextPerson.GetComponent<SkipTestingData>().IsMonster)
            {
                for (int i = 0; i < 6; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().RoundEnd)
                    {
                        continue;
                    }
                    NextPerson = AttObj1;
                    break;
                }
            }
            else
            {
                for (int i = 6; i < 12; i++)
                {
                    var AttObj1 = AttackPosList[i];
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().Hp <= 0)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<SkipTestingData>().RoundEnd)
                    {
                        continue;
                    }
                    NextPerson = AttObj1;
                    break;
                }
            }
        }
        return NextPerson;
    }

    /// <summary>
    /// 找到下一个可攻击对象
    /// </summary>
    public static void ChangeNextAttackObj(string curPos)
    {
      
        // Live counterpart of ChangeNextAttackTest, taking a position name. A successful
        // other-side search sets both AttackObj and AttackPos. The same-side fallback sets only
        // AttackObj and leaves AttackPos on the previous position.
        if (curPos == string.Empty)
        {
            return;
        }
        switch (curPos)
        {
            case "RobotPos_0":
            case "RobotPos_1":
            case "RobotPos_2":
            case "RobotPos_3":
            case "RobotPos_4":
            case "RobotPos_5":
                for (int i = 6; i < 12; i++)
                {
                    var AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().RoundEnd)
                    {
                        continue;
                    }
                    AttackObj = AttObj1;
                    AttackPos = AttackObj.transform.parent.gameObject;
                    break;
                }
                break;
            case "RobotPos_6":
            case "RobotPos_7":
            case "RobotPos_8":
            case "RobotPos_9":
            case "RobotPos_10":
            case "RobotPos_11":
                for (int i = 0; i < 6; i++)
                {
                    var AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead() )
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().RoundEnd)
                    {
                        continue;
                    }
                    AttackObj = AttObj1;
                    AttackPos = AttackObj.transform.parent.gameObject;
                    break;
                }

                break;
            default:

                break;
        }
        // The fallback triggers only when AttackPos still has the name that was passed in, so
        // AttackPos must be non-null on entry. Its IsAI flag picks the side: false scans 0–5, true
        // scans 6–11.
        if (AttackPos.name == curPos)
        {
            if (!AttackPos.GetComponent<CameraPos>().IsAI)
            {
                for (int i = 0; i < 6; i++)
                {
                    var AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().RoundEnd)
                    {
                        continue;
                    }
                    AttackObj = AttObj1;
                    break;
                }
            }
            else
            {
                for (int i = 6; i < 12; i++)
                {
                    var AttObj1 = AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (AttObj1 == null)
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().IsDead())
                    {
                        continue;
                    }
                    if (AttObj1.GetComponent<CharacterStatus>().RoundEnd)
                    {
                        continue;
                    }
                    AttackObj = AttObj1;
                    break;
                }
            }
        }
        return;
    }

    
    
    #endregion

    #region Team UI Display
    /// <summary>
    /// 获取小编队机甲 
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static bool IsHaveSmallParten(int pos)
    {
        // Reports whether any entry in team 1's position list uses the given slot number. The loop
        // keeps going after a match, but the result stays true. An empty list gives false.
        bool eps = false;
        int Count = Robot.Hero.playerData.TeamManager.TeamDataList[1].TeamPosList.Count;
        for (int i = 0; i < Count; i++)
        {
            var p = Robot.Hero.playerData.TeamManager.TeamDataList[1].TeamPosList[i].pos;
            if (pos == p)
            {
                eps = true;
            }
        }
        return eps;
    }
    #endregion

    /// <summary>
    /// 加载背包中可以出售的物品  暂时无上限  =200
    /// </summary>
    /// <param name="isReset"></param>
    public static void LoadCouldSellItem(bool isReset = false)
    {
        // Rebuilds the sellable view of the bag. Nothing happens unless both the BagView scroll
        // panel and the BagOffset_1 grid exist in the scene.
        GameObject Dragpanel2 = GameObject.Find("BagView");
        if (Dragpanel2 == null)
        {
            return;
        }

        GameObject BagItemGrid = GameObject.Find("BagOffset_1");
        if (BagItemGrid == null)
        {
            return;
        }

        
        // This is cleared here and set again only when the visible slots run out, so it always
        // describes the current fill.
        isCouldLoadMore = false;

        // Both collections are rebuilt from scratch on every call, so the previous contents never
        // carry over.
        ItemDefIDToNum.Clear();
        SellItemDataList.Clear();
        foreach (ItemData item in Robot.Hero.playerData.InventoryBag.items)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(item.DefId))
            {
                continue;
            }
            var itemdef = ItemParser.ItemDefInfos[item.DefId];
            //叠加的物品显示在背包里可出售还是可使用
            if (itemdef.itemType == ItemType.OtherItem)
            {
                if (!ItemDefIDToNum.ContainsKey(item.DefId))
                {
                    ItemDefIDToNum.Add(item.DefId, item.CurStack);                    
                }
                else
                {
                    ItemDefIDToNum[item.DefId] += item.CurStack;
                }                
            }
            else
            {
                SellItemDataList.Add(item);
            }
        }


        //碎片
        foreach (ItemData item in Robot.Hero.playerData.InventoryBag_PieceItem.items)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(item.DefId))
            {
                continue;
            }
            var itemdef = ItemParser.ItemDefInfos[item.DefId];
            //叠加的物品显示在背包里可出售还是可使用
            if (itemdef.itemType == ItemType.MachineCore || itemdef.itemType == ItemType.MachineBody)
            {
                continue;
            }
            {
                if (!ItemDefIDToNum.ContainsKey(item.DefId))
                {
                    ItemDefIDToNum.Add(item.DefId, item.CurStack);
                }
                else
                {
                    ItemDefIDToNum[item.DefId] += item.CurStack;
                }
            }
        }


        // The paging start is computed from the combined number of entries: merged defs plus
        // individually listed items.
        UpdatecurStartIndex(ItemDefIDToNum.Keys.Count + SellItemDataList.Count);

        // Merged entries are laid out before the individual items. curIndexx and CurBagItemIndex
        // carry across both loops, so skipping and slot filling treat the two groups as one
        // sequence. For example, with curIndexx at 0, curStartIndex 10 and four merged entries,
        // all four are skipped, then six individual items, and drawing starts at the seventh.
        foreach (var key in ItemDefIDToNum.Keys)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(key))
                continue;
            if (curIndexx < curStartIndex)
            {
                ++curIndexx;
                continue;
            }

            if (CurBagItemIndex >= ShowBagItemNum)
            {
                isCouldLoadMore = true;
                break;
            }
            // BagItems must hold at least ShowBagItemNum icons, since slots are taken by
            // CurBagItemIndex up to that limit.
            GameObject itemIcon = BagItems[CurBagItemIndex];
            itemIcon.SetActive(true);
            CurBagItemIndex++;
            // A merged icon carries no ItemData, only the def ID. Individual items below set
            // curSellItemData instead.
            itemIcon.GetComponent<BagItem>().curSellItemData = null;
            itemIcon.GetComponent<BagItem>().curComposeDef = null;
            itemIcon.GetComponent<BagItem>().MachineIndex = -1;
            itemIcon.GetComponent<BagItem>().Itemdefid = key;
            itemIcon.GetComponent<BagItem>().ItemIndex = -1;
            itemIcon.GetComponent<BagItem>().UpdateSellItem();

        }

        foreach (ItemData item in SellItemDataList)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(item.DefId))
                continue;
            if (curIndexx < curStartIndex)
            {
                ++curIndexx;
                continue;
            }

            if (CurBagItemIndex >= ShowBagItemNum)
            {
                isCouldLoadMore = true;
                break;
            }
            GameObject itemIcon = BagItems[CurBagItemIndex];
            itemIcon.SetActive(true);
            CurBagItemIndex++;
            itemIcon.GetComponent<BagItem>().curSellItemData = item;
            itemIcon.GetComponent<BagItem>().curComposeDef = null;
            itemIcon.GetComponent<BagItem>().MachineIndex = -1;
            itemIcon.GetComponent<BagItem>().Itemdefid = item.DefId;
            itemIcon.GetComponent<BagItem>().ItemIndex = -1;
            itemIcon.GetComponent<BagItem>().UpdateSellItem();
        }

        

        UI_Bag ui_bag = GameObject.FindObjectOfType<UI_Bag>();
        // Both paging arrows are hidden here. Unlike LoadMachineShardItem, this method does not
        // re-enable them.
        ui_bag.LoadMoreObj.SetActive(false);
        ui_bag.LoadLessObj.SetActive(false);
        if (isReset == true)
        {
            // The scroll view is moved back to its start only when the caller asks for it, so
            // paging can keep the current scroll offset.
            Dragpanel2.GetComponent<UIScrollView>().ResetPosition();
        }

        BagItemGrid.GetComponent<UIGrid>().repositionNow = true;
        DoSomethingAffterLoadMore();
        ResetList(Dragpanel2, BagItemGrid);
        UI_Bag ui_Bag = UnityEngine.Object.FindObjectOfType<UI_Bag>();
        // The counter shows how many ItemData entries the main bag holds, not summed stacks, and
        // it ignores the piece bag.
        ui_Bag.CurrBagItemNum.text =  Robot.Hero.playerData.InventoryBag.items.Count + "/200";

    }

    /// <param name="isReset"></param>
    public static void LoadCouldSellMachinePiece(bool isReset = false)
    {
        // Needs both the MachineBagItems panel and the MachineBagGrid grid. If either is missing,
        // it returns before touching any shared state.
        GameObject Dragpanel2 = GameObject.Find("MachineBagItems");
        if (Dragpanel2 == null)
        {
            return;
        }
        GameObject BagItemGrid = GameObject.Find("MachineBagGrid");
        if (BagItemGrid == null)
        {
            return;
        }

        // After clearing the load-more flag, it only fetches the merge-piece compose list and
        // changes nothing else.
        isCouldLoadMore = false;
        List<ComposeDef> composeItems = ComposeParser.GetComposeByItemType(ComposeType.MergePiece, ItemType.OtherItem, true);              
    } 
    

    #region sell items

    //出售多少个 选中的物品
    public static void SellSelectItems()
    {
        // Builds one sell command from the pooled SellItem rows and sends it. Rows whose selected
        // count is 0 are skipped, and the player is reminded if nothing would be sold.
        if (SelectSellItems.Count == 0)
        {
            Remind("没有要出售的物品");
            return;
        }
        PK_ItemSell_CMD cmd = new PK_ItemSell_CMD();
        foreach (var item in SelectSellItems)
        {
            SellItem sellItem = item.GetComponent<SellItem>();
            if (sellItem.curSelectItemNum == 0)
            {
                continue;
            }
            var ioda = new ItemArrayDef();
            ioda.ItemID = sellItem.ItemDefID;
            ioda.ItemNum = sellItem.curSelectItemNum;
            cmd.ItemSellList.Add(ioda);
            // Each def ID in the request is recorded in CurRemoveItemDefIDs before sending. This
            // list is appended to, not cleared, by this method.
            CurRemoveItemDefIDs.Add(sellItem.ItemDefID);
        }
       
        // A second check is needed because the list can be non-empty while every row has a count
        // of 0.
        if (cmd.ItemSellList.Count == 0)
        {
            Remind("没有要出售的物品");
            return;            
        }

        // Sending happens only after at least one non-zero entry has been added.
        Global.Send(cmd, true);       
    }

    /// <summary>
    /// Grows the MachinePieceItems pool up to ShowBagItemNum with inactive UI_MachineItem instances
    /// under MachineBagGrid. For example, a pool of 12 with ShowBagItemNum 20 gets 8 new items. A
    /// pool already at or above the limit gets none.
    /// </summary>
    public static void AddSomeMachinePieceItem()
    {
        GameObject Dragpanel2 = null;
        GameObject BagItemGrid = null;
        GameObject mDragpanel2 = GameObject.Find("MachineBagItems");
        if (mDragpanel2 != null)
        {
            Dragpanel2 = mDragpanel2;
        }
        if (Dragpanel2 == null)
        {
            return;
        }

        GameObject mBagItemGrid = GameObject.Find("MachineBagGrid");
        if (mBagItemGrid != null)
        {
            BagItemGrid = mBagItemGrid;
        }
        if (BagItemGrid == null)
        {
            return;
        }

      
        for (int i = MachinePieceItems.Count; i < ShowBagItemNum; i++)
        {
            var item = UnityEngine.Object.Instantiate(Resources.Load(GameUIPath + "UI_MachineItem", typeof(GameObject))) as GameObject;
            // Instances start inactive, and a loader activates them only when it assigns data to
            // their slot.
            Helper.Bind(BagItemGrid.transform, item);
            item.SetActive(false);
            MachinePieceItems.Add(item);

        }
        BagItemGrid.GetComponent<UIGrid>().repositionNow = true;
        
    }
    /// <summary>
    /// Grows the SelectSellItems pool up to ShowBagItemNum with inactive SellItem rows parented
    /// under the SellOffset_1 grid.
    /// </summary>
    public static void AddSomeSellItemInBag()
    {
        GameObject Dragpanel2 = GameObject.Find("SellView");
        if (Dragpanel2 == null)
        {
            return;
        }

        GameObject BagItemGrid = GameObject.Find("SellOffset_1");
        if (BagItemGrid == null)
        {
            return;
        }


        for (int i = SelectSellItems.Count; i < ShowBagItemNum; i++)
        {
            var item = UnityEngine.Object.Instantiate(Resources.Load(GameUIPath + "SellItem", typeof(GameObject))) as GameObject;
            Helper.Bind(BagItemGrid.transform, item);
            item.SetActive(false);
            SelectSellItems.Add(item);

        }
        BagItemGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Fills the same SelectSellItems pool as AddSomeSellItemInBag, but parents the rows under
    /// MachineBagGrid. Whichever of the two runs first decides where the shared rows live; the
    /// other then adds nothing once the pool is full.
    /// </summary>
    public static void AddSomeSellItem()
    {
        GameObject Dragpanel2 = null;
        GameObject BagItemGrid = null;
        GameObject mDragpanel2 = GameObject.Find("MachineBagItems");
        if(mDragpanel2 != null)
        {
            Dragpanel2 = mDragpanel2;
        }
        if (Dragpanel2 == null)
        {
            return;
        }

        GameObject mBagItemGrid = GameObject.Find("MachineBagGrid");
        if(mBagItemGrid != null)
        {
            BagItemGrid = mBagItemGrid;
        }
        if (BagItemGrid == null)
        {
            return;
        }

        for (int i = SelectSellItems.Count; i < ShowBagItemNum; i++)
        {
            var item = UnityEngine.Object.Instantiate(Resources.Load(GameUIPath + "SellItem", typeof(GameObject))) as GameObject;
            Helper.Bind(BagItemGrid.transform, item);
            item.SetActive(false);
            SelectSellItems.Add(item);

        }
        BagItemGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion
    #region Add Machine Shard
    /// <param name="isReset"></param>
    public static void LoadMachineShardItem(bool isReset = false)
    {
        // Fills the machine-shard panel from the merge-piece compose list and sets up its paging
        // arrows. Nothing happens unless both MachineBagItems and MachineBagGrid exist.
        GameObject Dragpanel2 = GameObject.Find("MachineBagItems");
        if (Dragpanel2 == null)
        {
            return;
        }

        GameObject BagItemGrid = GameObject.Find("MachineBagGrid");
        if (BagItemGrid == null)
        {
            return;
        }

        isCouldLoadMore = false;

        UI_MachineBag uibag = GameObject.FindObjectOfType<UI_MachineBag>();      
        uibag.Role.SetActive(true);
        uibag.Recuit.SetActive(true);
        uibag.ClassBtn.SetActive(false);
       
        List<ComposeDef> composeItems = ComposeParser.GetComposeByItemType(ComposeType.MergePiece, ItemType.OtherItem, true);
       
        // Entries are sorted before paging, so page boundaries follow the sorted order.
        composeItems = SortComposeDef(composeItems);

        // CurrPictureMachineDefs receives every resolvable def up to and including the first one
        // that found no free slot. Defs after that break are not added.
        CurrPictureMachineDefs.Clear();
        UpdatecurStartIndex(composeItems.Count);

        for (int i = 0; i < composeItems.Count; i++)
        {
            // Compose entries whose finished machine is unknown are skipped before they count
            // toward curIndexx. The total passed to UpdatecurStartIndex still includes them.
            if (!MachineParser.MachineDefInfos.ContainsKey(composeItems[i].ComposeFinishID))
                continue;
            
            var machDef = MachineParser.MachineDefInfos[composeItems[i].ComposeFinishID];
            CurrPictureMachineDefs.Add(machDef);

            if (curIndexx < curStartIndex)
            {
                ++curIndexx;
                continue;
            }

            if (CurBagItemIndex >= ShowBagItemNum)
            {
                isCouldLoadMore = true;
                break;
            }
            GameObject itemIcon = MachinePieceItems[CurBagItemIndex];
            itemIcon.SetActive(true);
            CurBagItemIndex++;
            itemIcon.GetComponent<MachineItem_Bag>().MachineIndex = -1;
            itemIcon.GetComponent<MachineItem_Bag>().MachineDefID = composeItems[i].ComposeFinishID;
            itemIcon.GetComponent<MachineItem_Bag>().mComposeDef = composeItems[i];
            itemIcon.GetComponent<MachineItem_Bag>().UpdateItem();           
        }

        BagItemGrid.GetComponent<UIGrid>().repositionNow = true;
        uibag.LoadMoreItemIcon.SetActive(false);
        uibag.LoadLessItemIcon.SetActive(false);
        if (isReset == true)
        {
            Dragpanel2.GetComponent<UIScrollView>().ResetPosition();
        }
        // The load-more arrow is anchored to slot showMachinePieceNum − 1. That value must be at
        // least 1 and within MachinePieceItems.
        if (isCouldLoadMore == true)
        {
            uibag.LoadMoreItemIcon.SetActive(true);
            uibag.LoadMoreItemIcon.GetComponent<LoadMoreItem>().Target = MachinePieceItems[showMachinePieceNum - 1].GetComponent<MachineItem_Bag>().LoadMoreObj;          
        }
        // Any page after the first shows the load-less arrow, anchored to slot 0.
        if (curStartIndex != 0)
        {
            uibag.LoadLessItemIcon.SetActive(true);
            uibag.LoadLessItemIcon.GetComponent<LoadMoreItem>().Target = MachinePieceItems[0].GetComponent<MachineItem_Bag>().LoadLessObj;            
        }

        ShowMachineBagBtnDian();
        DoSomethingAffterLoadMorePiece();
        // The final false argument is passed through to ResetList. It is the only call in this
        // file that supplies it.
        ResetList(Dragpanel2, BagItemGrid, false);
    }
#endregion
    /// <summary>
    /// Switches the team editor to panel 4 and shows a head icon and name for each team-0 member
    /// whose slot number is 0–5. The panel's own OpenSmallPartenUI is called after the icons are
    /// set.
    /// </summary>
    public static void OpenSmallPartenUI()
    {
        
        UI_TeamEdit teamUI = GameObject.FindObjectOfType<UI_TeamEdit>();
        teamUI.UI_TeamEdit_4.SetActive(true);
        teamUI.UI_TeamEdit_1.SetActive(false);

        int Count = Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList.Count;
        // All six heads are hidden first, so slots without a valid member stay hidden.
        // SmallerHeadList must hold at least six entries.
        for (int i = 0; i < 6; i++)
        {
            teamUI.SmallerHeadList[i].SetActive(false);
        }

        for (int i = 0; i < Count; i++)
        {
            
            // MachineIndex is used directly as an index into the player's MachineDataList.
            MachineData mi = Robot.Hero.playerData.MachineDataList[Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].MachineIndex];
            if (!MachineParser.MachineDefInfos.ContainsKey(mi.MachineDefID))
            {
                continue;
            }
            MachineDef mDef = MachineParser.MachineDefInfos[mi.MachineDefID];
            int pos = Robot.Hero.playerData.TeamManager.TeamDataList[0].TeamPosList[i].pos;
            if (pos < 0 || pos > 5)
            {
                continue;
            }
            teamUI.SmallerHeadList[pos].SetActive(true);
            // The image and label objects are found by name with the slot number as a suffix. For
            // slot 2, the names are HeadImg_2 and CommandName_2.
            SetItemIcon(GameObject.Find("HeadImg_" + pos), mDef.ImageName);
            GameObject.Find("CommandName_" + pos).GetComponent<UILabel>().text = mi.GetName();
        }

        UnityEngine.GameObject.FindObjectOfType<UI_TeamEdit>().OpenSmallPartenUI();
    }


    /// <summary>
    /// True only when the selected machine's slot curEquipPos is empty and the main bag holds at
    /// least one item for that slot. An out-of-range SelectMachineIndex, an occupied slot or an
    /// unknown machine def gives false.
    /// </summary>
    public static bool IsHaveCurItemType(Robot.EquipPos curEquipPos)
    {
        if (SelectMachineIndex < 0 || SelectMachineIndex >= Robot.Hero.playerData.MachineDataList.Count)
            return false;

        MachineData machineData = Robot.Hero.playerData.MachineDataList[SelectMachineIndex];
        Robot.ItemData weaponItem = machineData.EquipBag.items[(int)curEquipPos];
        if (weaponItem != null)
            return false;

        if (!MachineParser.MachineDefInfos.ContainsKey(machineData.MachineDefID))
            return false;
        MachineDef machineDef = MachineParser.MachineDefInfos[machineData.MachineDefID];

        List<ItemData> tempItems = new List<ItemData>();
        foreach (ItemData item in Robot.Hero.playerData.InventoryBag.items)
        {
            if (!ItemParser.ItemDefInfos.ContainsKey(item.DefId))
                continue;
            var itemdef = ItemParser.ItemDefInfos[item.DefId];
            if (itemdef.EquipPos != curEquipPos)
                continue;

            // Weapons also have to match the machine's weaponType. Other slot types only need the
            // EquipPos to match.
            if (itemdef.EquipPos == Robot.EquipPos.Weapon && itemdef.weaponType != machineDef.weaponType)
                continue;

            tempItems.Add(item);
        }
        if (tempItems.Count == 0)
            return false;
        return true;
    }
    
    /// <summary>
    /// Opens an item info popup. It returns if neither the item def nor the machine def is known,
    /// so one valid ID is enough.
    /// </summary>
    public static void LoadItemInfo(int defid, int machinedefid, int InfoType =1)
    {
        if (!ItemParser.ItemDefInfos.ContainsKey(defid) && !MachineParser.MachineDefInfos.ContainsKey(machinedefid))
            return;
        GameObject mAnchor = GameObject.Find("UI_Anchor_Center");
        GameObject chat = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GameUIPath + "UI_ItemInfo", typeof(GameObject)));
        // Unity appends "(Clone)", seven characters, to instantiated objects. Removing it restores
        // the prefab's plain name, which name lookups can find.
        chat.gameObject.name = chat.gameObject.name.Substring(0, chat.gameObject.name.Length - 7);
        Common.Helper.Bind(mAnchor.transform, chat);
        // Both IDs are assigned before UpdateInfo, which runs last and receives InfoType (default
        // 1).
        chat.GetComponent<UI_ItemInfo>().ItemDefID = defid;
        chat.GetComponent<UI_ItemInfo>().MachineDefID = machinedefid;
        chat.GetComponent<UI_ItemInfo>().UpdateInfo(InfoType);
    }
    /// <summary>
    /// Removes the UI_Send object if present and does nothing otherwise. Unity's Destroy takes
    /// effect at the end of the current frame, not immediately.
    /// </summary>
    public static void DestorySendingUI()
    {
        GameObject mobj = GameObject.Find("UI_Send");
        if (mobj == null)
        {
            return;
        }
        UnityEngine.Object.Destroy(mobj);

    }
}
