/*
 * Fills three difficulty items one frame after enabling, using consecutive battle ids from
 * GameGlobal.EnterBattleID. Closing destroys the window and reruns UI_LevelMap's OnEnable.
 */
using System.Collections.Generic;
using System.Collections;
using Common;
using Robot;

using UnityEngine;

public class UI_HardSelect : MonoBehaviour
{
    private string MyOwner;

    void OnEnable()
    {
        StartCoroutine(UpdateHardSelect());
    }

    IEnumerator UpdateHardSelect()
    {
        GameObject hardSelect = GameObject.Find("UI_LevelMap_HardSelect");

        yield return hardSelect;
        GameObject CurHardPanel = GameObject.Find("HardPanel");
        for (int i = 0; i < 3; i++)
        {
            GameObject HardItemObj = Helper.FindChild(CurHardPanel, "HardItem_" + i.ToString());
            HardItem curHardItem = HardItemObj.GetComponent<HardItem>();

            // Item i gets EnterBattleID + i; for example, 5000 gives 5000, 5001 and 5002.
            curHardItem.UpdateItem(GameGlobal.EnterBattleID + i);
        }
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
        if (GameObject.FindObjectOfType<UI_LevelMap>())
        {
            GameObject.FindObjectOfType<UI_LevelMap>().OnEnable();
        }
    }
}
