/*
 * Queues callbacks that need a machine's asset bundle and runs each one once the bundle is on
 * disk. AddBackDownload calls back at once if the file exists and otherwise enqueues the request.
 * Update polls the queue while IsLoad is false. CheckDownDownloadFile compares the head entry's
 * local file against the MD5 in the download table, and LoadAssetBundle fetches, decompresses,
 * verifies and writes the bundle, then invokes and dequeues the head entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;
using Object = UnityEngine.Object;
using Robot;
using Common;

public class LoadManager : MonoBehaviour
{
	List<BackLoader> BackLoaderList = new List<BackLoader>();
	List<string> LoadList = new List<string>();
	bool IsLoad;

	/// <summary>
	/// Creates a persistent, unsaved LoadManager host only when none exists, so repeated calls add
	/// no second instance.
	/// </summary>
	public static void Check()
	{
		if (FindObjectOfType<LoadManager>() == null)
		{
			GameObject newGO = new GameObject("LoadManager");
			newGO.hideFlags = HideFlags.DontSave;
			DontDestroyOnLoad(newGO);
			newGO.AddComponent<LoadManager>();
		}
	}
	
    void Update()
	{
		if(IsLoad){
			return;
		}

		CheckDownDownloadFile();
	}

	public void AddBackDownload(BackLoaderFunc func, ArrayList dataList){
		// dataList[0] must be a boxed int machine id; unknown ids are dropped without calling
		// func.
		int MachinID = (int)dataList[0];
		if(!MachineParser.MachineDefInfos.ContainsKey(MachinID)){
			return;
		}
		MachineDef machine = MachineParser.MachineDefInfos[MachinID];

		string AssetPath = Application.persistentDataPath+"/"+machine.PrefabName + ".assetbundle";
		FileInfo file = new FileInfo (AssetPath);
		// Only existence is checked here; the MD5 check applies only to requests that get queued.
		if(file.Exists){
			func(dataList);
			return;
		}
		
		BackLoader back = new BackLoader();
		back.func = func;
		back.dataList = dataList;
		BackLoaderList.Add(back);
	}

	public void CheckDownDownloadFile(){
		if(BackLoaderList.Count==0){
			return;
		}
		IsLoad = true;
		// Only the queue head is handled per pass; the remaining requests wait until it finishes.
		int MachinID = (int)BackLoaderList[0].dataList[0];
		if(!MachineParser.MachineDefInfos.ContainsKey(MachinID)){
			return;
		}

		//需要下载列表
		List<string> NeedList = new List<string>();

		MachineDef machine = MachineParser.MachineDefInfos[MachinID];
		NeedList.Add (machine.PrefabName + ".assetbundle");
		string FileName;

		foreach (string fileName in NeedList) {
			FileName = fileName;
			DownloadDef def = DownloadParser.DownloadDefInfos[FileName];
			string FilePath = Application.persistentDataPath+"/"+FileName;
			FileInfo file = new FileInfo (FilePath);
			if (file.Exists){		
				FileStream fsRead = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
				MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
				// The hash is hex-encoded as lowercase two-digit bytes, so 0x0A becomes "0a",
				// giving a 32-character string to compare with MD5_Code.
				byte[] retVal = md5.ComputeHash(fsRead);
				fsRead.Close();
				StringBuilder newFileName = new StringBuilder();
				for (int i = 0; i < retVal.Length; i++)
				{
					newFileName.Append(retVal[i].ToString("x2"));
				}
				string CurFileMD5 = newFileName.ToString();
				if(CurFileMD5 == def.MD5_Code){
					continue;
				}
				LoadList.Add(FileName);
			}else{
				LoadList.Add(FileName);
			}
		}
		
		//需要下载文件
		if (LoadList.Count > 0) {
			StartCoroutine (LoadAssetBundle ());
		}else{
			// An empty LoadList means the local copy matched, so the head callback runs now and
			// IsLoad is released for the next Update.
			string AssetPath = Application.persistentDataPath+"/"+machine.PrefabName + ".assetbundle";
			FileInfo assetFile = new FileInfo (AssetPath);
			if(assetFile.Exists){
				BackLoaderList[0].func(BackLoaderList[0].dataList);
				BackLoaderList.RemoveAt(0);
			}
			IsLoad = false;
		}
	}

	public IEnumerator LoadAssetBundle()
	{
		if (LoadList.Count == 0) {
			yield return null;
		}
		string BundleURL = string.Empty;
		string PrefabName = LoadList [0];

		BundleURL = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/Android/" + PrefabName;
		Debug.Log(BundleURL);
		WWW baseAsset = new WWW(BundleURL);
		yield return baseAsset;
		
		if (baseAsset.isDone)
		{
			if (baseAsset.error == null)
			{
				// The server copy is compressed; the MD5 is taken on the decompressed bytes, which
				// matches how local files are hashed.
				byte[] fileData = CompressHelper.DecompressBytes(baseAsset.bytes);
				DownloadDef def = DownloadParser.DownloadDefInfos[PrefabName];
				if (GetMD5(fileData) != def.MD5_Code)
				{
					Debug.Log(PrefabName + "---MD5 mismatch");
					// On a mismatch the head request is discarded without its callback being
					// called.
					BackLoaderList.RemoveAt(0);
					LoadList.Clear();
					IsLoad = false;
					yield break;
				}
				File.WriteAllBytes(Application.persistentDataPath + "/" + PrefabName , fileData);
				Debug.Log("Write: "+PrefabName);
				
				// The callback runs only after the write, so the bundle file already exists when
				// it is called.
				BackLoaderList[0].func(BackLoaderList[0].dataList);
				BackLoaderList.RemoveAt(0);
				
				//先判断LoadList是否包含PrefabName，避免下载线程已将PrefabName删除
				if(LoadList.Contains(PrefabName))
					LoadList.RemoveAt(0);
				if(LoadList.Count>0){
					StartCoroutine (LoadAssetBundle());
				}

				else if (LoadList.Count == 0)
				{
					if(BackLoaderList.Count==0)
					{
						Finish();
					}else{
						// When more requests are queued, the check restarts directly and IsLoad
						// stays true between them.
						CheckDownDownloadFile();
					}
				}
			}else{
				Debug.Log(PrefabName+"---"+baseAsset.error);
				// On a network error the head request stays queued, so the next Update tries it
				// again.
				LoadList.Clear();
				IsLoad = false;
			}
		}
	}

	void Finish(){
		IsLoad = false;
		Debug.Log("Finish");
	}

	private static string GetMD5(byte[] data)
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] retVal = md5.ComputeHash(data);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < retVal.Length; i++)
		{
			sb.Append(retVal[i].ToString("x2"));
		}
		return sb.ToString();
	}
}
