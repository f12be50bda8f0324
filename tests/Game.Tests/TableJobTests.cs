using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Common;
using Newtonsoft.Json;
using Robot;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static Host;

// Jobs that stood on missing table rows, teams or slips: over the shipped tables, with the screens'
// scripts on objects and the game's sends reaching a loopback listener in the game server's place.
[Collection("statics")]
public class TableJobTests : IDisposable
{
    static readonly List<PK_JsonPack> Posted = new List<PK_JsonPack>();
    // The game server's part: keeps each pack posted to it and answers nothing.
    static readonly string Ip = NetTests.Serve(c =>
    {
        var ms = new MemoryStream();
        c.Request.InputStream.CopyTo(ms);
        lock (Posted) Posted.Add(JsonConvert.DeserializeObject<PK_JsonPack>(CompressHelper.DecompressString(ms.ToArray())));
    });
    readonly GameObject root = new GameObject("TableJobs");
    readonly List<ServerListDef> servers = ServerListParser.ServerListDefInfos.ToList();
    readonly string serverIp;

    public TableJobTests()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "ConfigParser");
        ConfigTests.Load(new (ConfigParserBase p, string table)[] { (new ItemParser(), "ItemInfo"), (new SkillParser(), "SkillInfo"), (new MachineParser(), "MachineInfo"), (new ComposeParser(), "ComposeInfo") }
            .Select(f => (f.p, File.ReadAllText(Path.Combine(dir, f.table + ".txt")))).ToArray());
        Hero.playerData = new PlayerData();
        GlobalFunc.RegPacket();
        // GameCtrl sends to the chosen server of the list, or else to the configured one.
        if (Global.Config == null) Global.LoadConfig();
        serverIp = Global.Config.ServerIp;
        Global.Config.ServerIp = Ip;
        ServerListParser.ServerListDefInfos.Clear();
        ServerListParser.ServerListDefInfos.AddRange(Enumerable.Range(0, PlayerPrefs.GetInt("serverIndex") + 1).Select(i => new ServerListDef { LinkIP = Ip }));
        Go("GameCtrl").AddComponent<GameCtrl>();
    }

    public void Dispose()
    {
        root.SetActive(false);
        Object.Destroy(root);
        Engine.RunFrame();
        ServerListParser.ServerListDefInfos.Clear();
        ServerListParser.ServerListDefInfos.AddRange(servers);
        Global.Config.ServerIp = serverIp;
        GameGlobal.BagItems.Clear();
        GameGlobal.isUpdate = true;
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = GameGlobal.IsChangingRole = false;
        GameGlobal.OreGuardianIndex = -1;
        GameGlobal.MachinePieceItems.Clear();
        GameGlobal.SelectMachineIndex = -1;
    }

    GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent((parent ?? root).transform, false);
        g.SetActive(active);
        return g;
    }

    UILabel Label(string name, GameObject parent) { return Go(name, parent).AddComponent<UILabel>(); }

    // A tap as NGUI delivers it.
    void Click(string eventName, GameObject parent = null)
    {
        var b = Go(eventName, parent).AddComponent<CloseAndOpen>();
        b.EventName = eventName;
        UICamera.Notify(b.gameObject, "OnClick", null);
    }

    static List<T> Sent<T>(int count) where T : IPacket, new()
    {
        var t = new T();
        PackTool.SetPackType(t);
        Func<List<T>> sent = () => { lock (Posted) return Posted.Where(p => p.type == t.type).Select(p => JsonConvert.DeserializeObject<T>(p.JsonStr)).ToList(); };
        for (int i = 0; i < 500 && sent().Count < count; i++) Thread.Sleep(10);
        return sent();
    }

    // The game server stand-in's answers to a pack.
    static List<PK_JsonPack> Server(IUserPacket p)
    {
        PackTool.SetPackType(p);
        var pack = new PK_JsonPack { type = p.type, GameType = "Robot", userID = p.userID, JsonStr = JsonConvert.SerializeObject(p) };
        return (List<PK_JsonPack>)typeof(GameServer).GetMethod("Recv", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { pack });
    }

    [Fact]
    public void NewRoleTakesAnOreGuardianIntoItsThirdTeam()
    {
        string user = "guard" + Guid.NewGuid().ToString("N");
        int id = Server(new PK_Reg_1_SYN { username = user })[0].userID;
        Server(new PK_Reg_2_SYN { userID = id, playername = "Guard" });
        Hero.playerData = JsonConvert.DeserializeObject<PK_Login_ACK>(Server(new PK_Login_SYN { username = user })[0].JsonStr).playerData;
        RecvStateTests.Recv(new PK_GivePlayer_CMD { newMachineData = GlobalFunc.GetMachine(2001) });

        // The guardian slot 0 of the ore was tapped (AddGuardian), then this machine in the bag.
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = true;
        GameGlobal.OreGuardianIndex = 0;
        GameGlobal.isFirstChange = false;
        var item = Go("UI_MachineItem").AddComponent<MachineItem_Bag>();
        item.MachineIndex = 1;
        Click("SelectEmptyMachineOK", item.gameObject);

        var guard = Hero.playerData.TeamManager.TeamDataList[2];
        Assert.Equal((1, 0), (guard.TeamPosList.Single().MachineIndex, guard.TeamPosList.Single().pos));
        Assert.Equal(guard.TeamID, Sent<PK_EditTeam_CMD>(1).Last().TeamID);
    }

    ComposePiece Piece(string name, GameObject parent)
    {
        var p = Go(name, parent).AddComponent<ComposePiece>();
        p.mNum = Label("Num", p.gameObject);
        p.mName = Label("Name", p.gameObject);
        p.Image = Go("Image", p.gameObject);
        p.Image.AddComponent<UITexture>();
        return p;
    }

    [Fact]
    public void ComposeScreenOpensOnBooksThenMagicItems()
    {
        var slot = Engine.NewPrefab(GameGlobal.GameUIPath + "ComposeSlot");
        var s = slot.AddComponent<ComposeSlot>();
        slot.AddComponent<TweenAlpha>();
        s.Dian = Go("Dian", slot);
        s.BookName = Label("BookName", slot);
        s.Image = Go("Image", slot);

        var g = Go("UI_Compose", null, false);
        var ui = g.AddComponent<UI_Compose>();
        foreach (var f in new[] { "TeXiao", "SnatchUI", "BookAndMagicUI", "EightItems", "SixItems", "FourItems", "ThreeItems", "ComposeObj" })
            typeof(UI_Compose).GetField(f).SetValue(ui, Go(f, g));
        ui.CenterBG = Piece("CenterBG", g).gameObject;
        ui.Items_Three = Enumerable.Range(0, 3).Select(i => Piece("Piece" + i, ui.ThreeItems).gameObject).ToList();
        ui.MoneyLimit = Label("MoneyLimit", g);
        Go("BookOffest", g).AddComponent<UIGrid>();

        Func<string[]> shown = () => GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => b.GetComponent<ComposeSlot>().BookName.text).ToArray();
        Func<int[], string[]> names = ids => ids.Select(i => ItemParser.ItemDefInfos[i].ItemName).ToArray();
        GameGlobal.isUpdate = true;
        g.SetActive(true);
        for (int i = 0; i < 3; i++) Engine.RunFrame();
        Assert.Equal(names(new[] { 7101, 7102 }), shown());
        Assert.Equal((101, "[FF0000]1000"), (GameGlobal.ComposeID, ui.MoneyLimit.text));
        Assert.Equal(names(new[] { 7111, 7112, 7113 }), ui.Items_Three.Select(p => p.GetComponent<ComposePiece>().mName.text));

        Click("OpenMagic", g);
        for (int i = 0; i < 3; i++) Engine.RunFrame();
        Assert.Equal(names(new[] { 7201, 7202 }), shown());
        Assert.Equal(201, GameGlobal.ComposeID);
        Assert.Equal(names(new[] { 7201 }), new[] { ui.CenterBG.GetComponent<ComposePiece>().mName.text });
    }

    [Fact]
    public void SellCommandsCarryTheChosenItems()
    {
        Hero.playerData.InventoryBag.items.AddRange(new[] { GlobalFuncTests.Have(4001, 5), GlobalFuncTests.Have(3000, 2), GlobalFuncTests.Have(7102) });
        int before = Sent<PK_ItemSell_CMD>(0).Count;

        var slot = Go("ItemSlotSell").AddComponent<ItemSlotSell>();
        slot.curBagItem = Go("BagItem").AddComponent<BagItem>();
        slot.curBagItem.ItemIndex = 1;
        UICamera.Notify(slot.gameObject, "OnClick", null);
        var one = Sent<PK_ItemSell_CMD>(before + 1).Last().ItemSellList.Single();
        Assert.Equal((3000, 2), (one.ItemID, one.ItemNum));

        // Sell all items up to green quality (level 2).
        GameGlobal.isUpdate = false;
        var bag = Go("UI_Bag", null, false).AddComponent<UI_Bag>();
        bag.AllSellItem = Go("AllSellItem", bag.gameObject);
        bag.gameObject.SetActive(true);
        GameGlobal.CurRemoveItemDefIDs.Clear();
        Go("SellItem", bag.AllSellItem).AddComponent<SellItem>().SendMessage("SellBeforeGreen", SendMessageOptions.DontRequireReceiver);
        Assert.Equal(new[] { (4001, 5), (3000, 2) }, Sent<PK_ItemSell_CMD>(before + 2).Last().ItemSellList.Select(i => (i.ItemID, i.ItemNum)));
        Assert.Equal(new[] { 4001, 3000 }, GameGlobal.CurRemoveItemDefIDs);
    }

    [Fact]
    public void RoleBreaksThroughOnceItsUnderstandingIsFull()
    {
        var role = GlobalFunc.GetMachine(1991);
        role.BreachUpNum = role.GetBreachUpMaxNum();
        Hero.playerData.MachineDataList.Add(role);
        var ui = Screen<PhaseMachine>(root);
        foreach (var list in new[] { ui.CurrLabels, ui.CurrLabelInfos, ui.NextLabels, ui.NextLabelInfos })
            for (int i = 0; i < 4; i++) list.Add(Label("L" + i, ui.gameObject));
        ui.CurUIProgressBar.gameObject.AddComponent<UISlider>();
        var tap = ui.BreachBtn.AddComponent<UIButtonMessage>();
        (tap.target, tap.functionName) = (ui.gameObject, "BreachUpMachine");
        ui.curMachineData = role;
        ui.UpdateBreachUp();

        UICamera.Notify(ui.BreachBtn, "OnClick", null);
        Assert.Equal((1991, 1, "0 / 210"), (role.MachineDefID, role.BreachUpLevel, ui.ExpLabel.text));
        Assert.True(ui.CanWuBtn.activeSelf && !ui.BreachBtn.activeSelf);
    }

    [Fact]
    public void RecruitAnswerRedrawsTheOpenRecruitList()
    {
        Hero.playerData.InventoryBag_PieceItem.items.Add(GlobalFuncTests.Have(6001, 12));
        var card = On<MachineItem_Bag>(Engine.NewPrefab(GameGlobal.GameUIPath + "UI_MachineItem"));
        card.RobotPos = null;
        var tap = card.RecruitBtn.AddComponent<UIButtonMessage>();
        (tap.target, tap.functionName) = (card.gameObject, "Recruit");
        var bag = Screen<UI_MachineBag>(root);
        bag.RoleMachineBagItems.name = "MachineBagItems";
        bag.RoleMachineBagItems.AddComponent<UIScrollView>();
        Go("MachineBagGrid", bag.RoleMachineBagItems).AddComponent<UIGrid>();
        var list = Go("RecruitList", bag.gameObject, false).AddComponent<EnableEvent>();
        list.EventName = "OpenRecruitMachineList";
        list.gameObject.SetActive(true);
        card = GameGlobal.MachinePieceItems[0].GetComponent<MachineItem_Bag>();
        Assert.Equal(("[00FF00]12/10", true), (card.PieceNum.text, card.RecruitBtn.activeSelf));

        int before = Sent<PK_ItemCompose_SYN>(0).Count;
        UICamera.Notify(card.RecruitBtn, "OnClick", null);
        Assert.Equal(1, Sent<PK_ItemCompose_SYN>(before + 1).Last().ComposeID);
        Recv(new PK_ItemLose_CMD { ItemList = { new ItemArrayDef { ItemID = 6001, ItemNum = 10 } } });
        Recv(new PK_ItemCompose_ACK { ComposeID = 1, newMachineData = GlobalFunc.GetMachine(2001) });
        Assert.Equal(("[FF0000]2/10", false), (card.PieceNum.text, card.RecruitBtn.activeSelf));
    }

    [Fact]
    public void MachineMovedFromAnotherTeamLeavesItAndLaterPicksGoOn()
    {
        var p = Hero.playerData;
        foreach (int id in new[] { 1991, 2001, 2002 }) p.MachineDataList.Add(GlobalFunc.GetMachine(id));
        p.TeamManager.CreateTeam(p.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "", 1);
        p.TeamManager.CreateTeam(p.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 1 } }, "", 2);
        p.TeamManager.CreateTeam(p.MachineDataList, null, "", 3);

        // Ore guardian slots 0 and 1 are filled from the bag: first the second team's machine, then a free one.
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = true;
        var item = Go("UI_MachineItem").AddComponent<MachineItem_Bag>();
        int before = Sent<PK_EditTeam_CMD>(0).Count;
        foreach (int m in new[] { 1, 2 })
        {
            (GameGlobal.OreGuardianIndex, item.MachineIndex) = (m - 1, m);
            Click("SelectEmptyMachineOK", item.gameObject);
        }
        Assert.Empty(p.TeamManager.TeamDataList[1].TeamPosList);
        Assert.Equal(new[] { 1, 2 }, p.TeamManager.TeamDataList[2].TeamPosList.Select(t => t.MachineIndex));
        Assert.Contains(Sent<PK_EditTeam_CMD>(before + 3), c => c.TeamID == 2 && c.TeamPosList.Count == 0);
    }

    [Fact]
    public void CommandPositionsPlaceTheTeamByDefence()
    {
        var p = Hero.playerData;
        foreach (int id in new[] { 1991, 2001, 2002, 2003 }) p.MachineDataList.Add(GlobalFunc.GetMachine(id));
        p.TeamManager.CreateTeam(p.MachineDataList, Enumerable.Range(0, 4).Select(i => new TeamPos { MachineIndex = i, pos = i }).ToList(), "", 1);
        var team = Screen<UI_TeamEdit>(root);
        for (int i = 0; i < 6; i++)
        {
            team.HeadRootList.Add(Go("HeadRoot_" + i, team.gameObject));
            team.PosList.Add(On<CommandPos>(Go("Pos_" + i, team.gameObject)).gameObject);
            Label("CommandName_" + i, team.gameObject);
        }
        var btn = Go("ZhenFa_0").AddComponent<ChangeTeamPos>();
        (btn.TeamPosIndex, btn.AlphaImg) = (0, Go("AlphaImg", btn.gameObject));
        int before = Sent<PK_EditTeam_CMD>(0).Count;

        UICamera.Notify(btn.gameObject, "OnClick", null);
        var cmd = Sent<PK_EditTeam_CMD>(before + 1).Last();
        // Formation 0 puts the highest defence (牧师) in front, then 剑士, the role and 法师.
        Assert.Equal(new[] { (0, 3), (1, 2), (2, 4), (3, 0) }, cmd.TeamPosList.Select(t => (t.MachineIndex, t.pos)));
        Assert.Equal("[ffffff]牧师", GameObject.Find("CommandName_0").GetComponent<UILabel>().text);
    }
}
