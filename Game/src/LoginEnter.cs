/*
 * Login button handler: reads the name in UsernameTxt, ignores an empty one, remembers it in
 * PlayerPrefs under "username" and sends a login request carrying only that name.
 */
using Robot;
using UnityEngine;
using Common;

public class LoginEnter : MonoBehaviour
{
    void OnClick()
    {
        var username = UnityEngine.GameObject.Find("UsernameTxt").GetComponent<UILabel>().text;
        if (username == string.Empty)
            return;

        PlayerPrefs.SetString("username", username);

        Global.Send(new PK_Login_SYN()
        {
            username = username,
        });
    }
}
