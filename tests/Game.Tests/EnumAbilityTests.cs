/*
 * Builds fighters under one root object and checks the battle rules they feed: attack rate from
 * both skipped-battle data and live character status, heal, stun and cleanse abilities run through
 * SkillAbility.UpdateItem, and life talents that scale MaxHp. Dispose destroys the root and runs a
 * frame, so each test's fighters and abilities are gone before the next test in the shared
 * collection.
 */
using Robot;
using UnityEngine;
using Xunit;

[Collection("statics")]
public class EnumAbilityTests : System.IDisposable
{
    /// <summary>
    /// Every fighter and ability hangs off this root, so one Destroy in Dispose removes all of
    /// them.
    /// </summary>
    readonly GameObject root = new GameObject("e_root");
    public void Dispose() { Object.Destroy(root); Engine.RunFrame(); }

    T Fighter<T>(bool ai) where T : Component
    {
        var go = new GameObject("f");
        go.transform.parent = root.transform;
        go.AddComponent<CameraPos>().IsAI = ai;
        return go.AddComponent<T>(); // OnEnable registers the talent attributes
    }

    SkillAbility Ability(int type, int state, SkipTestingData from, SkipTestingData to)
    {
        // The ability sits on the root so that Dispose destroys it too; its DamageValue of 100 is
        // the amount each assertion below is traced against.
        var sa = root.AddComponent<SkillAbility>();
        sa.SkillID = 1;
        sa.curAbilityDef = new AbilityDef { curAbilityType = (AbilityType)type, curAbilityState = (AbilityState)state, DamageValue = 100 };
        sa.AttackPos = from.gameObject;
        sa.TargetPos = to.gameObject;
        return sa;
    }

    [Fact]
    public void BattleReadsTheTalentAttributesAndStatesItsFightersHold()
    {
        MachineParser.MachineDefInfos.Clear();
        MachineParser.MachineDefInfos[1] = new MachineDef { DefID = 1, AttackRate = 100, DodgeRate = 5 };
        SkillParser.SkillDefInfos.Clear();
        SkillParser.SkillDefInfos[1] = new SkillDef();
        var a = Fighter<SkipTestingData>(false);
        var b = Fighter<SkipTestingData>(true);
        a.curData.MachineDefID = b.curData.MachineDefID = 1;
        // Both sides share def 1, so 95 is its attack rate of 100 less the dodge rate of 5.
        Assert.Equal(95, GameGlobal.CalcAttackRateTest(a.gameObject, b.gameObject));
        var c = Fighter<CharacterStatus>(false);
        var d = Fighter<CharacterStatus>(true);
        c.MachineData.MachineDefID = d.MachineData.MachineDefID = 1;
        Assert.Equal(95, GameGlobal.CalcAttackRate(c.gameObject, d.gameObject));

        // Table numbers: 3 加血, 1 伤害 with state 2 眩晕, 6 清除眩晕.
        a.Hp = 50; a.MaxHp = 500;
        Ability(3, 0, a, a).UpdateItem();
        // 50 HP plus the heal of 100 gives 150, still under the MaxHp of 500.
        Assert.Equal(150, a.Hp);
        Ability(1, 2, a, b).UpdateItem();
        Assert.True(GameGlobal.IsHaveBuffStateTest(b.gameObject, AbilityState.Hide));
        Ability(6, 0, a, b).UpdateItem();
        Assert.Empty(b.curBuff);

        // A life talent of -10% takes a tenth off the target's MaxHP; one of +10% adds a tenth to
        // the caster's.
        b.MaxHp = 1000;
        GameGlobal.TalentAddAttribute(new GameGlobal.TalentData { TalentAttributeType = AttributeType.Life, TalentValue_1 = -0.1f }, a.gameObject, b.gameObject, true);
        // 1000 less a tenth is 900.
        Assert.Equal(900, b.MaxHp);
        GameGlobal.TalentAddAttribute(new GameGlobal.TalentData { TalentAttributeType = AttributeType.Life, TalentValue_1 = 0.1f }, a.gameObject, b.gameObject, true);
        // The caster's 500 plus a tenth is 550.
        Assert.Equal(550, a.MaxHp);
    }
}
