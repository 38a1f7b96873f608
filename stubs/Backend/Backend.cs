// Stand-in for the game's backend servers: one HTTP server on 127.0.0.1 (port BACKEND_PORT, 8642 by
// default) that the host starts. Each service adds its routes in Start; a route takes the request's
// path, query and body and answers with a status and a body. A route "NAME/" also answers the paths
// under NAME/ that have no route of their own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class Backend
{
    public delegate (int status, string body) Handler(HttpListenerRequest request, string body);

    static readonly Dictionary<string, Handler> routes = new Dictionary<string, Handler>();
    static HttpListener listener;

    public static int port
    {
        get { return int.TryParse(Environment.GetEnvironmentVariable("BACKEND_PORT"), out int p) ? p : 8642; }
    }

    /// <summary>The server's address, ending in a slash.</summary>
    public static string url { get { return "http://127.0.0.1:" + port + "/"; } }

    /// <summary>The folder where the server keeps what it stores (BACKEND_DATA, or "backend" in the working folder).</summary>
    public static string dataFolder
    {
        get { return Environment.GetEnvironmentVariable("BACKEND_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "backend"); }
    }

    public static void Route(string path, Handler handler)
    {
        lock (routes) routes[path.TrimStart('/')] = handler;
    }

    /// <summary>Starts the server once; a port already taken by another copy is left to that copy.</summary>
    public static void Start()
    {
        if (listener != null) return;
        // What ships with the game names the port as %BACKEND_PORT%.
        Environment.SetEnvironmentVariable("BACKEND_PORT", port.ToString());
        Settings.Register();
        CrashReports.Register();
        OutfitBundles.Register();
        DallenexServer.Register();
        DravaRelServer.Register();
        listener = new HttpListener();
        listener.Prefixes.Add(url);
        try { listener.Start(); }
        catch (HttpListenerException e) { Console.WriteLine("[Backend] not started on " + url + ": " + e.Message); return; }
        new Thread(Serve) { IsBackground = true, Name = "Backend" }.Start();
    }

    static void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(context));
        }
    }

    static void Answer(HttpListenerContext context)
    {
        (int status, string body) answer;
        try
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Handler handler;
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            lock (routes) if (!routes.TryGetValue(path, out handler)) routes.TryGetValue(path.Substring(0, path.IndexOf('/') + 1), out handler);
            answer = handler == null ? (404, "not found") : handler(context.Request, body);
        }
        catch (Exception e)
        {
            answer = (500, e.Message);
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer.body ?? string.Empty);
        context.Response.StatusCode = answer.status;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
