/*
 * Shows the activity's experience, money and stamina multipliers. Enabling sends a request to the
 * server, and UpdateFuLi rebuilds the label from Common.GlobalDefine values.
 */
using UnityEngine;
using Robot;

public class Activity_3 : MonoBehaviour  
{
    public UILabel RateLable;

    private void OnEnable()
    {
        Common.PK_Activity_GetExpMoneyVIT_AddNum_CMD cmd = new Common.PK_Activity_GetExpMoneyVIT_AddNum_CMD();
        Global.Send(cmd, true);
    }

    public void UpdateFuLi()
    {
        RateLable.text = string.Empty;
        RateLable.text += "经验增加" + Common.GlobalDefine.Exp_Add.ToString() + "倍" + '\n';
        RateLable.text += "金币增加" + Common.GlobalDefine.Money_Add.ToString() + "倍" + '\n';
        // The stamina line shows the reduction as 1 - VIT_Add, so a VIT_Add of 0.8 displays 0.2.
        RateLable.text += "体力减少消耗" + (1 - Common.GlobalDefine.VIT_Add).ToString() + "倍" + '\n'; 
    }
}
