/*
 * Fills UsernameTxt at start with the name saved under the "username" PlayerPrefs key; clicking
 * does nothing.
 */
using UnityEngine;

public class SavePassword : MonoBehaviour
{
    void Start()
    {
        UnityEngine.GameObject.Find("UsernameTxt").GetComponent<UILabel>().text = PlayerPrefs.GetString("username");
    }

    void OnClick()
    {
    }
}
