/*
 * Opens the shop tab chosen by GameGlobal.ShopID and fills a pooled grid with that shop's items.
 * It uses the same GameGlobal paging state as the other pooled lists: BagItems, curIndexx,
 * curStartIndex, CurBagItemIndex and ShowBagItemNum. The tab's toggle button is checked one frame
 * later. Shop 5 is an exchange view that shows two extra objects and empties the grid instead of
 * listing items.
 */
using UnityEngine;
using System.Collections;

using Robot;
using System.Collections.Generic;
using Common;

public class UI_Shop : MonoBehaviour 
{
	
	public GameObject ShopDuiHuan;
	public GameObject ShopDuiHuan01;
	
	void OnEnable()
    {
        GameGlobal.moveCount = 10;
        StartCoroutine(OpenUI_Shop());
	}
	
	IEnumerator OpenUI_Shop()
    {
        GameObject UI_Shop = GameObject.Find("UI_Shop");
        if (UI_Shop == null)
        {
            yield return UI_Shop;
        }
		// IDs 1, 2, 3, 4 and 6 list items, and shop 3 also detaches and hides UiCtrl's position
		// arrow; any other ID only checks its toggle button.
		switch(GameGlobal.ShopID)
		{
			case 1:
				StartCoroutine(UpdateShopItem());
				break;
			case 2:
				StartCoroutine(UpdateShopItem());
				break;
			case 3:
				if ((FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow != null)
	            {
					GameObject MyPosArrow = (FindObjectOfType(typeof(UiCtrl)) as UiCtrl).MyPosArrow;
	                MyPosArrow.transform.parent = null;
	                MyPosArrow.SetActive(false);
	            }
				StartCoroutine(UpdateShopItem());
				break;
			case 4:
				StartCoroutine(UpdateShopItem());
				break;
			case 5:
				ShopDuiHuan.SetActive(true);
				ShopDuiHuan01.SetActive(true);
				ShopChange();
				break;
			case 6:
				StartCoroutine(UpdateShopItem());
				break;
				
		}
        
		StartCoroutine(ChangeColor());
	}
	
	IEnumerator ChangeColor()
	{
		// The lookup runs one frame after the shop opens; for example, ShopID 3 checks the toggle
		// on Btn_3.
		yield return  null;
		GameObject curBtn = GameObject.Find("Btn_"+GameGlobal.ShopID);
		if(curBtn ==null){yield break;}
		curBtn.GetComponent<UIToggle>().value = true;
	}
	
	
    public void UpdateShop()
    {
		// Restarts paging through DoSomethingBeforeLoadMore(0, false), refills the existing pool
		// and scrolls back to the top.
		GameGlobal.DoSomethingBeforeLoadMore(0, false);
		OpenShopList(true);
     
    }
    IEnumerator UpdateShopItem()
    {
        GameObject ShopItems = GameObject.Find("ShopItems");
        yield return ShopItems;

        GameObject Grid = GameObject.Find("Grid");
		// The pool is rebuilt every time a listing tab opens: it is cleared, then refilled with
		// ShopItem objects under Grid.
		GameGlobal.BagItems.Clear();

        GameGlobal.DoSomethingBeforeLoadMore(0, false);
        GameGlobal.AddSomeItem("Grid", "ShopItem");
       OpenShopList(false);

    }

    public void OpenShopList(bool isResetPosition = false)
    {
        GameObject ShopItems = GameObject.Find("ShopItems");
        GameObject Grid = GameObject.Find("Grid");
        if (ShopItems == null || Grid == null)
        {
            return;
        }
		// Shop 5 has no list; ShopChange empties its grid instead.
		if(GameGlobal.ShopID == 5)
		{
			return;
		}
		if(!ShopParser.ShopDefInfos.ContainsKey(GameGlobal.ShopID)){return;}
		
		List<ShopDef> curShopDef = ShopParser.ShopDefInfos[GameGlobal.ShopID] ;
		
		GameGlobal.isCouldLoadMore = false;
		for(int i=0 ; i<curShopDef.Count ;i++)
		{
			ShopDef curShopDefCell = curShopDef[i];
			// Entries whose item has no definition are skipped before paging counts them, so they
			// take no slot and do not move the page start.
			if(!ItemParser.ItemDefInfos.ContainsKey(curShopDefCell.DefId)){continue;}
			ItemDef CurShopItemDef = ItemParser.ItemDefInfos[curShopDefCell.DefId];
			
			#region bag item
	        if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
	        {
	            GameGlobal.curIndexx++;
	            continue;
	        }
	        else
	        {
	            // The loop does not break once the page is full; it keeps running and sets
	            // isCouldLoadMore again for each further entry.
	            if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
	            {
	                GameGlobal.isCouldLoadMore = true;
	            }
	            else
	            {
	                // load  logic 
	                GameObject CurShopItem = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
					CurShopItem.SetActive(true);
	                GameGlobal.CurBagItemIndex++;
					
					ShopItem curGuildItemHandle = CurShopItem.GetComponent<ShopItem>() ;
					// index is the position in the shop's definition list, skipped entries
					// included.
					curGuildItemHandle.index = i;
					curGuildItemHandle.DefID = curShopDefCell.DefId;
					curGuildItemHandle.ShopID = GameGlobal.ShopID;
					curGuildItemHandle.UpdateItem();
					
	            }
	            #endregion
        	}

		}
		 if (isResetPosition)
	        {
	            ShopItems.GetComponent<UIScrollView>().ResetPosition();
	        }

	        Grid.GetComponent<UIGrid>().repositionNow = true;
		GameGlobal.DoSomethingAffterLoadMore();
        GameGlobal.ResetList(ShopItems, Grid);
    }


    #region button event
    
    public void ShopChange()
    {
        GameObject Grid = GameObject.Find("Grid");
        if (Grid == null)
        {
            return;
        }
        Common.Helper.DestroyChildren(Grid);

    }
    #endregion
}
