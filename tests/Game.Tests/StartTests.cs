/*
 * Drives the game's start path through the Player's scenes and taps against an in-process
 * GameServer on a loopback port, with persistent data in a fresh temp folder. Each test gets a new
 * instance whose constructor boots to the login panel and whose Dispose tears the scene down and
 * resets shared statics. Boot hooks Load into scene loads, so every scene the game opens is built
 * and then repointed at the local server. The server and the user counter live for the whole
 * process, so account names are numbered to stay unique across tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using Common;
using Robot;
using UnityEngine;
using Xunit;
using static Host;
using Object = UnityEngine.Object;

// The start path as the player drives it: the Player's scenes, prefabs and taps, the server stand-in
// in-process on a free loopback port, PlayerPrefs and bundles in a fresh temp folder.
[Collection("statics")]
public class StartTests : IDisposable
{
    /// <summary>
    /// A GUID-named folder, so runs never share PlayerPrefs or downloaded bundles.
    /// </summary>
    static readonly string Data = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Static initialization starts the server once for the whole run.
    /// </summary>
    static readonly int Port = Serve();
    static int users;

    /// <summary>
    /// Runs when the assembly loads, so the variable is set before any test reads the persistent
    /// data path; the folder is deleted when the process exits.
    /// </summary>
    [ModuleInitializer]
    internal static void PersistentData()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (Directory.Exists(Data)) Directory.Delete(Data, true); };
    }

    static int Serve()
    {
        // Port 0 lets the OS pick a free port; the listener is stopped so GameServer can bind that
        // same port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        GameServer.Start(port);
        return port;
    }

    public StartTests() { Boot(); }

    public void Dispose() { Quit(); }

    // A fresh start of the game: its config not yet loaded, the Login scene built; waits until the
    // login panel shows.
    static void Boot()
    {
        Clear();
        // Loader's private static flag is reset so the config loads again, as on a real first
        // start.
        typeof(Loader).GetField("IsLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // Emptied so the file count asserted after boot counts only this boot's loads.
        ConfigParserManager.Files.Clear();
        Hero.playerData = new PlayerData();
        // Unsubscribed in Quit; without that, each boot would add Load again and build every scene
        // more than once.
        Engine.SceneLoad += Load;
        Player.Prefabs();
        // The first scene is loaded directly, since the hook only catches loads the game itself
        // makes.
        Load("Login");
        Until(() => GameObject.Find("LoginEnterBtn") != null);
    }

    // The Player's scene; the config, which the Login scene reloads (CheckVersion), pointed at the stand-in.
    static void Load(string scene)
    {
        Player.Build(scene);
        // Set after the build, because the Login scene reloads the config and would otherwise
        // leave its own addresses in place.
        Global.Config.Download_IP = Global.Config.ServerIp = "127.0.0.1:" + Port;
    }

    // The statics other tests read are reset.
    static void Quit()
    {
        // Clear runs after the unsubscribe, so tearing down the scene builds no new one.
        Engine.SceneLoad -= Load;
        Clear();
        Global.UserID = 0;
        GameGlobal.IsChangingScene = false;
        GameGlobal.EnterBattleType = GameGlobal.BattleType.Login;
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = GameGlobal.IsChangingRole = false;
        GameGlobal.OreGuardianIndex = -1;
        GameGlobal.EnterBattleID = 0;
        GameGlobal.IsExhibition = GameGlobal.BackToCreatRole = false;
        GameGlobal.AttackPosList.Clear();
        GameGlobal.AttackObj = null;
    }

    // The player's own wait: frames run until done, while the server stand-in answers in real time.
    static void Until(Func<bool> done) { Assert.True(Player.Until(done), "timed out"); }

    /// <summary>
    /// Each command is run in order, as "click Name" or "type Name text".
    /// </summary>
    static void Tap(params string[] cmds) { foreach (var c in cmds) Player.Run(c); }

    /// <summary>
    /// Null when no object has that name.
    /// </summary>
    static string Text(string name) { return GameObject.Find(name)?.GetComponent<UILabel>().text; }

    // Registers a new account, skips the opening show, creates the role and waits until the city shows it.
    static void CreateRole(string user, string role)
    {
        Register(user);
        Tap("click SkipExhibition");
        Until(() => GameObject.Find("PlayerName") != null);
        Tap("type PlayerName " + role, "click CreateRoleBtn");
        // The city writes the name with a white colour tag in front.
        Until(() => Text("MachineName") == "[ffffff]" + role);
    }

    // Registers a new account and waits until the opening show's map is up.
    static void Register(string user)
    {
        // Both password fields get the same value, which registration needs to go through.
        Tap("click RegistBtn", "type InputUsernameTxt " + user, "type Input_Password1 123456", "type Input_Password2 123456", "click RegistCheck");
        Until(() => GameObject.Find("SkipExhibition") != null);
    }

    [Fact]
    public void BootPassesVersionCheckDownloadsBundlesAndLoadsEveryTable()
    {
        Assert.Null(Object.FindObjectOfType<CheckVersion>());
        Assert.Null(GameObject.Find("UI_UpdateVersion"));
        var bundles = Directory.GetFiles(Application.persistentDataPath, "*.assetbundle");
        // The bundles Loader takes at the start (battles later add their own).
        Assert.Subset(bundles.Select(Path.GetFileNameWithoutExtension).ToHashSet(),
            new[] { "ConfigParser", "Teach", "Effect_Nuqi", "Effect_Death", "Effect_Begin", "Effect_CardEffect_1", "P_120", "P_130", "P_140", "P_150" }.ToHashSet());
        // Each downloaded bundle's lowercase hex MD5 must equal the one the download table lists
        // under its file name.
        foreach (var b in bundles)
            Assert.Equal(DownloadParser.DownloadDefInfos[Path.GetFileName(b)].MD5_Code, Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(b))));
        Assert.Equal(23, ConfigParserManager.Files.Count);
        // A zero count means a table was not loaded; the PVP score table is counted as one when
        // its def 1 exists.
        Assert.DoesNotContain(0, new[]
        {
            AchievementParser.AchievementInfos.Count, ItemParser.ItemDefInfos.Count, ShopParser.ShopDefInfos.Count, SkillParser.SkillDefInfos.Count,
            MachineParser.MachineDefInfos.Count, ExpParser.ExpDefInfos.Count, BattleParser.BattleDefInfos.Count,
            BattleParser.BattleDefInfos.Values.Sum(b => b.BattleScoreDefList.Count), ItemInlayParser.ItemInlayDefInfos.Count,
            ComposeParser.ComposeDefInfos.Count, PVPscoreParser.GetPVPscoreDef(1) == null ? 0 : 1, NewPlayerTeachParser.NewPlayerTeachDefInfos.Count,
            CardPlayParser.CardPlayDefInfos.Count, FettersParser.FettersDefInfos.Count, GuildExpParser.ExpDefInfos.Count,
            ItemLevelUpParser.ItemLevelUpDefInfos.Count, SignParser.SignDefInfos.Count, NameRandParser.NameRandInfos_1.Count,
            NameRandParser.NameRandInfos_2.Count, NameRandParser.NameRandInfos_3.Count, VIP_ExpParser.VIP_ExpDefInfos.Count,
            RewardParser.RewardDefInfos.Count, LoadingNoticeParser.LoadingNoticeDefInfos.Count,
        });
    }

    [Fact]
    public void ServerListShowsTheServedServers()
    {
        Tap("click UI_CurSelectServer");
        // The served list holds two servers, and the clones appear only after the server answers.
        Until(() => Object.FindObjectsOfType<ServerItem>().Length == 2);
        Assert.Equal(new[] { "本地一服", "本地二服" }, Object.FindObjectsOfType<ServerItem>().Select(s => s.ServerName.text));
        Tap("click ServerItem(Clone)");
        Until(() => Text("curServerName") == "1区    本地一服");
        // Choosing a server repoints the config at the local port.
        Assert.Equal("127.0.0.1:" + Port, Global.Config.ServerIp);
    }

    [Fact]
    public void RegistrationRefusesEmptyPasswordThenCreatesRole()
    {
        // The server keeps accounts for the whole process, so the counter makes each name new.
        string user = "reg" + ++users;
        // No password is typed, so registration stops with an error before any account is made.
        Tap("click RegistBtn", "type InputUsernameTxt " + user, "click RegistCheck");
        Assert.Equal("请输入密码", Text("ErrorTxt"));
        CreateRole(user, "Reg" + users);
        Assert.Equal("Reg" + users, Hero.playerData.playername);
    }

    [Fact]
    public void LoginFillsPlayerDataAndCityShowsIt()
    {
        string user = "login" + ++users;
        CreateRole(user, "Hero");
        // A full restart, so the login below reads the account from a fresh boot.
        Quit();
        Boot();
        // The username comes back from the saved PlayerPrefs in the temp folder.
        Until(() => Text("UsernameTxt") == user);
        Tap("click LoginEnterBtn");
        Until(() => Text("MachineName") == "[ffffff]Hero");
        Assert.Equal(("Hero", 1000), (Hero.playerData.playername, Hero.playerData.Money[0]));
        Assert.Equal(("Lv:1", "1000"), (Text("MachineLevel"), Text("CurrMoney")));
    }

    [Fact]
    public void NewRolePutsAnOreGuardianIntoItsThirdTeam()
    {
        CreateRole("guard" + ++users, "Guard");
        // The Wire records each pack the game sends, which Sent reads back below.
        GameObject.Find("GameCtrl").AddComponent<Wire>();
        // Machine 2001 arrives as a server gift, becoming the role's second machine, which the tap
        // below picks.
        Recv(new PK_GivePlayer_CMD { newMachineData = GlobalFunc.GetMachine(2001) });

        // The guardian slot 0 of the ore was tapped (AddGuardian), then this machine in the bag.
        GameGlobal.IsOreOpenMahineBag = GameGlobal.IsAddNewRole = true;
        GameGlobal.OreGuardianIndex = 0;
        GameGlobal.isFirstChange = false;
        GameGlobal.SelectMachineIndex = -1; // no machine of another weapon opened before
        var item = Add<MachineItem_Bag>("UI_MachineItem");
        item.MachineIndex = 1;
        Click("SelectEmptyMachineOK", item.gameObject);

        // The third team, at index 2, holds the ore guardian.
        var guard = Hero.playerData.TeamManager.TeamDataList[2];
        Assert.Equal((1, 0), (guard.TeamPosList.Single().MachineIndex, guard.TeamPosList.Single().pos));
        // The edit pack sent last names the team the guardian went into.
        Assert.Equal(guard.TeamID, Sent<PK_EditTeam_CMD>().Last().TeamID);
    }

    [Fact]
    public void NewRoleCanStartTheFirstStage()
    {
        CreateRole("stage" + ++users, "Stage");
        // Cleared first, so the assertion shows that the tap set it.
        GameGlobal.WillChangeScene = null;
        UICamera.Notify(Add<LevelItem>("111").gameObject, "OnClick", null); // the chapter's first stage
        Click("GoBattle");
        Assert.Equal("Map_1", GameGlobal.WillChangeScene);
    }

    [Fact]
    public void RegistrationPlaysTheOpeningShowAndItsSkipReturnsToRoleCreation()
    {
        // Registering plays the opening show before role creation.
        Register("show" + ++users);
        Until(() => GameObject.Find("Robot_Guai") != null);
        Assert.True(GameGlobal.IsExhibition);
        // The shown slots 7, 1, 3, 4 and 5 must hold defs 1005 and 1001 to 1004, in that order.
        var shown = new[] { 7, 1, 3, 4, 5 }.Select(i => GameObject.Find("RobotPos_" + i).GetComponent<CameraPos>().MyObj.GetComponent<CharacterStatus>().MachineData.MachineDefID);
        Assert.Equal(new[] { 1005, 1001, 1002, 1003, 1004 }, shown);
        Tap("click SkipExhibition");
        Until(() => GameObject.Find("PlayerName") != null && GameObject.Find("UI_Send") == null); // the game's login sent and answered
        // Neither the login panel nor a reminder window is left behind once the skip is done.
        Assert.Null(GameObject.Find("CurUI_Login"));
        Assert.Null(GameObject.Find("UI_Remind"));
    }
}
