// Stand-in for the Unity engine: WWW, reading local files and fetching only from this machine.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : YieldInstruction
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        public string url { get; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public bool isDone => done;
        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                var path = url.Substring(7).TrimStart('/');
                if (!Path.IsPathRooted(path)) path = "/" + path;
                try { bytes = File.ReadAllBytes(path); }
                catch (Exception) { error = "Couldn't open file " + path; }
                done = true;
            }
            else if (Uri.TryCreate(url, UriKind.Absolute, out var u) && (u.Scheme == "http" || u.Scheme == "https") && u.IsLoopback)
                Task.Run(async () =>
                {
                    try
                    {
                        using var r = await http.GetAsync(u);
                        bytes = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                    catch (Exception e) { error = e.Message; }
                    done = true;
                });
            else
            {
                // Any URL that is neither a file nor a loopback http(s) address fails at once
                // here, unlike Unity's WWW, which sends remote requests over the network.
                error = "Cannot resolve destination host";
                done = true;
            }
        }

    }
}
