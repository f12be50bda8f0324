/*
 * Shows one decompose result: its icon, plus the item name followed by an asterisk and the
 * quantity, for example "Name*3". Nothing changes when the definition is missing.
 */
using UnityEngine;
using Robot;

public class DecomposeItem : MonoBehaviour
{
    public ItemArrayDef curItemArrayDef = null;
    public UILabel Name;
    public UISprite ItemImg;//碎片图标
    public void UpdateItem()
    {
        if (curItemArrayDef == null)return;
        if (ItemParser.ItemDefInfos.ContainsKey(curItemArrayDef.ItemID) == false)
            return;
        ItemDef def = ItemParser.ItemDefInfos[curItemArrayDef.ItemID];
        ItemImg.spriteName = def.ImageName;
        Name.text = def.ItemName + "*" + curItemArrayDef.ItemNum;
    }
}
