/*
 * Game state that plays the pre-battle effect once. It clears IsPlayBeforeBattle before looking
 * for a UiCtrl, so the effect is requested at most once per setting of the flag, even when no
 * UiCtrl is found.
 */
using UnityEngine;
using Common;     
using Robot;

public class WaitGameBeforeEffect : ClientState
{
    public WaitGameBeforeEffect()
    {
        Name = "WaitGameBeforeEffect";
    }

    public override State CreateInstance()
    {
        return new WaitGameBeforeEffect();
    }

    public override void OnUpdate(float elapsedTime)
    {
        if (GameGlobal.IsPlayBeforeBattle)
        {
            GameGlobal.IsPlayBeforeBattle = false;
            if (GameObject.FindObjectOfType<UiCtrl>())
            {
                GameObject.FindObjectOfType<UiCtrl>().PlayBeforeBattle();
            }
        }
    }
}
