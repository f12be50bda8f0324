/*
 * Sets the current mail filter to this button's type and refreshes the UI_Mail list.
 */
using UnityEngine;

public class MailBtn : MonoBehaviour {
    public enum MailBtnType {
        All,
        Battle,
        System,
    }

    public MailBtnType mMailBtnType;

    public void OnClick() {
        GameGlobal.curMailBtnType = mMailBtnType;
        FindObjectOfType<UI_Mail>().UpdateMail();
    }
}
