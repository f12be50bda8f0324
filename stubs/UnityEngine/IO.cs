// Stand-in for Unity's UnityEngine IO: WWW over HTTP and file://, asset bundles as zips of text assets, Resources, PlayerPrefs, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Ionic.Zip;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always done at once in this stub, so a coroutine yielding it resumes on the next frame,
        /// while Unity operations such as UnloadUnusedAssets may take several frames.
        /// </summary>
        public virtual bool isDone => true;
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
        public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
    }

    public static class Resources
    {
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        // A text file Resources/<path>.* for a TextAsset; a prefab from Engine.NewPrefab, else a blank one named after it.
        public static Object Load(string path, Type type = null)
        {
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
            {
                var dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
            }
            // Unity returns null for a path with no asset, but here a missing prefab is made on
            // the spot.
            return type == null || type == typeof(GameObject) || type == typeof(Object) ? Prefab(path) : null;
        }
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static GameObject Prefab(string path) =>
            Engine.prefabs.TryGetValue(path, out var g) || Engine.prefabs.TryGetValue(path.Split('/').Last(), out g) ? g : Engine.NewPrefab(path);
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();

        AssetBundle(string name, Stream zip)
        {
            this.name = name;
            try
            {
                using var z = ZipFile.Read(zip);
                foreach (var e in z.Where(e => !e.IsDirectory))
                {
                    var m = new MemoryStream();
                    e.Extract(m);
                    entries[Path.GetFileNameWithoutExtension(e.FileName)] = m.ToArray();
                }
            }
            catch (ZipException) { }
        }

        public static AssetBundle CreateFromFile(string path) =>
            File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path), new MemoryStream(File.ReadAllBytes(path))) : null;

        // The bundle's main object: the prefab named after the bundle, as Resources.Load gives it.
        public Object mainAsset => Resources.Prefab(name);
        public Object Load(string name) => Load(name, null);
        public Object Load(string name, Type type) =>
            entries.TryGetValue(name, out var b) && type != typeof(GameObject) ? new TextAsset(name, b) : type == typeof(GameObject) ? Resources.Prefab(name) : null;
        /// <summary>
        /// The argument is ignored, so only this bundle's entries are dropped, while Unity with
        /// true also destroys the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => entries.Clear();
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> task;
        public string url { get; }

        public WWW(string url)
        {
            this.url = url;
            task = Fetch(url);
        }

        static async Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://")) return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            var res = await http.GetAsync(url);
            var body = await res.Content.ReadAsByteArrayAsync();
            if (!res.IsSuccessStatusCode) throw new HttpRequestException((int)res.StatusCode + " " + res.ReasonPhrase);
            return body;
        }

        public bool isDone => task.IsCompleted;
        public float progress => isDone ? 1 : 0;
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;
        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public void Dispose() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string File_ => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(File_)) : new Dictionary<string, string>();
        static void Set(string key, string value) { Prefs[key] = value; File.WriteAllText(File_, JsonSerializer.Serialize(prefs)); }
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// All values share one string map, so GetInt parses a value stored by SetString, which
        /// Unity would answer with the default. Every Set rewrites the file at once instead of
        /// waiting for PlayerPrefs.Save or quitting.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
    }

    public static class Application
    {
        static string persistent;
        /// <summary>The folder named by the environment variable UNITY_PERSISTENT_DATA_PATH, else unity-persistent under the temp folder.</summary>
        public static string persistentDataPath =>
            persistent ??= Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string s && s != "" ? s : Path.Combine(Path.GetTempPath(), "unity-persistent")).FullName;
        public static string dataPath => AppContext.BaseDirectory;
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Environment.Exit(0);
    }
}
