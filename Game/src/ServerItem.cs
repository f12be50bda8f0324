/*
 * Represents one entry in the login server list. UpdateItem writes the name and the area number
 * followed by 区. A click switches Global.Config.ServerIp to LinkIP when it is not empty, saves
 * index in PlayerPrefs under serverIndex, and tells the UI_Login object to run ShowServerList.
 */
using UnityEngine;
using Robot;

public class ServerItem : MonoBehaviour 
{
	[HideInInspector]
    public int index = -1;
	[HideInInspector]
	public string serverName = string.Empty;
	[HideInInspector]
	public int serverQuNum = -1;
	[HideInInspector]
	public string LinkIP = string.Empty;

	public UILabel ServerName;
	public UILabel ServerState;
	public UILabel ServerQuNum;

	void OnClick()
	{
		if (LinkIP != string.Empty)
		{
			Global.Config.ServerIp = LinkIP;
		}

		PlayerPrefs.SetInt("serverIndex", index);
		
		// A UI_Login object must exist; DontRequireReceiver only lets the message go unhandled
		// when no component defines ShowServerList.
		GameObject curObj = GameObject.Find("UI_Login");
		curObj.SendMessage("ShowServerList", SendMessageOptions.DontRequireReceiver);

	}

	public void UpdateItem()
	{
		ServerName.text = serverName;
        ServerQuNum.text = serverQuNum.ToString() + "区";
	}
}
