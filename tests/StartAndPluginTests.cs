/*
 * Checks the start screen, the platform plugin and data loading. Native plugin calls appear in the
 * captured output as "android:" lines, and the tests match on those lines. Online points the cache
 * folder at a fresh temp folder and marks the network reachable, Server answers set paths on a
 * free loopback port and counts requests, and Until advances engine frames until a callback has
 * run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BrivaRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class StartAndPluginTests
    {
        [Fact]
        public void StartScreenPlaysMusicAndPlayLoadsMainScene()
        {
            // Start returns what the first frame printed, which must include the title music.
            Assert.Contains("sound: Audio/title music", Start("StartScene"));
            var loading = Find("Loading");
            var play = Get<Button>("Play");
            Assert.False(loading.activeSelf);

            // Clicking Play shows the loading panel and disables the button; once the main scene
            // loads, Room exists and the Play button is gone.
            Run("click Play");

            Assert.True(loading.activeSelf);
            Assert.False(play.enabled);
            Assert.NotNull(Find("Room"));
            Assert.Null(Find("Play"));
        }

        [Fact]
        public void OnlineThumbOpensWebViewAndItsCloseButtonClosesIt()
        {
            // using var disposes the environment at the end of the test, restoring the cache path.
            using var env = new Online();
            Start("StartScene", online: true);
            bool? closed = null;
            // closed stays null until the plugin raises webViewClosed, then holds the flag it was
            // given.
            PluginManager.Instance.webViewClosed += s => closed = s;
            // A fifth of a second of frames lets the thumbnail be placed under the Canvas with its
            // sprite.
            Run("wait 0.2");
            Assert.Equal("Canvas", ParentOf("MoreAppsThumb"));
            Assert.Equal("Sprites/MoreAppsThumb", Get<Image>("MoreAppsThumb").sprite.name);

            // Clicking the thumbnail shows the web panel and prints the load and display calls,
            // but must not raise the closed event yet.
            var opened = Run("click MoreAppsThumb");
            Assert.True(On("Canvas/WebPanel"));
            Assert.Contains("android: com.zendaro.unity.BrivaRex.loadWebView(http://www.developer.example/apps/pretendplay, 0, com.zendaro.unity.WebViewCallback)", opened);
            Assert.Contains("android: com.zendaro.unity.BrivaRex.displayWebView()", opened);
            Assert.Null(closed);

            // The close button hides the panel, prints the close call and raises webViewClosed
            // with true.
            var close = Run("click CloseButton");
            Assert.False(On("Canvas/WebPanel"));
            Assert.Contains("android: com.zendaro.unity.BrivaRex.closeWebView()", close);
            Assert.True(closed);
        }

        [Fact]
        public void PickingACharacterAndFillingAHandSendAnalytics()
        {
            Start();
            // Dropping a character on a floor point logs a Character_Selected event with its name
            // in a HashMap.
            var picked = Run("drag Officer 0,-2");
            Assert.Contains("android: java.util.HashMap.put(Name, Officer)", picked);
            Assert.Contains("android: com.zendaro.unity.BrivaRex.logEvent(Character_Selected, java.util.HashMap)", picked);

            // Filling a hand logs Placed_On_Character; the Thief's right hand is reported as
            // R_Hand.
            var placed = Run("drag Baton Thief/Body/Hands/Right");
            Assert.Contains("android: java.util.HashMap.put(Entity, R_Hand)", placed);
            Assert.Contains("android: java.util.HashMap.put(Object, Baton)", placed);
            Assert.Contains("android: com.zendaro.unity.BrivaRex.logEvent(Placed_On_Character, java.util.HashMap)", placed);
        }

        /// <summary>
        /// Name used both as the server path and as the cache file name.
        /// </summary>
        const string Xml = "PretendPlaypolicestation_Android.xml";

        [Fact]
        public void DataComesFromCacheThenServerThenStreamingAssets()
        {
            using var env = new Online();
            using var server = new Server();
            // Only the engine is reset; no scene is loaded for the data utility.
            EngineHost.Reset();
            server.Answers[Xml] = "<apps>server</apps>";

            // First fetch: there is no cache file, so the server answers and the body is also
            // written to the cache folder.
            Assert.Equal("<apps>server</apps>", Fetch(server.Url, Xml).text);
            Assert.Equal("<apps>server</apps>", File.ReadAllText(Path.Combine(env.Dir, Xml)));

            // Second fetch: the cache file now wins and the server is not asked, so Hits stays 1.
            File.WriteAllText(Path.Combine(env.Dir, Xml), "<apps>cache</apps>");
            Assert.Equal("<apps>cache</apps>", Fetch(server.Url, Xml).text);
            Assert.Equal(1, server.Hits);

            // Third fetch: no cache and a 404 from the server, so the bundled asset copy is
            // returned; Hits becomes 2.
            File.Delete(Path.Combine(env.Dir, Xml));
            server.Answers.Clear();
            Assert.Contains("http://www.developer.example/apps/pretendplay", Fetch(server.Url, Xml).text);
            Assert.Equal(2, server.Hits);

            // SendGetRequest hands its callback the finished WWW for the given URL.
            server.Answers["ping"] = "pong";
            WWW got = null;
            Utilities.SendGetRequest(server.Url + "/ping", w => got = w);
            Until(() => got != null);
            Assert.Equal("pong", got.text);
        }

        [Fact]
        public void Utilities_HandsNullWhenNoSourceHasTheData()
        {
            using var env = new Online();
            using var server = new Server();
            EngineHost.Reset();
            bool called = false;
            WWW got = null;
            // With the file in no source, the callback is still called, with null, after one
            // server request.
            Utilities.GetDataFromCacheOrInternetOrAssets(server.Url, "missing.txt", w => { called = true; got = w; });
            Until(() => called);
            Assert.Null(got);
            Assert.Equal(1, server.Hits);
        }

        static WWW Fetch(string server, string path)
        {
            WWW got = null;
            // Capture keeps whatever the call prints out of the test output.
            Capture(() => Utilities.GetDataFromCacheOrInternetOrAssets(server, path, w => got = w));
            Until(() => got != null);
            return got;
        }

        static void Until(Func<bool> done)
        {
            // Up to 1000 frames with 5 ms sleeps, about five seconds plus frame time, before
            // failing.
            for (int i = 0; i < 1000 && !done(); i++)
            {
                Capture(EngineHost.Frame);
                Thread.Sleep(5);
            }
            Assert.True(done(), "the coroutine didn't finish");
        }

        /// <summary>A fresh cache folder and a reachable network, both put back afterwards.</summary>
        sealed class Online : IDisposable
        {
            /// <summary>
            /// Field initializers run before the constructor body, so the previous cache path is
            /// saved before it is replaced.
            /// </summary>
            readonly string old = Application.persistentDataPath;
            public readonly string Dir = Directory.CreateTempSubdirectory("ps-tests-").FullName;

            public Online()
            {
                Application.persistentDataPath = Dir;
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }

            public void Dispose()
            {
                Application.persistentDataPath = old;
                // Reachability goes back to NotReachable, the value Start sets when offline,
                // rather than to a saved value.
                Application.internetReachability = NetworkReachability.NotReachable;
                // Deletes the temp folder with everything written into it.
                Directory.Delete(Dir, true);
            }
        }

        /// <summary>An HTTP server on 127.0.0.1 answering its paths, 404 for the rest.</summary>
        sealed class Server : IDisposable
        {
            readonly HttpListener http = new HttpListener();
            public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
            public readonly string Url;
            public int Hits;

            public Server()
            {
                // Binding a TcpListener to port 0 lets the system pick a free port, which is read
                // and then released for the HttpListener.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port;
                // HttpListener prefixes must end with a slash.
                http.Prefixes.Add(Url + "/");
                http.Start();
                // A background thread does not keep the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                // Closing the listener in Dispose makes the blocked GetContext throw, and the
                // empty catch ends the loop.
                try
                {
                    while (true)
                    {
                        var ctx = http.GetContext();
                        // Interlocked, because the test thread reads Hits while this thread
                        // counts.
                        Interlocked.Increment(ref Hits);
                        lock (Answers)
                        {
                            // The leading slash is trimmed so keys are plain names such as the Xml
                            // file or ping; any other path gets a 404 with an empty body.
                            if (Answers.TryGetValue(ctx.Request.Url.AbsolutePath.TrimStart('/'), out var body))
                            {
                                var b = Encoding.UTF8.GetBytes(body);
                                ctx.Response.OutputStream.Write(b, 0, b.Length);
                            }
                            else ctx.Response.StatusCode = 404;
                        }
                        // Closing the response sends it to the client.
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            }

            public void Dispose() => http.Close();
        }
    }
}
