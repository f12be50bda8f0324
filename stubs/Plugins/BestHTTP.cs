// Stand-in for BestHTTP: real requests through HttpClient; callbacks run on the frame loop (Unity's main thread), from a hidden object's Update.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// Only Get and Post exist in this stub, while BestHTTP's HTTPMethods also has Head, Put,
    /// Delete, Patch and others.
    /// </summary>
    public enum HTTPMethods { Get, Post }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>
    /// This stub's response holds only the body, with none of the StatusCode, IsSuccess or headers
    /// of BestHTTP's HTTPResponse, so an error status still arrives as a plain response carrying
    /// its body.
    /// </summary>
    public class HTTPResponse
    {
        public byte[] Data;
        public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
    }

    public class HTTPRequest
    {
        public Uri Uri;
        public HTTPMethods MethodType;
        public byte[] RawData;
        public OnRequestFinishedDelegate Callback;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
        }

        public HTTPRequest Send() { return HTTPManager.SendRequest(this); }
    }

    public static class HTTPManager
    {
        static readonly HttpClient client = new HttpClient();
        static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();
        static GameObject delegator;

        public static HTTPRequest SendRequest(string url, OnRequestFinishedDelegate callback)
        {
            return SendRequest(new HTTPRequest(new Uri(url), HTTPMethods.Get, callback));
        }

        public static HTTPRequest SendRequest(HTTPRequest request)
        {
            if (delegator == null)
            {
                delegator = new GameObject("HTTP Update Delegator");
                delegator.hideFlags = HideFlags.HideAndDontSave;
                delegator.AddComponent<HTTPUpdateDelegator>();
                UnityEngine.Object.DontDestroyOnLoad(delegator);
            }
            Task.Run(() => Run(request));
            return request;
        }

        // A request that fails to connect answers null, as the real one does.
        static async Task Run(HTTPRequest request)
        {
            HTTPResponse response = null;
            try
            {
                HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(request.MethodType.ToString().ToUpperInvariant()), request.Uri);
                if (request.RawData != null) msg.Content = new ByteArrayContent(request.RawData);
                using (HttpResponseMessage res = await client.SendAsync(msg))
                    response = new HTTPResponse { Data = await res.Content.ReadAsByteArrayAsync() };
            }
            catch (Exception e)
            {
                Debug.Log("HTTPRequest " + request.Uri + " failed: " + e.Message);
            }
            finished.Enqueue(() => { if (request.Callback != null) request.Callback(request, response); });
        }

        // Runs the callbacks of the requests finished since the last frame.
        internal static void OnUpdate()
        {
            Action a;
            while (finished.TryDequeue(out a)) a();
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        void Update() { HTTPManager.OnUpdate(); }
    }
}
