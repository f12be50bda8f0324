/*
 * Draws one hero card in the picture-book grid and routes clicks on it. UpdatePictureItem shows
 * the hero's icon and name, then checks IsInMyMachineList. Owned heroes get the background, full
 * alpha and an enabled button; other heroes get the "none" marker, 0.4 alpha and a disabled
 * button. When isClick is true, OnClick opens the detail view inside UI_Picture. Otherwise it
 * stores the hero in GameGlobal and opens a loader whose callback, AfterPictureItem, picks the
 * camp list holding the hero, sorts it and opens UI_PlayerPhaseUp at the hero's position.
 */
using UnityEngine;
using Robot;

public class PictureItem : MonoBehaviour {

    public void UpdatePictureItem()
    {
        // A card with no definition keeps whatever it showed before.
        if (mMachineDef == null)
        {
            return;
        }

        isClick = true;

        ImageBg.SetActive(false);
        ImageNone.SetActive(false);
        GameGlobal.SetItemIcon(Image,mMachineDef.ImageName);
        this.NameLabel.text = mMachineDef.MachineName;

        if (!IsInMyMachineList())
        {
            isClick = false;
            ImageNone.SetActive(true);
            // Setting from and to to the same value makes the tween hold a fixed alpha rather than
            // animate.
            Image.transform.GetComponent<TweenAlpha>().from = 0.4f;
            Image.transform.GetComponent<TweenAlpha>().to = 0.4f;
            Image.transform.GetComponent<TweenAlpha>().Play();
            this.transform.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            isClick = false;
            ImageBg.SetActive(true);
            Image.transform.GetComponent<TweenAlpha>().from = 1f;
            Image.transform.GetComponent<TweenAlpha>().to = 1f;
            Image.transform.GetComponent<TweenAlpha>().Play();
            this.transform.GetComponent<UIButton>().enabled = true;
        }
    }

    void OnClick()
    {
        // SelectMachineDefID carries the choice across the loader, because the static callback
        // cannot reach this instance.
        if (!isClick)
        {
			GameGlobal.WillChangeScene = "PictureItem";
			GameGlobal.SelectMachineDefID = mMachineDef.DefID;
			GameGlobal.OpenLoader(AfterPictureItem);
			return;
        }

        // The detail view is shown by toggling panels on the first UI_Picture found and asking it
        // to fill in info and load the model for mMachineDef.
        UI_Picture curUI_Picture = FindObjectOfType<UI_Picture>();
        curUI_Picture.MainPicture.SetActive(true);
        curUI_Picture.PictureList.SetActive(false);
        curUI_Picture.curMachineDef = mMachineDef;
        curUI_Picture.ShowPlayerInfo();
        curUI_Picture.LoadRobot();
    }

	static void AfterPictureItem()
	{
		// An ID not in the definition table ends the callback before any interface changes.
		if(! MachineParser.MachineDefInfos.ContainsKey(GameGlobal.SelectMachineDefID))
		{
			return;
		}
		
		MachineDef curMachineDef = MachineParser.MachineDefInfos[GameGlobal.SelectMachineDefID];
		// Camps are tested in order 1, 2, 3. A hero found in none leaves CurrPictureMachineDefs as
		// it was before sorting.
		if( MachineParser.MachineDefInfos_Camp_1.Contains(curMachineDef) )
		{
			GameGlobal.CurrPictureMachineDefs = MachineParser.MachineDefInfos_Camp_1;
		}
		else if(MachineParser.MachineDefInfos_Camp_2.Contains(curMachineDef))
		{
			GameGlobal.CurrPictureMachineDefs = MachineParser.MachineDefInfos_Camp_2;
		}
		else if(MachineParser.MachineDefInfos_Camp_3.Contains(curMachineDef))
		{
			GameGlobal.CurrPictureMachineDefs = MachineParser.MachineDefInfos_Camp_3;
		}
		
		GameGlobal.CurrPictureMachineDefs = GameGlobal.SortMachineDefs(GameGlobal.CurrPictureMachineDefs);
		
		GameGlobal.CurEnableObj = FindObjectOfType<UI_Picture>().gameObject;
		GameGlobal.CurEnableObj.SetActive(false);
		
		// The index is taken after sorting, so it points into the sorted list; IndexOf yields -1
		// if the hero is not in it.
		GameGlobal.curSelectPictureMachineIndex = GameGlobal.CurrPictureMachineDefs.IndexOf(curMachineDef);
		GameGlobal.curOpenMachineInfoType = "SelectMachineInfoInPicture";
		GameGlobal.OpenInterface("UI_PlayerPhaseUp");
	}
	
	// 判断图鉴内的英雄是否在英雄列表中
    private bool IsInMyMachineList()
    {
        // Scans every owned hero in order. Owned entries whose DefID has no definition are skipped
        // rather than compared.
        foreach (MachineData curMachineData in Hero.playerData.MachineDataList)
        {
            if (!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID))
            {
                continue;
            }
            if (MachineParser.MachineDefInfos[curMachineData.MachineDefID] == mMachineDef)
            {
                return true;
            }
        }
        return false;
    }

	public MachineDef mMachineDef;
	public UILabel NameLabel;
	public GameObject Image;
	public GameObject ImageBg;
	public GameObject ImageNone;
	public PictureItem LeftPictureItem;
	public PictureItem RightPictureItem;

    /// <summary>
    /// Selects OnClick's path: true opens the detail view in place, false goes through the loader.
    /// </summary>
    public bool isClick = true;
    public int index = -1;
}
