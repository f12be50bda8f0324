/*
 * Downloads the server list text over HTTP from the configured download host, parses it into
 * ServerListParser's static table and creates one ServerItem per entry in the grid. OpenLoginUI
 * empties the grid before each download so repeated calls do not stack rows. When the rows are
 * built, it asks the UI_Login object to show the list.
 */
using UnityEngine;
using System.Collections;
using Common;


public class UI_ServerList : MonoBehaviour {

	public GameObject ServerListGrid;
	// Use this for initialization
	void Start () {
	
	}
	
	public void OpenLoginUI()
	{
		Helper.DestroyChildren(ServerListGrid);
        StartCoroutine(DownloadFile());
	}
		
	IEnumerator DownloadFile()
    {
        string url = "http://" + Global.Config.Download_IP + "/" + Global.Config.Download_Path + "/ServerList.txt";
        WWW asset = new WWW(url);
        yield return asset;
		
		if (asset.isDone == true && string.IsNullOrEmpty(asset.error))
        {
            // The static table is emptied before OnLoad reads the downloaded text into it.
            ServerListParser.ServerListDefInfos.Clear();
            string TableContent = System.Text.Encoding.UTF8.GetString(asset.bytes);

            ServerListParser curServerListParser = new ServerListParser();
            curServerListParser.szFileName = "ServerList";
            curServerListParser.Reader = new System.IO.StringReader(TableContent);
            curServerListParser.OnLoad();

            for (int i = 0; i < ServerListParser.ServerListDefInfos.Count; i++)
            {
			    ServerListDef curServerListDef = ServerListParser.ServerListDefInfos[i];
                GameObject go = (GameObject)Instantiate(Resources.Load(GameGlobal.GameUIPath + "ServerItem", typeof(GameObject)));
                Common.Helper.Bind(ServerListGrid.transform,go,false);
                go.GetComponent<ServerItem>().index = i;
                go.GetComponent<ServerItem>().serverName = curServerListDef.Name;
                // Server numbers are one-based, so the first entry shows as 1.
                go.GetComponent<ServerItem>().serverQuNum = i+1;
                go.GetComponent<ServerItem>().LinkIP = curServerListDef.LinkIP;
                go.GetComponent<ServerItem>().UpdateItem();				
            }
            ServerListGrid.GetComponent<UIGrid>().repositionNow = true;
            GameObject.Find("UI_Login").SendMessage("ShowServerList",SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // On failure nothing is created and the grid stays empty.
            Debug.LogError("ServerList download failed: " + asset.error);
        }
	}
	
	
}
