/*
 * When enabled, waits a frame and finds UI_Activity, then looks up its child
 * Activity_<GameGlobal.ActivityIndex>. It resets that index to 1 for later openings and, after
 * another frame, switches that child's UIToggle on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Activity : MonoBehaviour {
    void OnEnable() {
        StartCoroutine(OpenOtherActivity());
    }

    IEnumerator OpenOtherActivity() {
        yield return null;
        GameObject UI_Activity = GameObject.Find("UI_Activity");
        yield return null;

        GameObject ActivityBtn = null;
        ActivityBtn = Common.Helper.FindChild(UI_Activity, "Activity_" + GameGlobal.ActivityIndex);
        GameGlobal.ActivityIndex = 1;
        yield return null;
        ActivityBtn.GetComponent<UIToggle>().value = true;
    }
}
