/*
 * Holds one line of dialogue and, in OpenTalk, fills the shared UI_Talk box with it: the head
 * image, the speaker name, the text layout and an optional voice clip.
 */
using UnityEngine;
using Robot;

public class UI_TalkItem : MonoBehaviour {

    public bool IsPlayer = false;
    public string HeadImg = string.Empty;
    public string Name = string.Empty;
    public string Str = string.Empty;
    public AudioClip audioClip;
    public void OpenTalk()
    {
        UI_Talk CurTalk =  FindObjectOfType(typeof(UI_Talk)) as UI_Talk;

        CurTalk.OpenTalk();

        // Player lines use the image of the first machine in the player's list and the player's
        // name; other lines use this item's HeadImg and Name.
        if (IsPlayer)
        {
            MachineData curMachineData = Hero.playerData.MachineDataList[0];
            // If that machine has no definition, the method returns before the text, layout and
            // sound are set.
            if(!MachineParser.MachineDefInfos.ContainsKey(curMachineData.MachineDefID)){return;}
            MachineDef curMachineDef = MachineParser.MachineDefInfos[curMachineData.MachineDefID];
            GameGlobal.SetItemIcon(CurTalk.Head, curMachineDef.ImageName);
            CurTalk.TalkName.text = Hero.playerData.playername;
        }
        else
        {
            GameGlobal.SetItemIcon(CurTalk.Head, HeadImg);
            CurTalk.TalkName.text = this.Name;
        }
        // The head is anchored bottom-left at the origin, sized to its texture and then scaled by
        // 1.65.
        CurTalk.Head.GetComponent<UITexture>().pivot = UIWidget.Pivot.BottomLeft;
        
        CurTalk.Head.transform.localPosition = Vector3.zero;
        CurTalk.Head.GetComponent<UITexture>().MakePixelPerfect();
        CurTalk.Head.transform.localScale = new Vector3(1.65f, 1.65f, 1.65f);
        CurTalk.TalkName.transform.localScale = new Vector3(0.73f, 0.73f, 0.73f);
        CurTalk.TalkName.transform.localPosition = new Vector3(410f, 173f, 0f);
        CurTalk.TalkStr.transform.localPosition = new Vector3(412f, 132f, 0f);
        CurTalk.TalkStr.text = Str;


        gameObject.GetComponent<AudioSource>().clip = audioClip;
        // The clip plays from this item's own AudioSource only when one is assigned.
        if(this.gameObject.GetComponent<AudioSource>().clip!=null)
        {
            this.gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
