// Stand-in for the Unity player: builds the Login, city and opening-show scenes and the prefabs the start path loads
// (only the objects and components the game's scripts look up or bind), runs frames, and takes taps
// from standard input: click NAME, type NAME TEXT, show, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Player
{
    static void Main()
    {
        Engine.SceneLoad += Build;
        Prefabs();
        Build("Login");
        var input = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();
        for (;;)
        {
            Settle();
            string cmd;
            while (!input.TryTake(out cmd, 10)) { if (input.IsCompleted) return; Engine.RunFrame(); }
            Console.WriteLine("> " + cmd);
            if (!Run(cmd)) return;
        }
    }

    // Runs frames (10 ms apart) until the scene has not changed for 100 frames with no request
    // waiting (the game's UI_Send), or 20 s have passed.
    static void Settle()
    {
        string last = null;
        int quiet = 0;
        Until(() => { var s = Scene(); quiet = s == last && GameObject.Find("UI_Send") == null ? quiet + 1 : 0; last = s; return quiet >= 100; });
    }

    // Runs frames (10 ms apart) until done() holds, or 20 s have passed; tells which.
    public static bool Until(Func<bool> done)
    {
        for (int n = 0; n < 2000; n++, Thread.Sleep(10))
        {
            Engine.RunFrame();
            if (done()) return true;
        }
        return false;
    }

    public static bool Run(string cmd)
    {
        var p = cmd.Trim().Split(' ', 3);
        var go = p.Length > 1 ? GameObject.Find(p[1]) : null;
        if (p[0] == "quit") return false;
        if (p[0] == "show") Console.Write(Scene());
        else if (p.Length < 2 || p[0] != "click" && p[0] != "type") Console.WriteLine("commands: click NAME, type NAME TEXT, show, quit");
        else if (go == null) Console.WriteLine("no active object " + p[1]);
        else if (p[0] == "click") UICamera.Notify(go, "OnClick", null);
        else
        {
            var text = p.Length > 2 ? p[2] : "";
            if (go.GetComponent<UIInput>() is UIInput i) i.value = text;
            if (go.GetComponentInChildren<UILabel>() is UILabel l) l.text = text;
        }
        return true;
    }

    // The active objects, one a line, with their labels' text and inputs' values; then the config tables loaded.
    static string Scene()
    {
        var sb = new StringBuilder();
        void Put(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf || t.gameObject.hideFlags != 0) return;
            sb.Append(' ', depth * 2).Append(t.name);
            if (t.GetComponent<UILabel>() is UILabel l) sb.Append(" \"").Append(l.text).Append('"');
            if (t.GetComponent<UIInput>() is UIInput i) sb.Append(" [").Append(i.value).Append(']');
            sb.AppendLine();
            foreach (Transform c in t) Put(c, depth + 1);
        }
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Put(t, 0);
        var tables = Common.ConfigParserManager.Files.Select(f => f.szFileName).ToList();
        if (tables.Count > 0) sb.AppendLine("config tables loaded (" + tables.Count + "): " + string.Join(" ", tables));
        return sb.ToString();
    }

    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    static UILabel Label(string name, GameObject parent) => Go(name, parent).AddComponent<UILabel>();

    static T Button<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        var g = Go(name, parent, active);
        g.AddComponent<BoxCollider>();
        return g.AddComponent<T>();
    }

    static CloseAndOpen Panels(string name, GameObject parent, GameObject close, GameObject open)
    {
        var b = Button<CloseAndOpen>(name, parent);
        if (close != null) b.CloaseInterfaces.Add(close);
        if (open != null) b.OpenInterfaces.Add(open);
        return b;
    }

    // The loading bar: Loader with its count, percent and slider; inactive until started.
    static GameObject Loader(GameObject parent, bool needCheckDownload)
    {
        var g = Go("Loader", parent, false);
        var l = g.AddComponent<Loader>();
        l.NeedCheckDownload = needCheckDownload;
        l.NumTxt = Label("NumTxt", g);
        l.ProgressNum = Label("ProgressNum", g);
        l.curUISlider = Go("Slider", g).AddComponent<UISlider>();
        return g;
    }

    // The prefabs Resources.Load gives the start path: the loading screen, a server list row, the reminder and the city's interface.
    public static void Prefabs()
    {
        var loading = Engine.NewPrefab(GameGlobal.GameUIPath + "UI_Loading");
        var ui = loading.AddComponent<UI_Loading>();
        loading.AddComponent<TweenAlpha>().enabled = false;
        ui.LoadingBgItem = Go("LoadingBgItem", loading);
        ui.LoadingBgItem.AddComponent<UITexture>();
        ui.LoadingLabel = Label("LoadingLabel", loading).gameObject;
        ui.RunPlayer = Go("RunPlayer", loading);
        ui.RunPlayer.AddComponent<SpriteRenderer>();
        Loader(loading, true).SetActive(true);

        var row = Engine.NewPrefab(GameGlobal.GameUIPath + "ServerItem");
        var item = row.AddComponent<ServerItem>();
        row.AddComponent<BoxCollider>();
        item.ServerName = Label("ServerName", row);
        item.ServerState = Label("ServerState", row);
        item.ServerQuNum = Label("ServerQuNum", row);

        var remind = Engine.NewPrefab(GameGlobal.GameUIPath + "UI_Remind");
        remind.AddComponent<UI_Remind>().DesLabel = Label("DesLabel", remind);

        var city = Engine.NewPrefab(GameGlobal.GameUIPath + "UI_City");
        var main = Go("UI_MainCity", city);
        var m = main.AddComponent<UI_MainCity>();
        foreach (var f in new[] { "MachineName", "MachineLevel", "CurrMoney", "CurrCrystal", "MachineVip", "MachineFightValue", "MachineExpericeValue", "MachinePhysicalValue" })
            typeof(UI_MainCity).GetField(f).SetValue(m, Label(f, main).gameObject);
        m.MachineHeadImage = Go("MachineHeadImage", main);
        m.MachineHeadImage.AddComponent<UITexture>();
        m.MachineExpBar = Go("MachineExpBar", main);
        m.MachineExpBar.AddComponent<UISlider>();
        m.MachinePhysicalBar = Go("MachinePhysicalBar", main);
        m.MachinePhysicalBar.AddComponent<UISlider>();
        m.RoleInfo = Go("RoleInfo", main, false);
        m.RoleInfoMessage = Label("RoleInfoMessage", m.RoleInfo);
        m.RoleVITInfo = Label("RoleVITInfo", m.RoleInfo);
        m.ChangeNameBtn = Go("ChangeNameBtn", m.RoleInfo);
        m.ChangeNameInfo = Go("ChangeNameInfo", m.RoleInfo, false);
        m.NameInfo = Go("NameInfo", m.ChangeNameInfo);
        m.NameInfo.AddComponent<UIInput>();
    }

    // Builds a scene as Unity loads it: every object first, then Awake and OnEnable as the roots go active.
    public static void Build(string scene)
    {
        Console.WriteLine("[player] scene " + scene);
        var roots = new List<GameObject>();
        GameObject Root(string name) { var g = Go(name, null, false); roots.Add(g); return g; }
        Root("GameCtrl").AddComponent<GameCtrl>();
        var center = Go("UI_Anchor_Center", Root("UI_Root"));
        if (scene == "Login")
        {
            Root("CheckVersion").AddComponent<CheckVersion>().loaderObj = Loader(center, false);
            var g = Go("UI_Login", center);
            var u = g.AddComponent<UI_Login>();

            u.CurUI_Login = Go("CurUI_Login", g, false);
            u.UI_SelectServer = Go("UI_SelectServer", g);
            u.UI_CreateRole = Go("UI_CreateRole", g, false);
            u.UI_UpdateVersion = Go("UI_UpdateVersion", g, false);
            u.UI_Regist = Go("UI_Regist", u.CurUI_Login, false);

            u.UI_CurSelectServer = Panels("UI_CurSelectServer", u.CurUI_Login, u.CurUI_Login, u.UI_SelectServer).gameObject;
            u.curServerQuNum = Label("curServerQuNum", u.UI_CurSelectServer);
            u.curServerName = Label("curServerName", u.UI_CurSelectServer);
            u.InputUserName = Go("InputUserName", u.CurUI_Login);
            u.InputUserName.AddComponent<BoxCollider>();
            Label("UsernameTxt", u.InputUserName);
            Button<SavePassword>("SavePassword", u.CurUI_Login);
            u.LoginEnterBtn = Button<LoginEnter>("LoginEnterBtn", u.CurUI_Login).gameObject;
            Panels("RegistBtn", u.CurUI_Login, null, u.UI_Regist);

            foreach (var n in new[] { "InputUsernameTxt", "PasswordTip1", "PasswordTip2", "ErrorTxt", "ErrorHeadTxt" }) Label(n, u.UI_Regist);
            Go("Input_Password1", u.UI_Regist).AddComponent<UIInput>();
            Go("Input_Password2", u.UI_Regist).AddComponent<UIInput>();
            Button<RegistCheck>("RegistCheck", u.UI_Regist);

            u.UI_SelectServer.AddComponent<UI_ServerList>().ServerListGrid = Go("ServerListGrid", u.UI_SelectServer);
            u.UI_SelectServer.GetComponent<UI_ServerList>().ServerListGrid.AddComponent<UIGrid>();

            var name = Go("PlayerName", u.UI_CreateRole);
            name.AddComponent<UIInput>().label = Label("PlayernameTxt", name);
            Panels("RandomNameBtn", u.UI_CreateRole, null, null).EventName = "RandName";
            Label("ErrorTxt", u.UI_CreateRole);
            var create = Button<RegistCheck_2>("CreateRoleBtn", u.UI_CreateRole);
            create.gameObject.AddComponent<CloseAndOpen>();
            var msg = create.gameObject.AddComponent<UIButtonMessage>();
            msg.target = g;
            msg.functionName = "FinishReg";
        }
        else if (scene == "Map_1")
        {
            // The battle map as the opening show (表演) looks it up: the HUD root, the battle interface with the
            // controls the show hides and its skip button, twelve robot slots, the camera path's animator; and
            // each machine's model, which its bundle gives. The skip button shows at once: the camera path and
            // the talk that show it in the game are animation, not played here.
            Go("HUDRoot", center.transform.parent.gameObject).AddComponent<HUDRoot>();
            var ui = Go("UiCtrl", center.transform.parent.gameObject).AddComponent<UiCtrl>();
            foreach (var f in new[] { "KaiZhanText", "ChangeSpeedBtn", "MagicUI", "TeachBtn" })
                typeof(UiCtrl).GetField(f).SetValue(ui, Go(f, ui.gameObject));
            var skip = Panels("SkipExhibition", ui.gameObject, null, null);
            skip.EventName = "SkipExhibition";
            ui.SkipExhibition = skip.gameObject;
            for (int i = 0; i < 12; i++) Root("RobotPos_" + i).AddComponent<CameraPos>();
            Root("CameraPos").AddComponent<Animator>();
            foreach (var m in Robot.MachineParser.MachineDefInfos.Values) Engine.NewPrefab(m.PrefabName).AddComponent<CharacterStatus>();
        }
        foreach (var g in roots) g.SetActive(true);
    }
}

