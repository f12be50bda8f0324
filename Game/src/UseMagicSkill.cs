/*
 * Fires the queued magic-item skills in MagicIndexList order. For each index it looks up its
 * MagicData in MagicDict, finds a target for the item's owner, and runs DoSkill. It then swaps
 * that UI slot's gather effect for its explosion effect, disables the item's collider, plays the
 * matching fly image tween, and drops the entry from both collections. If an entry finds no
 * target, the state returns to SelectMyCtrl at once and the magic flags are left set. Otherwise it
 * clears IsUseMagicSkill and MagicSkillId and moves to UseMagicSkillTime, which sends control back
 * here while entries remain.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;     
using Robot;

public class UseMagicSkill : ClientState
{
    public UseMagicSkill()
    {
        Name = "UseMagicSkill";
    }
    public override State CreateInstance()
    {
        return new UseMagicSkill();
    }

    public override void OnUpdate(float elapsedTime)
    {
        //执行一次
        for(int i = 0;i<GameGlobal.MagicIndexList.Count;i++)
        {
            // Only index 0 is ever read. After each removal, i is stepped back so the loop keeps
            // draining the head of the list.
            if (GameGlobal.MagicDict.ContainsKey(GameGlobal.MagicIndexList[0]))
            {
                MagicData magicData = GameGlobal.MagicDict[GameGlobal.MagicIndexList[0]];
                GameObject targetObj = GameGlobal.FindTargetObj(magicData.UseMagicObj);
                if (targetObj == null)
                {
                    if (!GameGlobal.IsSkipBattle)
                    {
                        GameGlobal.SetGameState("SelectMyCtrl");
                    }
                    // With no target, the entry stays in the dictionary and the list and is tried
                    // again on the next pass; the turn goes on to SelectMyCtrl.
                    return;
                }
                GameGlobal.DoSkill(magicData.MagicSkillId, magicData.UseMagicObj, targetObj, false, true);
                List<GameObject> magicList = GameObject.FindObjectOfType<UiCtrl>().MagicList;
                if (magicList != null)
                {
                    // The same value indexes the UI MagicList and forms the FlyImage_ object name,
                    // so slot order and object names must match.
                    GameObject gatherEffect = Common.Helper.FindChild(magicList[GameGlobal.MagicIndexList[0]], "GatherEffect");
                    GameObject explosionEffect = Common.Helper.FindChild(magicList[GameGlobal.MagicIndexList[0]], "ExplosionEffect");
                    if (gatherEffect != null)
                    {
                        gatherEffect.SetActive(false);
                    }
                    if (explosionEffect != null)
                    {
                        explosionEffect.SetActive(true);
                    }
                }
                //爆炸后恢复磁场
                GameObject magicItem = magicData.UseMagicObj.GetComponent<CharacterStatus>().MagicItem;
                // The item's collider is turned off after the blast.
                magicItem.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("FlyImage_" + GameGlobal.MagicIndexList[0]).GetComponent<TweenColor>().Play();
                // Removal from the dictionary and the list happens together, so the two stay in
                // step.
                GameGlobal.MagicDict.Remove(GameGlobal.MagicIndexList[0]);
                GameGlobal.MagicIndexList.RemoveAt(0);
                i--;
            }     
        }
        GameGlobal.IsUseMagicSkill = false;
        GameGlobal.MagicSkillId = 0;
        if (!GameGlobal.IsSkipBattle)
        {
            GameGlobal.SetGameState("UseMagicSkillTime");
        }
    }
}
