/*
 * Shows one fragment that a compose recipe needs, or the finished item once ComposeFinshID names a
 * known definition. UpdateComposePiece shows owned against needed counts and greys the icon when
 * the player is short. Being short also makes a click send a snatch request for that fragment.
 * With a finished id, a click hides the compose screen and opens the item detail tool instead.
 */
using UnityEngine;
using Robot;

public class ComposePiece : MonoBehaviour
{
    public int itemDefId = 0;//合成需要物品的DefId，也就是 碎片的DefId

    public UILabel mNum;
    public UILabel mName;
    public GameObject Image;

    public int index = -1;

    /// <summary>
    /// Set by UpdateComposePiece when fewer fragments are owned than needed.
    /// </summary>
    public bool isClick = false;

    [HideInInspector]
    public int ComposeFinshID = -1;

    public void Clear()
    {
        GameGlobal.SetItemIcon(Image, string.Empty);
        mName.text = string.Empty;
        mNum.text = string.Empty;
    }

    void OnClick()
    {
    // Without a known finished id, a click acts only for a short fragment, and only when the bag
    // reports it can take more; otherwise a reminder is shown.
    if(false == ItemParser.ItemDefInfos.ContainsKey(ComposeFinshID))
    {
        //碎片不足值
        if (isClick == true)
        {
            if (Hero.playerData.InventoryBag.CanDoSomething() == false)
            {
                GameGlobal.Remind("背包已满请速度清理");
                return;
            }

            PK_BattleSnatchSelect_SYN send = new PK_BattleSnatchSelect_SYN();
            send.ComposeDefID = GameGlobal.ComposeID;
            send.ItemDefID = this.itemDefId;
            Global.Send(send, true);
        }
        return;
    }

    ItemDef item = ItemParser.ItemDefInfos[ComposeFinshID];

        UI_Compose ui_compose = FindObjectOfType<UI_Compose>();
        if (ui_compose == null)
            return;

        // The detail view opens in bag mode, and CurEnableObj stores the compose screen before it
        // is hidden.
        GameGlobal.IsOpenBag = true;
        GameGlobal.curComposeItemData = new ItemData();
        GameGlobal.curComposeItemData.DefId = ComposeFinshID;

        // The title is chosen by item type; other types keep the previous DetailName.
        if (item.itemType == ItemType.TiShuBoard)
        {
            GameGlobal.DetailName = "天书信息";
        }

        if (item.itemType == ItemType.FaBaoBoard)
        {
            GameGlobal.DetailName = "法宝信息";
        }

        GameGlobal.CurEnableObj = FindObjectOfType<UI_Compose>().gameObject;
        GameGlobal.CurEnableObj.SetActive(false);
        GameGlobal.curOpenItemTool = "ItemDetailInCompose";
        GameGlobal.OpenInterface("UI_ItemTool", false);
    }

    //更新天书或者法宝已经合成完毕
    public void UpdateComposeComplete()
    {
        if (ItemParser.ItemDefInfos.ContainsKey(ComposeFinshID) == false)
            return;

        ItemDef item = ItemParser.ItemDefInfos[ComposeFinshID];
        GameGlobal.SetItemIcon(Image, item.ImageName);
        mName.text = item.ItemName;
    }

    //更新天书或者法宝碎片
    public bool UpdateComposePiece(ComposeItem item, ItemDef Def)
    {
        isClick = false;
        itemDefId = item.NeedItem;

        int itemNum = 0;
        itemNum = Hero.playerData.InventoryBag_PieceItem.GetItemNum(item.NeedItem);


        GameGlobal.SetItemIcon(Image, Def.ImageName);

        Image.GetComponent<UITexture>().color = Color.white;
        string number = "[00FF00]";
        // Example: owning 3 of 5 needed gives red text "3/5", a grey tint and isClick true. Owning
        // 5 gives green "5/5" and returns true.
        if (itemNum < item.NeedItemNum)
        {
            isClick = true;
            number = "[FF0000]";

            Color tempcolor = new Color(0.5f, 0.4f, 0.4f);
            tempcolor.a = 1.0f;
            Image.GetComponent<UITexture>().color = tempcolor;//设置为灰色
        }

        mNum.text = number + itemNum + "/" + item.NeedItemNum;
        mName.text = Def.ItemName;

        return (itemNum >= item.NeedItemNum) ? true : false;
    }
}
