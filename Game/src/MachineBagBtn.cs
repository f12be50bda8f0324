/*
 * Holds a machine bag button's type, Role or Recruit, and its selected and unselected background
 * objects.
 */
using UnityEngine;

public class MachineBagBtn : MonoBehaviour {
    public enum MachineBagBtnType {
        NULL,
        Role,
        Recruit,
    }

    public MachineBagBtnType curBtnType;

    public GameObject UnSelectBg;
    public GameObject SelectBg;

    public void OnClick() {
    }
}
