/*
 * One selectable material entry in a list of item definitions with owned counts. UpdateItem fills
 * the icon, name, count and bonus text from ItemParser for DefId. A click selects this entry,
 * storing its DefId and the index of its first matching bag item in GameGlobal.
 */
using UnityEngine;
using Robot;

public class ComponentItem : MonoBehaviour
{
    //素材
    public UISprite ComponentImg;
    public UILabel ComponentName;
    public UILabel ComponentNum;
    public int DefId = -1;
    public UISprite SelectBg;
    public UISprite UnSelectBg;
    public UILabel AddNum;

    public int ComponentItemNum;
    /// <summary>
    /// Every entry's background is reset to unselected before this one is marked, so at most one
    /// appears selected. FuseUseItemID is set even when the definition is missing.
    /// </summary>
    public void OnClick()
    {
        ComponentItem[] items = FindObjectsOfType<ComponentItem>(); ;
        foreach (ComponentItem item in items)
        {
            item.UnSelectBg.gameObject.SetActive(true);
            item.SelectBg.gameObject.SetActive(false);
        }

        SelectBg.gameObject.SetActive(true);
        GameGlobal.FuseUseItemID = DefId;
        if (ItemParser.ItemDefInfos.ContainsKey(DefId) == false)
            return;

        ItemDef tempdef = ItemParser.ItemDefInfos[DefId];

        // A count shown as a red zero means none is owned, so the bag index is not updated. This
        // check depends on the exact text format written by UpdateItem.
        if (ComponentNum.text.CompareTo("[FF0000]0[-]") == 0)
        {
            return;
        }

        // Only the first bag slot with this DefId is recorded; if none exists, the previous
        // BodyPartUse values stay.
        for (int i = 0; i < Hero.playerData.InventoryBag.items.Count; ++i)
        {
            ItemData temp = Hero.playerData.InventoryBag.items[i];
            if (temp.DefId == DefId)
            {
                GameGlobal.BodyPartUseItemIndex = i;
                GameGlobal.BodyPartUseItemDefId = DefId;
                break;
            }
        }
    }
    public void UpdateItem(int num)
    {
        ComponentItemNum = num;
        if (ItemParser.ItemDefInfos.ContainsKey(DefId) == false)
            return;

        ItemDef tempitemdef = ItemParser.ItemDefInfos[DefId];
        if (ComponentImg == null ||
            ComponentName == null ||
            ComponentNum == null ||
            AddNum == null)
            return;

        ComponentImg.spriteName = tempitemdef.ImageName;
        ComponentName.text = tempitemdef.ItemName;
        // Zero or negative counts show in red, positive ones in white.
        if (num <= 0)
        {
            ComponentNum.text = "[FF0000]" + num.ToString() + "[-]";
        }
        else
        {
            ComponentNum.text = "[FFFFFF]" + num.ToString() + "[-]";
        }

        string temp = string.Empty;
        // Bonus text for the five material ids; any other DefId shows empty text.
        switch (DefId)
        {
            case 5101://强化材料1
                temp = "+10";
                break;
            case 5102://强化材料2
                temp = "+30";
                break;
            case 5103://强化材料3
                temp = "+50";
                break;
            case 5104://强化材料4
                temp = "+100";
                break;
            case 5105://强化材料5
                temp = "+200";
                break;
        }
        AddNum.text = temp;
    }
}
