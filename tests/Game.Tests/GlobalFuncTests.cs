/*
 * Exercises GlobalFunc's inventory and unit rules on a fresh PlayerData in each test. Tables seeds
 * the static item, machine, skill, exp and level-up tables, and other test classes call it too.
 * The constructor then adds four units of def 100, so every test starts with four identical sword
 * units that wear item 1 and ring 4. The tests change the units, bag, teams and money slots
 * through GlobalFunc, then check the results as def id lists built by Defs.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Robot;
using Xunit;

[Collection("statics")]
public class GlobalFuncTests
{
    readonly PlayerData p = new PlayerData();
    List<MachineData> units { get { return p.MachineDataList; } }
    List<ItemData> bag { get { return p.InventoryBag.items; } }

    static ItemDef Item(ItemType t, EquipPos pos, WeaponType w, int atk)
    {
        return new ItemDef { itemType = t, EquipPos = pos, weaponType = w, Attack = atk, AnalyzeMoney = 10, itemLevel = ItemLevel.ItemLevel_1 };
    }
    /// <summary>
    /// _id is defId * 10 + stack, so Have(9000, 2) gets 90002.
    /// </summary>
    internal static ItemData Have(int defId, int stack = 1) { return new ItemData { DefId = defId, CurStack = stack, _id = defId * 10 + stack }; }
    /// <summary>
    /// Empty slots read as 0, so the list shows which slots are filled.
    /// </summary>
    static int[] Defs(IEnumerable<ItemData> items) { return items.Select(i => i == null ? 0 : i.DefId).ToArray(); }

    public GlobalFuncTests()
    {
        Tables();
        for (int i = 0; i < 4; i++) units.Add(GlobalFunc.GetMachine(100));
    }

    internal static void Tables()
    {
        var items = ItemParser.ItemDefInfos;
        items.Clear();
        items[1] = Item(ItemType.Weapon, EquipPos.Item_Weapon, WeaponType.Jian, 10);
        items[2] = Item(ItemType.Weapon, EquipPos.Item_Weapon, WeaponType.Jian, 20);
        items[3] = Item(ItemType.Weapon, EquipPos.Item_Weapon, WeaponType.Qiang, 30);
        items[4] = Item(ItemType.Ring, EquipPos.Item_Ring, WeaponType.NullType, 5);
        items[5] = Item(ItemType.Necklace, EquipPos.Item_Necklace, WeaponType.NullType, 5);
        items[9000] = Item(ItemType.Waste, EquipPos.EquipPos_Null, WeaponType.NullType, 50);
        var m = MachineParser.MachineDefInfos;
        m.Clear();
        // Skill 999 has no SkillDef, and BreachID 101 names the second def. EquipID puts item 1 in
        // the weapon slot and ring 4 in slot 4.
        m[100] = new MachineDef { DefID = 100, Level = 1, weaponType = WeaponType.Jian, EquipID = new[] { 1, 0, 0, 0, 4, 0 }, InitSkillID = new[] { 500, 999 }, AnalyzeMoney = 100, BreachID = 101 };
        m[100].PassiveSkillID[0] = 501;
        m[101] = new MachineDef { DefID = 101, Level = 1, weaponType = WeaponType.Qiang, EquipID = new[] { 3, 0, 0, 0, 0, 0 } };
        SkillParser.SkillDefInfos.Clear();
        SkillParser.SkillDefInfos[500] = new SkillDef();
        SkillParser.SkillDefInfos[501] = new SkillDef();
        ExpParser.ExpDefInfos.Clear();
        for (int i = 1; i <= 5; i++) ExpParser.ExpDefInfos[i] = new ExpDef { level = i, maxExp = 100 };
        ItemLevelUpParser.ItemLevelUpDefInfos.Clear();
        // Each level-up costs 100 times the level from money slot 0: 100, 200 and 300.
        for (int i = 1; i <= 3; i++) ItemLevelUpParser.ItemLevelUpDefInfos[i] = new ItemLevelUpDef { CurLevel = i, CostMoney = new[] { 100 * i, 0, 0, 0, 0 } };
    }

    [Fact]
    public void GetMachineBuildsUnitFromItsDefinition()
    {
        var u = units[0];
        Assert.Equal((100, 1), (u.MachineDefID, u.Level));
        Assert.Equal(new[] { 1, 0, 0, 0, 4, 0 }, Defs(u.EquipBag.items));
        // Only skill 500 is learned, because 999 has no SkillDef entry.
        Assert.Equal(new[] { 500 }, u.SkillBag.items.Select(s => s.DefId));
        Assert.Null(GlobalFunc.GetMachine(7));
        // Index 4 is past the four units.
        Assert.Null(GlobalFunc.GetMachineData(units, 4));
    }

    [Fact]
    public void EquipPutsOnOrSwapsAndUnEquipReturnsToBag()
    {
        bag.AddRange(new[] { Have(2), Have(3), Have(5), Have(9000) });
        // Bag item 0 (sword 2) goes on, and the worn sword 1 takes its place in the bag, which
        // becomes 1, 3, 5, 9000.
        Assert.True(GlobalFunc.EquipItem(0, units, 0, bag));
        Assert.Equal((2, 1), (units[0].EquipBag.items[0].DefId, bag[0].DefId));
        // These are refused: spear 3 (bag index 1), waste 9000 (bag index 3) and index 4, which is
        // past the bag end.
        Assert.False(GlobalFunc.EquipItem(0, units, 1, bag));
        Assert.False(GlobalFunc.EquipItem(0, units, 3, bag));
        Assert.False(GlobalFunc.EquipItem(0, units, 4, bag));
        // Necklace 5 fills the empty slot 3 and leaves the bag, and nothing is returned to the
        // bag.
        Assert.True(GlobalFunc.EquipItem(0, units, 2, bag));
        Assert.Equal(new[] { 2, 0, 0, 5, 4, 0 }, Defs(units[0].EquipBag.items));
        Assert.Equal(new[] { 1, 3, 9000 }, Defs(bag));

        // Unequipping empties the slot and appends the item at the end of the bag.
        Assert.True(GlobalFunc.UnEquipItem(0, units, bag, EquipPos.Item_Necklace));
        Assert.Null(units[0].EquipBag.items[3]);
        Assert.Equal(new[] { 1, 3, 9000, 5 }, Defs(bag));
    }

    [Fact]
    public void EquipSwapTradesBetweenTwoUnits()
    {
        units[1].EquipBag.items[0].DefId = 2;
        Assert.True(GlobalFunc.EquipItemSwap(0, 1, units, bag, EquipPos.Item_Weapon, EquipPos.Item_Weapon));
        Assert.Equal((2, 1), (units[0].EquipBag.items[0].DefId, units[1].EquipBag.items[0].DefId));
        // These are refused: the same unit twice, mismatched positions, a Book position and the
        // Null position.
        Assert.False(GlobalFunc.EquipItemSwap(0, 0, units, bag, EquipPos.Item_Weapon, EquipPos.Item_Weapon));
        Assert.False(GlobalFunc.EquipItemSwap(0, 1, units, bag, EquipPos.Item_Weapon, EquipPos.Item_Ring));
        Assert.False(GlobalFunc.EquipItemSwap(0, 1, units, bag, EquipPos.Item_Book, EquipPos.Item_Book));
        Assert.False(GlobalFunc.EquipItemSwap(0, 1, units, bag, EquipPos.EquipPos_Null, EquipPos.Item_Weapon));
    }

    [Fact]
    public void UseExpItemTakesItemsFromStacksAndAddsExp()
    {
        // Level 5 is the last ExpDef level, and the later call on unit 0 is refused.
        units[0].Level = 5;
        bag.AddRange(new[] { Have(9000, 2), Have(1), Have(9000, 2) });
        // Three items of def 9000 (Attack 50 each) give 150 exp. Level 1 needs 100, so unit 1
        // reaches level 2 with 50 left. One stack is used up and removed, and one item stays.
        Assert.True(GlobalFunc.UseExpItem(1, units, p.InventoryBag, 9000, 3));
        Assert.Equal((2, 50), (units[1].Level, units[1].Exp));
        Assert.Equal(1, p.InventoryBag.GetItemNum(9000));
        Assert.Equal(2, bag.Count);
        // A failed call takes nothing: here two items are asked for while one is held, and then
        // unit 0 is at level 5.
        Assert.False(GlobalFunc.UseExpItem(1, units, p.InventoryBag, 9000, 2));
        Assert.False(GlobalFunc.UseExpItem(0, units, p.InventoryBag, 9000, 1));
        Assert.Equal(1, p.InventoryBag.GetItemNum(9000));
    }

    [Fact]
    public void TeamsTakeUnitsAndShareExp()
    {
        // Raising maxExp to 1000 keeps the shared exp below a level-up.
        ExpParser.ExpDefInfos[1].maxExp = 1000;
        var tm = p.TeamManager;
        // MachineIndex 9 has no unit and is dropped, which leaves one position.
        tm.CreateTeam(units, new List<TeamPos> { new TeamPos { MachineIndex = 0 }, new TeamPos { MachineIndex = 9 } }, "a", 1);
        tm.CreateTeam(units, null, "b", 2);
        Assert.Equal((1, 1), (tm.SelectTeamID, tm.GetCurTeam().TeamPosList.Count));
        var second = new List<TeamPos> { new TeamPos { MachineIndex = 1 } };
        // The same edit is refused with a last argument of 10 and accepted with 15.
        Assert.False(tm.EditTeam(2, 0, 0, second, units, p.InventoryBag, false, 10));
        Assert.True(tm.EditTeam(2, 0, 0, second, units, p.InventoryBag, false, 15));
        Assert.False(tm.EditTeam(1, 0, 0, new List<TeamPos>(), units, p.InventoryBag, false));
        Assert.True(tm.IsHave(1) && !tm.IsHave(2));

        GlobalFunc.GiveCurTeamExp(tm, units, 100);
        // Unit 0 in the selected team gets the full 100, unit 1 in team 2 gets 10, and the other
        // units get nothing.
        Assert.Equal(new[] { 100, 10, 0, 0 }, units.Select(u => u.Exp));
    }

    [Fact]
    public void ComposeChangesUnitAndItsFilledSlots()
    {
        // Def 101 replaces the weapon with its own item 3 and keeps ring 4, because 101's slot 4
        // is 0. Def 7 does not exist, so unit 1 stays on def 100.
        GlobalFunc.ComposeMachine(0, units, 101);
        GlobalFunc.ComposeMachine(1, units, 7);
        Assert.Equal((101, 100), (units[0].MachineDefID, units[1].MachineDefID));
        Assert.Equal(new[] { 3, 0, 0, 0, 4, 0 }, Defs(units[0].EquipBag.items));
    }

    [Fact]
    public void AnalyzeItemsPaysAndRemovesThem()
    {
        bag.AddRange(new[] { Have(1), Have(2), Have(4) });
        bag[1].LevelUpNum = 3;
        // The payouts are read before Analyze removes the items.
        int m0 = bag[0].GetAnalyzeMoney_1() + bag[1].GetAnalyzeMoney_1(), m2 = bag[0].GetAnalyzeMoney() + bag[1].GetAnalyzeMoney();
        int n;
        // Index -1 is passed along with the two real indexes. Items 1 and 2 pay into money slots 0
        // and 2 and leave the bag, while ring 4 stays.
        Assert.True(GlobalFunc.Analyze(true, new List<int> { 0, 1, -1 }, p.Money, units, p.InventoryBag, p.TeamManager, out n));
        Assert.Equal((m0, m2), (p.Money[0], p.Money[2]));
        Assert.True(m0 > 0 && m2 > 0);
        Assert.Equal(new[] { 4 }, Defs(bag));
    }

    [Fact]
    public void AnalyzeUnitsSkipsTeamsAndKeepsTeamIndexes()
    {
        p.TeamManager.CreateTeam(units, new List<TeamPos> { new TeamPos { MachineIndex = 0 }, new TeamPos { MachineIndex = 3 } }, "a", 1);
        units[2].Level = 3;
        int money = units[1].GetAnalyzeMoney() + units[2].GetAnalyzeMoney(), n;
        // Unit 3 is in a team, so the whole request fails and no unit is removed.
        Assert.False(GlobalFunc.Analyze(false, new List<int> { 1, 3 }, p.Money, units, p.InventoryBag, p.TeamManager, out n));
        Assert.Equal(4, units.Count);
        // Units 1 and 2 pay into slot 3 and are removed. Team index 3 drops to 1, because both
        // removed units came before it.
        Assert.True(GlobalFunc.Analyze(false, new List<int> { 1, 2 }, p.Money, units, p.InventoryBag, p.TeamManager, out n));
        Assert.Equal((2, money), (units.Count, p.Money[3]));
        Assert.Equal(new[] { 0, 1 }, p.TeamManager.GetCurTeam().TeamPosList.Select(t => t.MachineIndex));
    }

    [Fact]
    public void PhaseUpSpendsACopyAndMoney()
    {
        bag.AddRange(new[] { Have(1), Have(4), Have(1) });
        p.Money[0] = 1500;
        // An item phase-up (unit index -1, bag item 0) uses the other def-1 copy and 1000 from
        // slot 0. Slot 0 goes from 1500 to 500, and the bag becomes 1, 4.
        Assert.True(GlobalFunc.PhaseUp(p.Money, -1, units, 0, p.InventoryBag, p.TeamManager));
        Assert.Equal((1, 500), (bag[0].PhaseUpNum, p.Money[0]));
        Assert.Equal(new[] { 1, 4 }, Defs(bag));
        p.Money[0] = 1000;
        Assert.False(GlobalFunc.PhaseUp(p.Money, -1, units, 0, p.InventoryBag, p.TeamManager));

        p.Money[3] = 100;
        // A unit phase-up (unit 0, item index -1) spends all of slots 0 and 3 and learns passive
        // skill 501.
        Assert.True(GlobalFunc.PhaseUp(p.Money, 0, units, -1, p.InventoryBag, p.TeamManager));
        Assert.Equal((1, 0, 0), (units[0].PhaseUpNum, p.Money[0], p.Money[3]));
        Assert.Equal(new[] { 501 }, units[0].PassiveSkillID_List);
    }

    [Fact]
    public void PhaseUpOfAUnitTakesAsManyCopiesAsItsStepNeeds()
    {
        MachineParser.MachineDefInfos[100].itemLevel = ItemLevel.ItemLevel_6;
        p.TeamManager.CreateTeam(units, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "a", 1);
        units.AddRange(new[] { GlobalFunc.GetMachine(100), GlobalFunc.GetMachine(100) });
        p.Money[0] = 5000;
        // Step 8 takes three of the four spare copies
        units[1].PhaseUpNum = 7;
        Assert.True(GlobalFunc.PhaseUp(p.Money, 1, units, -1, p.InventoryBag, p.TeamManager));
        Assert.Equal((8, 3), (units[1].PhaseUpNum, units.Count));
        // Step 5 needs two copies; one is refused
        units[1].PhaseUpNum = 4;
        // Only one spare copy is left, so nothing is taken.
        Assert.False(GlobalFunc.PhaseUp(p.Money, 1, units, -1, p.InventoryBag, p.TeamManager));
        Assert.Equal(3, units.Count);
    }

    [Fact]
    public void LevelUpChecksLevelAndMoney()
    {
        bag.Add(Have(1));
        p.Money[0] = 300;
        int cost;
        // The same two-step request is refused with a second argument of 2 and allowed with 9.
        Assert.False(GlobalFunc.LevelUp(2, 2, p.Money, -1, units, 0, p.InventoryBag, out cost));
        // Three steps cost 600 against the 300 held, and the cost is still reported.
        Assert.False(GlobalFunc.LevelUp(3, 9, p.Money, -1, units, 0, p.InventoryBag, out cost));
        Assert.Equal(600, cost);
        Assert.True(GlobalFunc.LevelUp(2, 9, p.Money, -1, units, 0, p.InventoryBag, out cost));
        Assert.Equal((300, 3), (cost, bag[0].LevelUpNum));
        // Unit index 0 with item index 0 targets the weapon worn by unit 0 instead of a bag item.
        Assert.True(GlobalFunc.LevelUp(1, 9, p.Money, 0, units, 0, p.InventoryBag, out cost));
        Assert.Equal(2, units[0].EquipBag.items[0].LevelUpNum);
    }

    [Fact]
    public void BreachUpAfterEnoughUnderstanding()
    {
        // Slot 7 pays for understanding: two calls succeed and the third is refused, which leaves
        // 90 and a BreachUpNum of 10.
        p.Money[7] = 100;
        Assert.False(GlobalFunc.BreachUp(0, units));
        Assert.True(GlobalFunc.UnderstandBreachUp(0, p.Money, units));
        Assert.True(GlobalFunc.UnderstandBreachUp(0, p.Money, units));
        Assert.False(GlobalFunc.UnderstandBreachUp(0, p.Money, units));
        Assert.Equal((10, 90), (units[0].BreachUpNum, p.Money[7]));
        // Once understanding is done, the unit becomes its BreachID def 101 at breach level 1, and
        // the count resets.
        Assert.True(GlobalFunc.BreachUp(0, units));
        Assert.Equal((101, 1, 0), (units[0].MachineDefID, units[0].BreachUpLevel, units[0].BreachUpNum));
    }
}
