/*
 * Handles a click on one head-image choice during registration. It activates only the
 * UiCtrl.SelectCommandList entry at HeadImgIndex, passes HeadImgID to RegistCheck on RegistOk, and
 * shows that hero's description in the CommandDes label.
 */
using UnityEngine;
using Robot;

public class SelectCommand : MonoBehaviour 
{
    void OnClick()
    {
		// An index of -1 or an ID of 0 marks an unset choice, and the click is ignored.
		if (HeadImgIndex == -1 || HeadImgID == 0)
		{
			return;
		}

        for (int i = 0; i<FindObjectOfType<UiCtrl>().SelectCommandList.Count; ++i)
        {
			if (HeadImgIndex == i)
			{
				FindObjectOfType<UiCtrl>().SelectCommandList[i].SetActive(true);
			}
			else
			{
				FindObjectOfType<UiCtrl>().SelectCommandList[i].SetActive(false);
			}
        }
		// Without a RegistOk object the highlight still changes, but nothing else is stored.
		if(GameObject.Find("RegistOk") == null)
		{
			return;
		}
		GameObject.Find("RegistOk").GetComponent<RegistCheck>().HeadImgID = HeadImgID;
		if (!MachineParser.MachineDefInfos.ContainsKey(HeadImgID))
		{
			return;
		}

		MachineDef macinfo = MachineParser.MachineDefInfos[HeadImgID];
		GameObject.Find("CommandDes").GetComponent<UILabel>().text = macinfo.Desc;
    }
    public UISprite SelectAlpha;
    public int HeadImgID;
	public int HeadImgIndex = -1;
}
