/*
 * When clicked, sends the method name in EventName as a Unity message to the UI_Guild object in
 * the scene, so one script can serve many guild buttons.
 */
using UnityEngine;

public class GuildSendMessage : MonoBehaviour 
{
	public string EventName = string.Empty;
	
	public void OnClick()
	{
		// An empty EventName, or no UI_Guild in the scene, makes the click do nothing.
		if(string.IsNullOrEmpty(EventName))
		{
			return;
		}
		UI_Guild UI_Guild = GameObject.FindObjectOfType<UI_Guild>();
		if (UI_Guild == null)
		{
			return;
		}
		// DontRequireReceiver means no error is raised if UI_Guild has no method with that name.
		UI_Guild.SendMessage(EventName,SendMessageOptions.DontRequireReceiver);
	}
}
