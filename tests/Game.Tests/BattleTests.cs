using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Newtonsoft.Json;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// Battle results as the program reaches them: a table battle from GoBattle through the skipped
// simulation to its BattleFinish_SYN and the answer; the sweep answer; the end of a battle-testing run;
// fights played out on the frame loop. The battle map, its models and effects are engine content: the
// test puts their scripts on objects as the scene holds them, and plays the clips' events.
[Collection("statics")]
public class BattleTests : IDisposable
{
    public BattleTests()
    {
        Tables((new ItemParser(), "ItemInfo"), (new SkillParser(), "SkillInfo"), (new MachineParser(), "MachineInfo"), (new FettersParser(), "FettersInfo"),
            (new ExpParser(), "ExpInfo"), (new BattleParser(), "BattleInfo"), (new LoadingNoticeParser(), "LoadingNoticeInfo"));
        Hero.playerData = new PlayerData { VIT = 100 };
        GlobalFunc.RegPacket();
    }

    public void Dispose()
    {
        Clear();
        GameGlobal.IsChangingScene = false;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
        GameGlobal.EnterBattleID = GameGlobal.starID = 0;
        GameGlobal.IsGoTestingBattle = GameGlobal.IsSkipBattleEnd = false;
        GameGlobal.TestingType = 0;
        GameGlobal.BattleSpeed = 1;
        GameGlobal.IsVsOtherPlayer = false;
        GameGlobal.TesingBattleID = GameGlobal.SkipBattleId = 100000;
        GameGlobal.BattleRewardItem.Clear();
        GameGlobal.AttackPosList.Clear();
        GameGlobal.AttackObj = GameGlobal.TargetObj = GameGlobal.Attack_S = GameGlobal.Target_S = null;
    }

    // The models' animation clips as the engine plays them: a clip starts when its bool turns on
    // and calls its animation events.
    class Clips : MonoBehaviour
    {
        static readonly Dictionary<string, string[]> Events = new Dictionary<string, string[]>
        {
            ["Jump"] = new[] { "JumpEvent" }, ["Attack"] = new[] { "AttackEvent" }, ["A_Attack_03"] = new[] { "ShootEvent" },
            ["NearSkill"] = new[] { "SkillEffect", "SkillHit" }, ["SkillAction"] = new[] { "SkillEffect", "SkillHit" },
            ["Hurt"] = new[] { "HurtEnd" }, ["Dead"] = new[] { "DeadEvent" },
        };
        readonly List<string> playing = new List<string>();
        void Update()
        {
            var a = GetComponent<Animator>();
            foreach (var c in Events)
                if (!a.GetBool(c.Key)) playing.Remove(c.Key);
                else if (!playing.Contains(c.Key)) { playing.Add(c.Key); foreach (var e in c.Value) gameObject.SendMessage(e); }
        }
    }

    // The physics' part: a flying effect that reaches its target enters the target's trigger.
    class Hits : MonoBehaviour
    {
        void Update()
        {
            var fly = GetComponent<SkillFlyPath>();
            if (fly.target != null && Vector3.Distance(transform.position, fly.targetPos) < 0.5f) gameObject.SendMessage("OnTriggerEnter", fly.target.GetComponent<Collider>());
        }
    }

    // A reward slot as the win and sweep screens hold them: ItemInfo with its name and count labels.
    static ItemInfo Slot(string name, GameObject parent)
    {
        var g = Go(name, parent);
        Go("NameLabel", g).AddComponent<UILabel>();
        Go("NumLabel", g).AddComponent<UILabel>();
        g.AddComponent<TweenScale>().enabled = false;
        return g.AddComponent<ItemInfo>();
    }

    static string Shown(ItemInfo slot) { return slot.transform.FindChild("NameLabel").GetComponent<UILabel>().text + slot.transform.FindChild("NumLabel").GetComponent<UILabel>().text; }

