/*
 * Shows the state of one reward chest on a level map and opens the reward panel when clicked. The
 * state is refreshed every time the button is enabled.
 */
using UnityEngine;
using Robot;

public class LevelMapGiftBtn : MonoBehaviour {

    public int BtnIndex;

	void OnEnable()
    {
        UpdateBtnState();
    }
	
    public void UpdateBtnState()
    {
        // The achievement ID combines map and button, e.g. starID 12 and BtnIndex 3 give 10123;
        // IDs missing from AchievementInfos leave the button untouched.
        int tFBFirstReward = 10000 + GameGlobal.starID * 10 + BtnIndex;
		if(!AchievementParser.AchievementInfos.ContainsKey(tFBFirstReward))
			return;
		
		foreach(AchievementData tAchievementData in Hero.playerData.MyAchevementInfo.AchievementList)
		{
			if(tFBFirstReward == tAchievementData._id)
	        {
				// Once the player holds that achievement, indexes 1 to 3 swap to their icon and
				// the OpenEffect child is hidden; other indexes only hide the effect.
				switch(BtnIndex)
				{
				case 1:
					GameGlobal.SetItemIcon(gameObject,"Main_TK");
					break;
				case 2:
					GameGlobal.SetItemIcon(gameObject,"Main_YK");
					break;
				case 3:
					GameGlobal.SetItemIcon(gameObject,"Main_JK");
					break;
				}
	            Common.Helper.FindChild(gameObject, "OpenEffect").SetActive(false);
				return;
	        }
		}
    }

    public void OnClickBtn()
    {
        GameGlobal.SelectFBRewardIndex = BtnIndex;
        GameGlobal.OpenInterface("FBReward", false);
    }
}
