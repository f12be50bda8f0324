/*
 * Hides GameGlobal.UI_MainCity on click; does nothing while it is null.
 */
using UnityEngine;
using Robot;

public class CloseMainCityUI : MonoBehaviour
{
	public void OnClick()
	{
        if (GameGlobal.UI_MainCity == null)
            return;
        GameGlobal.UI_MainCity.SetActive(false);
	}
}
