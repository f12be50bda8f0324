/*
 * After a fight ends, waits CountDown seconds, then runs the all-targets-dead check and clears the
 * flag so it fires once.
 */
using UnityEngine;

public class OpenWinOrLoseUITime : MonoBehaviour {

    public float CountDown = 10;

	// Update is called once per frame
	void Update () 
    {
        if (GameGlobal.FightOver == false)
        {
            return;
        }

        CountDown -= Time.deltaTime;

        if (CountDown <= 0)
        {
            GameGlobal.IsTargetAllDead();

            GameGlobal.FightOver = false;
        }
	}
}
