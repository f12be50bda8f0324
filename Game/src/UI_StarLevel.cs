/*
 * Shows the stage-select map. It works out the furthest stage from the player's battle data, shows
 * the one of three maps that holds it, and slides the camera sideways so that stage's star is in
 * view. It then refreshes every StarLevel and makes the current star's name blink. UpdateMapShow
 * keeps this order: UpdateMaxPassID sets maxPassID and curBattleIndex before GetcurStarLevel looks
 * up the star, and the camera moves before the stars and their effects are refreshed.
 */
using UnityEngine;
using System.Collections;
using Robot;
using System.Collections.Generic;

public class UI_StarLevel : MonoBehaviour {

    public GameObject RightAnchor;
    public GameObject LeftAnchor;
	public GameObject RightCorner;
    public GameObject LeftCorner;
	
    public GameObject Map_1;
    public GameObject Map_2;
    public GameObject Map_3;

    public Camera mCamera;

    public Vector3 CameraPosition = Vector3.zero;
    public Vector3 RightZhouPosition = Vector3.zero;
    public Vector3 LeftZhouPosition = Vector3.zero;
    public Vector3 StarLevelViewPosition = Vector3.zero;

    /// <summary>
    /// curBattleIndex picks Map_1, Map_2 or Map_3, and maxPassID is the stage number used in star
    /// names such as Star_12.
    /// </summary>
    private int curBattleIndex = 1;
    private int maxPassID = 1;
    void OnEnable()
    {
        // Captures the camera position and Map_1's scroll and panel positions. The flag is set
        // back to false below, so the next enable captures again unless other code sets the flag
        // in between.
        if (!GameGlobal.IsCunPosition)
        {
            GameGlobal.IsCunPosition = true;
            JuanZhouActivition curJuanZhouActivition = Map_1.GetComponent<JuanZhouActivition>();

            CameraPosition = mCamera.transform.localPosition;
            LeftZhouPosition = curJuanZhouActivition.LeftZhou_1.transform.localPosition;
            RightZhouPosition = curJuanZhouActivition.RightZhou_1.transform.localPosition;
            StarLevelViewPosition = curJuanZhouActivition.mUIPanel.transform.localPosition;
        }
		
		// If UI_StarLevel is found, the coroutine does not yield, so the map and camera update
		// runs right here, before the flag is reset.
		StartCoroutine(UpdateMapShow());
        GameGlobal.IsCunPosition = false;
        GameGlobal.HideMainCityBtnPanel();
        GameGlobal.HideOtherCityBtnPanel();

        GameGlobal.StarLevelCamera = mCamera.gameObject;
    }

    IEnumerator UpdateMapShow()
    {
        GameObject starLevel = GameObject.Find("UI_StarLevel");
        if (starLevel == null)
        {
            yield return starLevel;
        }
		UpdateMaxPassID();
        Map_1.SetActive(false);
        Map_2.SetActive(false);
        Map_3.SetActive(false);
        if (curBattleIndex == 1)
        {
            Map_1.SetActive(true);
        }
        else if (curBattleIndex == 2)
        {
            Map_2.SetActive(true);
        }
        else if (curBattleIndex == 3)
        {
            Map_3.SetActive(true);
        }
        GameObject curStarLevel = GetcurStarLevel(curBattleIndex);

        // Corner positions are taken relative to the camera and shifted by the captured camera x,
        // which gives the scroll limits.
        Vector3 maxRelativePos = mCamera.transform.InverseTransformPoint(RightCorner.transform.position);
        maxRelativePos = new Vector3(CameraPosition.x + maxRelativePos.x, maxRelativePos.y, maxRelativePos.z);

        Vector3 minRelativePos = mCamera.transform.InverseTransformPoint(LeftCorner.transform.position);
        minRelativePos = new Vector3(CameraPosition.x + minRelativePos.x, minRelativePos.y, minRelativePos.z);

        Vector3 relativePos = Vector3.zero;
        if (curStarLevel != null)
        {
            relativePos = mCamera.transform.InverseTransformPoint(curStarLevel.transform.position);
        }
        // The usable width is the anchor distance less 290 units. For example, anchors at -640 and
        // 640 give 990, so the camera centre must stay 495 units inside each corner.
        float panelWidth = Mathf.Abs(RightAnchor.transform.localPosition.x - LeftAnchor.transform.localPosition.x) - 100 - 190;

        // Aims the camera 60 units left of the star; if no star is found, the offset is zero and
        // the camera only moves 60 units left.
        float curXCamera = mCamera.transform.localPosition.x + relativePos.x - 60;
        // With corners at -1000 and 2000 and a half width of 495, any target is clamped into the
        // range -505 to 1505.
        curXCamera = Mathf.Clamp(curXCamera, minRelativePos.x + panelWidth / 2.0f, maxRelativePos.x - panelWidth / 2.0f);
        mCamera.transform.localPosition = new Vector3(curXCamera, mCamera.transform.localPosition.y, mCamera.transform.localPosition.z);

        OnUpdateStarLevel();
        ShowCurEffect();
    }

