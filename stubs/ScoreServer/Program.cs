// Replaces the score server's PHP pages: runs ScoreServer from the command line.
// Port: first argument, else env SCORE_SERVER_PORT, else 5080. Data file: env SCORE_SERVER_DATA, else <temp>/scoreserver/data.txt.
using System;
using System.IO;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("SCORE_SERVER_PORT") ?? "5080";
        string data = Environment.GetEnvironmentVariable("SCORE_SERVER_DATA") ?? Path.Combine(Path.GetTempPath(), "scoreserver", "data.txt");
        ScoreServer server = ScoreServer.Start(int.Parse(port), data);
        Console.WriteLine("Score server on " + server.BaseUrl + ", data in " + data + " (Ctrl+C stops it)");
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        stop.WaitOne();
        server.Stop();
    }
}
