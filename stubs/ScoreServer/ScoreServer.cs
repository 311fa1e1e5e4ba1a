// Replaces the score server's PHP pages (dataPlayers.php, InsertPlayer.php, DisplayLeaderBoard.php,
// FetchFromUserInfo.php, UpdateUserInfo.php) with an HttpListener on 127.0.0.1. A page answers under any
// path ending in its name. Data: one row a line, "table|Key:Value|Key:Value", kept in a file that is
// seeded from squads.txt (shipped beside this assembly) when it does not exist yet.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class ScoreServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string dataPath;
    readonly List<OrderedDictionary<string, string>> rows = new List<OrderedDictionary<string, string>>();

    public int Port { get; }
    public string BaseUrl => "http://127.0.0.1:" + Port;

    ScoreServer(int port, string dataPath)
    {
        Port = port;
        this.dataPath = dataPath;
    }

    /// <summary>Starts the server on 127.0.0.1:port (0: a free port) with its data in dataPath.</summary>
    public static ScoreServer Start(int port, string dataPath)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        ScoreServer server = new ScoreServer(port, dataPath);
        server.Load();
        server.listener.Prefixes.Add(server.BaseUrl + "/");
        server.listener.Start();
        Task.Run(server.Serve);
        return server;
    }

    public void Stop() => listener.Close();

    void Load()
    {
        if (!File.Exists(dataPath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dataPath)));
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ScoreServer).Assembly.Location), "squads.txt"), dataPath);
        }
        foreach (string line in File.ReadAllLines(dataPath))
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            string[] parts = line.Split('|');
            OrderedDictionary<string, string> row = new OrderedDictionary<string, string> { ["table"] = parts[0] };
            foreach (string field in parts.Skip(1))
            {
                string[] kv = field.Split(':', 2);
                row[kv[0]] = kv.Length > 1 ? kv[1] : "";
            }
            rows.Add(row);
        }
    }

    void Save() => File.WriteAllLines(dataPath, rows.Select(r => r["table"] + string.Concat(r.Skip(1).Select(f => "|" + f.Key + ":" + f.Value))));

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Handle(context));
        }
    }

    void Handle(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string page = path.Substring(path.LastIndexOf('/') + 1);
        NameValueCollection form = HttpUtility.ParseQueryString(context.Request.Url.Query);
        if (context.Request.HasEntityBody)
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
        string reply;
        lock (rows)
        {
            reply = page switch
            {
                "dataPlayers.php" => form["tablePost"] != null
                    ? Rows(Table(form["tablePost"]), "No", "Name", "Style", "Type")
                    : Rows(Table("players"), "No", "Name", "Style"),
                "InsertPlayer.php" => InsertPlayer(form["namePost"], form["stylePost"]),
                "DisplayLeaderBoard.php" => LeaderBoard(),
                "FetchFromUserInfo.php" => UserInfo(User(form["usernamePost"])),
                "UpdateUserInfo.php" => UpdateUser(form),
                _ => null
            };
        }
        context.Response.StatusCode = reply == null ? 404 : 200;
        byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "Not found");
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    IEnumerable<OrderedDictionary<string, string>> Table(string table) => rows.Where(r => r["table"] == table);

    static string Field(OrderedDictionary<string, string> row, string key) => row.TryGetValue(key, out string value) ? value : "";

    static int Number(OrderedDictionary<string, string> row, string key) => int.TryParse(Field(row, key), out int n) ? n : 0;

    // A posted value must not break the row formats.
    static string Clean(string value) => string.Concat((value ?? "").Select(c => "|;:\r\n".Contains(c) ? ' ' : c));

    static string Rows(IEnumerable<OrderedDictionary<string, string>> table, params string[] keys) =>
        string.Concat(table.Select(r => string.Join("|", keys.Select(k => k + ":" + Field(r, k))) + ";"));

    string InsertPlayer(string name, string style)
    {
        OrderedDictionary<string, string> row = new OrderedDictionary<string, string>
        {
            ["table"] = "players", ["No"] = (Table("players").Count() + 1).ToString(), ["Name"] = Clean(name), ["Style"] = Clean(style)
        };
        rows.Add(row);
        Save();
        return Rows(new[] { row }, "No", "Name", "Style");
    }

    // Users best first: most runs (TotalRuns), then first registered.
    string LeaderBoard() => string.Concat(Table("users").OrderByDescending(u => Number(u, "TotalRuns")).Select(u =>
        "username:" + Field(u, "Username") + "|run:" + Number(u, "TotalRuns") + "|wickets:" + Number(u, "Wickets") +
        "|four:" + Number(u, "TotalFour") + "|six:" + Number(u, "TotalSix") + "|matches:" + Number(u, "Matches") + ";"));

    OrderedDictionary<string, string> User(string username) => Table("users").FirstOrDefault(u => Field(u, "Username") == username);

    // The user's row: Name (full name) first, then Username and every stat posted by UpdateUserInfo.php.
    static string UserInfo(OrderedDictionary<string, string> user) =>
        user == null ? "" : string.Join("|", user.Skip(1).Select(f => f.Key + ":" + f.Value)) + ";";

    // POST usernamePost and any Key=Value fields (a user is created, full name = username, on its first update).
    string UpdateUser(NameValueCollection form)
    {
        string username = Clean(form["usernamePost"]);
        if (username.Length == 0) return "";
        OrderedDictionary<string, string> user = User(username);
        if (user == null)
        {
            user = new OrderedDictionary<string, string> { ["table"] = "users", ["Name"] = username, ["Username"] = username };
            rows.Add(user);
        }
        foreach (string key in form.AllKeys.Where(k => k != null && k != "usernamePost" && k != "table" && k != "Username"))
            user[Clean(key)] = Clean(form[key]);
        Save();
        return UserInfo(user);
    }
}
