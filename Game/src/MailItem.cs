/*
 * Fills one mail row: UpdateItem copies the mail at MailIndex in the player's mail list into info,
 * then shows the shortcut button for its mail type, the title, sender text, age label and as many
 * rewards as there are slots. Currencies take slots first and items follow, so currencies can
 * crowd items out of a full row. GetMail and SelectMailToDelete use the info and isHaveMoney left
 * by the last UpdateItem, so UpdateItem must run before them.
 */
using UnityEngine;
using Robot;
using System.Collections.Generic;
public class MailItem : MonoBehaviour
{
		#region 对象
		public UISprite MailImg;
		
		public UILabel MailNameTxt;
		
		public UILabel SendPlayerNameTxt;
	
		public UILabel TimeTxt;
		
		public UIToggle IsSelect;
		
		public GameObject GetCurrMail;
	
		public GameObject OpenCurrMail;
	
		public GameObject IsNew;
		public GameObject NotNew;
		public GameObject LoadMoreItem;
		public GameObject LoadLessItem;
		public GameObject GoToPvPBtn;
		public GameObject GoToSnatchBtn;
		public GameObject GoToPlanetBtn;

		public List<GameObject>	Items = new List<GameObject>();
		#endregion
		#region 属性
	
		/// <summary>
		/// Index into Hero.playerData.MyMailList; at -1 UpdateItem hides the shortcut buttons and
		/// stops before reading any mail.
		/// </summary>
		public int MailIndex = -1;
	
		public MailData info ;
		
		/// <summary>
		/// Becomes true only when UpdateItem places a positive currency amount in a slot, and
		/// GetMail checks it.
		/// </summary>
		bool isHaveMoney = false;
		#endregion
		
		#region Public方法
		public void UpdateItem(bool isGetMail = false)
		{
			// With isGetMail true the load-more and load-less objects keep their current
			// visibility; every other call hides both.
			if(!isGetMail)
			{
				LoadMoreItem.SetActive(false);
				LoadLessItem.SetActive(false);
			}
			GoToPlanetBtn.SetActive(false);
			GoToSnatchBtn.SetActive(false);
			GoToPvPBtn.SetActive(false);
			isHaveMoney = false;
			if(MailIndex == -1)
				return ;

			info = Hero.playerData.MyMailList[MailIndex];
			if(info.mailType == MailType.planetCave)
				GoToPlanetBtn.SetActive(true);
			else if(info.mailType == MailType.Snatch)
				GoToSnatchBtn.SetActive(true);
			else if(info.mailType == MailType.PVP_Unline)
				GoToPvPBtn.SetActive(true);
			MailNameTxt.text = info.MailName;
			SendPlayerNameTxt.text = info.MailStringInfo;
			// The age counts calendar days rather than whole 24-hour spans: the fraction of today
			// already elapsed is subtracted from the raw difference and the result rounded up.
			// Sent yesterday at 23:00 and read today at 01:00 gives about 0.08 - 0.04 = 0.04,
			// rounded up to 1, so "1 day ago"; sent today at 01:00 and read at 23:00 gives
			// 0.92 - 0.96 below zero, so "today".
			System.TimeSpan ts2 = new System.TimeSpan(System.DateTime.Now.Ticks);
			System.TimeSpan ts1 = new System.TimeSpan(info.BornTime.Ticks);
			System.TimeSpan ts = ts2.Subtract(ts1);
			double curDouble = ts2.TotalDays;
			int curInt = ts2.Days;
			double curDecimal = curDouble - curInt;
			double compareDecimal = ts.TotalDays;
			double totalDay = System.Math.Ceiling(compareDecimal - curDecimal);
			if(totalDay < 1.0)
			{
				TimeTxt.text = "今天";
			}
			else
			{
				TimeTxt.text = ((int)totalDay).ToString() + "天前";
			}
			
			int currUseItemCount = 0;
			// Every slot is cleared first, so slots past this mail's rewards keep no icon or count
			// from a mail shown earlier.
			foreach(GameObject itemObj in Items)
			{
				GameGlobal.SetItemIcon(itemObj.transform.FindChild("Background").gameObject, string.Empty);
				itemObj.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
				itemObj.transform.FindChild("Num").GetComponent<UILabel>().text = string.Empty;
			}
			// Each currency slot gets the icon "Money_" plus the index plus one. With amounts 100,
			// 0, 5 at indices 0 to 2 and three slots, slot 0 gets Money_1, slot 1 gets Money_3,
			// and one slot is left for items.
			for(int moneyIndex = 0; moneyIndex < Common.GlobalDefine.MoneyMaxKind; moneyIndex++)
			{
				// With no slots this breaks at once, so isHaveMoney stays false even when the mail
				// carries currency.
				if(currUseItemCount == Items.Count)
				{
					break;	
				}
			
				if(info.Money[moneyIndex] <= 0)
					continue;
				isHaveMoney = true;
				string middleName = GetMoneyName(moneyIndex);
						
				GameGlobal.SetItemIcon(Items[currUseItemCount].transform.FindChild("Background").gameObject, "Money_" + (moneyIndex + 1).ToString());

			
				Items[currUseItemCount].transform.FindChild("Label").GetComponent<UILabel>().text = middleName;
				Items[currUseItemCount].transform.FindChild("Num").GetComponent<UILabel>().text = info.Money[moneyIndex].ToString();
				currUseItemCount ++;
		

			}
			foreach(ItemData itemData in info.MailItems)
			{
				if(currUseItemCount == Items.Count)
				{
					break;	
				}
			
				if(!ItemParser.ItemDefInfos.ContainsKey(itemData.DefId))
					continue;
				ItemDef itemDef = ItemParser.ItemDefInfos[itemData.DefId];
				
				GameGlobal.SetItemIcon(Items[currUseItemCount].transform.FindChild("Background").gameObject, itemDef.ImageName);
			
				Items[currUseItemCount].transform.FindChild("Label").GetComponent<UILabel>().text = itemDef.ItemName;
				Items[currUseItemCount].transform.FindChild("Num").GetComponent<UILabel>().text = itemData.CurStack.ToString();
				currUseItemCount ++;
			}
			// The button follows the raw reward data, so it shows even when items were skipped for
			// having no definition or did not fit.
			GetCurrMail.SetActive(info.MailItems.Count != 0 
				|| isHaveMoney);
		}

