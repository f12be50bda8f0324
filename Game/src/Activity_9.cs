/*
 * Each time the component is enabled, it calls GameGlobal.GetCouldHaveAchieveItemID and then fills
 * the list under AchievementOffset. The list holds one AchievementItem for each id in
 * GameGlobal.CouldGetAchieveIDs that is a State achievement with the AddMoney limit. The AddMoney
 * check is the only filter that sets it apart from the UseMoney list.
 */
using System.Collections;
using UnityEngine;

public class Activity_9 : MonoBehaviour {
    #region UI规划
    //主体
    public GameObject AchieveView;
    #endregion
    #region UI刷新
    public void OnEnable() {
        GameGlobal.GetCouldHaveAchieveItemID();
        StartCoroutine(OpenAchievement_AddMoney());
    }

    IEnumerator OpenAchievement_AddMoney() {
        GameGlobal.UpdateCornerList(AchieveView, GameGlobal.CameraObj);
        GameObject AchievementOffset = GameObject.Find("AchievementOffset");
        // GameObject.Find sees only active objects, so this loop yields a frame at a time until
        // the container is active and named AchievementOffset.
        while (AchievementOffset == null) {
            yield return null;
            AchievementOffset = GameObject.Find("AchievementOffset");
        }

        //清空列表
        Common.Helper.DestroyChildren(AchievementOffset);

        //添加成就
        foreach (var achieveid in GameGlobal.CouldGetAchieveIDs) {
            Robot.AchievementDef def = Robot.AchievementParser.AchievementInfos[achieveid];
            if (def.achievementType != Robot.AchievementType.State) {
                continue;
            }
            if (def.LimitDef.LimitType != Robot.AchievementLimitType.Achievement_LimitType_AddMoney) {
                continue;
            }
            // A new prefab instance is loaded from the game UI resource path for each matching id.
            GameObject AchievementItem = (GameObject)UnityEngine.GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "AchievementItem", typeof(GameObject)));
            Common.Helper.Bind(AchievementOffset.transform, AchievementItem, false);
            global::AchievementItem curAchievementItem = AchievementItem.GetComponent<global::AchievementItem>();
            curAchievementItem.AchievemetId = achieveid;
            curAchievementItem.isActive = true;
            curAchievementItem.UpdateItem();
        }
        GameObject AchievementView = GameObject.Find("AchievementView");
        if (AchievementView != null) {
            AchievementView.GetComponent<UIScrollView>().ResetPosition();
        }
        // Setting repositionNow asks the UIGrid to lay out the new children again.
        AchievementOffset.GetComponent<UIGrid>().repositionNow = true;
    }
    #endregion
}
