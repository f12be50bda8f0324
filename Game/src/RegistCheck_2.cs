/*
 * Nickname button handler: rejects an empty PlayernameTxt with a message in ErrorTxt, otherwise
 * stores the name in GameGlobal.RegPlayerName and runs the CloseAndOpen click on the same object.
 */
using UnityEngine;
using Robot;
using Common;

public class RegistCheck_2 : MonoBehaviour {
	void OnClick () {
       string playername = UnityEngine.GameObject.Find("PlayernameTxt").GetComponent<UILabel>().text;
        if (playername == string.Empty)
        {
            UnityEngine.GameObject.Find("ErrorTxt").GetComponent<UILabel>().text = "请输入昵称";
            return;
        }

        GameGlobal.RegPlayerName = playername;

        this.GetComponent<CloseAndOpen>().OnClick();
	}
}
