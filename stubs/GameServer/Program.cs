// Stand-in for the game's server and download server: version check, download folder (server list,
// DownloadInfo, bundles) and WebRecv packets, on 127.0.0.1 at the port given on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using Common;
using Ionic.Zip;
using Newtonsoft.Json;
using Robot;

/// <summary>
/// Serves the game's web requests from memory on a background thread: version check, a server list
/// of two local entries, the download list, bundles and WebRecv packets. At start it loads four
/// config tables, zips every config table into one bundle and makes an empty zip for each other
/// asset and map name, then lists each bundle with its MD5 in DownloadInfo. Accounts live only in
/// the Users dictionary for the life of the process, keyed by username. Registration takes two
/// packets (Reg_1 for the account, Reg_2 for the role), and logging in before the role exists gets
/// no answer.
/// </summary>
public static class GameServer
{
    static readonly Dictionary<string, byte[]> Bundles = new Dictionary<string, byte[]>();
    static readonly Dictionary<string, PlayerData> Users = new Dictionary<string, PlayerData>();
    static string DownloadInfo;

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 8700);
        Thread.Sleep(Timeout.Infinite);
    }

    // Serves on a background thread until the returned listener is stopped.
    public static HttpListener Start(int port)
    {
        string cfg = Path.Combine(AppContext.BaseDirectory, "ConfigParser");
        // The tables the starting role and the bundle names need, read straight into their parsers
        // (not through ConfigParserManager, whose list the game's own loading uses).
        foreach (var (parser, table) in new (ConfigParserBase, string)[] { (new ItemParser(), "ItemInfo"), (new SkillParser(), "SkillInfo"), (new MachineParser(), "MachineInfo"), (new BattleParser(), "BattleInfo") })
        {
            parser.szFileName = table;
            parser.Reader = new StringReader(File.ReadAllText(Path.Combine(cfg, table + ".txt")));
            parser.OnLoad();
        }

        Bundles["ConfigParser.assetbundle"] = Zip(Directory.GetFiles(cfg, "*.txt"));
        var names = new List<string> { "Teach", "Effect_Nuqi", "Effect_Death", "Effect_Begin", "Effect_CardEffect_1", "P_120", "P_130", "P_140", "P_150" };
        names.AddRange(MachineParser.MachineDefInfos.Values.Select(m => m.PrefabName));
        names.AddRange(SkillParser.SkillDefInfos.Values.SelectMany(s => new[] { s.SkillPrefab_Begin, s.SkillPrefab_Fly, s.SkillPrefab_Hit, s.SkillSound }));
        names.AddRange(BattleParser.BattleDefInfos.Values.SelectMany(b => b.TalkList));
        foreach (string n in names.Where(n => n != "0"))
            Bundles[n + ".assetbundle"] = Zip(new string[0]);
        foreach (string n in BattleParser.BattleDefInfos.Values.Select(b => b.MapName).Append("Room_City_3"))
            Bundles[n + ".unity3d"] = Zip(new string[0]);
        DownloadInfo = string.Concat(Bundles.Select(b => b.Key + "\t" + Convert.ToHexStringLower(MD5.HashData(b.Value)) + "\n"));

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer on 127.0.0.1:" + port);
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                try { Serve(ctx, port); }
                catch (Exception e) { Console.WriteLine(e); ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    // Bundle of the engine stand-in: a zip of text assets, each entry named as Load(name) asks.
    static byte[] Zip(string[] files)
    {
        using var zip = new ZipFile();
        foreach (string f in files)
            zip.AddEntry(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)).SetEntryTimes(DateTime.UnixEpoch, DateTime.UnixEpoch, DateTime.UnixEpoch); // same MD5 at every start
        var ms = new MemoryStream();
        zip.Save(ms);
        return ms.ToArray();
    }

    static void Serve(HttpListenerContext ctx, int port)
    {
        string path = ctx.Request.Url.AbsolutePath, name = Path.GetFileName(path);
        Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
        byte[] body = null;
        if (path == "/ashx/CheckVersion.ashx")
            body = Text(ctx.Request.QueryString["ClientVersion"] == GlobalDefine.Version.ToString() ? "IsSame" : "NotSame");
        else if (path.EndsWith("/ServerList.txt"))
            body = Text("本地一服\t127.0.0.1:" + port + "\n本地二服\t127.0.0.1:" + port + "\n");
        else if (path.EndsWith("/Android/DownloadInfo.txt"))
            body = Text(DownloadInfo);
        else if (path.Contains("/Android/") && Bundles.ContainsKey(name))
            body = CompressHelper.CompressBytes(Bundles[name]);
        else if (path == "/ashx/WebRecv.ashx")
        {
            var ms = new MemoryStream();
            ctx.Request.InputStream.CopyTo(ms);
            var answer = Recv(JsonConvert.DeserializeObject<PK_JsonPack>(CompressHelper.DecompressString(ms.ToArray())));
            body = Text(answer.Count == 0 ? "" : JsonConvert.SerializeObject(CompressHelper.CompressString(JsonConvert.SerializeObject(answer))));
        }
        else
            ctx.Response.StatusCode = 404;
        if (body != null)
            ctx.Response.OutputStream.Write(body);
    }

    static byte[] Text(string s) { return System.Text.Encoding.UTF8.GetBytes(s); }

    static T Read<T>(PK_JsonPack jp) { return JsonConvert.DeserializeObject<T>(jp.JsonStr); }

    static PK_JsonPack Pack(IUserPacket p, int userID)
    {
        p.type = (short)Enum.Parse<PacketType>(p.GetType().Name.Substring(3));
        p.userID = userID;
        return new PK_JsonPack { type = p.type, GameType = "Robot", userID = userID, JsonStr = JsonConvert.SerializeObject(p) };
    }

    // Answers a pack with the list of packs to send back; an empty list sends an empty body.
    static List<PK_JsonPack> Recv(PK_JsonPack jp)
    {
        Console.WriteLine("  " + (PacketType)jp.type);
        var answer = new List<PK_JsonPack>();
        switch ((PacketType)jp.type)
        {
            case PacketType.Reg_1_SYN:
            {
                var p = Read<PK_Reg_1_SYN>(jp);
                bool taken = Users.ContainsKey(p.username);
                if (!taken)
                    Users[p.username] = new PlayerData { _id = Users.Count + 1 };
                answer.Add(Pack(new PK_Reg_1_ACK { username = p.username, message = taken ? "用户名已存在" : "" }, taken ? 0 : Users[p.username]._id));
                break;
            }
            case PacketType.Reg_2_SYN:
            {
                var p = Read<PK_Reg_2_SYN>(jp);
                // The role goes to the sender's account, or to the newest account still without one.
                PlayerData pd = Users.Values.FirstOrDefault(u => u._id == p.userID && u.playername == "") ?? Users.Values.LastOrDefault(u => u.playername == "");
                if (pd == null || p.playername == "")
                {
                    answer.Add(Pack(new PK_Reg_2_ACK { message = p.playername == "" ? "请输入昵称" : "请先注册账号" }, p.userID));
                    break;
                }
                pd.playername = p.playername;
                pd.Camp = p.Camp;
                pd.VIT = 100;
                pd.NewPlayerTeachID = 200;
                pd.Money[0] = 1000;
                pd.Money[1] = 100;
                // The leading role's model by camp and sex, as the create-role screen shows it.
                MachineData m = GlobalFunc.GetMachine(1991 + (Math.Clamp(p.Camp, 1, 3) - 1) * 2 + (p.Sex == 1 ? 0 : 1));
                m._id = 1;
                pd.MachineDataList.Add(m);
                GlobalFunc.ChangeMachineName(pd.MachineDataList, p.playername);
                pd.TeamManager.CreateTeam(pd.MachineDataList, new List<TeamPos> { new TeamPos { MachineIndex = 0 } }, "", 1);
                pd.TeamManager.CreateTeam(pd.MachineDataList, null, "", 2);
                pd.TeamManager.CreateTeam(pd.MachineDataList, null, "", 3);
                pd.InventoryBag.items.Add(new ItemData { _id = 1, DefId = 4001, CurStack = 5 });
                // The first stage is open; each win opens the next (NextBattleID).
                pd.battleData.CanAttackBattleIDList.Add(111);
                answer.Add(Pack(new PK_Reg_2_ACK(), pd._id));
                break;
            }
            case PacketType.Login_SYN:
            case PacketType.ReLogin_SYN:
            {
                string username = Read<PK_Login_SYN>(jp).username;
                PlayerData pd = Users.GetValueOrDefault(username);
                if (pd != null && pd.playername == "")
                    break; // an account whose role is not yet created: nothing to say
                bool ok = pd != null;
                string message = ok ? "" : "用户不存在";
                int id = ok ? pd._id : 0;
                if ((PacketType)jp.type == PacketType.Login_SYN)
                    answer.Add(Pack(new PK_Login_ACK { message = message, playerData = ok ? pd : new PlayerData() }, id));
                else
                    answer.Add(Pack(new PK_ReLogin_ACK { message = message, playerData = ok ? pd : new PlayerData() }, id));
                if (ok)
                    answer.Add(Pack(new PK_EndLoadPlayerData_CMD(), id));
                break;
            }
        }
        return answer;
    }
}
