/*
 * Drives one shop entry, chosen by ShopID and index among the parsed shop definitions. UpdateItem
 * fills the entry's price icons, name, icon, description, stack size and daily-limit text. Ok
 * checks a purchase, then either starts a platform payment for real-money items or sends a buy
 * request to the server. Both methods read the same ShopDef, so ShopID and index must point at an
 * existing entry before either is called.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;
using Common;

public class ShopItem : MonoBehaviour {

	/// <summary>
	/// Overwritten by UpdateItem with the entry's DefId.
	/// </summary>
	public int DefID;
    public int ShopID;
    /// <summary>
    /// Position in the shop's list. The -1 default can't be used as an index, so it must be set
    /// before Ok or UpdateItem runs.
    /// </summary>
    public int index = -1;

    public GameObject Img;
    public GameObject BuyBtn;
	public GameObject GetObj;
	public GameObject CostObj;

    public GameObject ItemName;
    public GameObject MoneyText;

    public UILabel Num;
    public UILabel Desc;
	public UILabel TimeLabel;
	public UILabel LimitBuyNum;

    public GameObject DoubleImg;

	public List<GameObject> GetMoneyImgs = new List<GameObject>();	
	public List<GameObject> CostMoneyImgs = new List<GameObject>();	

    public void Ok()
    {
        //获取对应的价格
		List<ShopDef> list = ShopParser.ShopDefInfos[ShopID];
        // Reads the entry with no key or range check, so ShopID and index must already be valid
        // here.
        ShopDef shopDef = list[index];

		if(!shopDef.IsRMB){
			int BuydefID = shopDef.DefId;				//购买物品的id
			int CurStack = shopDef.CurStack;			//购买物品的数量
			// Each price slot is multiplied by the stack count. For example, BuyPrice[0] = 50 with
			// CurStack 3 needs 150 of currency 0. Slot 6 is not checked here, because it is the
			// real-money price used further down.
			int DiaoChanBi = shopDef.BuyPrice[0] * CurStack;		//吊婵币
			int JingHun = shopDef.BuyPrice[1]* CurStack;			//精魂
			int BaoShi = shopDef.BuyPrice[2]* CurStack;			//宝石
			int JiangHun = shopDef.BuyPrice[3]* CurStack;			//将魂
			int Gold = shopDef.BuyPrice[4]* CurStack;			//金币
			int MoJing = shopDef.BuyPrice[5]* CurStack;			//魔晶
			int CuiZhuan = shopDef.BuyPrice[7]* CurStack;			//翠砖
			//检查玩家所持有的货币是否足够购买
			if(Hero.playerData.Money[0] < DiaoChanBi ||
               Hero.playerData.Money[1] < JingHun ||
               Hero.playerData.Money[2] < BaoShi ||
               Hero.playerData.Money[3] < JiangHun ||
               Hero.playerData.Money[4] < Gold ||
               Hero.playerData.Money[5] < MoJing ||
               Hero.playerData.Money[7] < CuiZhuan )
			   {
					GameGlobal.Remind("你所使用的货币不足！");
					return;
			   }
		}

        // These globals are written before the month-card check, so they stay set even when that
        // check then returns.
        GameGlobal.BuyItemIndex = index;                //购买物品的索引

        GameGlobal.ShopID = ShopID;                     //购买物品的类型

        //检测是否为月卡
		if(shopDef.DefId == GlobalDefine.MonthCardItemDefID)
		{
			// Days counts whole days only. A card bought 30 days and 23 hours ago gives 30, which
			// is still blocked, and the reminder then says 0 days.
			System.TimeSpan tiem = System.DateTime.Now - Hero.playerData.activityData.MonthCard_BuyTime;
			if(tiem.Days <= 30)
			{
                GameGlobal.Remind("您的月卡" + (30 - tiem.Days) + "天后才可购买");
				return;
			}

		}

		//检测是否为RMB支付
		if(shopDef.IsRMB)
		{
			// With no item definition, the real-money purchase is dropped without a message.
			if(!ItemParser.ItemDefInfos.ContainsKey(shopDef.DefId))
				return;

			ItemDef item = ItemParser.ItemDefInfos[shopDef.DefId];

			// The amount sent is slot 6 times the stack times 100. For example, price 6 with stack
			// 1 sends 600.
			Global.callAndroidJava("unityCallSdkFixedPay", 
                Hero.playerData._id, 
                item.itemName, 
                shopDef.DefId, 
                shopDef.BuyPrice[6] * shopDef.CurStack * 100);
		}
		else
		{
			PK_Buy_SYN send_data = new PK_Buy_SYN();
        	send_data.BuyItemIndex = index;                                 //点选的商品索引    
        	send_data.ShopIndex = ShopID;                                   //所有商品类型
        	Global.Send(send_data , true);
		}
    }

    public void UpdateItem()
    {
		if (!ShopParser.ShopDefInfos.ContainsKey(ShopID))
			return;

		//限时抢兑换商店
		if(FindObjectOfType<Activity_7>()){
			BuyBtn.SetActive(true);
			return;
		}

		// Both price panels are hidden first, so only the one for this payment kind ends up shown.
		CostObj.SetActive(false);
		GetObj.SetActive(false);

		TimeLabel.text = string.Empty;

        //检测要更新的物品属于哪个商店里的
		List<ShopDef> list = ShopParser.ShopDefInfos[ShopID];

        //获取选中的ShopDef
        ShopDef shopDef = list[index];

		List<GameObject> imgs = new List<GameObject>();

		// Real-money entries use the "get" panel and icons. That panel's collider is turned on
		// here and may be turned off again by the month-card check.
		if(shopDef.IsRMB){
			GetObj.SetActive(true);
			imgs = GetMoneyImgs;
			GetObj.GetComponent<BoxCollider>().enabled = true;
		}else{
			CostObj.SetActive(true);
			imgs = CostMoneyImgs;
		}

		if(shopDef.DefId == GlobalDefine.MonthCardItemDefID)
		{
			System.TimeSpan tiem = System.DateTime.Now - Hero.playerData.activityData.MonthCard_BuyTime;
			if(tiem.Days <= 30)
			{
                // Uses the same whole-day rule as Ok. Turning the collider off stops the entry
                // from being pressed while the card is still running.
                TimeLabel.text = 30 - tiem.Days + "天后才可购买";
				GetObj.GetComponent<BoxCollider>().enabled = false;
			}
		}

		int imgIndex = 0;
		// Walks the price slots in order and fills icons from the front, and inside this loop
		// index means the price slot, not the field. Each slot with a positive price takes the
		// next icon, so prices [0,0,30,...] put 30 with currency 2's image on icon 0. If that
		// icon's parent is inactive, the slot is skipped and the icon is not used up. Real-money
		// entries stop after the first price shown.
		for(int index=0;index<shopDef.BuyPrice.Length;++index){
			if(shopDef.BuyPrice[index] <=0)
				continue;

			if(imgIndex >= imgs.Count)
				break;

			if(!imgs[imgIndex].transform.parent.gameObject.activeSelf)
				continue;

			imgs[imgIndex].SetActive(true);
			GameGlobal.SetItemIcon(imgs[imgIndex] , GameGlobal.GetMoneyImgName(index, false));
			imgs[imgIndex].GetComponentInChildren<UILabel>().text = shopDef.BuyPrice[index].ToString();

			imgIndex++;

			if(shopDef.IsRMB)
				break;
		}

        //检测这个项是否有这个ID的ItemDef信息
		DefID = shopDef.DefId;
        // With no item definition, the name, icon, description, stack and limit text keep their
        // old values.
        if (!ItemParser.ItemDefInfos.ContainsKey(DefID))
            return;
            
        ItemDef itemDef = ItemParser.ItemDefInfos[DefID];
        //获取用来显示的信息
        ItemName.GetComponent<UILabel>().text = itemDef.ItemName;

        //更新项物品的图片
        GameGlobal.SetItemIcon(Img, itemDef.ImageName);

        //更新项的描述
        Desc.text = itemDef.Desc;

		// Entries with no Num label stop here, so DoubleImg and the limit text are left as they
		// were.
		if(Num == null)
			return;
		
		Num.text = string.Empty;

        if (DoubleImg != null)
        {
            // The double badge shows only for shop 6 items other than def 8510.
            if (ShopID != 6 || DefID == 8510)        //不是翠砖商城的物品或翠砖商城里的翠砖，不显示
                DoubleImg.SetActive(false);
            else
                DoubleImg.SetActive(true);
        }

        // A stack count of 1 or less leaves Num empty.
        if (shopDef.CurStack > 1)
        {
            Num.text = "[ffffff]X[00ff00]" + shopDef.CurStack;
        }
        
		// BuyNum 0 means no limit. Otherwise the text shows BuyNum minus today's purchases of this
		// DefId; for example, 5 minus 2 shows 3.
		if(shopDef.BuyNum == 0){
			LimitBuyNum.text = "无购买限制";
		}else{
			int curBuyNum = 0;
			if(Hero.playerData.MyAchevementInfo.ShopList_EveryDay.ContainsKey(DefID))
				curBuyNum = Hero.playerData.MyAchevementInfo.ShopList_EveryDay[DefID];

			LimitBuyNum.text = "还能购买"+(shopDef.BuyNum - curBuyNum)+"次";
		}
    }

	
}
