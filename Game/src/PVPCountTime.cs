/*
 * Shows elapsed PVP matching seconds, and each time the count reaches GameGlobal.PVPCountTime,
 * sends a battle-enter request and restarts the count; Stop disables Update and clears the label.
 */
using UnityEngine;

public class PVPCountTime : MonoBehaviour 
{
    public UILabel TimeTxt;
    private float Count;

    private void Start()
    {
        ResetTime();
    }
    public void ResetTime()
    {
        enabled = true;
        Count = 0;
    }

    public void Stop()
    {
        enabled = false;
        TimeTxt.text = string.Empty;
    }

    private void Update ()
    {
        // Shows whole seconds, truncated.
        TimeTxt.text = "已匹配计时:" + ((int)Count).ToString();
        Count += Time.deltaTime;

        if (Count >= GameGlobal.PVPCountTime)
        { 
            Robot.PK_BattleEnter_SYN send = new Robot.PK_BattleEnter_SYN();
            Global.Send(send, true);

            ResetTime();
        }
        
	}
}
