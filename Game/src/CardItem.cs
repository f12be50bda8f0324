/*
 * Shows one card draw option and starts single or ten draws. On enable, the GameObject's name is
 * read as the card index, whose first CardPlayDef supplies the description, price and currency
 * icon. Each draw method checks bag space and money first, then gives the index to the UI_Card
 * panel and opens and runs the matching draw.
 */
using System;
using UnityEngine;
using Robot;
using Common;

public class CardItem : MonoBehaviour
{
    public UILabel Desc;
    public UILabel Money_1_txt;
    public UILabel TenMoney_1_txt;
    public GameObject MoneyOneImg;
    public GameObject MoneyTenImg;
    public bool isCouldTenGet;
    public int costMoney;
    public int CardIndex;
    public string moneyImgName = string.Empty;
    private CardPlayDef curCardPlayDef;


    void OnEnable()
    {
        // The object's name must be an integer string; Int32.Parse throws otherwise.
        CardIndex = Int32.Parse(gameObject.name);
        curCardPlayDef = CardPlayParser.GetFirstCardPlayDef(CardIndex);
        Desc.text = curCardPlayDef.Desc;
        if (curCardPlayDef.ObjRef.CostMoney_1 != 0)
        {
            moneyImgName = "Money_1";
            costMoney = curCardPlayDef.ObjRef.CostMoney_1;
        }
        // This check runs after CostMoney_1, so when both costs are nonzero, Money_2 and its price
        // win. When both are zero, costMoney and moneyImgName keep their earlier values.
        if (curCardPlayDef.ObjRef.CostMoney_2 != 0)
        {
            moneyImgName = "Money_2";
            costMoney = curCardPlayDef.ObjRef.CostMoney_2;
        }
        Money_1_txt.text = costMoney.ToString();
        // The ten-draw price is exactly ten singles; for example, a cost of 15 shows 150.
        TenMoney_1_txt.text = (costMoney * 10).ToString();
        GameGlobal.SetItemIcon(MoneyOneImg, moneyImgName);
        GameGlobal.SetItemIcon(MoneyTenImg, moneyImgName);
    }

    public void GetOneCard()
    {
		if(Robot.Hero.playerData.InventoryBag.CanDoSomething() == false)
		{
			GameGlobal.Remind("背包已满请速度清理");
			return;
		}
        if (GameGlobal.IsCardMoneyEnough(CardIndex, 1) == false)
        {
            return;
        }
        UI_Card curCardUI = UnityEngine.Object.FindObjectOfType<UI_Card>();
        curCardUI.CardIndex = CardIndex;
        curCardUI.OpenOneCardUI();
        curCardUI.GetOneCard();
    }

    public void GetTenCard()
    {
		if(Robot.Hero.playerData.InventoryBag.CanDoSomething() == false)
		{
			GameGlobal.Remind("背包已满请速度清理");
			return;
		}
        // This checks the money for 10 draws of this card, the same count the single-draw path
        // passes as 1.
        if (GameGlobal.IsCardMoneyEnough(CardIndex, 10) == false)
        {
            return;
        }
        UI_Card curCardUI = UnityEngine.Object.FindObjectOfType<UI_Card>();
        curCardUI.CardIndex = CardIndex;
        curCardUI.OpenTenCardUI();
        curCardUI.GetTenCard();
    }
}
