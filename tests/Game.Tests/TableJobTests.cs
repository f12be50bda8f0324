using System;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// Jobs that stood on missing table rows or slips: over the shipped tables, with the screens'
// scripts on objects and the game's sends kept by the wire in the game server's place.
[Collection("statics")]
public class TableJobTests : IDisposable
{
    public TableJobTests()
    {
        Tables((new ItemParser(), "ItemInfo"), (new SkillParser(), "SkillInfo"), (new MachineParser(), "MachineInfo"), (new ComposeParser(), "ComposeInfo"));
        Hero.playerData = new PlayerData();
        GlobalFunc.RegPacket();
        GameCtrl();
    }

    public void Dispose()
    {
        Clear();
        GameGlobal.BagItems.Clear();
        GameGlobal.isUpdate = true;
    }

    [Fact]
    public void ComposeScreenOpensOnBooksRedrawsTheUsedPiecesThenShowsMagicItems()
    {
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "ComposeSlot");
        Bind(slot.AddComponent<ComposeSlot>());
        slot.AddComponent<TweenAlpha>();
        foreach (int id in new[] { 7111, 7112, 7113 }) Hero.playerData.InventoryBag_PieceItem.items.Add(GlobalFuncTests.Have(id));
        var ui = Screen<UI_Compose>(null, null, false);
        Go("BookOffest", ui.gameObject).AddComponent<UIGrid>();
        Func<string, GameObject, ComposePiece> piece = (name, parent) =>
        {
            var c = On<ComposePiece>(Go(name, parent));
            c.Image.AddComponent<UITexture>();
            return c;
        };
        ui.CenterBG = piece("CenterBG", ui.gameObject).gameObject;
        ui.Items_Three = Enumerable.Range(0, 3).Select(i => piece("Piece" + i, ui.ThreeItems).gameObject).ToList();

        Func<string[]> shown = () => GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => b.GetComponent<ComposeSlot>().BookName.text).ToArray();
        Func<int[], string[]> names = ids => ids.Select(i => ItemParser.ItemDefInfos[i].ItemName).ToArray();
        Func<string[]> pieces = () => ui.Items_Three.Select(p => p.GetComponent<ComposePiece>().mName.text + p.GetComponent<ComposePiece>().mNum.text).ToArray();
        GameGlobal.isUpdate = true;
        ui.gameObject.SetActive(true);
        Frames(3);
        Assert.Equal(names(new[] { 7101, 7102 }), shown());
        Assert.Equal((101, "[FF0000]1000"), (GameGlobal.ComposeID, ui.MoneyLimit.text));
        Assert.Equal(names(new[] { 7111, 7112, 7113 }).Select(n => n + "[00FF00]1/1"), pieces());
        Assert.True(ui.TeXiao.activeSelf);

        // The compose answer: the pieces are lost, the recipe is redrawn without them.
        ui.ComposeFinish();
        Assert.Equal(101, Sent<PK_ItemCompose_SYN>().Single().ComposeID);
        Recv(new PK_ItemLose_CMD { ItemList = new[] { 7111, 7112, 7113 }.Select(id => new ItemArrayDef { ItemID = id, ItemNum = 1 }).ToList() });
        Recv(new PK_ItemCompose_ACK { ComposeID = 101 });
        Assert.Equal(names(new[] { 7111, 7112, 7113 }).Select(n => n + "[FF0000]0/1"), pieces());
        Assert.False(ui.TeXiao.activeSelf);

        Click("OpenMagic", ui.gameObject);
        Frames(3);
        Assert.Equal(names(new[] { 7201, 7202 }), shown());
        Assert.Equal(201, GameGlobal.ComposeID);
        Assert.Equal(names(new[] { 7201 }), new[] { ui.CenterBG.GetComponent<ComposePiece>().mName.text });
    }

    [Fact]
    public void SellCommandsCarryTheChosenItems()
    {
        Hero.playerData.InventoryBag.items.AddRange(new[] { GlobalFuncTests.Have(4001, 5), GlobalFuncTests.Have(3000, 2), GlobalFuncTests.Have(7102) });

        var slot = Go("ItemSlotSell").AddComponent<ItemSlotSell>();
        slot.curBagItem = Go("BagItem").AddComponent<BagItem>();
        slot.curBagItem.ItemIndex = 1;
        UICamera.Notify(slot.gameObject, "OnClick", null);
        var one = Sent<PK_ItemSell_CMD>().Last().ItemSellList.Single();
        Assert.Equal((3000, 2), (one.ItemID, one.ItemNum));

        // Sell all items up to green quality (level 2).
        GameGlobal.isUpdate = false;
        var bag = Go("UI_Bag", null, false).AddComponent<UI_Bag>();
        bag.AllSellItem = Go("AllSellItem", bag.gameObject);
        bag.gameObject.SetActive(true);
        GameGlobal.CurRemoveItemDefIDs.Clear();
        Go("SellItem", bag.AllSellItem).AddComponent<SellItem>().SendMessage("SellBeforeGreen", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(new[] { (4001, 5), (3000, 2) }, Sent<PK_ItemSell_CMD>().Last().ItemSellList.Select(i => (i.ItemID, i.ItemNum)));
        Assert.Equal(new[] { 4001, 3000 }, GameGlobal.CurRemoveItemDefIDs);
    }
}
