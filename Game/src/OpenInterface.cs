/*
 * A button handler that switches the UI to another interface. OnClick hides each listed
 * GameObject, finds and destroys the named ones, and disables the main city rotation and camera
 * scripts. It then either handles one of two return paths back from team edit or, for any other
 * non-empty EventName, updates the city button panels and calls LoadUI. LoadUI instantiates a back
 * panel and the requested prefab from Resources under UI_Anchor_Center, and it records the new UI
 * in GameGlobal.LastOpenInterface.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;


public class OpenInterface : MonoBehaviour
{
    /// <summary>
    /// This is the name of the prefab to open; an empty value makes OnClick only close, destroy and
    /// disable.
    /// </summary>
    public string EventName = string.Empty;

    public List<GameObject> CloaseInterfaces = new List<GameObject>();

    /// <summary>
    /// These names are looked up with GameObject.Find, so only active objects with exactly these
    /// names are destroyed.
    /// </summary>
    public List<string> DestoryInterfaces = new List<string>();


    public void OnClick()
    {
        GameGlobal.ClearMemory();

        foreach (var go in CloaseInterfaces)
        {
            if (go == null)
            {
                continue;
            }

            go.SetActive(false);
        }

        foreach (var item in DestoryInterfaces)
        {
            GameObject go = GameObject.Find(item);

            if (go == null)
            {
                continue;
            }

            go.SetActive(false);
            Destroy(go);
        }

        // The scripts are found before the branches so that the machine bag return path can enable
        // them again.
        MainCityRotation script = GameObject.FindObjectOfType<MainCityRotation>();
        MainCityChangeCameraPos script2 = GameObject.FindObjectOfType<MainCityChangeCameraPos>();
        if (script != null)
        {
            script.enabled = false;
        }
        if (script2 != null)
        {
            script2.enabled = false;
        }

        // When team edit was opened from the machine bag, this removes the back panel, clears the
        // flag, and shows the main city again with both drag scripts re-enabled.
        if (EventName == "UI_TeamEdit" && GameGlobal.IsOpenMachineBag)
        {
            GameObject goBack = GameObject.Find("UI_Back");
            if (goBack != null)
            {
                Destroy(goBack);
            }

            GameGlobal.IsOpenMachineBag = false;

            GameGlobal.UI_MainCity.SetActive(true);
            GameGlobal.CityObj.SetActive(true);
            GameGlobal.UI_MainCity.SetActive(true);

            if (script != null)
            {
                script.enabled = true;
            }
            if (script2 != null)
            {
                script2.enabled = true;
            }

            // Planet_3D is deactivated only when it is set.
            if (GameObject.FindObjectOfType<UiCtrl>().Planet_3D)
            {
                GameObject.FindObjectOfType<UiCtrl>().Planet_3D.SetActive(false);
            }

            return;
        }

        // When returning to the ore screen, its OreUI and Title are shown again and it becomes
        // LastOpenInterface. Every stove's BoxCollider is also re-enabled, while the drag scripts
        // stay disabled.
        if (EventName == "UI_TeamEdit" && GameGlobal.IsOreOpenMahineBag)
        {
            GameObject goBack = GameObject.Find("UI_Back");
            if (goBack != null)
            {
                Destroy(goBack);
            }

            GameGlobal.IsOreOpenMahineBag = false;

            GameObject goOre = GameObject.Find("UI_Ore");
            if (goOre != null)
            {
                goOre.GetComponent<UI_Ore>().OreUI.SetActive(true);
                goOre.GetComponent<UI_Ore>().Title.SetActive(true);

                GameGlobal.LastOpenInterface = goOre;
            }
            StoveLevelUp[] SLUps = GameObject.FindObjectsOfType<StoveLevelUp>();
            foreach (var SLUp in SLUps)
            {
                SLUp.Stove.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            return;
        }

        if (EventName != string.Empty)
        {
            // Confirm and remind dialogs leave the button panels untouched; player phase up and
            // item tool keep them visible, and every other interface hides them.
            if (EventName != "UI_Confirm" && EventName != "UI_Remind")
            {
                if (EventName == "UI_PlayerPhaseUp" || EventName == "UI_ItemTool")
                {
                    GameGlobal.ShowMainCityBtnPanel();
                    GameGlobal.ShowOtherCityBtnPanel();
                }
                else
                {
                    GameGlobal.HideMainCityBtnPanel();
                    GameGlobal.HideOtherCityBtnPanel();
                }
            }

            // Any Ore_3D object is destroyed before the new interface loads.
            GameObject go = GameObject.Find("Ore_3D");
            if (go != null)
            {
                Destroy(go);
            }

            LoadUI(EventName);
        }
    }


    private void LoadUI(string curUI_Name)
    {
        // UI_Anchor_Center must exist, because both new objects are bound under its transform.
        GameObject UI_Anchor_Center = GameObject.Find("UI_Anchor_Center");

        GameObject old_UI_Back = GameObject.Find("UI_Back");
        // Confirm, remind and main role level up keep the existing back panel, so they open on top
        // of the current interface.
        if (old_UI_Back != null && curUI_Name != "UI_Remind" && curUI_Name != "UI_Confirm"&&curUI_Name != "UI_MainRoleLevelUp")
        {
            Destroy(old_UI_Back);
        }

        // UI_StarLevel gets no new back panel, yet it still destroyed the old one above.
        if (curUI_Name != "UI_StarLevel" && curUI_Name != "UI_Remind" && curUI_Name != "UI_Confirm" && curUI_Name != "UI_MainRoleLevelUp")
        {
            //UI_Back
            GameObject new_UI_Back = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + "UI_Back", typeof(GameObject)));
            // This strips the 7-character "(Clone)" suffix that Instantiate appends, so later
            // GameObject.Find("UI_Back") calls match.
            new_UI_Back.name = new_UI_Back.name.Substring(0, new_UI_Back.name.Length - 7);
            Helper.Bind(UI_Anchor_Center.transform, new_UI_Back, false);
        }

        //UI
        GameObject new_UI = (GameObject)GameObject.Instantiate(Resources.Load(GameGlobal.GameUIPath + curUI_Name, typeof(GameObject)));
        new_UI.name = new_UI.name.Substring(0, new_UI.name.Length - 7);
        Helper.Bind(UI_Anchor_Center.transform, new_UI, false);

        // Remind and confirm dialogs do not replace LastOpenInterface, so the interface beneath
        // them stays recorded.
        if (curUI_Name == "UI_Remind" || curUI_Name == "UI_Confirm")
        {
            return;
        }

        GameGlobal.LastOpenInterface = new_UI;
    }
}
