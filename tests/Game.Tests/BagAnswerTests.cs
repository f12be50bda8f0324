/*
 * Drives the game's screens with server packets and local calls, then reads the labels, counts and
 * active flags they show. Every test shares one PlayerData with four machines, set as
 * Hero.playerData by the constructor before the packet handlers are registered. Tests run one at a
 * time in the "statics" collection because the screens read and write GameGlobal's static fields.
 * Dispose destroys the card and last-opened objects and puts those statics back, so each test
 * starts from the same selection, shop and machine index.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;

// Bag, equipment, shop and card-draw screens: their server answers or local commands reach the screen's refresh.
[Collection("statics")]
public class BagAnswerTests : System.IDisposable
{
    /// <summary>
    /// The one player for a test; units and bag return its own lists, so adding to them changes the
    /// player.
    /// </summary>
    readonly PlayerData p = new PlayerData();
    List<MachineData> units { get { return p.MachineDataList; } }
    List<ItemData> bag { get { return p.InventoryBag.items; } }

    public BagAnswerTests()
    {
        GlobalFuncTests.Tables();
        // Item 7000 is a sellable item with a known name and sell price, used by the sell, bag
        // phase-up and notice tests.
        ItemParser.ItemDefInfos[7000] = new ItemDef { itemType = ItemType.OtherItem, itemName = "灵草", SellPrice = 5 };
        for (int i = 0; i < 4; i++) units.Add(GlobalFunc.GetMachine(100));
        // The four machines get ids 1 to 4, one above their list indexes.
        for (int i = 0; i < 4; i++) units[i]._id = i + 1;
        // The player is set before any screen is built, so screens opened later see this p.
        Hero.playerData = p;
        GlobalFunc.RegPacket();
        GameCtrl();
    }

    /// <summary>
    /// Puts back the statics the tests change: no tab, shop 6, machine index -1, isUpdate true, and
    /// empty item and card lists.
    /// </summary>
    public void Dispose()
    {
        Clear();
        Object.Destroy(GameGlobal.CurCardObj);
        Object.Destroy(GameGlobal.LastOpenInterface);
        // Destroy leaves the static fields pointing at the destroyed objects, so they are nulled
        // here.
        GameGlobal.CurCardObj = GameGlobal.LastOpenInterface = null;
        GameGlobal.BagItems.Clear();
        GameGlobal.isUpdate = true;
        GameGlobal.SelectBtnName = string.Empty;
        GameGlobal.ShopID = 6;
        GameGlobal.SelectMachineIndex = -1;
        GameGlobal.CardObjRandomNum.Clear();
    }

    [Fact]
    public void SellingFromTheBagRelistsItAndTellsWhatWasLost()
    {
        // Three of item 7000 and one of item 1, so two slots are expected on the sell tab.
        bag.AddRange(new[] { GlobalFuncTests.Have(7000, 3), GlobalFuncTests.Have(1) });
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "BagItem").AddComponent<BagItem>();
        Bind(slot);
        slot.Img.AddComponent<BoxCollider>();
        // The give screen is opened first because the loss notice is read from its text at the
        // end.
        var give = Screen<UI_ItemGive>();
        // The tab and isUpdate are set before the bag screen is built, as OpenBag does.
        GameGlobal.SelectBtnName = "SellBtn";
        GameGlobal.isUpdate = true;
        var ui = Screen<UI_Bag>();
        // The scroll view, grid and tab the bag screen uses, created under it by name; the tab's
        // CouldSell type filters the list.
        Go("BagView", ui.gameObject).AddComponent<UIScrollView>();
        Go("BagOffset_1", ui.gameObject).AddComponent<UIGrid>();
        var tab = Go("SellBtn", ui.gameObject);
        tab.AddComponent<UIToggle>();
        tab.AddComponent<BagItemBtn>().curBagItemBtnType = ItemType.CouldSell;
        // Two frames let the screen build its slots before they are counted.
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.Equal(2, GameGlobal.BagItems.Count(b => b.activeSelf));

        var sell = Screen<SellItem>();
        sell.ItemDefID = 7000;
        // Selling all 3 of item 7000.
        sell.curSelectItemNum = 3;
        sell.SendMessage("Sell", SendMessageOptions.RequireReceiver);
        // The server's loss answer takes the 3, so only item 1 remains and the count label drops
        // to 1.
        Recv(new PK_ItemLose_CMD { ItemList = { new ItemArrayDef { ItemID = 7000, ItemNum = 3 } } });
        Engine.RunFrame();

        Assert.Equal(new[] { 1 }, GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => b.GetComponent<BagItem>().Itemdefid));
        Assert.Equal("1/200", ui.CurrBagItemNum.text);
        Assert.DoesNotContain(7000, GameGlobal.CurShowItemDefIDs);
        // The notice names the amount lost and the item's name from its definition.
        Assert.Contains(give.CurHuDText.GetComponentsInChildren<UILabel>(), l => l.text.EndsWith("失去[ffffff]了3[ffffff]个[ffffff]灵草"));
    }

    // The bag screen with its slot prefab, opening on the tab named tab.
    UI_Bag OpenBag(string tab, ItemType type)
    {
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "BagItem").AddComponent<BagItem>();
        Bind(slot);
        slot.Img.AddComponent<BoxCollider>();
        // The compose button sends ComposeItemToItem to the slot, so a click on it reaches the
        // slot's own method.
        slot.Img.AddComponent<CloseAndOpen>();
        slot.ComposeBtn.AddComponent<UIButtonMessage>().target = slot.gameObject;
        slot.ComposeBtn.GetComponent<UIButtonMessage>().functionName = "ComposeItemToItem";
        GameGlobal.SelectBtnName = tab;
        GameGlobal.isUpdate = true;
        var ui = Screen<UI_Bag>();
        Go("BagView", ui.gameObject).AddComponent<UIScrollView>();
        Go("BagOffset_1", ui.gameObject).AddComponent<UIGrid>();
        var btn = Go(tab, ui.gameObject);
        btn.AddComponent<UIToggle>();
        btn.AddComponent<BagItemBtn>().curBagItemBtnType = type;
        // Same two frames as the sell test before slots are read.
        Frames(2);
        return ui;
    }

    [Fact]
    public void GainedPiecesShowOnTheOpenSellTabWithTheirCount()
    {
        // A piece-type item, which the CouldSell tab is expected to list.
        ItemParser.ItemDefInfos[7111] = new ItemDef { itemType = ItemType.Piece_BookMagic, itemName = "天书碎片" };
        var ui = OpenBag("SellBtn", ItemType.CouldSell);
        // The single-sell panel sits under the bag's SingleSellItem object; the slot's Sell fills
        // its total label.
        var sell = Screen<SellItem>(ui.SingleSellItem);
        Recv(new PK_ItemGive_CMD { ItemList = { GlobalFuncTests.Have(7111, 2) } });

        var slot = GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => b.GetComponent<BagItem>()).Single();
        // The count label carries a trailing space after the number.
        Assert.Equal((7111, "2 "), (slot.Itemdefid, slot.Num.text));
        slot.SendMessage("Sell", SendMessageOptions.RequireReceiver);
        Assert.Equal("总数:2", sell.NumLabel.text);
    }

    [Fact]
    public void PieceTabListsHeldPiecesAndComposesThem()
    {
        // Real item and compose tables, since piece 1102 and compose 301 come from them.
        Tables((new ItemParser(), "ItemInfo"), (new ComposeParser(), "ComposeInfo"));
        p.TeamManager.CreateTeam(units, null, "", 1);
        p.Money[0] = 100;
        // 12 pieces against the 10 shown as needed, so the compose button is active.
        p.InventoryBag_PieceItem.items.Add(GlobalFuncTests.Have(1102, 12));
        OpenBag("PieceItem", ItemType.PieceItem);
        var slot = GameGlobal.BagItems.Single(b => b.activeSelf).GetComponent<BagItem>();
        Assert.Equal(("12/10", true), (slot.PieceNum.text, slot.ComposeBtn.activeSelf));

        // The click goes through the UIButtonMessage wired in OpenBag.
        UICamera.Notify(slot.ComposeBtn, "OnClick", null);
        Assert.Equal(301, Sent<PK_ItemCompose_SYN>().Single().ComposeID);
        // The server takes 10 pieces and then acks compose 301: 12 - 10 = 2 remain, under 10, so
        // the button hides.
        Recv(new PK_ItemLose_CMD { ItemList = { new ItemArrayDef { ItemID = 1102, ItemNum = 10 } } });
        Recv(new PK_ItemCompose_ACK { ComposeID = 301 });
        Assert.Equal(("2/10", false), (slot.PieceNum.text, slot.ComposeBtn.activeSelf));
    }

    [Fact]
    public void AnalyzingShowsTheNewSoulMoneyAndPlaysTheEffect()
    {
        bag.Add(GlobalFuncTests.Have(1));
        GameGlobal.CurShowItemDefIDs.Add(1);
        GameGlobal.isUpdate = false;
        var ui = Screen<UI_Analyze>();
        GameGlobal.CurrAnalyzeType = AnalyzeBtn.AnalyzeType.Item;
        GameGlobal.ConfirmAnalyzeItems.Clear();
        GameGlobal.ConfirmAnalyzeItems.Add(0);
        // No packet is received here; the bag empties and money 2 changes from this call alone.
        ui.ConfirmAnalyzeCurrItems();

        Assert.Empty(bag);
        Assert.Equal(p.Money[2].ToString(), ui.MoneyLabel.text);
        // The label shows money 2 and it is not zero, so the analyzed item gave some.
        Assert.NotEqual("0", ui.MoneyLabel.text);
        Assert.True(ui.TeXiaoObject.activeSelf && ui.BgBoxCollider.activeSelf);
        Assert.DoesNotContain(1, GameGlobal.CurShowItemDefIDs);
    }

    [Fact]
    public void SmeltShowsTheRollThenKeepsTheConfirmedValues()
    {
        bag.Add(GlobalFuncTests.Have(1));
        GameGlobal.isEquipItem = false;
        var ui = Screen<EquiptmentItemSmelt>();
        ui.ConfirmSmelt.SetActive(false);
        ui.EquipmentIndex = 0;
        ui.curItemData = bag[0];
        ui.UpdateItem();
        var roll = GlobalFuncTests.Have(1);
        // The server's roll: item 1 with 5 on its first smelt value.
        roll.SmeltUpNum[0] = 5;

        // Before confirming, the +5 is only displayed and the confirm button replaces the start
        // button.
        Recv(new PK_ItemSmeltUp_CMD { ItemIndex = 0, SmeltUpItem = roll });
        Assert.Equal("+5", ui.AddTexta_1.text);
        Assert.True(ui.ConfirmSmelt.activeSelf && !ui.StartSmelt.activeSelf);

        ui.ConfirmSmeltItem();
        // Only after the finish answer with IsOK is the 5 stored in the bag item and the buttons
        // swapped back.
        Recv(new PK_ItemSmeltUpFinish_CMD { ItemIndex = 0, IsOK = true, SmeltUpItem = roll });
        Assert.Equal(5, bag[0].SmeltUpNum[0]);
        Assert.Equal("攻击：15", ui.TitText_1.text);
        Assert.True(!ui.ConfirmSmelt.activeSelf && ui.StartSmelt.activeSelf);
    }

    [Fact]
    public void PhaseUpAndLevelUpRedrawTheColumnsAndSweepThemOpen()
    {
        p.Money[0] = 5000;
        units[0].Level = 3;
        bag.Add(GlobalFuncTests.Have(9000));
        // Money, a level 3 machine, exp potion 9000 and item level 3 on definition 100 are what
        // phase-up and level-up read.
        MachineParser.MachineDefInfos[100].itemLevel = ItemLevel.ItemLevel_3;
        GameGlobal.curOpenMachineInfoType = string.Empty;
        var screen = Screen<UI_PlayerPhaseUp>();
        var ui = Screen<PhaseMachine>(screen.UIPhaseUp);
        // The panels, head labels and four labels per column are added because the screen fills
        // them.
        ui.CurrLabelInfoPanel.AddComponent<UIPanel>();
        ui.NextLabelInfoPanel.AddComponent<UIPanel>();
        foreach (var n in new[] { "Img", "Num", "Num_1", "MachineName" }) Label(n, ui.Head);
        foreach (var list in new[] { ui.CurrLabels, ui.CurrLabelInfos, ui.NextLabels, ui.NextLabelInfos })
            for (int i = 0; i < 4; i++) list.Add(Label("L" + i, ui.Attr_1_1.transform.parent.gameObject));
        foreach (var b in new[] { ui.ExpBtn_1, ui.ExpBtn_2 })
        {
            Bind(b.AddComponent<ExpBtn>());
            // Each exp button starts with its alpha tween off; a tap turns on only its own.
            b.AddComponent<TweenAlpha>().enabled = false;
        }
        ui.ExpBtn_1.GetComponent<ExpBtn>().curBtnType = ExpBtn.BtnType.SmallExp;
        GameGlobal.SelectMachineIndex = 1;
        ui.curMachineData = units[1];
        ui.UpdatePhaseInfo();
        // The current-values panel's clip region; its x growing over a frame is the sweep that
        // opens the columns.
        var clip = ui.CurrLabelInfoPanel.GetComponent<UIPanel>();

        ui.ConfirmPhaseUp();
        Assert.EndsWith(" +1", ui.TitLabel_1.text);
        Assert.True(ui.TeXiaoSprite.activeSelf);
        // The x is taken after the confirm, so the next frame's growth is the sweep it started.
        float x = clip.baseClipRegion.x;
        Engine.RunFrame();
        Assert.True(clip.baseClipRegion.x > x);

        // Each exp potion button lights up when tapped, and the level-up uses its potion.
        ItemParser.ItemDefInfos[9001] = ItemParser.ItemDefInfos[9000];
        bag.Add(GlobalFuncTests.Have(9001));
        // Button 2 then button 1: each tap lights only itself, and the level-up then sends that
        // button's potion, 9001 then 9000.
        foreach (var (tapped, other, potion) in new[] { (ui.ExpBtn_2, ui.ExpBtn_1, 9001), (ui.ExpBtn_1, ui.ExpBtn_2, 9000) })
        {
            UICamera.Notify(tapped, "OnClick", null);
            Assert.True(tapped.GetComponent<TweenAlpha>().enabled && !other.GetComponent<TweenAlpha>().enabled);
            ui.ConfirmLevelUpOneTime();
            Assert.Equal(potion, Sent<PK_UseExpItem_CMD>().Last().ItemDefID);
        }
        // After both uses the exp label reads 0/100, and the sweep runs again.
        Assert.Equal("0/100", ui.ExpLabel.text);
        x = clip.baseClipRegion.x;
        Engine.RunFrame();
        Assert.True(clip.baseClipRegion.x > x);
    }

    [Fact]
    public void PhaseUpOfABagItemOpenedAfterAMachineTakesThatItem()
    {
        p.Money[0] = 1000;
        bag.AddRange(new[] { GlobalFuncTests.Have(7000), GlobalFuncTests.Have(7000) });
        // A machine index is left set, as after viewing machine 1; the phase-up must still go to
        // the bag item.
        GameGlobal.SelectMachineIndex = 1;
        GameGlobal.isUpdate = false;
        Screen<UI_Bag>();
        var slot = Screen<BagItem>();
        slot.ItemIndex = 0;
        slot.curItemData = bag[0];
        // Clicking ItemSelectDetail on slot 0 records index 0 in GameGlobal.CurrSelectItemIndex,
        // read below.
        Click("ItemSelectDetail", slot.gameObject);

        // The phase-up panel takes the selected bag item, as UI_PlayerPhaseUp's "ItemPhaseUp" does.
        var ui = Screen<PhaseMachine>();
        ui.CurrLabelInfoPanel.AddComponent<UIPanel>();
        ui.NextLabelInfoPanel.AddComponent<UIPanel>();
        foreach (var n in new[] { "Img", "Num", "Num_1", "MachineName" }) Label(n, ui.Head);
        ui.ItemIndex = GameGlobal.CurrSelectItemIndex;
        ui.curItemData = bag[GameGlobal.CurrSelectItemIndex];
        ui.UpdateItemPhaseUp();
        ui.ConfirmPhaseUp();

        var sent = Sent<PK_ItemPhaseUp_CMD>().Single();
        // The request names no machine (-1) and bag index 0.
        Assert.Equal((-1, 0), (sent.MachineIndex, sent.ItemIndex));
        // One of the two 7000 copies is used up, leaving one copy with PhaseUpNum 1.
        Assert.Equal((1, 1), (bag[0].PhaseUpNum, bag.Count));
    }

    [Fact]
    public void EquipLevelUpAndAddPointsRedrawTheirScreens()
    {
        units[0].Level = 3;
        p.Money[0] = 1000;
        GameGlobal.isEquipItem = true;
        GameGlobal.SelectMachineIndex = 0;
        // With LeveUpAddNum 1 a level-up moves the weapon from 1 to 2; the cap of 3 matches the
        // machine's level.
        GameGlobal.LeveUpAddNum = 1;
        var slot = Screen<EquipmentItemSlot>();
        slot.EquipmentIndex = (int)EquipPos.Item_Weapon;
        slot.curItemData = units[0].EquipBag.items[slot.EquipmentIndex];
        slot.UpdateItem();
        Assert.Equal("等级:1/3", slot.Lv_1.text);
        slot.LevelUpItem();
        Assert.Equal("等级:2/3", slot.Lv_1.text);

        var points = Screen<UI_AddPoint>();
        Assert.Equal("+0", points.DefInfo.text);
        // Two of item 3001 are added after the screen opened; AddAllItems uses both for +2, and
        // with none left NoneItem shows.
        bag.Add(GlobalFuncTests.Have(3001, 2));
        points.AddAllItems();
        Assert.Equal("+2", points.DefInfo.text);
        Assert.True(points.NoneItem.activeSelf);
    }

    [Fact]
    public void BuyingLowersTheDailyLimitAndTheMonthCardWaits()
    {
        ShopParser.ShopDefInfos.Clear();
        // Shop 1 has a row with 3 buys left and the month card row.
        ShopParser.ShopDefInfos[1] = new List<ShopDef> { new ShopDef { DefId = 1, CurStack = 1, BuyNum = 3 }, new ShopDef { DefId = GlobalDefine.MonthCardItemDefID } };
        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "ShopItem").AddComponent<ShopItem>();
        Bind(row);
        row.ItemName.AddComponent<UILabel>();
        row.GetObj.AddComponent<BoxCollider>();
        ItemParser.ItemDefInfos[GlobalDefine.MonthCardItemDefID] = new ItemDef();
        GameGlobal.ShopID = 1;
        var ui = Screen<UI_Shop>();
        Go("ShopItems", ui.gameObject).AddComponent<UIScrollView>();
        Go("Grid", ui.gameObject).AddComponent<UIGrid>();
        Engine.RunFrame();
        Engine.RunFrame();
        // The shop rows are read back from GameGlobal.BagItems in table order.
        var rows = GameGlobal.BagItems.Take(2).Select(r => r.GetComponent<ShopItem>()).ToArray();
        Assert.Equal(("还能购买3次", ""), (rows[0].LimitBuyNum.text, rows[1].TimeLabel.text));
        // Activity_6 is opened to check that a buy answer refreshes its money 3 label too.
        var secret = Screen<Activity_6>();

        rows[0].Ok();
        // Money 3 is set before the ack, so the label shows 7.
        p.Money[3] = 7;
        Recv(new PK_Buy_ACK { ShopIndex = 1, BuyItemIndex = 0 });
        Assert.Equal("还能购买2次", rows[0].LimitBuyNum.text);
        Assert.Equal("7", secret.MoneyLabel.text);

        // A month card bought now blocks its row for 30 days.
        Recv(new PK_UpdateMonthCardTime_CMD { MonthCard_BuyTime = System.DateTime.Now });
        Assert.Equal("30天后才可购买", rows[1].TimeLabel.text);
    }

    [Fact]
    public void OneCardDrawRevealsOnTheStageItOpenedAndOffersAnother()
    {
        // Pool 1 draws item cards, with numbers 1 to 4 for the other cards.
        var pool = new CardPlayDef { RandomMin = 1, RandomMax = 999, RandomNumList = { 1, 2, 3, 4 } };
        pool.ObjRef.CardType = CardPlayType.Item;
        CardPlayParser.CardPlayDefInfos.Clear();
        CardPlayParser.CardPlayDefInfos[1] = new List<CardPlayDef> { pool };
        var stage = Go("OneCard", Engine.NewPrefab(GameGlobal.GameScene + "CardPos"));
        // The OneCard stage starts hidden under the CardPos prefab, with four cards, card 0
        // selected.
        stage.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            var c = Go("Card" + i, stage).AddComponent<SelectCardItem>();
            Bind(c);
            c.RobotPos.AddComponent<RotationObj>();
            c.isSelect = i == 0;
        }
        var ui = Screen<UI_Card>();
        ui.CloseBtn.transform.parent = Go("CloseRoot", ui.gameObject).transform;
        ui.CloseSelectCard.AddComponent<BoxCollider>();
        ui.CloseSelectCard.AddComponent<CloseAndOpen>();
        ui.BodyClickBtn.AddComponent<BoxCollider>();
        // The draw menu named UI_Card_1_Items, holding draw option 1.
        var menu = Screen<EnableEvent>(null, "UI_Card_1_Items");
        GameGlobal.IsSnatchCard = false;

        Screen<CardItem>(menu.gameObject, "1").GetOneCard();
        // The answer gives item 2 for the drawn card; ten frames let the reveal run.
        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { new CardPlayData_Finish { curCardPlayData = { CardType = CardPlayType.Item, ObjRandomNum = 2 } } } });
        for (int i = 0; i < 10; i++) Engine.RunFrame();

        // Still four cards, so no second stage was made; the three unselected cards show three
        // distinct numbers.
        Assert.Equal(4, Object.FindObjectsOfType<SelectCardItem>().Length);
        Assert.Equal(3, ui.AllSelectCardItems.Where(c => !c.isSelect).Select(c => c.OtherCardRandomNum).Distinct().Count());
        Assert.True(ui.GetCardBtnAgain.activeSelf && !GameGlobal.IsGetCarding);
    }

    [Fact]
    public void TutorialDrawAnswerGivesTheOtherCardsThreeResults()
    {
        Tables((new ItemParser(), "ItemInfo"), (new MachineParser(), "MachineInfo"), (new CardPlayParser(), "CardPlayInfo"));
        // The drawn machine's model and the card effect, as their bundles give them.
        System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        // Empty files named after the bundles are written under persistentDataPath, and prefabs of
        // the same names supply the objects.
        foreach (var b in new[] { "Role_2001", "Effect_CardEffect_1" })
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(Application.persistentDataPath, b + ".assetbundle"), new byte[0]);
        Engine.NewPrefab("Role_2001").AddComponent<CharacterStatus>().gameObject.AddComponent<BoxCollider>();
        Engine.NewPrefab("Effect_CardEffect_1");
        var ui = Screen<UI_Card>();
        for (int i = 0; i < 4; i++)
        {
            var c = Screen<SelectCardItem>(ui.gameObject, "Card" + i);
            c.RobotPos.AddComponent<RotationObj>();
            ui.AllSelectCardItems.Add(c);
        }
        // The tutorial step's draw (ClearOneCard) sets pool 98 on the first card, the one drawn.
        (ui.AllSelectCardItems[0].isSelect, ui.AllSelectCardItems[0].cardIndex) = (true, 98);
        GameGlobal.IsSnatchCard = false;
        GameGlobal.isOneTimeCard = true;
        // The drawn card is machine 2001, matching the Role_2001 prefab.
        Recv(new PK_CardGet_ACK { CardPlayData_FinishList = { new CardPlayData_Finish { curCardPlayData = { CardType = CardPlayType.Machine, ObjRandomNum = 2001 } } } });
        Frames(10);
        Assert.Equal(3, ui.AllSelectCardItems.Skip(1).Select(c => c.OtherCardRandomNum).Distinct().Count());
    }

    [Fact]
    public void TwoGainedItemAnswersShowTwoNoticesOneAfterTheOther()
    {
        var notice = Engine.NewPrefab(GameGlobal.GameUIPath + "ItemGive").AddComponent<ItemGive>();
        Bind(notice);
        var give = Screen<UI_ItemGive>();
        give.ItemGiveGrid.AddComponent<UIGrid>();
        // The notice root starts hidden.
        give.ItemGiveRoot.SetActive(false);
        Recv(new PK_ItemGive_CMD { ItemList = { GlobalFuncTests.Have(7000) } });
        Recv(new PK_ItemGive_CMD { ItemList = { GlobalFuncTests.Have(1) } });
        // Until waits for IsGiveOver; both notices then sit in the grid in arrival order, named
        // from the item table.
        Until(() => GameGlobal.IsGiveOver);
        Assert.Equal(new[] { 7000, 1 }.Select(i => ItemParser.ItemDefInfos[i].ItemName), give.ItemGiveGrid.GetComponentsInChildren<ItemGive>().Select(g => g.NameLabel.text));
    }
}
