/*
 * Waits one frame after the panel is enabled, then shows the text stored in GameGlobal.RemindStr.
 */
using UnityEngine;
using System.Collections;

public class UI_Remind : MonoBehaviour {
	
	public UILabel DesLabel;
	
	void OnEnable()
    {
		StartCoroutine(UpdateRemind());
    }
	
	IEnumerator UpdateRemind()
    {
        GameObject Remind = GameObject.Find("UI_Remind");
        yield return Remind;
		
		DesLabel.text = GameGlobal.RemindStr;
	}
}
