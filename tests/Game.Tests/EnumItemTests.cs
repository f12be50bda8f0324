using System;
using System.Linq;
using Robot;
using UnityEngine;
using Xunit;
using static ConfigTests;
using Object = UnityEngine.Object;

// The machine bag's filter buttons and the analyze screen's item list, with rows as the tables
// carry their numbers (item level, item type, weapon type), driven as the screens are clicked.
[Collection("statics")]
public class EnumItemTests : IDisposable
{
    public EnumItemTests()
    {
        Load((new ItemParser(), Row(1, "铁剑", 0, 0, 0, 0, 1, 3, 0) + Row(2, "皮甲", 0, 0, 0, 0, 1, 2, 1)
                + Row(3, "铜戒指", 0, 0, 0, 0, 2, 10, 4) + Row(4, "磨石", 0, 0, 0, 0, 1, 1, -1)),
            (new MachineParser(), Machine(1991, "主角", 1, 5) + Machine(2001, "剑士", 4, 5) + Machine(2002, "枪兵", 5, 4)
                + Machine(2003, "法师", 6, 1) + Machine(2004, "骑士", 6, 4)));
        var p = Hero.playerData = new PlayerData();
        foreach (int id in new[] { 1991, 2001, 2002, 2003, 2004 }) p.MachineDataList.Add(GlobalFunc.GetMachine(id));
        for (int i = 0; i < 3; i++) p.TeamManager.TeamDataList.Add(new TeamData());
        foreach (int id in new[] { 4, 1, 3, 2 }) p.InventoryBag.items.Add(new ItemData { DefId = id, CurStack = 1 });
    }

    public void Dispose()
    {
        foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Object.Destroy(t.gameObject);
        Engine.RunFrame();
        GameGlobal.BagItems.Clear();
        GameGlobal.IsOpenMachineBag = false;
        GameGlobal.IsAnalyze = false;
    }

    static string Machine(int id, string name, int itemLevel, int weaponType)
    {
        return Row(id, name, 0, 0, 0, 0, 1, 0, 0, 1, itemLevel, weaponType);
    }

    // Puts T on a new object, inactive until the screen opens, with a child for every object or
    // widget field it binds.
    static T Screen<T>(GameObject go) where T : Component
    {
        go.SetActive(false);
        var c = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
            {
                var child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                f.SetValue(c, f.FieldType == typeof(GameObject) ? child : child.AddComponent(f.FieldType));
            }
        return c;
    }

    static void Click(string eventName)
    {
        var button = new GameObject(eventName).AddComponent<CloseAndOpen>();
        button.EventName = eventName;
        button.OnClick();
    }

    static string Shown<T>(Func<T, string> text) where T : Component
    {
        return string.Join(" ", GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => text(b.GetComponent<T>())));
    }

    [Fact]
    public void MachineBagFiltersShowTheirQualityAndWeapon()
    {
        Screen<MachineItem_Bag>(Engine.NewPrefab(GameGlobal.GameUIPath + "UI_MachineItem")).RobotPos = null;
        var bag = Screen<UI_MachineBag>(new GameObject("UI_MachineBag"));
        bag.RoleMachineBagItems.name = "MachineBagItems";
        bag.RoleMachineBagItems.AddComponent<UIScrollView>();
        new GameObject("MachineBagGrid").AddComponent<UIGrid>().transform.parent = bag.RoleMachineBagItems.transform;
        GameGlobal.IsOpenMachineBag = true;
        bag.gameObject.SetActive(true);
        Engine.RunFrame();

        Func<string> cards = () => Shown<MachineItem_Bag>(m => m.MachineName + m.WeaponType.text);
        Assert.Equal("主角短兵 法师法杖 骑士长兵 枪兵长兵 剑士短兵", cards());
        Assert.Equal(("橙:2", "金:1", "紫:1"), (bag.ChengMachineNum.text, bag.GoldMachineNum.text, bag.ZiMachineNum.text));
        var filters = new[]
        {
            ("LoadZiMachine", "剑士短兵"), ("LoadChengMachine", "法师法杖 骑士长兵"), ("LoadGoldMachine", "枪兵长兵"),
            ("LoadChangBingMachine", "骑士长兵 枪兵长兵"), ("LoadDuanBingMachine", "主角短兵 剑士短兵"), ("LoadFaZhangMachine", "法师法杖"),
            ("LoadAllMachine", "主角短兵 法师法杖 骑士长兵 枪兵长兵 剑士短兵"),
        };
        foreach (var (button, shown) in filters)
        {
            Click(button);
            Assert.Equal(button + " " + shown, button + " " + cards());
        }
    }

    [Fact]
    public void AnalyzeItemTabListsTheBagItemsButMaterials()
    {
        var slot = Screen<AnalyzeSlot>(Engine.NewPrefab(GameGlobal.GameUIPath + "AnalyzeItem"));
        slot.AnalyzeBtn.AddComponent<UIToggle>();
        slot.AnalyzeBtn.AddComponent<BoxCollider>();
        var ui = Screen<UI_Analyze>(new GameObject("UI_Analyze"));
        ui.BagRoot.name = "BagView";
        ui.BagRoot.AddComponent<UIScrollView>();
        var tabs = new GameObject("BG_Top");
        tabs.transform.parent = ui.transform;
        new GameObject("BagOffset_1").AddComponent<UIGrid>().transform.parent = ui.BagRoot.transform;
        var first = Screen<AnalyzeItem>(new GameObject("AnalyzeItem_0"));
        first.transform.parent = ui.transform;
        first.gameObject.SetActive(true);
        ui.AnalyzeObjs.Add(first.gameObject);
        foreach (var (tab, type) in new[] { ("Btn_Self", AnalyzeBtn.AnalyzeType.SpriteSoul), ("Btn_World", AnalyzeBtn.AnalyzeType.GeneralSoul) })
        {
            var btn = new GameObject(tab);
            btn.transform.parent = tabs.transform;
            btn.AddComponent<BoxCollider>();
            btn.AddComponent<UIToggle>();
            btn.AddComponent<AnalyzeBtn>().mAnalyzeType = type;
        }
        GameGlobal.CurrAnalyzeType = AnalyzeBtn.AnalyzeType.GeneralSoul;
        ui.gameObject.SetActive(true);
        Engine.RunFrame();

        GameObject.Find("Btn_Self").SendMessage("OnClick");
        first.gameObject.SendMessage("OnClick");
        Assert.Equal("[ffffff]铁剑 [ffffff]皮甲 [00ea2c]铜戒指", Shown<AnalyzeSlot>(s => s.NameLabel.text));
        Assert.True(ui.Money_JingHun.activeSelf);
    }
}
