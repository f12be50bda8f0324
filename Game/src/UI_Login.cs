/*
 * Drives the login screen panels. On start it switches to role creation when
 * GameGlobal.BackToCreatRole is set. It shows the remembered server, or the first one, and sets
 * Global.Config.ServerIp from it. It also sends the registration packet built from the name, sex
 * and camp chosen in GameGlobal.
 */
using UnityEngine;
using System.Security.Cryptography;
using Ionic.Zip;
using Common;
using System;
using Robot;

public class UI_Login : MonoBehaviour 
{
	public GameObject CurUI_Login;
	public GameObject UI_Regist;
	public GameObject UI_CreateRole;
    public GameObject UI_UpdateVersion;
	public GameObject UI_SelectServer;
	public GameObject UI_CurSelectServer;
	public GameObject InputUserName;
	public GameObject LoginEnterBtn;
    
    public UILabel curServerQuNum;
    public UILabel curServerName;
	
	void Start()
	{
        if (!GameGlobal.BackToCreatRole)
            return;
        OpenCreateRole();
	}
	
	
	public void OpenCreateRole()
	{
		CurUI_Login.SetActive (false);
        UI_UpdateVersion.SetActive(false);
		UI_SelectServer.SetActive(false);
		UI_CreateRole.SetActive (true);
		GameGlobal.UpdateRoleModel();
	}
	
	void ShowServerList()
	{
        // A saved index at or beyond the list's count returns early and leaves the panels and
        // ServerIp unchanged; with no saved key, index 0 is used.
        if (PlayerPrefs.HasKey("serverIndex"))
        {
            int curServerIndex = PlayerPrefs.GetInt("serverIndex");
            if (curServerIndex >= ServerListParser.ServerListDefInfos.Count)
            {
                return;
            }
            ServerListDef curServerListDef = ServerListParser.ServerListDefInfos[curServerIndex];
            Global.Config.ServerIp = curServerListDef.LinkIP;
            // The area number shown is one-based, so saved index 0 is displayed as 1区.
            curServerName.text = (curServerIndex + 1).ToString() + "区";
            curServerName.text = curServerName.text + "    " + curServerListDef.Name;
            CurUI_Login.SetActive(true);
            UI_SelectServer.SetActive(false);
        }
        else
        {
            int curServerIndex = 0;
            ServerListDef curServerListDef = ServerListParser.ServerListDefInfos[curServerIndex];
            Global.Config.ServerIp = curServerListDef.LinkIP;
            curServerName.text = (curServerIndex + 1).ToString() + "区";
            curServerName.text = curServerName.text + "    " + curServerListDef.Name;
            UI_SelectServer.SetActive(false);
            CurUI_Login.SetActive(true);
        }
		// If role creation is open, it takes priority over the login panel that was just
		// activated.
		if( UI_CreateRole.activeSelf )
			CurUI_Login.SetActive (false);
		
        InputUserName.GetComponent<BoxCollider>().enabled = false;
    }
		
	
	
	void FinishReg(){
		
		PK_Reg_2_SYN req = new PK_Reg_2_SYN 
		{
			playername = GameGlobal.RegPlayerName,						
			Sex = GameGlobal.selectSex,
			Camp = GameGlobal.selectCamp
		};
		
		Global.Send(req , true);
	}
	
}
