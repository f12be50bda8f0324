/*
 * Hides the eat button on Awake and asks the server whether eating is allowed each time it is
 * enabled. EatPeach sets GameGlobal.isEatPeach before sending the eat command.
 */
using UnityEngine;
using Robot;

public class Activity_2 : MonoBehaviour 
{
    public GameObject EatBtn;
    public GameObject TimeBg;

    void Awake()
    {
        EatBtn.SetActive(false);
        TimeBg.SetActive(true);
    }

    private void OnEnable()
    {
        Common.PK_CanEatPeach_CMD cmd = new Common.PK_CanEatPeach_CMD();
        Global.Send(cmd, true);
    }

    void EatPeach()
    {
        GameGlobal.isEatPeach = true;
        Common.PK_EatPeach_CMD cmd = new Common.PK_EatPeach_CMD();
        Global.Send(cmd, true);
    }
}
