// Stand-ins for the two outside servers that the main assembly talks to, listening on this
// machine only:
//   license <url>             the licence server: it refuses every request (403, with a reason).
//   update <url> <file>       the update server: GET version.txt serves the text of <file>.
// The main assembly finds them through the settings LORVENEX_LICENSE_URL and LORVENEX_UPDATE_URL.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class StubServers
{
    static int Main(string[] args)
    {
        if (args.Length < 2 || args[0] == "update" && args.Length < 3)
        {
            Console.Error.WriteLine("usage: StubServers.exe license <url> | update <url> <version file>");
            return 2;
        }
        var server = args[0] == "license" ? StartLicenseServer(args[1]) : StartUpdateServer(args[1], args[2]);
        Console.WriteLine(args[0] + " server stand-in listening on " + args[1]);
        Thread.Sleep(Timeout.Infinite);
        GC.KeepAlive(server);
        return 0;
    }

    /// <summary>Refuses every request, whatever it asks.</summary>
    public static HttpListener StartLicenseServer(string url) =>
        Serve(url, request => (403, "{\"error\":\"This licence server stand-in refuses every request (" + request.HttpMethod + " " + request.Url.AbsolutePath + ").\"}"));

    /// <summary>Serves the version written in <paramref name="versionFile"/> as version.txt.</summary>
    public static HttpListener StartUpdateServer(string url, string versionFile) =>
        Serve(url, request => request.Url.AbsolutePath.EndsWith("/version.txt") && File.Exists(versionFile)
            ? (200, File.ReadAllText(versionFile))
            : (404, "not found"));

    static HttpListener Serve(string url, Func<HttpListenerRequest, (int Status, string Body)> answer)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    using (var request = new StreamReader(context.Request.InputStream)) request.ReadToEnd();
                    var (status, body) = answer(context.Request);
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch { }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }
}
