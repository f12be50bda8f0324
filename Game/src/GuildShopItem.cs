/*
 * Shows one guild-shop entry with its name, icon and price in currency slot 5 (labelled as
 * contribution). It checks the hero's balance before opening a confirm dialog for the exchange.
 */
using UnityEngine;

public class GuildShopItem : MonoBehaviour 
{
	public GameObject ItemName;
	public GameObject NeedContribution;
	public GameObject ItemIcon;
	public Robot.ShopDef ShopDefData;
	/// <summary>
	/// Copied into GameGlobal.BuyItemIndex when an exchange is confirmed.
	/// </summary>
	public int index = -1;

	void Start () 
	{

	}

	public void UpdateItem()
	{
		if(null == ShopDefData)
		{
			return;
		}
		if(ItemName == null 
		 ||NeedContribution == null 
		 || ItemIcon == null)
		{
			return;
		}
		// Looks up the item definition by ShopDefData.DefId without first checking that it exists.
		Robot.ItemDef itemDef = Robot.ItemParser.ItemDefInfos[ShopDefData.DefId];
		ItemName.GetComponent<UILabel>().text = itemDef.ItemName;
		NeedContribution.GetComponent<UILabel>().text = "需要贡献度：" + ShopDefData.BuyPrice[5];
		GameGlobal.SetItemIcon(ItemIcon,itemDef.ImageName);
	}
	
	public void OnClickExchange()
	{
		if(null == ShopDefData)
		{
			return;
		}
		// Compares the hero's Money[5] with BuyPrice[5], the same slot shown in the label. A
		// balance of 40 against a price of 50 shows the shortage message.
		if(Robot.Hero.playerData.Money[5] < ShopDefData.BuyPrice[5])
		{
		    GameGlobal.Remind("您的贡献度不足，无法兑换！");
		    return;
		}
		// The index must be stored before UpdateConfirm, since the dialog opens with the
		// GuildExchange action.
		GameGlobal.BuyItemIndex = index;
		GameGlobal.UpdateConfirm("确认消耗" + ShopDefData.BuyPrice[5] +"贡献度兑换" + ItemName.GetComponent<UILabel>().text + "?",UI_Confirm.GuildExchange);
	}
	
}
