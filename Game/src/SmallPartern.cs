/*
 * Handles a click on a partner slot. It checks that the slot is set up and the player's level is
 * high enough, then records the selection in GameGlobal and opens the machine bag through
 * OpenInterface.
 */
using UnityEngine;

public class SmallPartern : MonoBehaviour {

    public int SmallParternIndex = -1;

    public int MachineIndex = -1;

    public int LevelLimit;

    public GameObject UnUseImg;

    public GameObject UseImg;

    public UILabel MachineName;

    public GameObject HeadImg;

	void OnClick () {
        // A click is ignored when the index is -1 or LevelLimit is 0.
        if (SmallParternIndex == -1)
            return;

        if (LevelLimit == 0)
            return;

        if (Robot.Hero.playerData.GetPlayerMachineData().Level < LevelLimit)
        {
            string tips = "等级需达到" + LevelLimit + "级";

            GameGlobal.Remind(tips);
            return;
        }

        GameGlobal.IsSmallPartern = true;

        UiCtrl mCtrl = FindObjectOfType<UiCtrl>();

        UI_TeamEdit mTeamEdit = FindObjectOfType<UI_TeamEdit>();

        // An owned slot with no machine assigned does nothing more, but IsSmallPartern has already
        // been set to true by then.
        if (GameGlobal.IsHaveSmallParten(SmallParternIndex) && MachineIndex == -1)
            return;

        GameGlobal.SelectMachineIndex = MachineIndex;

        GameGlobal.IsOpenMachineBag = false;

        GameGlobal.CurrTeamIndex = 1;

        GameGlobal.DestroyEdit();    

        OpenInterface ef = new OpenInterface();
        ef.EventName = "UI_MachineBag";
        ef.OnClick();

        // Set only after the bag is opened, so code run during ef.OnClick still sees the old
        // value.
        GameGlobal.SelectSmallPartenIndex = SmallParternIndex;

	}
}
