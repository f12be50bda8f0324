using System.Linq;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// Skill targets as the battle asks for them: the first ability's target type from SkillInfo.txt,
// through FindSkillTargets (live battle) and FindSkillTargetsTest (skipped battle).
[Collection("statics")]
public class EnumSkillTests
{
    [Fact]
    public void TableSkillsFindTheirTargetsInLiveAndSkippedBattle()
    {
        Tables((new SkillParser(), "SkillInfo"));
        // Player side in slots 0-5, monsters in 6-11; 0 leaves a slot empty, a negative HP is dead.
        int[] hp = { 200, 50, 120, 0, 0, 0, 90, 200, 200, -5, 0, 0 };
        var slots = new GameObject[12];
        var units = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            slots[i] = new GameObject("RobotPos_" + i);
            var pos = slots[i].AddComponent<CameraPos>();
            pos.IsAI = i >= 6;
            if (hp[i] == 0) continue;
            units[i] = pos.MyObj = new GameObject("Unit_" + i);
            units[i].transform.parent = slots[i].transform;
            units[i].AddComponent<CharacterStatus>().HP = hp[i];
            var skip = units[i].AddComponent<SkipTestingData>();
            (skip.Hp, skip.IsMonster) = (hp[i], i >= 6);
        }
        // 火球 all living enemies, 斩击 the chosen enemy, 坚守 the caster, 治疗 the weakest ally.
        var want = new[] { (102, new[] { 6, 7, 8 }), (101, new[] { 7 }), (103, new[] { 0 }), (104, new[] { 1 }) };
        AbilityTargetType Target(int id) { return SkillParser.SkillDefInfos[id].AbilityDefList[0].curAbilityTargetType; }
        try
        {
            GameGlobal.AttackPosList.AddRange(slots);
            foreach (var (id, idx) in want)
                Assert.Equal(idx.Select(i => units[i]), GameGlobal.FindSkillTargets(id, Target(id), units[0], units[7]));
            GameGlobal.AttackPosList.Clear();
            GameGlobal.AttackPosList.AddRange(units);
            foreach (var (id, idx) in want)
                Assert.Equal(idx.Select(i => units[i]), GameGlobal.FindSkillTargetsTest(id, Target(id), units[0], units[7]));
            // A monster's back-row strike with the player's back row empty falls back to the
            // player's front row.
            Assert.Equal(new[] { 0, 1, 2 }.Select(i => units[i]), GameGlobal.FindSkillTargetsTest(101, AbilityTargetType.ALL_ENEMY_SCOPE1, units[7], units[0]));
        }
        finally
        {
            GameGlobal.AttackPosList.Clear();
            foreach (var s in slots) Object.Destroy(s);
            Engine.RunFrame();
        }
    }
}
