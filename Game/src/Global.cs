/*
 * Holds process-wide state: the user id, the XML client config and an action manager. Send wraps a
 * packet as JSON and hands it to the GameCtrl object, and a helper calls Java methods on the
 * current Android activity.
 */
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using BestHTTP;
using System;
using Common;


public static class Global {
	public static int UserID = 0;
	public static ClientConfig Config;
	public static ActionManager actionManager = new ActionManager();
	
	public static void LoadConfig()
	{
		TextAsset text = (TextAsset)Resources.Load("ClientConfig", typeof(TextAsset));           //读取XML
		XmlSerializer ser = new XmlSerializer(typeof(ClientConfig));
		StringReader reader = new StringReader(text.text);
		// LoadConfig must run before anything reads Config, which is null until then.
		Config = (ClientConfig)ser.Deserialize(reader);
	}


	public static void Send(Common.IPacket packet, bool CreateUI=true)
	{
		if (CreateUI)
		{
			GameObject.Find("GameCtrl").SendMessage("LoadSendingUI", SendMessageOptions.DontRequireReceiver);
		}
        if (packet is Common.IUserPacket)
        {
            var userPack = (Common.IUserPacket)packet;
            // User packets are stamped with the current UserID, which is 0 until assigned.
            userPack.userID = UserID;
        }
		
		PackTool.SetPackType(packet);

        var jp = new Common.PK_JsonPack();
        jp.type = packet.type;
        jp.GameType = "Robot";
        // The packet is serialized twice, first into JsonStr and then as part of the whole
        // envelope, so the payload travels as an escaped string inside the outer JSON.
        jp.JsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(packet);
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(jp);

        GameObject.Find("GameCtrl").SendMessage("Send", json, SendMessageOptions.DontRequireReceiver);
	}

    public static void callAndroidJava(String methodName, params object[] args)
    {
        AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jobj = jcls.GetStatic<AndroidJavaObject>("currentActivity");
        jobj.Call(methodName, args);
        Debug.Log(methodName + " Called");
    }
}
