// Stand-in for the game's highscore server: serves the table over HTTP on a loopback address of
// this machine, on a free port, and keeps the scores in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;

public class HighscoreServer : IDisposable
{
    public class Entry
    {
        public int? id { get; set; }
        public string nick { get; set; }
        public int score { get; set; }
        public string duid { get; set; }
    }

    readonly HttpListener listener = new HttpListener();
    readonly List<Entry> entries = new List<Entry>();
    readonly string key;

    public string Url { get; private set; }

    /// <summary>
    /// Requests that do not carry this key are refused.
    /// </summary>
    public HighscoreServer(string key)
    {
        this.key = key;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            Answer(context.Request, context.Response);
        }
    }

    /// <summary>
    /// POST takes an entry: one per device, so a new score from the same device replaces its
    /// entry, and a new entry gets an id. GET answers the table, best score first.
    /// </summary>
    void Answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        if (request.QueryString["key"] != key)
        {
            response.StatusCode = 403;
        }
        else if (request.HttpMethod == "POST")
        {
            Entry item = JsonSerializer.Deserialize<Entry>(request.InputStream);
            Entry stored = entries.Find(entry => entry.duid == item.duid);
            if (stored == null)
            {
                item.id = entries.Count + 1;
                entries.Add(item);
            }
            else
            {
                stored.nick = item.nick;
                stored.score = item.score;
            }
        }
        else
        {
            response.ContentType = "application/json";
            JsonSerializer.Serialize(response.OutputStream, entries.OrderByDescending(entry => entry.score).ToList());
        }
        response.Close();
    }

    public void Dispose()
    {
        listener.Close();
    }
}