    // The prefabs and bundles the battle loads: the loading screen, HP bar, floating texts, each
    // machine's model with its clips and slots, and the effects.
    internal static void Prefabs()
    {
        var loading = Engine.NewPrefab(GameGlobal.GameUIPath + "UI_Loading");
        loading.AddComponent<UI_Loading>();
        loading.AddComponent<TweenAlpha>();
        var bar = Engine.NewPrefab(GameGlobal.GameUIPath + "HpBar").AddComponent<Hp_barContrl>();
        foreach (var f in new[] { "Command_Hp", "Command_Mp", "Command_MoreMp", "Command_Name", "HpBg" })
            typeof(Hp_barContrl).GetField(f).SetValue(bar, Go(f, bar.gameObject));
        bar.FaBaoDec = Go("FaBaoDec", bar.gameObject).AddComponent<UILabel>();
        foreach (var hud in new[] { "HUDText", "HUDTextBig" }) Engine.NewPrefab(GameGlobal.GamePrefabPath + "FloatingText/" + hud).AddComponent<HUDText>();
        Directory.CreateDirectory(Application.persistentDataPath);
        foreach (var m in MachineParser.MachineDefInfos.Values)
        {
            var model = Engine.NewPrefab(m.PrefabName);
            model.AddComponent<Animator>();
            model.AddComponent<CharacterStatus>();
            model.AddComponent<BoxCollider>();
            model.AddComponent<Clips>();
            foreach (var slot in new[] { "WeaponSlot", "EffectSlot" }) Go(slot, model);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, m.PrefabName + ".assetbundle"), new byte[0]);
        }
        // The effects: a skill's opening one resolves the skill (EffectEvent), its flying one flies to the target.
        var skills = SkillParser.SkillDefInfos.Values;
        foreach (var name in skills.SelectMany(sd => new[] { sd.SkillPrefab_Begin, sd.SkillPrefab_Fly, sd.SkillPrefab_Hit }).Concat(new[] { "Effect_Begin", "Effect_Nuqi", "Effect_Death" }).Where(n => n != "0").Distinct())
        {
            var effect = Engine.NewPrefab(name);
            effect.AddComponent<EffectPos>();
            effect.AddComponent<AudioSource>();
            if (skills.Any(sd => sd.SkillPrefab_Begin == name)) effect.AddComponent<EffectEvent>();
            if (skills.Any(sd => sd.SkillPrefab_Fly == name)) { effect.AddComponent<SkillFlyPath>(); effect.AddComponent<Hits>(); }
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name + ".assetbundle"), new byte[0]);
        }
    }

    // The battle map: GameCtrl, the battle UI with its win screen and skill cut-in, twelve robot
    // slots with their target orders, the cameras, the music and the skill manager.
    internal static UiCtrl Scene()
    {
        GameCtrl(true).GetComponent<GameCtrl>().MapScene = Go("MapScene");
        var root = Go("UI_Root");
        Go("UI_Anchor_Center", root);
        Go("HUDRoot", root).AddComponent<HUDRoot>();
        var ui = Go("UiCtrl", root).AddComponent<UiCtrl>();
        foreach (var f in new[] { "SkipBtn", "RoundCount", "ChangeSpeedBtn", "MagicUI", "KaiZhanText", "TeachBtn", "MyTeam", "OtherTeam", "TeingEndUI", "UI_MaxSkill" })
            typeof(UiCtrl).GetField(f).SetValue(ui, Go(f, ui.gameObject, false));
        ui.RoundCount.AddComponent<UILabel>();
        ui.KaiZhanText.AddComponent<UILabel>();
        var skip = ui.SkipBtn.AddComponent<CloseAndOpen>();
        skip.EventName = "Skip";
        skip.gameObject.AddComponent<BoxCollider>();
        for (int i = 0; i < 10; i++)
        {
            ui.MagicList.Add(Go("Magic_" + i, ui.gameObject));
            ui.MagicNameList.Add(Go("MagicName_" + i, ui.gameObject));
        }
        var slots = Enumerable.Range(0, 12).Select(i => Go("RobotPos_" + i)).ToArray();
        for (int i = 0; i < 12; i++)
        {
            var pos = slots[i].AddComponent<CameraPos>();
            pos.IsAI = i >= 6;
            pos.TargetObjOrder.AddRange(slots.Skip(i < 6 ? 6 : 0).Take(6));
            slots[i].AddComponent<SkipTestingData>();
        }
        var cam = Go("CameraPos");
        cam.AddComponent<Animator>().enabled = false;
        var end = cam.AddComponent<CameraEvent>().BattleEndCamera = Go("BattleEndCamera", null, false);
        end.AddComponent<BattleEndCamera>();
        var win = Go("RewardInfo", end);
        win.AddComponent<TweenPosition>().enabled = false;
        var stars = win.AddComponent<Win_Star>();
        stars.WinStar_3 = Go("WinStar_3", win, false);
        stars.WinStar_4 = Go("WinStar_4", win, false);
        stars.WinStar_5 = Go("WinStar_5", win, false);
        for (int i = 0; i < 3; i++) Slot("BattleRewardItem_" + i, win);
        Go("OK", win).AddComponent<BoxCollider>().enabled = false;
        Go("BGM").AddComponent<AudioSource>();
        Go("SkillManager");
        var camera = Go("CameraRoot");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<WHCameraShake>();
        return ui;
    }

    // The role and 剑士 at level 10, in the first team.
    static void Team(PlayerData p)
    {
        foreach (int id in new[] { 1991, 2001 }) { var m = GlobalFunc.GetMachine(id); m.Level = 10; p.MachineDataList.Add(m); }
        p.TeamManager.CreateTeam(p.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 0, pos = 1 }, new TeamPos { MachineIndex = 1, pos = 3 } }, "a", 1);
    }

    // A started fight played out on the frame loop at speed x3: the map's camera path ends, the
    // fight runs to its end camera, whose path ends.
    static void PlayOut()
    {
        Until(() => GameGlobal.IsSkipBattleEnd);
        Object.FindObjectOfType<CameraEvent>().CameraPathEnd();
        Click("ChangeSpeed");
        Click("ChangeSpeed");
        Until(() => GameObject.Find("BattleEndCamera") != null);
        Object.FindObjectOfType<BattleEndCamera>().BattleEndCameraPath();
    }

    [Fact]
    public void TableBattleRunsToItsEndAndTheAnswerShowsAndKeepsTheWin()
    {
        var p = Hero.playerData;
        p.vipData.Level = 1;
        p.battleData.CanAttackBattleIDList.Add(111);
        Team(p);
        Prefabs();
        GameGlobal.EnterBattleID = 111;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
        GameGlobal.GoBattle();
        Assert.Equal("Map_1", GameGlobal.WillChangeScene);
        var ui = Scene();
        GameObject.Find("BGM").SetActive(false); // a scene without music still ends its battle
        // GameCtrl starts the battle and SkipBattle decides it before the map's camera path plays.
        Until(() => GameGlobal.IsSkipBattleEnd);
        Assert.True(GameGlobal.IsWin);
        Assert.True(GameObject.Find("CameraPos").GetComponent<Animator>().enabled);
        // The map's camera path ends (its animation event); the battle picks a target; the player skips.
        Object.FindObjectOfType<CameraEvent>().CameraPathEnd();
        Until(() => GameGlobal.TargetObj != null);
        UICamera.Notify(ui.SkipBtn, "OnClick", null);
        Until(() => GameObject.Find("BattleEndCamera") != null);
        Object.FindObjectOfType<BattleEndCamera>().BattleEndCameraPath(); // the end camera's path ends
        Until(() => Sent<PK_BattleFinish_SYN>().Count > 0);
        var syn = Sent<PK_BattleFinish_SYN>().Last();
        Assert.Equal((111, 3), (syn.BattleID, syn.StarNum));

        // The server's answer: the drops, then the result with the machine won.
        Recv(new PK_ItemGive_CMD { ItemList = new List<ItemData> { new ItemData { DefId = 4001, CurStack = 1 }, new ItemData { DefId = 4001, CurStack = 1 } } });
        Recv(new PK_BattleFinish_ACK { BattleID = 111, GiveMachine = GlobalFunc.GetMachine(2002) });
        Until(() => GameObject.Find("OK").GetComponent<BoxCollider>().enabled);
        var win = Object.FindObjectOfType<Win_Star>();
        Assert.True(win.WinStar_3.activeSelf && win.WinStar_4.activeSelf && win.WinStar_5.activeSelf);
        Assert.Equal(new[] { "[ffffff]磨石2", "[ffffff]法师" }, new[] { 0, 1 }.Select(i => Shown(GameObject.Find("BattleRewardItem_" + i).GetComponent<ItemInfo>())));
        Assert.Equal(3, p.battleData.BattleList[111]);
        Assert.Contains(121, p.battleData.CanAttackBattleIDList);
        Assert.True(GameGlobal.IsFirstPast);
    }

    [Fact]
    public void SweepAnswerShowsItsRewardsAndEndsTheSweep()
    {
        var p = Hero.playerData;
        p.battleData.BattleList[111] = 3;
        GameCtrl();
        Go("UiCtrl").AddComponent<UiCtrl>();
        var stage = Screen<HardItem>();
        for (int i = 0; i < 3; i++) stage.StarList.Add(Go("Star_" + i, stage.gameObject, false));
        stage.UpdateItem(111);
        stage.QuickBattle2();
        var syn = Sent<PK_BattleFinish_Quick_SYN>().Last();
        Assert.Equal((111, 10), (syn.BattleID, syn.BattleNum));
        Assert.True(GameGlobal.isSaoDang);

        var sweep = Go("UI_SaoDang").AddComponent<RewardSaoDangItem>();
        for (int i = 0; i < 2; i++) sweep.RewardItemList.Add(Slot("RewardItem_" + i, sweep.gameObject).gameObject);
        var shown = new[] { Slot("BattleRewardItem_0", sweep.gameObject), Slot("BattleRewardItem_1", sweep.gameObject) };
        Go("OK", sweep.gameObject).AddComponent<BoxCollider>().enabled = false;
        var items = new[] { 4001, 6001, 4001 }.Select(id => new ItemData { DefId = id, CurStack = 1 }).ToList();
        Recv(new PK_BattleFinish_Quick_ACK { BattleID = 111, BattleNum = 10, ItemList = items });
        Until(() => GameObject.Find("OK").GetComponent<BoxCollider>().enabled);
        Assert.False(GameGlobal.isSaoDang);
        var want = new[] { "[ffffff]磨石2", "[00ea2c]符文碎片" };
        Assert.Equal(want, sweep.RewardItemList.Select(g => Shown(g.GetComponent<ItemInfo>())));
        Assert.Equal(want, shown.Select(Shown));
    }

    [Fact]
    public void BattleTestingRunEndsWithItsEndScreenAndKeepsTheBestWave()
    {
        GameCtrl();
        var ui = Screen<UiCtrl>();
        ui.TeingEndUI.SetActive(false);
        GameGlobal.TestingType = 1;
        GameGlobal.TesingBattleID = 100007;
        GameGlobal.EnterBattleID = 100000;
        GameGlobal.IsGoTestingBattle = true;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
        GameGlobal.PVE_Lose();
        var syn = Sent<PK_BattleFinish_SYN>().Last();
        Assert.Equal((100000, 7), (syn.BattleID, syn.BattleTestingNum));

        Recv(new PK_BattleFinish_ACK { BattleID = 100000, BattleTestingNum = 7 });
        Assert.True(ui.TeingEndUI.activeSelf);
        Assert.Equal(7, Hero.playerData.battleData.BattleTestingNum);
    }

    // A testing floor from its screen: the skip plays wave after wave to the run's end (30 rounds),
    // the player skips the animation, and the answer opens the end screen with the wave reached.
    [Theory]
    [InlineData(1, 100000)]
    [InlineData(2, 101000)]
    public void BattleTestingRunGoesPastTheFirstWaveAndReportsItsWave(int type, int floor)
    {
        var p = Hero.playerData;
        p.vipData.Level = 1;
        Team(p);
        Prefabs();
        GameGlobal.TestingType = type;
        Click("GoTestingBattle");
        var ui = Scene();
        Until(() => GameGlobal.IsSkipBattleEnd);
        int wave = GameGlobal.SkipBattleId - floor;
        Assert.True(wave > 1);
        Object.FindObjectOfType<CameraEvent>().CameraPathEnd();
        Until(() => GameGlobal.TargetObj != null);
        UICamera.Notify(ui.SkipBtn, "OnClick", null);
        Until(() => Sent<PK_BattleFinish_SYN>().Count > 0);
        var syn = Sent<PK_BattleFinish_SYN>().Last();
        Assert.Equal((floor, wave), (syn.BattleID, syn.BattleTestingNum));

        Recv(new PK_BattleFinish_ACK { BattleID = floor, BattleTestingNum = wave });
        Assert.True(ui.TeingEndUI.activeSelf);
        Assert.Equal(wave, p.battleData.BattleTestingNum);
    }

    // Stage 121 played out on the frame loop with the clips' events: 法师 (2002) casts its melee rage
    // skill 斩击 with its opening effect, 牧师 (2003) heals with its normal attack; the win ends it.
    [Fact]
    public void Stage121RunsAnimatedToItsResult()
    {
        var p = Hero.playerData;
        Team(p);
        p.battleData.CanAttackBattleIDList.Add(121);
        Prefabs();
        GameGlobal.EnterBattleID = 121;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.PVE;
        GameGlobal.GoBattle();
        Scene();
        PlayOut();
        Until(() => Sent<PK_BattleFinish_SYN>().Count > 0);
        Assert.Equal(121, Sent<PK_BattleFinish_SYN>().Last().BattleID);
    }

    // The arena against a real player: the server's answer with the rival's 牧师 and 法师 loads the
    // arena map, where the fight plays out on the frame loop and its win goes back to the server.
    [Fact]
    public void ArenaAgainstAPlayerStartsFromTheServersAnswer()
    {
        var p = Hero.playerData;
        Team(p);
        Prefabs();
        Recv(new PK_PVP_UnLineSports_BattleBegin_ACK { SportID = 7, OtherMachineDataList = new List<MachineData> { GlobalFunc.GetMachine(2003), GlobalFunc.GetMachine(2002) }, OtherMachinePosList = new List<int> { 0, 2 } });
        Assert.Equal("Map_1", GameGlobal.WillChangeScene);
        var ui = Scene();
        ui.UI_SnatchEndUI = Screen<UI_SnatchEnd>(ui.gameObject, "UI_SnatchEndUI", false).gameObject;
        PlayOut();
        Until(() => Sent<PK_PVP_UnLineSports_BattleFinish_SYN>().Count > 0);
        Assert.Equal(7, Sent<PK_PVP_UnLineSports_BattleFinish_SYN>().Last().TargetSportID);
    }

    [Fact]
    public void LevelMapShowsItsOpenStagesWithStarsAndTheStamina()
    {
        var p = Hero.playerData;
        p.VIT = 60;
        p.MachineDataList.Add(GlobalFunc.GetMachine(1991));
        p.battleData.BattleList[111] = 3;
        p.battleData.CanAttackBattleIDList.Add(121);
        GameGlobal.starID = 1; // chapter 1 tapped on the chapter map
        var page = Go("UI_LevelMap_1");
        var stages = new[] { 111, 121, 131 }.Select(id =>
        {
            var s = On<LevelItem>(Go(id.ToString(), page));
            Add<UITexture>("Background", s.gameObject);
            s.StarList.Add(Go("Star", s.gameObject, false));
            return s;
        }).ToArray();
        var map = On<UI_LevelMap>(Go("UI_LevelMap"), false);
        foreach (var g in new[] { map.TotalStarCount, map.CurrentStarCount, map.ExpNum, map.VitNum }) g.AddComponent<UILabel>();
        foreach (var g in new[] { map.ExpBar, map.VitBar, map.StarBar }) g.AddComponent<UISlider>();
        map.gameObject.SetActive(true);
        Frames(2);
        Assert.Equal(new[] { true, true, false }, stages.Select(s => s.gameObject.activeSelf));
        Assert.Equal(new[] { "初战", "再战" }, stages.Take(2).Select(s => s.MapName.text));
        Assert.Equal(new[] { true, false }, stages.Take(2).Select(s => s.StarList[0].activeSelf));
        Assert.Equal("1/2", map.CurrentStarCount.GetComponent<UILabel>().text); // stage 111 cleared of the chapter's 111 and 121
        Assert.Equal("60/100", map.VitNum.GetComponent<UILabel>().text);
    }

    [Fact]
    public void TwoClonesOfOneModelKeepTheirOwnDeathAndTalents()
    {
        Prefabs();
        Go("RobotPos_0").AddComponent<CameraPos>();
        Go("RobotPos_6").AddComponent<CameraPos>().IsAI = true;
        GameGlobal.LoadOneMonster(2001, "RobotPos_0");
        var mine = GameGlobal.TargetObj.GetComponent<CharacterStatus>();
        GameGlobal.LoadOneMonster(2001, "RobotPos_6");
        var theirs = GameGlobal.TargetObj.GetComponent<CharacterStatus>();
        theirs.HP = 0;
        theirs.Dead();
        Assert.True(theirs.GetAnimation("Dead"));
        Assert.False(mine.GetAnimation("Dead"));
        Assert.NotSame(mine.TalentAttributeList, theirs.TalentAttributeList);
        // A hit that leaves exactly 0 HP kills
        GameGlobal.ManageFanShang(mine.gameObject, -mine.HP);
        Assert.True(mine.GetAnimation("Dead"));
    }
}
