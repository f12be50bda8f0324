/*
 * On first run, copies the bundled zip out of the APK's assets, extracts it into
 * persistentDataPath and deletes the zip. It then records a PlayerPrefs flag, so later runs go
 * straight to activating the next object and destroying this one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

using Object = UnityEngine.Object;

public class LoadStream : MonoBehaviour {
	public GameObject obj;
	// Use this for initialization
	void Start()
	{
		if(PlayerPrefs.HasKey("LoadStream")){
			Finish();
		}else{
			StartCoroutine(BeginLoadStream());
		}
	}

	IEnumerator BeginLoadStream()
	{
		// The jar:file URL reads from inside the APK archive, where streaming assets are packed.
		string StreamingAssetsPathURL = "jar:file://" + Application.dataPath + "!/assets/";
		string fileName = "ResourceBundle_Android.zip";
        string path = StreamingAssetsPathURL + fileName;
        WWW Unzip = new WWW(path);
        yield return Unzip;

		if (Unzip.isDone)
		{
			if (Unzip.error == null)
			{
				 CreateFile(Application.persistentDataPath + "/",fileName, Unzip.bytes , Unzip.bytes.Length);
				 UnZipFile(Application.persistentDataPath + "/" ,fileName);
				 File.Delete(Application.persistentDataPath + "/" + fileName);
               
			}
            // The flag is set even when the read failed, so extraction is never attempted again.
            PlayerPrefs.SetString("LoadStream", "1");
            Finish();
        }
	}

	void Finish(){
		obj.SetActive (true);
		Destroy (gameObject);
	}
	
	void CreateFile(string path, string name, byte[] data, int length)
	{
		FileStream file;
        FileInfo Create = new FileInfo(path + "/" + name);
		if(!Create.Exists)
			file = Create.Create();
		else
			file = Create.OpenWrite();
		file.Write(data , 0 , length);
		file.Close();
        file.Dispose();
	}
	
	void UnZipFile(string path , string name)
	{
        // This is a 40 KB buffer; offset is later reused to hold each Read's byte count.
        int offset = 1024 * 40;

        byte[] data = new byte[offset];
        FileStream s = new FileStream(path + name, FileMode.Open);
        ZipInputStream z = new ZipInputStream(s);
        ZipEntry zEntry;
        while ((zEntry = z.GetNextEntry()) != null)
        {
            // Entry names are appended to path, which already ends in a slash, so the archive's
            // folder layout is rebuilt under persistentDataPath.
            var targetFile = path + zEntry.Name;
            if (zEntry.IsDirectory)
            {
                if (!Directory.Exists(targetFile))
                    Directory.CreateDirectory(targetFile);
				continue;
            }
            // Parent folders are created first because a file entry may come without a preceding
            // directory entry.
            Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
            using (var output = File.Create(targetFile))
            {
                while (true)
                {
                    // Read returns 0 at the end of the current entry, which ends this file's copy
                    // loop.
                    offset = z.Read(data, 0, data.Length);
                    if (offset > 0)
                    {
                        output.Write(data, 0, offset);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        s.Close();
	}

}
