/*
 * Tears down the main city interface. It destroys UI_Back, UI_ItemTool, UI_PlayerPhaseUp,
 * UI_StarLevel, the UiCtrl's Planet_3D and any UI_LevelMap, but only deactivates UI_MainCity. It
 * also disables the MainCityRotation and MainCityChangeCameraPos scripts and destroys the objects
 * held in GameGlobal.CurEnableObj and LastOpenInterface.
 */
using System;
using UnityEngine;
using Common;
using Robot;

public class CloseAllGUI : MonoBehaviour
{


    public void OnClick()
    {
        // GameObject.Find returns only active objects, so inactive ones with these names are left
        // in place.
        GameObject UI_BackNode = GameObject.Find("UI_Back");
        if (UI_BackNode != null)
        {
            Destroy(UI_BackNode);
        }
        GameObject UI_MainCity = GameObject.Find("UI_MainCity");
        if (UI_MainCity != null)
        {
            // UI_MainCity is kept but deactivated, so later GameObject.Find calls for it return
            // null.
            UI_MainCity.SetActive(false);
        }
        GameObject UI_ItemTool = GameObject.Find("UI_ItemTool");
        if (UI_ItemTool != null)
        {
            Destroy(UI_ItemTool);
        }
        GameObject UI_PlayerPhaseUp = GameObject.Find("UI_PlayerPhaseUp");
        if (UI_PlayerPhaseUp != null)
        {
            Destroy(UI_PlayerPhaseUp);
        }
        GameObject UI_StarLevel = GameObject.Find("UI_StarLevel");
        if (UI_StarLevel != null)
        {
            Destroy(UI_StarLevel);
        }
        // A UiCtrl must exist in the scene; only its Planet_3D reference is null-checked.
        UiCtrl curUiCtrl = UnityEngine.Object.FindObjectOfType<UiCtrl>();
        GameObject Planet_3D = curUiCtrl.Planet_3D;
        if (Planet_3D != null)
        {
            Destroy(Planet_3D);
        }
        if (UnityEngine.Object.FindObjectOfType<UI_LevelMap>() != null)
        {
            UI_LevelMap curLevelMap = UnityEngine.Object.FindObjectOfType<UI_LevelMap>();
            GameObject mObj = curLevelMap.gameObject;
            if (mObj != null)
            {
                Destroy(mObj);
            }
        }
        MainCityRotation curRotation = UnityEngine.Object.FindObjectOfType<MainCityRotation>();
        MainCityChangeCameraPos curChangePos = UnityEngine.Object.FindObjectOfType<MainCityChangeCameraPos>();
        if (curRotation != null)
        {
            curRotation.enabled = false;
        }
        if (curChangePos != null)
        {
            curChangePos.enabled = false;
        }
        if(GameGlobal.CurEnableObj != null)
        {
        	Destroy(GameGlobal.CurEnableObj);
        }
        if (GameGlobal.LastOpenInterface == null)
        {
            return;
        }
        Destroy(GameGlobal.LastOpenInterface);
        // The reference is cleared after Destroy, so GameGlobal no longer points at the removed
        // interface.
        GameGlobal.LastOpenInterface = null;
    }
}
