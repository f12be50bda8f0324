/*
 * Shows a running cost for a quantity typed into a label. Start picks a unit price from shop 5's
 * entries, Update multiplies it by the label's number every frame and writes the total, and Add
 * and Minus change the number and write it back to the label.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;

public class ShopChange : MonoBehaviour {

    public GameObject SparNum;
    public GameObject MoneyNum;                  //所需矿币数量        

    public GameObject OreNum;           

    private int sparNum;                        //改变后的火花数量
    private int moneyNum;                       //改变后的矿币数量
    private int oreNum;                         //改变后的矿石数量

    private int currprice;

	void Start () {
        // If shop 5 has no entries, currprice stays 0 and Update always shows a total of 0.
        if (!ShopParser.ShopDefInfos.ContainsKey(5))
            return;

        List<ShopDef> list = ShopParser.ShopDefInfos[5];

        // The object's name picks the price: "ShopDuiHuan" uses entry 0's first price slot, and
        // any other name uses entry 1's second slot.
        if (transform.name == "ShopDuiHuan")
        {
            ShopDef mdef = list[0];
            currprice = mdef.BuyPrice[0];
        }
        else
        {
            ShopDef mdef = list[1];
            currprice = mdef.BuyPrice[1];
        }

	}
	
	void Update () {

        // If the text isn't a whole number, TryParse sets sparNum to 0 and the total shows 0. For
        // example, price 20 and text "3" give 60.
        if (int.TryParse(SparNum.GetComponent<UILabel>().text , out sparNum))
        {
            sparNum = int.Parse(SparNum.GetComponent<UILabel>().text);
        }
        moneyNum = currprice * sparNum;
        MoneyNum.GetComponent<UILabel>().text = moneyNum.ToString();
	}

    void Add()
    {
        sparNum++;
        SparNum.GetComponent<UILabel>().text = sparNum.ToString();
    }
    void Minus()
    {
        // Keeps the count from going below zero.
        if(sparNum>0)                  //修改数值大于0
        {
            sparNum--;
            SparNum.GetComponent<UILabel>().text = sparNum.ToString();
        }
    }
}
