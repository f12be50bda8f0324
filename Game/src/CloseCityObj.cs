/*
 * Hides GameGlobal.CityObj on click; does nothing while it is null.
 */
using UnityEngine;
using Robot;

public class CloseCityObj : MonoBehaviour
{
	public void OnClick()
	{
        if (GameGlobal.CityObj == null)
            return;
        GameGlobal.CityObj.SetActive(false);
	}
}
