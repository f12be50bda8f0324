/*
 * Advances the tutorial on click: it first forwards OnClick to the object named by ClickEvent,
 * then reads the current NewPlayerTeachDef. A step with JumpID 0 moves to NextID, reports SendID
 * and routes input through Camera_NewPlayer alone. A step with a JumpID reports that ID, moves to
 * NextID, and re-enables every UICamera and the main city camera components.
 */
using UnityEngine;
using Common;
using Robot;
public class NewPlayerTeachClick : MonoBehaviour {
	private float nowTime;
	private float rateTime =0.5f;
    public string ClickEvent = string.Empty;
    void OnClick()
    {
		if(! string.IsNullOrEmpty(ClickEvent))
		{
			// If the named object is missing, the click stops here and the tutorial does not
			// advance.
			GameObject one=GameObject.Find(ClickEvent);
			if(one==null)
				return;
            GameObject.Find(ClickEvent).SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
		}
		GameObject NewPlayerTeach=GameObject.Find("NewPlayerTeach");
		if(NewPlayerTeach==null)
			return;
        if(!NewPlayerTeachParser.NewPlayerTeachDefInfos.ContainsKey(Hero.playerData.NewPlayerTeachID))
            return;
        GameObject CenterAnchor = GameObject.Find ("Anchor_Center_NewPlayer");
        if(CenterAnchor != null)
        {
            UIAnchor anchor = CenterAnchor.GetComponent<UIAnchor>();
           anchor.side =  UIAnchor.Side.Center;
        }
        NewPlayerTeachDef NPTD=NewPlayerTeachParser.NewPlayerTeachDefInfos[Hero.playerData.NewPlayerTeachID];
        // The ID is advanced before the later checks, so the lookup ahead of CreateTeach tests the
        // next step; a SendID of 0 sends nothing.
        if(NPTD.JumpID == 0)
        {
            Helper.DestroyChildren(NewPlayerTeach);
            Hero.playerData.NewPlayerTeachID = NPTD.NextID;
            if(NPTD.SendID != 0)
            {
                PK_NewPlayerTeach_CMD cmd=new PK_NewPlayerTeach_CMD();
                cmd.NewPlayerTeachID = NPTD.SendID;
                Global.Send(cmd, false);
            }
            GameGlobal.UpdateNewPlayerTeachList();
            // Every UICamera is disabled and only Camera_NewPlayer is re-enabled, so only objects
            // seen by that camera receive NGUI input.
            UICamera[] tSuperCameras = UICamera.FindObjectsOfType<UICamera>();
            foreach(var xCamera in tSuperCameras)
            {
                xCamera.enabled = false;
            }
            GameObject.Find("Camera_NewPlayer").GetComponent<UICamera>().enabled = true;
            if(!NewPlayerTeachParser.NewPlayerTeachDefInfos.ContainsKey(Hero.playerData.NewPlayerTeachID))
            return;
        //获取游戏控制单元
        GameCtrl gameCtrl = GameObject.FindObjectOfType<GameCtrl>();
        if (gameCtrl != null)
        {
            gameCtrl.gameObject.SendMessage("CreateTeach",SendMessageOptions.DontRequireReceiver);
        }


            // Robot_DuiZhang is optional; without it the step ends after CreateTeach.
            if(GameObject.Find("Robot_DuiZhang") == null)
                return;        
            GameObject.Find("Robot_DuiZhang").GetComponent<CharacterStatus>().SetAnimation("NewTeachDead", true);
            
        }
        else
        {
            Hero.playerData.NewPlayerTeachID = NPTD.NextID;
            PK_NewPlayerTeach_CMD cmd=new PK_NewPlayerTeach_CMD();
            cmd.NewPlayerTeachID = NPTD.JumpID;
            Global.Send(cmd, false);
            Helper.DestroyChildren(NewPlayerTeach);
            // Reverses the camera lock of the other branch by enabling every UICamera again.
            UICamera[] tSuperCameras = UICamera.FindObjectsOfType<UICamera>();
            foreach(var xCamera in tSuperCameras)
            {
                xCamera.enabled = true;
            }
            MainCityRotation TMainCityRotation = UICamera.FindObjectOfType<MainCityRotation>();
            MainCityChangeCameraPos TMainCityChangeCameraPos = UICamera.FindObjectOfType<MainCityChangeCameraPos>();
            if(TMainCityRotation!=null)
                TMainCityRotation.enabled = true;
            if(TMainCityChangeCameraPos != null)
                TMainCityChangeCameraPos.enabled = true;
            
        }
        
    }
}
