/*
 * Drives two inventory screens through their click handlers, against a small player built from
 * loaded table rows. The constructor loads the item and machine rows and fills the static player
 * with those machines, three empty teams and four bag items. Each test then builds a screen and
 * runs a frame so the screen fills GameGlobal.BagItems, and reads the active rows back through
 * Shown. Dispose clears the loaded state and the static flags, so the next test in the collection
 * starts empty.
 */
using System;
using System.Linq;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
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
        // The bag holds items in the order 4, 1, 3, 2, so any other order on screen comes from the
        // screen itself.
        foreach (int id in new[] { 4, 1, 3, 2 }) p.InventoryBag.items.Add(new ItemData { DefId = id, CurStack = 1 });
    }

    public void Dispose()
    {
        Clear();
        GameGlobal.BagItems.Clear();
        GameGlobal.IsOpenMachineBag = false;
        GameGlobal.IsAnalyze = false;
    }

    /// <summary>
    /// Machine rows put the given item level and weapon type in their last two columns.
    /// </summary>
    static string Machine(int id, string name, int itemLevel, int weaponType)
    {
        return Row(id, name, 0, 0, 0, 0, 1, 0, 0, 1, itemLevel, weaponType);
    }

    /// <summary>
    /// Only active rows count, so a filter that hides rows shows up here as removing them.
    /// </summary>
    static string Shown<T>(Func<T, string> text) where T : Component
    {
        return string.Join(" ", GameGlobal.BagItems.Where(b => b.activeSelf).Select(b => text(b.GetComponent<T>())));
    }

    [Fact]
    public void MachineBagFiltersShowTheirQualityAndWeapon()
    {
        On<MachineItem_Bag>(Engine.NewPrefab(GameGlobal.GameUIPath + "UI_MachineItem"), false).RobotPos = null;
        var bag = Screen<UI_MachineBag>(null, null, false);
        bag.RoleMachineBagItems.name = "MachineBagItems";
        bag.RoleMachineBagItems.AddComponent<UIScrollView>();
        Add<UIGrid>("MachineBagGrid", bag.RoleMachineBagItems);
        // The static flag is set before the screen is activated, and Dispose resets it.
        GameGlobal.IsOpenMachineBag = true;
        bag.gameObject.SetActive(true);
        Engine.RunFrame();

        Func<string> cards = () => Shown<MachineItem_Bag>(m => m.MachineName + m.WeaponType.text);
        // Weapon type 5 shows 短兵, 4 shows 长兵 and 1 shows 法杖. Machines 2003 and 2004 at item level
        // 6 make 橙:2, 2002 at level 5 makes 金:1, and 2001 at level 4 makes 紫:1.
        Assert.Equal("主角短兵 法师法杖 骑士长兵 枪兵长兵 剑士短兵", cards());
        Assert.Equal(("橙:2", "金:1", "紫:1"), (bag.ChengMachineNum.text, bag.GoldMachineNum.text, bag.ZiMachineNum.text));
        // One quality filter, one weapon filter, then all.
        var filters = new[]
        {
            ("LoadChengMachine", "法师法杖 骑士长兵"), ("LoadChangBingMachine", "骑士长兵 枪兵长兵"), ("LoadAllMachine", "主角短兵 法师法杖 骑士长兵 枪兵长兵 剑士短兵"),
        };
        foreach (var (button, shown) in filters)
        {
            Click(button);
            // The button name is on both sides of the assert, so a failure shows which filter
            // broke.
            Assert.Equal(button + " " + shown, button + " " + cards());
        }
    }

    [Fact]
    public void AnalyzeItemTabListsTheBagItemsButMaterials()
    {
        var slot = On<AnalyzeSlot>(Engine.NewPrefab(GameGlobal.GameUIPath + "AnalyzeItem"), false);
        slot.AnalyzeBtn.AddComponent<UIToggle>();
        slot.AnalyzeBtn.AddComponent<BoxCollider>();
        var ui = Screen<UI_Analyze>(null, null, false);
        ui.BagRoot.name = "BagView";
        ui.BagRoot.AddComponent<UIScrollView>();
        var tabs = Go("BG_Top", ui.gameObject);
        Add<UIGrid>("BagOffset_1", ui.BagRoot);
        var first = Screen<AnalyzeItem>(ui.gameObject, "AnalyzeItem_0");
        ui.AnalyzeObjs.Add(first.gameObject);
        foreach (var (tab, type) in new[] { ("Btn_Self", AnalyzeBtn.AnalyzeType.SpriteSoul), ("Btn_World", AnalyzeBtn.AnalyzeType.GeneralSoul) })
        {
            var btn = Go(tab, tabs);
            btn.AddComponent<BoxCollider>();
            btn.AddComponent<UIToggle>();
            btn.AddComponent<AnalyzeBtn>().mAnalyzeType = type;
        }
        // Starting on GeneralSoul means the click on Btn_Self really changes the tab.
        GameGlobal.CurrAnalyzeType = AnalyzeBtn.AnalyzeType.GeneralSoul;
        ui.gameObject.SetActive(true);
        Engine.RunFrame();

        GameObject.Find("Btn_Self").SendMessage("OnClick");
        first.gameObject.SendMessage("OnClick");
        // Item 4 is left out, and 铜戒指, the only item-level-2 row, gets a different colour prefix
        // from the level-1 rows.
        Assert.Equal("[ffffff]铁剑 [ffffff]皮甲 [00ea2c]铜戒指", Shown<AnalyzeSlot>(s => s.NameLabel.text));
        Assert.True(ui.Money_JingHun.activeSelf);
    }
}
