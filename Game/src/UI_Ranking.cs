/*
 * Shows the ranking list when the panel is enabled. It selects ranking type 1, sends a ranking
 * request, fills the header from the player's own row, then fills a pooled grid one page at a
 * time. GameGlobal carries the shared state: CurrRankingList holds the rows, BagItems pools the
 * row objects, and curIndexx, curStartIndex, CurBagItemIndex and ShowBagItemNum drive paging.
 * UpdateRanking builds the pool only when BagItems is empty, and LoadRankItem can be called again
 * to show the next page.
 */
using UnityEngine;
using System.Collections;
using Robot;

public class UI_Ranking : MonoBehaviour {
	
	public UILabel LevelLabel;
	public UILabel RankingLevel;
	public UILabel NameLabel;
	public GameObject Img;

	// Use this for initialization
	void OnEnable () {

        GameGlobal.SelectId = 1;
        GameGlobal.CurrRankingList = GameGlobal.RankingLv;
		
        // Emptying the pool here makes UpdateRanking create fresh row objects through AddSomeItem.
        GameGlobal.BagItems.Clear();
		Global.Send(new Robot.PK_RankingSelect_CMD(){RankingSelectID = 1},true);
        UpdateRankingList();
	}
	
	public void UpdateRankingList()
    {
		StartCoroutine(UpdateRanking());
    }
	IEnumerator UpdateRanking()
    {
        GameObject RankingGrid = GameObject.Find("RankingGrid");
        if (RankingGrid == null)
        {
            // Yielding a null object only waits one frame; the coroutine then continues whether or
            // not the grid exists.
            yield return RankingGrid;
        }

        GameObject MyRanking = GameObject.Find("MyRankingInfo");

        RankingData mRankingData = null;
		// Type 3 matches rows by the player's guild ID, and every other type by the player's own
		// ID; the loop does not stop at a match, so the last matching row wins.
		if(GameGlobal.SelectId == 3){
		  	for(int i=0;i<GameGlobal.CurrRankingList.Count;i++){
				if(Hero.playerData.GuildID == GameGlobal.CurrRankingList[i].ID){	
					mRankingData = GameGlobal.CurrRankingList[i];
				}
			}
		}else{
			for(int i=0;i<GameGlobal.CurrRankingList.Count;i++){
				if(Hero.playerData._id == GameGlobal.CurrRankingList[i].ID){	
					mRankingData = GameGlobal.CurrRankingList[i];
				}
			}
		}
		if(mRankingData != null){
			// The rank shown is the zero-based position plus one, so the row at index 0 shows as
			// rank 1.
			int rankIndex = GameGlobal.CurrRankingList.IndexOf(mRankingData);
			if(GameGlobal.SelectId == 3){
				RankingLevel.text = "您在公会中的排名为:"+(rankIndex+1);
			}else{
				RankingLevel.text = "您在游戏中的排名为:"+(rankIndex+1);
			}
			LevelLabel.text = "您的等级:"+mRankingData.Level;
			// An unknown machine definition clears the name and icon instead of leaving the
			// earlier values in place.
			if(MachineParser.MachineDefInfos.ContainsKey(mRankingData.MachineDefID)){
				MachineDef curDef = MachineParser.MachineDefInfos[mRankingData.MachineDefID];
				NameLabel.text = curDef.MachineName;
				GameGlobal.SetItemIcon(Img, curDef.ImageName);
			}else{
				NameLabel.text = string.Empty;
				GameGlobal.SetItemIcon(Img, string.Empty);
			}
           
		}
      
		GameGlobal.DoSomethingBeforeLoadMore(0);
        if (GameGlobal.BagItems.Count == 0)
        {
            GameGlobal.AddSomeItem("RankingGrid", "UI_RankingItem");
        }
		LoadRankItem(true);

        
    }


	public void LoadRankItem(bool isReset = false)
	{
		GameObject RankingGrid = GameObject.Find("RankingGrid");
        if (RankingGrid == null)
        {
			return;
        }

        GameObject ScrollViewL = GameObject.Find("RankingView");
        if (ScrollViewL == null)
        {
			return;
        }
		
		GameGlobal.isCouldLoadMore = false;
		for(int i=0;i<GameGlobal.CurrRankingList.Count;i++){
			// Rows before curStartIndex are skipped while the counter catches up, so a later call
			// resumes where the previous page ended.
			if (GameGlobal.curIndexx < GameGlobal.curStartIndex)
	        {
	            GameGlobal.curIndexx++;
			    continue;
	        }
	        else
	        {
	            // Once ShowBagItemNum rows are filled, the rest waits for a later load. For
	            // example, 25 rows with ShowBagItemNum 10 and start 0 fill ranks 1 to 10 and set
	            // isCouldLoadMore.
	            if (GameGlobal.CurBagItemIndex >= GameGlobal.ShowBagItemNum)
	            {
	                GameGlobal.isCouldLoadMore = true;
	                break;
	            }
	            else
	            {
	                // load  logic 
	                GameObject curRankingHandle = GameGlobal.BagItems[GameGlobal.CurBagItemIndex];
					curRankingHandle.SetActive(true);
	                GameGlobal.CurBagItemIndex++;
					
					curRankingHandle.GetComponent<UI_RankingItem>().PlayerLevel = GameGlobal.CurrRankingList[i].Level;
					curRankingHandle.GetComponent<UI_RankingItem>().PlayerName  = GameGlobal.CurrRankingList[i].Name;
					curRankingHandle.GetComponent<UI_RankingItem>().AttackPower = GameGlobal.CurrRankingList[i].AttackPower;
					curRankingHandle.GetComponent<UI_RankingItem>().MachineID = GameGlobal.CurrRankingList[i].MachineDefID;
					// PlayerNo comes from the absolute list index, so ranks stay correct on later
					// pages.
					curRankingHandle.GetComponent<UI_RankingItem>().PlayerNo = i+1;
					curRankingHandle.GetComponent<UI_RankingItem>().UpdateItem();
					Common.Helper.Bind(RankingGrid.transform,curRankingHandle,false);
	            }
	            
        	}
		}
		GameGlobal.DoSomethingAffterLoadMore();

		// Only a reset load scrolls the view back to the top.
		if (isReset)
        {
            ScrollViewL.GetComponent<UIScrollView>().ResetPosition();
        }
        RankingGrid.GetComponent<UIGrid>().repositionNow = true;

        GameGlobal.ResetList(ScrollViewL, RankingGrid);

	}
	
	
	
	
}
