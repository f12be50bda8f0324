/*
 * One face-down card in the card pick after a snatch. The first card clicked sets a global lock
 * and asks the server for a card. UpdateSnatchCardItem, which acts only on that clicked card, then
 * shows the item or machine from GameGlobal.newCardPlayData. It also stops every card's scale
 * tween, flips itself, reveals the other cards and turns on the end-screen buttons. The other
 * cards are filled from the local card table and flip with the same rotation coroutine.
 */
using System.Collections;
using Robot;
using UnityEngine;


public class SnatchCardItem : MonoBehaviour
{
    public GameObject Image;
    public GameObject BigImage;

    public UILabel ItmeNameLabel;

    public GameObject ConfirmBtn;

    /// <summary>
    /// True only on the card this player clicked; UpdateSnatchCardItem does nothing on the others.
    /// </summary>
    private bool isThis = false;

    private int cardIndex;

    public int curDefId = 0;

    void OnClick()
    {
        // GameGlobal.IsSnatchCard lets only one card be picked, and nothing here clears it.
        if (GameGlobal.IsSnatchCard)
            return;

        GameGlobal.IsSnatchCard = true;

        isThis = true;

        // The index sent is fixed: 998 after an offline PvP win, 999 otherwise. It does not depend
        // on the card's position.
        if (GameGlobal.IsUnlinePvPWin)
        {
            cardIndex = 998;              //强制获取物品
        }
        else
        {
            cardIndex = 999;             //强制获取物品
        }

        PK_CardGet_SYN send_data = new PK_CardGet_SYN();
        send_data.GetCardIndex = cardIndex;
        send_data.GetNum = 1;
        Global.Send(send_data, true);
    }

    public void OpenOtherCard()
    {
        SnatchCardItem[] scripts = FindObjectsOfType<SnatchCardItem>();
        foreach (SnatchCardItem sc in scripts)
        {
            if (sc == this)
                continue;

            // Every other card gets the clicked card's fixed index, so they all show the same
            // table entry.
            sc.UpdateSnatchOtherCard(cardIndex);
        }
    }

    public void UpdateSnatchOtherCard(int index)
    {
        // If the definition is missing, the method returns before the flip. A card type other than
        // Item or Machine still flips, showing its old face.
        CardPlayData mCardData = CardPlayParser.GetCardPlayData(index);
        switch (mCardData.CardType)
        {
            case CardPlayType.Item:
                if (!ItemParser.ItemDefInfos.ContainsKey(mCardData.ObjRandomNum))
                    return;
                ItemDef mItemDef = ItemParser.ItemDefInfos[mCardData.ObjRandomNum];

                ItmeNameLabel.text = mItemDef.ItemName;
                GameGlobal.SetItemIcon(Image, mItemDef.ImageName);
                break;
            case CardPlayType.Machine:
                if (!MachineParser.MachineDefInfos.ContainsKey(mCardData.ObjRandomNum))
                    return;
                MachineDef mMachineDef = MachineParser.MachineDefInfos[mCardData.ObjRandomNum];
                ItmeNameLabel.text = mMachineDef.MachineName;
                GameGlobal.SetItemIcon(Image, mMachineDef.ImageName);
                break;
        }

        StartCoroutine(CardRotation());

    }


    public void UpdateSnatchCardItem()
    {
        if (!isThis)
            return;

        // Only the first entry of newCardPlayData is used.
        if (GameGlobal.newCardPlayData == null)
            return;

        curDefId = GameGlobal.newCardPlayData[0].curCardPlayData.ObjRandomNum;

        switch (GameGlobal.newCardPlayData[0].curCardPlayData.CardType)
        {
            case CardPlayType.Item:
                if (!ItemParser.ItemDefInfos.ContainsKey(curDefId))
                    return;
                ItemDef mItemDef = ItemParser.ItemDefInfos[curDefId];
                GameGlobal.SetItemIcon(Image, mItemDef.ImageName);
                ItmeNameLabel.text = mItemDef.ItemName;
                break;
            case CardPlayType.Machine:
                if (!MachineParser.MachineDefInfos.ContainsKey(curDefId))
                    return;
                MachineDef mMachineDef = MachineParser.MachineDefInfos[curDefId];
                GameGlobal.SetItemIcon(Image, mMachineDef.ImageName);
                ItmeNameLabel.text = mMachineDef.MachineName;
                break;
        }


        //转的时候别的显隐藏

        SnatchCardItem[] bigImage = FindObjectsOfType<SnatchCardItem>();

        // Every card, this one included, has its scale tween turned off and is set back to unit
        // scale before the flip.
        foreach (SnatchCardItem image in bigImage)
        {
            image.gameObject.GetComponent<TweenScale>().enabled = false;
            image.gameObject.transform.localScale = Vector3.one;
        }


        StartCoroutine(CardRotation());

        OpenOtherCard();

        //tips显隐
        UI_SnatchEnd mUISnatchEnd = FindObjectOfType<UI_SnatchEnd>();

        // After an offline PvP win, only the confirm button appears and the win flag is cleared.
        // Otherwise a loss also shows the lose panel, and both outcomes show the message button.
        if (GameGlobal.IsUnlinePvPWin)
        {
            mUISnatchEnd.ConfirmBtn.SetActive(true);
            GameGlobal.IsUnlinePvPWin = false;
        }
        else
        {
            if (GameGlobal.IsSnatchWin)
            {
                mUISnatchEnd.ConfirmBtn.SetActive(true);
                mUISnatchEnd.SendSnatchMessage.SetActive(true);
            }
            else
            {
                mUISnatchEnd.SnatchLose.SetActive(true);
                mUISnatchEnd.SendSnatchMessage.SetActive(true);
                mUISnatchEnd.ConfirmBtn.SetActive(true);
            }
        }

    }

    public IEnumerator CardRotation()
    {
        TweenRotation curTweenRotation = GetComponent<TweenRotation>();
        if (curTweenRotation == null)
            yield break;

        curTweenRotation.Play();

        yield return StartCoroutine(WaitRotationSelf());

        // After the wait, depth 8 over 7 draws the front image above the big image.
        Image.GetComponent<UITexture>().depth = 8;
        BigImage.GetComponent<UITexture>().depth = 7;
    }

    public IEnumerator WaitRotationSelf()
    {
        // A fixed 0.45 s wait; it does not follow the tween's own duration.
        yield return new WaitForSeconds(0.45f);
    }
}
