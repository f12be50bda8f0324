/*
 * Drives the first registration panel. OnClick reads the username and both password fields into
 * GameGlobal, reports the first empty field in ErrorTxt, cuts each password at a '|' found after
 * its first character, stops if the two differ, and otherwise stores the credentials in GameGlobal
 * and sends a first registration request with only the username. Update re-reads the same widgets
 * every frame to give live feedback on password length and on whether the confirmation matches.
 */
using UnityEngine;
using Robot;
using Common;

public class RegistCheck : MonoBehaviour {
    /// <summary>
    /// Chosen head image ID; OnClick replaces 0 with 1001.
    /// </summary>
    public int HeadImgID;
    void Start () {
	}
	

	void OnClick () {
        // The raw field values go into GameGlobal before any check, so they stay there even when
        // the click is rejected.
        GameGlobal.Input_Password1 = GameObject.Find("Input_Password1").GetComponent<UIInput>().value;
        GameGlobal.InputUsernameTxt = GameObject.Find("InputUsernameTxt").GetComponent<UILabel>().text;
        GameGlobal.Input_Password2 = GameObject.Find("Input_Password2").GetComponent<UIInput>().value;

        // Checks run in the order username, password, confirmation; only the first empty one is
        // reported, as text in ErrorTxt.
        if (GameGlobal.InputUsernameTxt == string.Empty)
        {
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().color = new Color(255, 0, 0);
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().text = "请输入用户名";
            return;
        }
        if (GameGlobal.Input_Password1 == string.Empty)
        {
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().color = new Color(255, 0, 0);
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().text = "请输入密码";
            return;
        }
        if (GameGlobal.Input_Password2 == string.Empty)
        {
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().color = new Color(255, 0, 0);
            GameObject.Find("ErrorTxt").GetComponent<UILabel>().text = "请输入确认密码";
            return;
        }
        // Reached only with all three fields filled; the flag and the head-image error text are
        // cleared before the remaining checks.
        GameGlobal.IsPanelRegist1 = false;

        GameObject.Find("ErrorHeadTxt").GetComponent<UILabel>().text = string.Empty;

        if (GameGlobal.Input_Password1 == string.Empty ||
           GameGlobal.InputUsernameTxt == string.Empty ||
           GameGlobal.Input_Password2 == string.Empty)
        {
            return;
        }

        if (HeadImgID == 0)
        {
            HeadImgID = 1001;
        }

        string username = GameGlobal.InputUsernameTxt;
        string password = GameGlobal.Input_Password1;
        string password2 = GameGlobal.Input_Password2;

        // IndexOf > 0 means a '|' after the first character: "abc|x" becomes "abc", while a
        // leading '|' at index 0 leaves the text unchanged.
        if (password.IndexOf('|') > 0)
        {
            password = password.Substring(0, password.IndexOf('|'));
        }

        if (password2.IndexOf('|') > 0)
        {
            password2 = password2.Substring(0, password2.IndexOf('|'));
        }

        // A mismatch returns without a message here; the live PasswordTip2 label from Update is
        // where it shows.
        if (password2 != password)
        { 
            return;    
        }

        // The password is kept in GameGlobal and is not part of this request.
        GameGlobal.IsExhibition = true;
        GameGlobal.Username = username;
        GameGlobal.Password = password;

        Global.Send(new PK_Reg_1_SYN()
        {
            username = username,
        });
	}

    /// <summary>
    /// Runs every frame and only updates the tip labels; it does not gate OnClick.
    /// </summary>
    void Update()
    {
        string username = string.Empty;
        string password = string.Empty;
        string password2 = string.Empty;

        username = GameObject.Find("InputUsernameTxt").GetComponent<UILabel>().text;
        password = GameObject.Find("Input_Password1").GetComponent<UIInput>().value;
        password2 = GameObject.Find("Input_Password2").GetComponent<UIInput>().value;

        if (password != string.Empty)
        {
            // A '|' after the first character counts as one extra character, so the minimum is 7
            // with it and 6 without: "abcdef" passes, while "abcde|" fails at length 6.
            if ((password.IndexOf('|') > 0 && password.Length >= 7) || (password.IndexOf('|') <= 0 && password.Length >= 6))
            {
                GameObject.Find("PasswordTip1").GetComponent<UILabel>().color = new Color(0, 255, 0);
                GameObject.Find("PasswordTip1").GetComponent<UILabel>().text = "输入密码正确";
            }
            else
            {
                GameObject.Find("PasswordTip1").GetComponent<UILabel>().color = new Color(255, 0, 0);
                GameObject.Find("PasswordTip1").GetComponent<UILabel>().text = "输入的密码不可小于6位";
            }
        }

        // Both values get the same '|' trimming as in OnClick, so "abcdef|" and "abcdef" count as
        // matching.
        if (password2 != string.Empty)
        {
            if (password.IndexOf('|') > 0)
            {
                password = password.Substring(0, password.IndexOf('|'));
            }

            if (password2.IndexOf('|') > 0)
            {
                password2 = password2.Substring(0, password2.IndexOf('|'));
            }

            if (password2 == password)
            {
                GameObject.Find("PasswordTip2").GetComponent<UILabel>().color = new Color(0, 255, 0);
                GameObject.Find("PasswordTip2").GetComponent<UILabel>().text = "确认密码正确";
            }
            else
            {
                GameObject.Find("PasswordTip2").GetComponent<UILabel>().color = new Color(255, 0, 0);
                GameObject.Find("PasswordTip2").GetComponent<UILabel>().text = "与密码不符合";
            }
        }

        username = GameGlobal.InputUsernameTxt;
        password = GameGlobal.Input_Password1;
        password2 = GameGlobal.Input_Password2;
    }
}