        public void GoToPvP()
        {
            GameGlobal.OpenInterface("UI_PvpUnline", true);
        }

        public void GoToSnatch()
        {
            GameGlobal.OpenInterface("UI_Compose", true);
        }

        public void GoToPlanet()
        {
            GameGlobal.EnterBattleType = GameGlobal.BattleType.Cave;
            GameGlobal.IsInOreScene = true;
            GameGlobal.LoadLevel("Cave");
            GameGlobal.EnterBattleID = 0;
        }
		#endregion
		
		#region Private方法

        void GetMail()
        {
			// Nothing is sent for a mail that had neither items nor placed currency at the last
			// UpdateItem.
			if(info.MailItems.Count == 0 && !isHaveMoney)
            {
				return ;
			}
            // The row is stored globally before the request goes out, and the request lists only
            // this mail's id.
            GameGlobal.SelectMailItem = gameObject;
            Global.Send(new PK_GetMail_CMD() { MailIdList = { info._id } }, true);
        }

        void DeleteMail()
        {
            PK_DelMail_CMD up;
        }
		
		void SelectMailToDelete()
		{
			// Toggles this mail in the shared deletion list, so a second call removes what the
			// first added.
			if(GameGlobal.curDeleteMailDatas.Contains(info))
			{
				GameGlobal.curDeleteMailDatas.Remove(info);
			}
			else
			{
				GameGlobal.curDeleteMailDatas.Add(info);
			}
		}
		
		/// <summary>
		/// Maps a currency index to its display name; an index outside 0 to 5 returns an empty
		/// string and leaves the slot label blank.
		/// </summary>
		string GetMoneyName(int MoneyIndex)
		{
			string middleName = string.Empty;
			switch (MoneyIndex)
			{
			case 0:
				middleName = "金币";
				break;
			case 1:
				middleName = "灵石";
				break;
			case 2:
				middleName = "精魂";
				break;
			case 3:
				middleName = "将魂";
				break;
			case 4:
				middleName = "荣誉值";
				break;
			case 5:
				middleName = "建设度";
				break;
			
			default:
				break;
			}
			return middleName;
		}
		#endregion
}
