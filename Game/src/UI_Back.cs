/*
 * After a one-frame wait, sets the "back" icon on the BG child of the UI_Back object. This happens
 * only when a UI_StarLevel component exists in the scene, and any missing piece ends the coroutine
 * quietly.
 */
using UnityEngine;
using System.Collections;

public class UI_Back : MonoBehaviour 
{
    void OnEnable()
    {
        StartCoroutine(UpdateBG());
    }

    IEnumerator UpdateBG()
    {
        yield return null;
        GameObject BG = GameObject.Find("UI_Back");
        yield return BG;

        if (GameObject.FindObjectOfType<UI_StarLevel>() == null)
        {
            yield break;
        }
        if (BG == null)
        {
            yield break;
        }
        GameObject Bg = Common.Helper.FindChild(BG, "BG");
        if (Bg == null)
        {
            yield break;
        }
        GameGlobal.SetItemIcon(Bg, "back");
    }
}
