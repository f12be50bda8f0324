/*
 * Syncs the sound and music toggles with GameGlobal when the settings panel opens; a checked
 * toggle means that sound is off.
 */
using UnityEngine;

public class UI_Settings : MonoBehaviour {
	
	
	void OnEnable()
	{
		//settings music and sounde
		GameObject VoiceCotrl = GameObject.Find("VoiceCotrl");
		if(VoiceCotrl!=null)
		{
			VoiceCotrl.GetComponent<UIToggle>().value = !GameGlobal.IsSoundEffect;
		}
		
		GameObject BGMCotrl = GameObject.Find("BGMCotrl");
		if(BGMCotrl!=null)
		{
			BGMCotrl.GetComponent<UIToggle>().value = !GameGlobal.IsMusicBg;
		}
	}
	
	
}
