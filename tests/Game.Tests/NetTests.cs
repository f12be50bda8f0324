/*
 * Tests compression, and tests HTTPBase against a real loopback HTTP server that echoes what it
 * receives. Url is built once per run from Serve. Each test reads the echoed method, query and
 * body to see exactly what HTTPBase sent.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Common;
using Xunit;

public class NetTests
{
    // Echoes "METHOD ?query body"; /err answers 500 with body "failed".
    static readonly string Url = "http://" + Serve(c =>
    {
        // The query includes its leading ?, and it is empty when none was sent.
        string ans = c.Request.HttpMethod + " " + c.Request.Url.Query + new StreamReader(c.Request.InputStream).ReadToEnd();
        if (c.Request.Url.AbsolutePath == "/err") { c.Response.StatusCode = 500; ans = "failed"; }
        var b = Encoding.UTF8.GetBytes(ans);
        c.Response.OutputStream.Write(b, 0, b.Length);
    }) + "/";

    // A loopback HTTP server on a free port that answers each request with answer; gives "127.0.0.1:port".
    internal static string Serve(System.Action<HttpListenerContext> answer)
    {
        // Port 0 lets the OS pick a free port, which is read and then released so HttpListener can
        // bind it.
        var t = new TcpListener(IPAddress.Loopback, 0);
        t.Start();
        int port = ((IPEndPoint)t.LocalEndpoint).Port;
        t.Stop();
        var l = new HttpListener();
        l.Prefixes.Add("http://127.0.0.1:" + port + "/");
        l.Start();
        // It runs on a background thread, so the endless accept loop does not keep the test
        // process alive. Each response is closed so the client sees it end.
        new Thread(() =>
        {
            while (true)
            {
                var c = l.GetContext();
                answer(c);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "127.0.0.1:" + port;
    }

    [Fact]
    public void CompressRoundTripIsRawDeflate()
    {
        var sb = new StringBuilder();
        for (int i = 0; i < 500; i++) sb.Append("{\"type\":" + i + ",\"JsonStr\":\"名字\"}");
        string s = sb.ToString();
        byte[] z = CompressHelper.CompressString(s);
        Assert.True(z.Length < s.Length);
        Assert.Equal(s, CompressHelper.DecompressString(z));
        // A plain DeflateStream can read the output, so it is raw deflate with no header.
        Assert.Equal(s, new StreamReader(new DeflateStream(new MemoryStream(z), CompressionMode.Decompress)).ReadToEnd());
        Assert.Empty(CompressHelper.DecompressBytes(CompressHelper.CompressBytes(new byte[0])));
    }

    [Fact]
    public void GetJoinsQuery()
    {
        var h = new HTTPBase();
        Assert.Equal("GET ?a=1&b=x", h.Get(Url + "v", new Dictionary<string, string> { { "a", "1" }, { "b", "x" } }));
        // No parameters means no ?, so the echoed query is empty.
        Assert.Equal("GET ", h.Get(Url, new Dictionary<string, string>()));
    }

    [Fact]
    public void PostSendsFormBody()
    {
        var h = new HTTPBase();
        // The echo shows the body was sent as plain UTF-8 text, not percent-encoded.
        Assert.Equal("POST 名=值&b=2", h.Post(Url, new Dictionary<string, string> { { "名", "值" }, { "b", "2" } }));
        Assert.Equal("POST raw=1", h.Post(Url, "raw=1"));
    }

    [Fact]
    public void ErrorAnswerIsReturnedAsText()
    {
        var h = new HTTPBase();
        // A 500 answer comes back as its body text, not as an exception.
        Assert.Equal("failed", h.Get(Url + "err", new Dictionary<string, string> { { "a", "1" } }));
        Assert.Equal("failed", h.Post(Url + "err", new Dictionary<string, string>()));
        Assert.Equal("failed", h.Post(Url + "err", "x=1"));
    }
}
