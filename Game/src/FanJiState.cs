/*
 * Battle state that plays the current target's Fanji animation and then moves to WaitMyAttack. The
 * hand is chosen by comparing the target's selected weapon with slot 12 of its machine's equipment
 * bag: a matching DefId plays LeftHandFanji, any other RightHandFanji.
 */
using Common;
using UnityEngine;

public class FanJiState : ClientState
{
    public FanJiState()
    {
        Name = "FanJiState";
    }

    public override Common.State CreateInstance()
    {
        return new FanJiState();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.AttackObj == null || GameGlobal.TargetObj == null)
        {
            return;
        }

        // Without a selected weapon the state keeps returning here each frame and never moves on.
        if (GameGlobal.TargetObj.GetComponent<CharacterStatus>().WeaponSelect == null)
        {
            return;
        }

        if (GameGlobal.TargetObj.GetComponent<CharacterStatus>().WeaponSelect.DefId ==
            GameGlobal.TargetObj.GetComponent<CharacterStatus>().MachineData.EquipBag.items[12].DefId)
        {
            GameGlobal.TargetObj.GetComponent<CharacterStatus>().SetAnimation("LeftHandFanji", true);
        }
        else
        {
            GameGlobal.TargetObj.GetComponent<CharacterStatus>().SetAnimation("RightHandFanji", true);
        }

        if (!GameGlobal.IsSkipBattle)
        {
            GameGlobal.SetGameState("WaitMyAttack");
        }
    }
}
