/*
 * Runs shipped table rows through the compose, sell, breakthrough, recruit and team screens. The
 * item, skill, machine and compose tables are loaded, and each screen's script is bound on
 * hand-built objects. Every test triggers a click, reads the packet the game sent, and feeds the
 * server's answers back to check the redraw. The statics that the screens leave behind are reset
 * in Dispose for the next test.
 */
using System;
using System.Collections.Generic;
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
        // Only these four tables are loaded, each paired with the parser that reads it.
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
        GameGlobal.MachinePieceItems.Clear();
        // Puts the machine selection back to no selection.
        GameGlobal.SelectMachineIndex = -1;
    }

    [Fact]
    public void ComposeScreenOpensOnBooksRedrawsTheUsedPiecesThenShowsMagicItems()
    {
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "ComposeSlot");
        Bind(slot.AddComponent<ComposeSlot>());
        slot.AddComponent<TweenAlpha>();
        // One of each recipe piece is owned.
        foreach (int id in new[] { 7111, 7112, 7113 }) Hero.playerData.InventoryBag_PieceItem.items.Add(GlobalFuncTests.Have(id));
        // The screen is created inactive and is switched on only after its pieces and grid are
        // bound.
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
        // Each piece reads as its name plus its colour-coded count.
        Func<string[]> pieces = () => ui.Items_Three.Select(p => p.GetComponent<ComposePiece>().mName.text + p.GetComponent<ComposePiece>().mNum.text).ToArray();
        GameGlobal.isUpdate = true;
        ui.gameObject.SetActive(true);
        Frames(3);
        Assert.Equal(names(new[] { 7101, 7102 }), shown());
        // Recipe 101 is the first book. Its 1000-gold cost shows in red.
        Assert.Equal((101, "[FF0000]1000"), (GameGlobal.ComposeID, ui.MoneyLimit.text));
        Assert.Equal(names(new[] { 7111, 7112, 7113 }).Select(n => n + "[00FF00]1/1"), pieces());
        Assert.True(ui.TeXiao.activeSelf);

        // The compose answer: the pieces are lost, the recipe is redrawn without them.
        ui.ComposeFinish();
        Assert.Equal(101, Sent<PK_ItemCompose_SYN>().Single().ComposeID);
        // The pieces are lost before the answer arrives, so the redraw finds every count at 0/1 in
        // red.
        Recv(new PK_ItemLose_CMD { ItemList = new[] { 7111, 7112, 7113 }.Select(id => new ItemArrayDef { ItemID = id, ItemNum = 1 }).ToList() });
        Recv(new PK_ItemCompose_ACK { ComposeID = 101 });
        Assert.Equal(names(new[] { 7111, 7112, 7113 }).Select(n => n + "[FF0000]0/1"), pieces());
        Assert.False(ui.TeXiao.activeSelf);

        // Switching to magic items selects recipe 201 and centres its result, 7201.
        Click("OpenMagic", ui.gameObject);
        Frames(3);
        Assert.Equal(names(new[] { 7201, 7202 }), shown());
        Assert.Equal(201, GameGlobal.ComposeID);
        Assert.Equal(names(new[] { 7201 }), new[] { ui.CenterBG.GetComponent<ComposePiece>().mName.text });
    }

    [Fact]
    public void SellCommandsCarryTheChosenItems()
    {
        // Bag index 0 holds five of 4001, index 1 holds two of 3000, and index 2 holds one of
        // 7102.
        Hero.playerData.InventoryBag.items.AddRange(new[] { GlobalFuncTests.Have(4001, 5), GlobalFuncTests.Have(3000, 2), GlobalFuncTests.Have(7102) });

        var slot = Go("ItemSlotSell").AddComponent<ItemSlotSell>();
        slot.curBagItem = Go("BagItem").AddComponent<BagItem>();
        slot.curBagItem.ItemIndex = 1;
        // Index 1 sells the whole stack of 3000, both units.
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
        // 7102 stays, so the sell list keeps only the first two stacks, in bag order. The same ids
        // are kept as removed.
        Assert.Equal(new[] { (4001, 5), (3000, 2) }, Sent<PK_ItemSell_CMD>().Last().ItemSellList.Select(i => (i.ItemID, i.ItemNum)));
        Assert.Equal(new[] { 4001, 3000 }, GameGlobal.CurRemoveItemDefIDs);
    }

    [Fact]
    public void RoleBreaksThroughOnceItsUnderstandingIsFull()
    {
        var role = GlobalFunc.GetMachine(1991);
        // The understanding counter starts full.
        role.BreachUpNum = role.GetBreachUpMaxNum();
        Hero.playerData.MachineDataList.Add(role);
        var ui = Screen<PhaseMachine>();
        foreach (var list in new[] { ui.CurrLabels, ui.CurrLabelInfos, ui.NextLabels, ui.NextLabelInfos })
            for (int i = 0; i < 4; i++) list.Add(Label("L" + i, ui.gameObject));
        ui.CurUIProgressBar.gameObject.AddComponent<UISlider>();
        var tap = ui.BreachBtn.AddComponent<UIButtonMessage>();
        (tap.target, tap.functionName) = (ui.gameObject, "BreachUpMachine");
        ui.curMachineData = role;
        ui.UpdateBreachUp();

        UICamera.Notify(ui.BreachBtn, "OnClick", null);
        // After the breakthrough the level is 1 and the counter restarts at 0 of 210.
        Assert.Equal((1991, 1, "0 / 210"), (role.MachineDefID, role.BreachUpLevel, ui.ExpLabel.text));
        Assert.True(ui.CanWuBtn.activeSelf && !ui.BreachBtn.activeSelf);
    }

    [Fact]
    public void RecruitAnswerRedrawsTheOpenRecruitList()
    {
        // Twelve pieces of 6001 against a cost of 10.
        Hero.playerData.InventoryBag_PieceItem.items.Add(GlobalFuncTests.Have(6001, 12));
        var card = On<MachineItem_Bag>(Engine.NewPrefab(GameGlobal.GameUIPath + "UI_MachineItem"));
        card.RobotPos = null;
        var tap = card.RecruitBtn.AddComponent<UIButtonMessage>();
        (tap.target, tap.functionName) = (card.gameObject, "Recruit");
        var bag = Screen<UI_MachineBag>();
        bag.RoleMachineBagItems.name = "MachineBagItems";
        bag.RoleMachineBagItems.AddComponent<UIScrollView>();
        Go("MachineBagGrid", bag.RoleMachineBagItems).AddComponent<UIGrid>();
        var list = Go("RecruitList", bag.gameObject, false).AddComponent<EnableEvent>();
        list.EventName = "OpenRecruitMachineList";
        list.gameObject.SetActive(true);
        // The card is read back from the first pooled piece row that the opened list built.
        card = GameGlobal.MachinePieceItems[0].GetComponent<MachineItem_Bag>();
        Assert.Equal(("[00FF00]12/10", true), (card.PieceNum.text, card.RecruitBtn.activeSelf));

        UICamera.Notify(card.RecruitBtn, "OnClick", null);
        Assert.Equal(1, Sent<PK_ItemCompose_SYN>().Last().ComposeID);
        // The recruit spends 10 pieces, which leaves 2 of 10 in red and hides the button.
        Recv(new PK_ItemLose_CMD { ItemList = { new ItemArrayDef { ItemID = 6001, ItemNum = 10 } } });
        Recv(new PK_ItemCompose_ACK { ComposeID = 1, newMachineData = GlobalFunc.GetMachine(2001) });
        Assert.Equal(("[FF0000]2/10", false), (card.PieceNum.text, card.RecruitBtn.activeSelf));
    }

    [Fact]
    public void MachineMovedFromAnotherTeamLeavesItAndLaterPicksGoOn()
    {
        var p = Hero.playerData;
        foreach (int id in new[] { 1991, 2001, 2002 }) p.MachineDataList.Add(GlobalFunc.GetMachine(id));
        // The first team holds machine 0, the second holds machine 1, and the third starts empty.
        p.TeamManager.CreateTeam(p.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "", 1);
        p.TeamManager.CreateTeam(p.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 1 } }, "", 2);
        p.TeamManager.CreateTeam(p.MachineDataList, null, "", 3);

        // Ore guardian slots 0 and 1 are filled from the bag: first the second team's machine, then a free one.
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = true;
        var item = Go("UI_MachineItem").AddComponent<MachineItem_Bag>();
        foreach (int m in new[] { 1, 2 })
        {
            (GameGlobal.OreGuardianIndex, item.MachineIndex) = (m - 1, m);
            Click("SelectEmptyMachineOK", item.gameObject);
        }
        // The second team loses its only machine, and an empty edit is sent for team 2.
        Assert.Empty(p.TeamManager.TeamDataList[1].TeamPosList);
        Assert.Equal(new[] { 1, 2 }, p.TeamManager.TeamDataList[2].TeamPosList.Select(t => t.MachineIndex));
        Assert.Contains(Sent<PK_EditTeam_CMD>(), c => c.TeamID == 2 && c.TeamPosList.Count == 0);
    }

    [Fact]
    public void CommandPositionsPlaceTheTeamByDefence()
    {
        var p = Hero.playerData;
        foreach (int id in new[] { 1991, 2001, 2002, 2003 }) p.MachineDataList.Add(GlobalFunc.GetMachine(id));
        // Each of the four machines starts in the slot that matches its index.
        p.TeamManager.CreateTeam(p.MachineDataList, Enumerable.Range(0, 4).Select(i => new TeamPos { MachineIndex = i, pos = i }).ToList(), "", 1);
        var team = Screen<UI_TeamEdit>();
        // The screen has six slots, each with a head root, a command position and a name label.
        for (int i = 0; i < 6; i++)
        {
            team.HeadRootList.Add(Go("HeadRoot_" + i, team.gameObject));
            team.PosList.Add(On<CommandPos>(Go("Pos_" + i, team.gameObject)).gameObject);
            Label("CommandName_" + i, team.gameObject);
        }
        var btn = Go("ZhenFa_0").AddComponent<ChangeTeamPos>();
        (btn.TeamPosIndex, btn.AlphaImg) = (0, Go("AlphaImg", btn.gameObject));

        UICamera.Notify(btn.gameObject, "OnClick", null);
        var cmd = Sent<PK_EditTeam_CMD>().Last();
        // Formation 0 puts the highest defence (牧师) in front, then 剑士, the role and 法师.
        Assert.Equal(new[] { (0, 3), (1, 2), (2, 4), (3, 0) }, cmd.TeamPosList.Select(t => (t.MachineIndex, t.pos)));
        Assert.Equal("[ffffff]牧师", GameObject.Find("CommandName_0").GetComponent<UILabel>().text);

        // 法师 swapped for a second 剑士: the two equal defences keep their team order
        p.MachineDataList[2] = GlobalFunc.GetMachine(2001);
        UICamera.Notify(btn.gameObject, "OnClick", null);
        Assert.Equal(new[] { (0, 4), (1, 3), (2, 2), (3, 0) }, Sent<PK_EditTeam_CMD>().Last().TeamPosList.Select(t => (t.MachineIndex, t.pos)));
    }
}
