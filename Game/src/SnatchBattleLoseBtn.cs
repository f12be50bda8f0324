/*
 * On click, records this button's target type in GameGlobal, flags that the move came from the
 * snatch screen, and goes to the city.
 */
using UnityEngine;
using Robot;

public class SnatchBattleLoseBtn : MonoBehaviour {

    public BtnType curBtnType = BtnType.GoEquiptLevelUp;
	void OnClick () {

        GameGlobal.IsFromSnatchToOtherUI = true;
        GameGlobal.CurrBtnType = curBtnType;

        GameGlobal.GoRoomCity();
	}
	
	
}
