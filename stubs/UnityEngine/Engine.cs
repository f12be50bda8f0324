// Stand-in for Unity's UnityEngine player loop: frame loop, life cycle calls, coroutines, Instantiate/Destroy, scene loading, Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The player program's handle on the engine: RunFrame, SceneLoad and NewPrefab.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<(Object o, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static string pendingLevel;

        /// <summary>Raised at the end of the frame in which Application.LoadLevel was called, once the scene's
        /// objects (all but those kept by DontDestroyOnLoad) are destroyed: the player builds the named scene.</summary>
        public static event Action<string> SceneLoad;

        /// <summary>A prefab template that Resources.Load(path) returns (found by full path or by its last part).
        /// It takes no part in the scene: children parented to it and components added to it stay inert until instantiated.</summary>
        public static GameObject NewPrefab(string path)
        {
            var g = new GameObject(path.Split('/').Last()) { asset = true };
            prefabs[path] = g;
            return g;
        }

        /// <summary>Runs one frame: Start (first time), FixedUpdate, Update, coroutines, LateUpdate, due Destroys, level load.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            var bs = behaviours.ToArray();
            foreach (var b in bs) if (b.Alive && b.onEnabled && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame, before Update, while Unity runs it zero or
            // more times per frame so that fixed steps keep pace with elapsed time.
            foreach (var name in new[] { "FixedUpdate", "Update" })
                foreach (var b in bs) if (b.Alive && b.onEnabled && b.started) Call(b, name);
            foreach (var c in coroutines.ToArray())
                if (coroutines.Contains(c) && c.frame < Time.frameCount && Ready(c.wait, c.until)) Step(c);
            foreach (var b in bs) if (b.Alive && b.onEnabled && b.started) Call(b, "LateUpdate");
            foreach (var d in doomed.ToArray()) if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.o); }
            if (pendingLevel != null)
            {
                var level = pendingLevel;
                pendingLevel = null;
                foreach (var g in objects.ToArray()) if (g.Alive && !g.asset && !g.keep && g.transform.parent == null) DestroyNow(g);
                SceneLoad?.Invoke(level);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static IEnumerable<Object> SceneObjects() =>
            objects.ToArray().Where(g => g.Live).SelectMany(g => new Object[] { g }.Concat(g.components.Where(c => c.Alive)));

        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= (withArg ? 1 : 0)).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name, withArg)] = m;
        }

        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); return null; }
        }

        static void Call(Behaviour b, string name)
        {
            if (Invoke(b, Method(b.GetType(), name, false), null) is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
        }

        internal static void Sync(GameObject g)
        {
            foreach (var x in g.Tree(true).ToArray())
                foreach (var c in x.components.ToArray()) if (c is Behaviour b) Sync(b);
        }

        internal static void Sync(Behaviour b)
        {
            if (!b.Alive) return;
            bool live = b.go.Live;
            if (live && !b.awoken) { b.awoken = true; Call(b, "Awake"); if (!b.Alive) return; live = b.go.Live; }
            bool on = live && b.enabledF;
            if (on == b.onEnabled) return;
            b.onEnabled = on;
            Call(b, on ? "OnEnable" : "OnDisable");
            if (!live) coroutines.RemoveAll(c => c.owner == b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.Live) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(object wait, float until) => wait switch
        {
            WaitForSeconds _ => Time.time >= until,
            WWW w => w.isDone,
            Coroutine c => c.done,
            AsyncOperation a => a.isDone,
            _ => true,
        };

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = e.Current;
                c.frame = Time.frameCount;
                if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void Destroy(Object o, float at) => doomed.Add((o, at));

        internal static void DestroyNow(Object o)
        {
            if (!o.Alive) return;
            if (o is GameObject g)
            {
                var tree = g.Tree(true).ToArray();
                foreach (var x in tree) foreach (var c in x.components.ToArray()) Kill(c);
                foreach (var x in tree) x.destroyed = true;
                g.transform.parentT?.children.Remove(g.transform);
            }
            else if (o is Transform t) DestroyNow(t.gameObject);
            else if (o is Component c) { Kill(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
                coroutines.RemoveAll(k => k.owner == b);
            }
            c.destroyed = true;
        }

        internal static Object Clone(Object o)
        {
            var src = o as GameObject ?? (o as Component)?.gameObject;
            if (src == null) return o.ShallowCopy();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            // Every instance field declared below MonoBehaviour is copied, private and
            // non-serialized ones too, while Unity's Instantiate copies only serialized fields.
            // References into the cloned tree are redirected to their copies, and other Unity
            // objects are shared. Arrays and List<T> get new copies. Other class instances are
            // shared rather than deep-copied, which Unity does for serializable classes.
            foreach (var p in map.ToArray())
                if (p.Key is Component c && !(c is Transform))
                    for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            // Unity does not copy dictionaries: each instance keeps the one it was made with.
                            if (!(f.GetValue(c) is IDictionary))
                                f.SetValue(p.Value, CopyValue(f.GetValue(c), map));
            Sync(copy);
            return (Object)map[o];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            var t = g.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            map[src] = g; map[src.transform] = t;
            foreach (var c in src.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                if (n is Behaviour b) { b.enabledF = ((Behaviour)c).enabledF; behaviours.Add(b); }
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var ct = CopyTree(child.gameObject, map).transform;
                ct.parentT = t;
                t.children.Add(ct);
            }
            return g;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v is Object u) return map.TryGetValue(u, out var m) ? m : v;
            if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsPrimitive)
            {
                var r = (Array)a.Clone();
                for (int i = 0; i < r.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) r.Add(CopyValue(x, map));
                return r;
            }
            return v is Array p ? p.Clone() : v;
        }
    }

    public static class Time
    {
        const float Step = 0.02f;
        internal static int frameCount { get; private set; }
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = Step;
        public static float timeScale { get; set; } = 1;
        internal static void Advance()
        {
            frameCount++;
            // Each frame lasts a fixed 0.02 s times timeScale, whatever real time passes, unlike
            // Unity, which measures the real frame time.
            deltaTime = Step * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        internal static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }
}
