/*
 * Each time the component is enabled, it calls GameGlobal.GetCouldHaveAchieveItemID and starts a
 * coroutine that rebuilds the achievement list. The coroutine waits for AchievementOffset, clears
 * its children and adds one AchievementItem for each id in GameGlobal.CouldGetAchieveIDs whose
 * definition is a State achievement with the UseMoney limit. It then resets the scroll view and
 * has the grid lay the items out again.
 */
using System.Collections;
using UnityEngine;

public class Activity_8 : MonoBehaviour
{
	#region UI规划
	//主体
	public GameObject AchieveView;
	#endregion
	#region UI刷新
	public void OnEnable()
	{
		GameGlobal.GetCouldHaveAchieveItemID();
		StartCoroutine(OpenAchievement_UseMoney());
	}

	IEnumerator OpenAchievement_UseMoney()
	{
		GameGlobal.UpdateCornerList(AchieveView, GameGlobal.CameraObj);
		GameObject AchievementOffset = GameObject.Find("AchievementOffset");
		// The lookup is repeated once per frame until an active object with that name exists, so
		// nothing below runs before then.
		while (AchievementOffset == null) {
			yield return null;
			AchievementOffset = GameObject.Find("AchievementOffset");
		}

		//清空列表
		Common.Helper.DestroyChildren(AchievementOffset);

		//添加成就
		foreach (var achieveid in GameGlobal.CouldGetAchieveIDs)
		{
			Robot.AchievementDef def = Robot.AchievementParser.AchievementInfos[achieveid];
			if (def.achievementType != Robot.AchievementType.State)
			{
				continue;
			}
			if (def.LimitDef.LimitType != Robot.AchievementLimitType.Achievement_LimitType_UseMoney)
			{
				continue;
			}
			GameObject AchievementItem = (GameObject)UnityEngine.GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath+"AchievementItem", typeof(GameObject)));
			Common.Helper.Bind(AchievementOffset.transform, AchievementItem, false);
			global::AchievementItem curAchievementItem = AchievementItem.GetComponent<global::AchievementItem>();
			// The id and active flag are set before UpdateItem runs.
			curAchievementItem.AchievemetId = achieveid;
			curAchievementItem.isActive = true;
			curAchievementItem.UpdateItem();
		}
		GameObject AchievementView = GameObject.Find("AchievementView");
		// The scroll view is optional; without it only the grid is repositioned.
		if(AchievementView!=null)
		{
			AchievementView.GetComponent<UIScrollView>().ResetPosition();
		}
		AchievementOffset.GetComponent<UIGrid>().repositionNow = true;
	}
	#endregion
}
