using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using UnityEngine;

// Tests that reach the score server: a fresh engine, the server on a free loopback port, the WWW stand-in pointed at it.
public abstract class ServerScene : IDisposable
{
    /// <summary>
    /// Each test instance gets its own data file, so tests never share saved users.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "scoreserver-test-" + Guid.NewGuid() + ".txt");
    protected readonly ScoreServer server;

    protected ServerScene()
    {
        // The engine is reset before the server starts, so no earlier test's scene or prefs
        // remain.
        Host.Reset();
        // Port 0 gives a free port.
        server = ScoreServer.Start(0, data);
        Environment.SetEnvironmentVariable("SCORE_SERVER_URL", server.BaseUrl);
    }

    public void Dispose()
    {
        // The server stops before its data file is deleted.
        server.Stop();
        Environment.SetEnvironmentVariable("SCORE_SERVER_URL", null);
        File.Delete(data);
    }

    // a page of the server, posted as the scripts post their forms
    protected string Page(string page, params (string key, string value)[] form) =>
        new HttpClient().PostAsync(server.BaseUrl + "/cricket/crickettest/" + page,
            new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.key, f.value)))).Result.Content.ReadAsStringAsync().Result;
}
