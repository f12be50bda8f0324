using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Common;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The host's part that the tests play, kept once: objects and labels, the field binder, the
// CloseAndOpen tap, a server answer, the packs the game sends, the shipped tables, a clean scene.
static class Host
{
    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.SetActive(active);
        return g;
    }

    public static T Add<T>(string name, GameObject parent = null) where T : Component { return Go(name, parent).AddComponent<T>(); }

    public static UILabel Label(string name, GameObject parent = null) { return Add<UILabel>(name, parent); }

    // T on go, its unset GameObject and widget fields bound to children named after them (a bound
    // GameObject carries a label where the screen writes its text there), then go shown (or left
    // hidden) as the screen opens.
    public static T On<T>(GameObject go, bool active = true, bool labels = false) where T : Component
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Bind(c, labels);
        go.SetActive(active);
        return c;
    }

    public static T Screen<T>(GameObject parent = null, string name = null, bool active = true, bool labels = false) where T : Component
    {
        return On<T>(Go(name ?? typeof(T).Name, parent), active, labels);
    }

    public static void Bind(Component c, bool labels = false)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool widget = typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != typeof(GameGlobal).Assembly;
            if (f.GetValue(c) != null || !(widget || f.FieldType == typeof(GameObject))) continue;
            var child = Go(f.Name, c.gameObject);
            if (labels && !widget) child.AddComponent<UILabel>();
            f.SetValue(c, widget ? (object)child.AddComponent(f.FieldType) : child);
        }
    }

    // A tap on a CloseAndOpen button, as NGUI delivers it.
    public static void Click(string eventName, GameObject parent = null)
    {
        var b = Add<CloseAndOpen>(eventName, parent);
        b.EventName = eventName;
        UICamera.Notify(b.gameObject, "OnClick", null);
    }

    // A server answer, handed on as GameCtrl does.
    public static void Recv<T>(T ack) where T : IPacket
    {
        Robot.GlobalFunc.RegPacket();
        Game_RecvState.RegRecvFuncs();
        PackTool.SetPackType(ack);
        Game_RecvState.OnRecvPacket(new PK_JsonPack { type = ack.type, JsonStr = JsonConvert.SerializeObject(ack) });
    }

    // The GameCtrl object that Global.Send hands each pack to; the wire keeps them.
    public class Wire : MonoBehaviour
    {
        public readonly List<PK_JsonPack> Packs = new List<PK_JsonPack>();
        void Send(string json) { Packs.Add(JsonConvert.DeserializeObject<PK_JsonPack>(json)); }
    }

    public static GameObject GameCtrl(bool withScript = false)
    {
        var g = Go("GameCtrl");
        g.AddComponent<Wire>();
        if (withScript) g.AddComponent<GameCtrl>();
        return g;
    }

    public static List<T> Sent<T>() where T : IPacket, new()
    {
        var t = new T();
        PackTool.SetPackType(t);
        return Object.FindObjectOfType<Wire>().Packs.Where(p => p.type == t.type).Select(p => JsonConvert.DeserializeObject<T>(p.JsonStr)).ToList();
    }

    public static string Table(string name) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ConfigParser", name + ".txt")); }

    // Loads the shipped tables into their parsers, as Loader does.
    public static void Tables(params (ConfigParserBase parser, string name)[] tables)
    {
        ConfigTests.Load(tables.Select(t => (t.parser, Table(t.name))).ToArray());
    }

    public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.RunFrame(); }

    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) Engine.RunFrame();
        Assert.True(done(), "timed out");
    }

    // Takes down every scene object, kept ones too, without running their Start, and drops a
    // pending scene load.
    public static void Clear()
    {
        Application.LoadLevel("");
        foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            t.gameObject.SetActive(false);
            Object.Destroy(t.gameObject);
        }
        Engine.RunFrame();
    }
}
