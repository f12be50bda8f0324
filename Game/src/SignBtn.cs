/*
 * Sets up one day cell of a sign-in calendar when it is enabled. The object's name is the day
 * number, and that number indexes the player's sign list. A signed day shows the red mark if it
 * matches today's day of the month, otherwise the black mark. The cell's collider is always turned
 * off.
 */
using UnityEngine;
using Robot;
using Common;
using System;

public class SignBtn : MonoBehaviour
{
    public GameObject RedBg;
    public GameObject BlackBg;
    public GameObject DayLabel;

    private int day;

    [HideInInspector]
    public bool IsSign;

    [HideInInspector]
    public int index = -1;

    public void OnEnable()
    {

        DayLabel = Helper.FindChild(gameObject , "Label");
        BlackBg = Helper.FindChild(gameObject , "Background");
        RedBg = Helper.FindChild(gameObject , "SignImg");


        // 提取btn name string 中的day
        day = int.Parse(gameObject.name);
        index = day - 1;

        // 设置区分日期的标示
        if (DayLabel != null)
        {
            DayLabel.GetComponent<UILabel>().spacingX = -3;
            DayLabel.GetComponent<UILabel>().text = day.ToString();
        }

        // 判断是否签到过
        IsSign = Hero.playerData.signData.SignList[index] == 1 ? true : false;

        gameObject.collider.enabled = false;

        if (RedBg != null)
        {
            // Both marks are cleared first, so an unsigned day shows neither.
            RedBg.SetActive(false);
        }

        if (BlackBg != null)
        {
            BlackBg.SetActive(false);
        }

        if (IsSign)
        {
            //1:如果是记录中的日期且当天和记录相同
            if (DateTime.Now.Day == day)
            {
                if (RedBg != null)
                {
                    RedBg.SetActive(true);
                }
            }
            else             //2：记录与当天不同
            {
                if (BlackBg != null)
                {
                    BlackBg.SetActive(true);
                }
            }
          
        }

    }
}
