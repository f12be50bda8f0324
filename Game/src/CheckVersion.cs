/*
 * On startup, loads the client config and asks the download server whether this client version is
 * current. If it is, the loader object is activated and this object removed; otherwise the login
 * screen's update panel is shown. A request that gets no response is sent again with the same URL.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

using BestHTTP;
using Common;


public class CheckVersion : MonoBehaviour {
	public GameObject loaderObj;

    private static Dictionary<string, int> oj;
	void Awake()
	{
		Global.LoadConfig();
	}

	// Use this for initialization
	void Start () {
		Global.callAndroidJava("unityCallGetJavaPlatform");
        
		// Awake has already run LoadConfig, so Global.Config is filled in when this URL is built.
		HTTPManager.SendRequest("http://"+Global.Config.Download_IP+"/ashx/CheckVersion.ashx?ClientVersion="+GlobalDefine.Version,CheckFinish);
	}

	void CheckFinish(HTTPRequest request, HTTPResponse response){
		if(response!=null){
			Debug.Log(response.DataAsText);
			bool IsSame = response.DataAsText=="IsSame";
			Debug.Log("CheckVersion:"+IsSame);
			Check(IsSame);
		} else {
			// A null response means no reply arrived, so the identical request is sent again with
			// this same callback.
			HTTPManager.SendRequest("http://"+Global.Config.Download_IP+"/ashx/CheckVersion.ashx?ClientVersion="+GlobalDefine.Version,CheckFinish);
		}
	}

	public void Check(bool IsSame){
		if (IsSame) {
			loaderObj.SetActive (true);
			Destroy (gameObject);
		} else {
			Object.FindObjectOfType<UI_Login>().UI_UpdateVersion.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the APK URL that matches the current platform type; unmatched types keep the default
	/// URL.
	/// </summary>
	void DownLoad(){
		string DownLoadUrl = "http://www.baidu.com";
		switch(GameGlobal.JavaPlatformType){
		case "baidu":
            DownLoadUrl = "http://" + Global.Config.Download_IP+ "/"+Global.Config.Download_Path + "/Game_baidu.apk";
			break;
		case "qihoo360":
            DownLoadUrl = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/Game_qihoo360.apk";
			break;
		case "xiaomi":
            DownLoadUrl = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/Game_xiaomi.apk";
			break;
		}
        Application.OpenURL(DownLoadUrl);
		Debug.Log("DownLoad");
	}
}
