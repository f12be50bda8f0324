/*
 * Stores this button's CardSelectBtn value (Machine by default) in GameGlobal, shows CloseBtn and
 * hides the UI_Card panel's SelectCardItems.
 */
using System;
using UnityEngine;
using Common;
using Robot;

public class CardBtn : MonoBehaviour
{
    public GameObject CloseBtn;
    public CardSelectBtn mCardSelectBtn = CardSelectBtn.Machine;
    public enum CardSelectBtn
    {
        Equip,
        Machine,
    }
    public void OnClick()
    {
        GameGlobal.curCardSelectBtn = mCardSelectBtn;
        CloseBtn.SetActive(true);
        UI_Card curCardUI = UnityEngine.Object.FindObjectOfType<UI_Card>();
        curCardUI.SelectCardItems.SetActive(false);
    }
}
