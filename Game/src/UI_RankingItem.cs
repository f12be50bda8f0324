/*
 * Renders one ranking row from fields the list sets before it calls UpdateItem: a rank number or
 * rank image, the level, name and attack power, and a machine icon.
 */
using UnityEngine;
using Robot;

public class UI_RankingItem : MonoBehaviour {
	
	public    GameObject LoadLessItem;
    public    GameObject LoadMore;
	
	
	public    UILabel   RankingLv;
	public    UILabel   PlayerRankingName;
	public    GameObject PlayerImg;
	public    UILabel   PlayerPower;
	public    string    HeadImg = string.Empty;
	public    string    PlayerName = string.Empty;
	public    int       PlayerNo = -1;
	public    int       PlayerLevel = 0;
	public    int       MachineID = 0;
	public    int       AttackPower = 0;
	
	public UILabel    PlayerRankNum;
	public GameObject PlayerRankNumImg_1;
	public GameObject PlayerRankNumImg_2;
	public GameObject PlayerRankNumImg_3;
	public GameObject PlayerRankNumImg_4;
	
	
	public void UpdateItem()
    {
        // A ranking row never shows the load-less or load-more objects.
        LoadLessItem.SetActive(false);
        LoadMore.SetActive(false);
		
		PlayerRankNum.text = PlayerNo.ToString();
		
		PlayerRankNumImg_1.SetActive(false);
		PlayerRankNumImg_2.SetActive(false);
		PlayerRankNumImg_3.SetActive(false);
		PlayerRankNumImg_4.SetActive(false);
		
		// Ranks 1 to 3 replace the number text with their own image. Every other value, including
		// the default -1, keeps the number and shows the fourth image.
		if(PlayerNo == 1){
			PlayerRankNum.text = string.Empty;
			PlayerRankNumImg_1.SetActive(true);	
		}
		else if(PlayerNo == 2){
			PlayerRankNum.text = string.Empty;
			PlayerRankNumImg_2.SetActive(true);	
		}
		else if(PlayerNo == 3){
			PlayerRankNum.text = string.Empty;
			PlayerRankNumImg_3.SetActive(true);	
		}else{
			PlayerRankNumImg_4.SetActive(true);	
		}
		RankingLv.GetComponent<UILabel>().text = PlayerLevel+"级";
		PlayerRankingName.GetComponent<UILabel>().text = PlayerName;
		PlayerPower.GetComponent<UILabel>().text =  "战斗力:"+AttackPower;
		
		// With MachineID 0 or an unknown definition, the icon is not touched and keeps whatever it
		// showed before.
		if (MachineID == 0)
        {
            return;
        }
		if(!MachineParser.MachineDefInfos.ContainsKey(MachineID)){return;}
		MachineDef mcurDef = MachineParser.MachineDefInfos[MachineID];
		GameGlobal.SetItemIcon(PlayerImg,mcurDef.ImageName);
	}
}
