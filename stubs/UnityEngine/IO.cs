// Stand-in for Unity's UnityEngine IO: WWW over HTTP and file://, asset bundles as zips of text assets, Resources, PlayerPrefs, Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
    }

    public class AssetBundle : Object { }

    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> task;
        public string url { get; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Fetch(url, postData);
        }

        static async Task<byte[]> Fetch(string url, byte[] post)
        {
            if (url.StartsWith("file://")) return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            var res = post == null ? await http.GetAsync(url) : await http.PostAsync(url, new ByteArrayContent(post));
            var body = await res.Content.ReadAsByteArrayAsync();
            if (!res.IsSuccessStatusCode) throw new HttpRequestException((int)res.StatusCode + " " + res.ReasonPhrase);
            return body;
        }

        public bool isDone => task.IsCompleted;
        public float progress => isDone ? 1 : 0;
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;
        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
    }
}
