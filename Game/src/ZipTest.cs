/*
 * On start, opens a scene bundle from persistent storage and loads that scene. It then reads a
 * zipped bundle file and unpacks its first entry. The entry is written out as a new bundle file,
 * which is loaded so its main asset can be instantiated.
 */
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using Ionic.Zip;

public class ZipTest : MonoBehaviour {
	void Start () {
		string u3path = Application.persistentDataPath + "/Room_City_3.unity3d";
		AssetBundle bundle1 = AssetBundle.CreateFromFile(u3path);
		Debug.Log(bundle1);
		Application.LoadLevel("Room_City_3");
	
		StartCoroutine(LoadAssetBundle());
	}
	
	public IEnumerator LoadAssetBundle() {
		string path = "file:///" + Application.persistentDataPath + "/bb.assetbundle";
		WWW baseAsset = new WWW(path);
		yield return baseAsset;
		if (baseAsset.isDone) {
			MemoryStream ms = new MemoryStream(baseAsset.bytes);
			ZipInputStream decompressStream = new ZipInputStream(ms);
			ZipEntry curZipEntry = decompressStream.GetNextEntry();
			// The buffer is sized from the entry's recorded uncompressed size.
			byte[] bytes = new byte[curZipEntry.UncompressedSize];
			int offset = 0;
			// Read may return fewer bytes than asked, so the loop continues until the buffer is
			// full or the stream ends.
			while (offset < bytes.Length) {
				int read = decompressStream.Read(bytes, offset, bytes.Length - offset);
				if (read <= 0) break;
				offset += read;
			}
			System.IO.File.WriteAllBytes(Application.persistentDataPath + "/aa.assetbundle", bytes);
			string loadpath = Application.persistentDataPath + "/aa.assetbundle";
			AssetBundle bundle = AssetBundle.CreateFromFile(loadpath);
			Debug.Log(bundle);
			Instantiate(bundle.mainAsset);
		}
	}
}