    public void UpdateMaxPassID()
    {
        // Each call starts over from stage 1 on map 1.
        curBattleIndex = 1;
        maxPassID = 1;
        int passID = 1;
            List<int> keyList = new List<int>(Hero.playerData.battleData.BattleList.Keys);
            foreach (var key in keyList)
            {
                // Integer division by 100 turns a battle key into its stage, so 1203 becomes 12;
                // only stages 1 to 25 can raise maxPassID.
                passID = key / 100;
                if (passID <= 25 && passID >= 1 && passID > maxPassID)
                {
                    maxPassID = passID;
                }
                // Seeing stage 11 moves to map 2 and seeing stage 19 moves to map 3; within one
                // call the index never goes back down.
                if (passID == 11 && curBattleIndex < 2)
                {
                    curBattleIndex = 2;
                }
                if (passID == 19 && curBattleIndex < 3)
                {
                    curBattleIndex = 3;
                }
            }
            // Attackable battles are counted too, so an open stage that is not in BattleList still
            // sets the current map and star.
            foreach (int key in Hero.playerData.battleData.CanAttackBattleIDList)
            {
                passID = key / 100;
                if (passID <= 25 && passID >= 1 && passID > maxPassID)
                {
                    maxPassID = passID;
                }
                if (passID == 11 && curBattleIndex < 2)
                {
                    curBattleIndex = 2;
                }
                if (passID == 19 && curBattleIndex < 3)
                {
                    curBattleIndex = 3;
                }
            }
    }
    void ShowMaxStarLevel()
    {
        GameObject curStarLevel = GetcurStarLevel(curBattleIndex);


        GameObject Name =  Common.Helper.FindChild(curStarLevel, "Name");
        if (Name != null)
        {
            // The tween is added once and reused; each call restarts it so the name pulses from
            // white to red every 1.8 seconds.
            if (Name.GetComponent<TweenColor>() == null)
            {
                Name.AddComponent<TweenColor>();
            }
            TweenColor curTweenColor = Name.GetComponent<TweenColor>();
            curTweenColor.style = UITweener.Style.PingPong;
            curTweenColor.from = Color.white;
            curTweenColor.to = Color.red;
            curTweenColor.duration = 1.8f;
            curTweenColor.ResetToBeginning();
            curTweenColor.Play();
        }
    }

    public GameObject GetcurStarLevel(int battleindex)
    {
        GameObject curStarLevel = null;
        // Any index other than 1, 2 or 3 returns null.
        if (battleindex == 1)
        {
            curStarLevel = Common.Helper.FindChild(Map_1, "Star_" + maxPassID);
        }
        else if (battleindex == 2)
        {
            curStarLevel =Common.Helper.FindChild( Map_2, "Star_" + maxPassID);
        }
        else if (battleindex == 3)
        {
            curStarLevel = Common.Helper.FindChild(Map_3, "Star_" + maxPassID);
        }
        return curStarLevel;
    }
    public void OnUpdateStarLevel()
    {
        UpdateStarLevel();
    }

    void UpdateStarLevel()
    {
        // FindObjectsOfType returns only active objects, so stars on the hidden maps are not
        // updated.
        StarLevel[] StarLevelList = FindObjectsOfType<StarLevel>();

        foreach (StarLevel curStarLevel in StarLevelList)
        {
            curStarLevel.UpdateStar();
        }
        ShowMaxStarLevel();
    }

    public void ShowCurEffect()
    {
        StarLevel[] StarLevelList = FindObjectsOfType<StarLevel>();

        foreach (StarLevel curStarLevel in StarLevelList)
        {
            // Stars without an Effect child are left alone.
            Transform curEffect = curStarLevel.transform.FindChild("Effect");
            if (curEffect == null)
            {
                continue;
            }
            if (curStarLevel.isShowEffect == true)
            {
                curEffect.gameObject.SetActive(true);
            }
            else
            {
                curEffect.gameObject.SetActive(false);
            }
        }
    }
    public void HideCurEffect()
    {
        StarLevel[] StarLevelList = FindObjectsOfType<StarLevel>();

        foreach (StarLevel curStarLevel in StarLevelList)
        {
            Transform curEffect = curStarLevel.transform.FindChild("Effect");
            if (curEffect == null)
            {
                continue;
            }
            curEffect.gameObject.SetActive(false);
        }
    }

    public void OnClickLock()
    {
        GameGlobal.Remind("前面一关还未通过哦");
    }
}
