/*
 * Game state that prepares each unit's turn, using only GameGlobal state. It first makes sure
 * there is an attacker, then checks for loss, win and test-battle end, finds a target and applies
 * buffs. Next it advances the attacker's magic item round counter, and finally hands over to
 * "SelectMyCtrlReady". Most early exits return without a state change, so the same checks run
 * again next frame. The exits for a dead or blocked attacker move to "TurnNextPlayer", but only
 * when the battle isn't skipped.
 */
using UnityEngine;
using Common;     
using Robot;

public class SelectMyCtrl : ClientState
{
    public SelectMyCtrl()
    {
        Name = "SelectMyCtrl";
    }

    public override State CreateInstance()
    {
        return new SelectMyCtrl();
    }

    public override void OnUpdate(float elapsedTime)
    {	
        // When there is no attacker, this frame only picks one, and the turn itself starts next
        // frame.
        if (GameGlobal.AttackObj == null)
        { 
            if (GameGlobal.AttackPos == null)
            {
                // Takes the first of the six player slots that holds a living unit. If none does,
                // AttackObj stays null and the search repeats next frame.
                for (int i = 0; i < 6; i++)
                {
                    GameObject myObj = GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj;
                    if (myObj == null) continue;
                    if (myObj.GetComponent<CharacterStatus>().IsDead()) continue;
                    GameGlobal.AttackObj = myObj;
                    break;
                }
            }
            else
            {
                // Once a slot has already acted, the next attacker is chosen starting from that
                // slot's name.
                GameGlobal.ChangeNextAttackObj(GameGlobal.AttackPos.name);
            }
            return;
        }
        //是否玩家全部死亡
        if (GameGlobal.IsPlayerAllDead())
        {
            // Loss is checked before win, so a frame where both sides are dead counts as a lost
            // battle.
            GameGlobal.BattleLose();
            return;
        }
        //是否敌人全部死亡
        if (GameGlobal.IsTargetAllDead() && !GameGlobal.IsGoTestingBattle)
        { 
            GameGlobal.BattleWin();
            return;
        }
        //回合结束 玩家胜利
        if (GameGlobal.IsGoTestingBattle)
        {
            // A test battle ends as a win when the round counter is exactly 30, or when the test
            // battle ID is above the bound for its TestingType (type 1 or any other type).
            int count = GameGlobal.BattleRound;
            if (GameGlobal.TestingType == 1)
            {
                if (GameGlobal.TesingBattleID > 100119 || count == 30)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.BattleWin();
                    return;
                }
            }
            else
            {
                if (GameGlobal.TesingBattleID > 101029 || count == 30)
                {
                    GameGlobal.ResetCameraPos();
                    GameGlobal.BattleWin();
                    return;
                }
            }
        }
        // The target is looked up again every turn. If none is found, a test battle loads the next
        // monster, and a normal battle simply retries on the next frame.
        GameGlobal.TargetObj = GameGlobal.FindTargetObj(GameGlobal.AttackObj);
        if (GameGlobal.TargetObj == null)
        {
            if (GameGlobal.IsGoTestingBattle)
            {
                GameGlobal.LoadNextMonster();
            }
            return;
        }
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDead())
        {
            if(!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }			
			return;
		}
        // A false result from ResetBuffState skips this unit's action for the turn.
        bool isNormalAttack = GameGlobal.ResetBuffState(GameGlobal.AttackObj);
        if (!isNormalAttack)
        {
            if (!GameGlobal.IsSkipBattle)
            {
                GameGlobal.SetGameState("TurnNextPlayer");
            }			
			return;
		}
		GameGlobal.AttackSkillID = 1;
        //自己全部死亡
        bool isPlayerAllDeath = true;
        // Checks the six player slots directly. If none holds a living unit, the turn stops here
        // without any state change.
        for (int i = 0; i < 6; i++)
        {
            if(GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj == null)
            {
                continue;
            }
            if (!GameGlobal.AttackPosList[i].GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().IsDead())
            {
                isPlayerAllDeath = false;
                break;
            }
        }
        if (isPlayerAllDeath)
        {
            return;
        }
        // Equipment slot 5 is the one read for the magic item. Its use counter only advances for
        // slots that are not AI-controlled.
        ItemData itemData = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[5];
        bool isAI = GameGlobal.AttackObj.transform.parent.GetComponent<CameraPos>().IsAI;
        if (itemData != null && !isAI)
        {
            GameObject magicItem = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MagicItem;
            //玩家是否装有磁场发生器
            if (ItemParser.ItemDefInfos.ContainsKey(itemData.DefId))
            {
                ItemDef itemDef = ItemParser.ItemDefInfos[itemData.DefId];
                // A SkillType item becomes usable again on the first turn it is found unusable.
                // The round types below wait for a number of turns instead.
                if (itemDef.magicItemTriggerType == MagicItemTriggerType.SkillType)//主动技能才有 回合
                {
                    if (!magicItem.GetComponent<MaigcFlayPath>().IsCanUse)
                    {
                        GameGlobal.MagicItemCanUse(magicItem);
                    }                   
                }
                else if(itemDef.magicItemTriggerType == MagicItemTriggerType.TwoRoundType)//两回合后方主动使用
                {
                    if (!magicItem.GetComponent<MaigcFlayPath>().IsCanUse)
                    {
                        // The counter goes up once per turn while the item is unusable. With two
                        // rounds it goes 0→1 on the first turn and 1→2 on the second, which
                        // re-enables the item and resets the counter to 0.
                        magicItem.GetComponent<MaigcFlayPath>().curRound++;
                        if(magicItem.GetComponent<MaigcFlayPath>().curRound==2)
                        {
                            GameGlobal.MagicItemCanUse(magicItem);
                            magicItem.GetComponent<MaigcFlayPath>().curRound = 0;
                        }
                    }                    
                }
                else if (itemDef.magicItemTriggerType == MagicItemTriggerType.ThreeRoundType)//三回合后方主动使用
                {
                    if (!magicItem.GetComponent<MaigcFlayPath>().IsCanUse)
                    {
                        magicItem.GetComponent<MaigcFlayPath>().curRound++;
                        // The three-round type works the same way, but re-enables the item on the
                        // third turn: 0→1→2→3.
                        if (magicItem.GetComponent<MaigcFlayPath>().curRound == 3)
                        {
                            GameGlobal.MagicItemCanUse(magicItem);
                            magicItem.GetComponent<MaigcFlayPath>().curRound = 0;
                        }
                    }
                }
            }                                 
        } 
        // IsAttackEnd is cleared so that WaitMyAttack will act for this new turn. Any defend state
        // left over from the unit's previous turn is dropped here.
        GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsAttackEnd = false;
        if (GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDefState)
        {
            GameGlobal.AttackObj.GetComponent<CharacterStatus>().IsDefState = false;        
        }       
        if (GameGlobal.AttackObj != null)
        {          
            GameObject gameObject = GameGlobal.AttackObj.transform.parent.gameObject;
            // AI units that have a weapon in equipment slot 0 always use that weapon.
            if (gameObject.GetComponent<CameraPos>().IsAI && GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0] != null)
            {
                GameGlobal.AttackObj.GetComponent<CharacterStatus>().WeaponSelect = GameGlobal.AttackObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[0];
            }
            // Unlike the early exits above, this switch happens even when the battle is skipped.
            GameGlobal.SetGameState("SelectMyCtrlReady");
        }
    }
}
