// Stands in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient (GET, or POST of the form url-encoded). When the
// environment variable SCORE_SERVER_URL is set (e.g. http://127.0.0.1:5080), the scheme, host and port of every requested URL
// are replaced by it (path and query kept). Frames do not pass in real time, so each frame waits for the requests in flight
// before resuming coroutines: a coroutine that yields a WWW resumes in the next frame, with the response.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly List<Task> inFlight = new List<Task>();
        readonly Task<byte[]> task;
        Texture2D tex;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            task = Send(Redirect(url), form);
            inFlight.Add(task);
        }

        internal static void WaitInFlight()
        {
            if (inFlight.Count == 0) return;
            Task.WaitAll(inFlight.ToArray());
            inFlight.Clear();
        }

        static string Redirect(string url)
        {
            string baseUrl = Environment.GetEnvironmentVariable("SCORE_SERVER_URL");
            if (string.IsNullOrEmpty(baseUrl) || !Uri.TryCreate(url, UriKind.Absolute, out var u) || !u.Scheme.StartsWith("http")) return url;
            var b = new Uri(baseUrl);
            return new UriBuilder(u) { Scheme = b.Scheme, Host = b.Host, Port = b.Port }.Uri.AbsoluteUri;
        }

        static async Task<byte[]> Send(string url, WWWForm form)
        {
            try
            {
                using var resp = form == null ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                return await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                return Array.Empty<byte>();
            }
        }

        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;

        bool Ready()
        {
            if (isDone) return true;
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }
        public string text => Ready() ? Encoding.UTF8.GetString(task.Result) : "";
        public Texture2D texture
        {
            get
            {
                if (!Ready()) return new Texture2D(8, 8);
                if (tex is null) { tex = new Texture2D(2, 2); tex.LoadImage(task.Result); }
                return tex;
            }
        }
    }
}
