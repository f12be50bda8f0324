/*
 * One recipe entry in the compose list. UpdateItem shows the finished item's name and icon, and
 * turns on the Dian marker only when the piece bag holds enough of every required fragment. A
 * click makes this slot the only one with its TweenAlpha running, stores the recipe id globally
 * and asks UI_Compose to refresh.
 */
using UnityEngine;
using Robot;

public class ComposeSlot : MonoBehaviour
{
    public GameObject Dian;
    public UILabel BookName;
    public GameObject Image;
    public ComposeDef mComposeDef;

    public void UpdateItem()
    {
        if (mComposeDef == null)return;
        if (ItemParser.ItemDefInfos.ContainsKey(mComposeDef.ComposeFinishID) == false)
            return;

        Dian.SetActive(false);

        // The tween is stopped here, so a refresh clears any selection pulse.
        gameObject.GetComponentInChildren<TweenAlpha>().enabled = false;

        ItemDef def = ItemParser.ItemDefInfos[mComposeDef.ComposeFinishID];
        BookName.text = def.ItemName;
        GameGlobal.SetItemIcon(Image, def.ImageName);

        // An empty NeedComposeItems list leaves isFill true, so the marker is shown.
        bool isFill = true;
        foreach (ComposeItem item in mComposeDef.NeedComposeItems)
        {
            if (Hero.playerData.InventoryBag_PieceItem.GetItemNum(item.NeedItem) < item.NeedItemNum)
            {
                isFill = false;
                break;
            }
        }

        if (isFill == true)
            Dian.SetActive(true);
    }

    public void OnClick()
    {
        UI_Compose compose = FindObjectOfType<UI_Compose>();
        if (compose == null) return;

        ComposeSlot[] slots = FindObjectsOfType<ComposeSlot>();
        foreach (ComposeSlot item in slots)
        {
            // Other running tweens are stopped with alpha reset to 1, so those slots appear fully
            // opaque.
            if (item == this)continue;
            if (item.GetComponentInChildren<TweenAlpha>().enabled == false) continue;

            item.GetComponentInChildren<TweenAlpha>().value = 1.0f;
            item.GetComponentInChildren<TweenAlpha>().enabled = false;
        }

        gameObject.GetComponentInChildren<TweenAlpha>().enabled = true;

        GameGlobal.ComposeID = mComposeDef._id;
        compose.SelectComposeFinshID = mComposeDef.ComposeFinishID;
        compose.UpdateItem();
    }
}
