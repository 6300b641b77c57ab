/*
 * Drives OBSWebSokcet against a local Obs server, with each test building its own Obs. Each
 * request is checked through the client's return values, its on* callbacks and the lines the
 * server records in obs.Lines. Most tests open the session with the Connect helper, which returns
 * only after the client has raised onConnected. Results that arrive through callbacks are polled
 * with App.WaitUntil or waited on with events, while direct getter results are compared at once.
 * The getter tests rely on the scenes, inputs, filters and transitions the server starts with.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using OBSWSNeo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// OBSWebSokcet against the OBS stand-in and its shipped state.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Connect().Wait() alone is not taken as proof of identification: the helper also waits up
        /// to 5000 ms for onConnected, so callers get a client that has finished the handshake. The
        /// password defaults to Obs.Password; with a wrong one onConnected never fires and the
        /// assert fails with "not identified".
        /// </summary>
        private static OBSWebSokcet Connect(Obs obs, string password = Obs.Password)
        {
            var client = new OBSWebSokcet { Address = obs.Address, Password = password };
            var identified = new ManualResetEventSlim();
            client.onConnected = () => identified.Set();
            client.Connect().Wait();
            Assert.True(identified.Wait(5000), "not identified");
            return client;
        }

        /// <summary>
        /// Covers both ways a session ends. A client-side Disconnect is seen by onDisconnected and
        /// by the server's "client disconnected" line. A close from the server side must also raise
        /// onDisconnected and leave isConnected false.
        /// </summary>
        [Fact]
        public void ConnectIdentifyDisconnectAndServerClose()
        {
            using (var obs = new Obs())
            {
                var client = Connect(obs);
                var disconnected = new ManualResetEventSlim();
                client.onDisconnected = () => disconnected.Set();
                client.Disconnect();
                Assert.True(disconnected.Wait(5000));
                Assert.True(obs.WaitFor("client disconnected"));
                client.Dispose();

                client = Connect(obs);
                // The event is still set from the first half, so it is reset before the
                // server-side close is awaited; without the reset the Wait would pass at once.
                disconnected.Reset();
                client.onDisconnected = () => disconnected.Set();
                obs.CloseConnections();
                Assert.True(disconnected.Wait(5000));
                Assert.False(client.isConnected);
                client.Dispose();
            }
        }

        /// <summary>
        /// The private field receiveThread is read by reflection, so renaming it makes GetField
        /// return null and the test throw. Leaving the first using block disposes that server and
        /// drops the connection. The same client is then pointed at a second server, and once it
        /// identifies there, the thread from the first session must stop.
        /// </summary>
        [Fact]
        public void AReconnectAfterADropStopsTheOldReceiveThread()
        {
            OBSWebSokcet client;
            Thread first;
            using (var obs = new Obs())
            {
                client = Connect(obs);
                first = (Thread)typeof(OBSWebSokcet).GetField("receiveThread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(client);
            }
            using (var obs = new Obs())
            {
                var identified = new ManualResetEventSlim();
                client.onConnected = () => identified.Set();
                client.Address = obs.Address;
                client.Connect().Wait();
                Assert.True(identified.Wait(5000));
                Assert.True(App.WaitUntil(() => !first.IsAlive));
                client.Dispose();
            }
        }

        /// <summary>
        /// GetSceneList and GetSceneItemList return their results and also raise onGetSceneList and
        /// onGetSourceList. reported == scenes compares references, so the callback must get the
        /// very list instance the getter returned. The item callback gets the scene name and the
        /// item count, here 本番 with 5 items.
        /// </summary>
        [Fact]
        public void ScenesListSwitchAndReportStudioMode()
        {
            using (var obs = new Obs())
            using (var client = Connect(obs))
            {
                List<string> reported = null;
                string reportedScene = null;
                client.onGetSceneList = list => reported = list;
                client.onGetSourceList = (scene, items) => reportedScene = scene + ":" + items.Count;
                var scenes = client.GetSceneList();
                Assert.Equal(new[] { "本番", "Break" }, scenes);
                Assert.True(App.WaitUntil(() => reported == scenes));
                Assert.Equal(new[] { "テロップ:text_gdiplus_v2", "Name:text_ft2_source_v2", "Logo:image_source", "Clip:ffmpeg_source", "Page:browser_source" },
                    client.GetSceneItemList("本番").Select(item => item.SourceName + ":" + item.SourceType));
                Assert.True(App.WaitUntil(() => reportedScene == "本番:5"));
                Assert.Equal("本番", client.GetCurrentProgramScene());
                // SetCurrentScene and SetCurrentProgramScene are both expected to change the
                // program scene, and each change is checked by reading it back.
                client.SetCurrentScene("Break");
                Assert.Equal("Break", client.GetCurrentProgramScene());
                client.SetCurrentProgramScene("本番");
                Assert.Equal("本番", client.GetCurrentProgramScene());
                // The two preview setters are checked through the server's lines: each must
                // produce exactly one currentPreviewSceneName change, so the count is 2.
                client.SetPreviewScene("本番");
                client.SetCurrentPreviewScene("Break");
                Assert.True(client.GetStudioModeEnabled());
                Assert.Equal(2, obs.Lines.Count(line => line.StartsWith("  changed $.currentPreviewSceneName")));
            }
        }

        /// <summary>
        /// SendTextData writes the "text" setting, while SendSetting and SetInputSettings write the
        /// keys given. Page still reports width 800 after only url was sent, so the settings are
        /// merged into the input's existing ones rather than replacing them.
        /// </summary>
        [Fact]
        public void InputsTakeTextSettingsAndMediaCursor()
        {
            using (var obs = new Obs())
            using (var client = Connect(obs))
            {
                client.SendTextData("テロップ", "こんにちは");
                Assert.Equal("こんにちは", (string)client.GetInputSettings("テロップ")["text"]);
                client.SendSetting("Logo", new JObject { ["file"] = "/media/logo.png" });
                Assert.Equal("/media/logo.png", (string)client.GetInputSettings("Logo")["file"]);
                client.SetInputSettings("Page", new JObject { ["url"] = "https://example.org/" });
                var page = client.GetInputSettings("Page");
                Assert.Equal(new object[] { "https://example.org/", 800 }, new object[] { (string)page["url"], (int)page["width"] });
                client.SetMediaInputCursor("Clip", 1500);
                Assert.True(obs.WaitFor("changed $.mediaCursor.Clip = 1500"));
            }
        }

        /// <summary>
        /// The transition list keeps the server's order, Fade then Cut, and Fade is current at the
        /// start. Switching scene after choosing Cut must raise onSceneTransitionEnded with Cut,
        /// the transition actually used.
        /// </summary>
        [Fact]
        public void TransitionsListSetAndEnd()
        {
            using (var obs = new Obs())
            using (var client = Connect(obs))
            {
                string ended = null;
                client.onSceneTransitionEnded = name => ended = name;
                Assert.Equal(new[] { "Fade", "Cut" }, client.GetSceneTransitionList());
                Assert.Equal("Fade", client.GetCurrentSceneTransition());
                client.SetCurrentSceneTransition("Cut");
                Assert.Equal("Cut", client.GetCurrentSceneTransition());
                client.SetCurrentScene("Break");
                Assert.True(App.WaitUntil(() => ended == "Cut"));
            }
        }

        [Fact]
        public void FiltersAndSceneItemsAreFoundAndSwitched()
        {
            using (var obs = new Obs())
            using (var client = Connect(obs))
            {
                Assert.Equal(new[] { "Blur" }, client.GetSourceFilterList("テロップ"));
                Assert.Empty(client.GetSourceFilterList("Clip"));
                client.SetSourceFilterEnabled("テロップ", "Blur", true);
                // Logo is the third item of 本番, so its id 3 appears as sceneItems[2] in the
                // server's change line: item ids here count from 1, while the path counts from 0.
                Assert.Equal(3, client.GetSceneItemId("本番", "Logo"));
                client.SetSceneItemEnabled("本番", 3, false);
                Assert.True(obs.WaitFor("changed $.scenes[0].sceneItems[2].sceneItemEnabled = false"));
                // The filter change is checked with Contains only after the later item change has
                // been awaited, so this relies on the server applying requests in the order they
                // were sent.
                Assert.Contains(obs.Lines, line => line == "  changed $.filters.テロップ[0].filterEnabled = true");
            }
        }

        [Fact]
        public void OutputsReplayBufferStreamCaptionAndRecordDirectory()
        {
            using (var obs = new Obs())
            using (var client = Connect(obs))
            {
                var states = new List<string>();
                string directory = null;
                // The streaming callback adds under a lock on the list because it can run while
                // the test thread is polling states.Count.
                client.onStreamingStateChanged = state => { lock (states) states.Add(state); };
                client.onGetRecordDirectory = (id, dir) => directory = dir;
                // The replay buffer starts stopped, and its status is read back after each start
                // and stop. The save is confirmed only by the server's replayBufferSaved line.
                Assert.False(client.GetReplayBufferStatus());
                client.StartReplayBuffer();
                Assert.True(client.GetReplayBufferStatus());
                client.SaveReplayBuffer();
                client.StopReplayBuffer();
                Assert.False(client.GetReplayBufferStatus());
                client.StartStream();
                client.SendCaptionData("Caption");
                client.StopStream();
                // StartStream and StopStream each raise onStreamingStateChanged once, so both
                // states are awaited before their order is compared.
                Assert.True(App.WaitUntil(() => states.Count == 2));
                Assert.Equal(new[] { "OBS_WEBSOCKET_OUTPUT_STARTED", "OBS_WEBSOCKET_OUTPUT_STOPPED" }, states);
                // GetRecordDirectory returns the path directly and also passes it to
                // onGetRecordDirectory, which is polled separately.
                Assert.Equal("/tmp/obs-recordings", client.GetRecordDirectory());
                Assert.True(App.WaitUntil(() => directory == "/tmp/obs-recordings"));
                Assert.Contains(obs.Lines, line => line == "  changed $.replayBufferSaved = 1");
                Assert.Contains(obs.Lines, line => line == "  changed $.streamCaption = \"Caption\"");
            }
        }

        /// <summary>
        /// A client that was never connected returns false from SendRequest. A connected one
        /// returns true once the request is out, even though the server then refuses it, as the
        /// awaited refusal line shows.
        /// </summary>
        [Fact]
        public void RawRequestsGoOutWhileConnectedOnly()
        {
            using (var obs = new Obs())
            {
                var idle = new OBSWebSokcet { Address = obs.Address };
                Assert.False(idle.SendRequest("GetVersion"));
                using (var client = Connect(obs))
                {
                    Assert.True(client.SendRequest("GetVersion", new JObject { ["probe"] = 1 }));
                    Assert.True(obs.WaitFor("request GetVersion {\"probe\":1}"));
                    Assert.True(obs.WaitFor("refused 204"));
                }
            }
        }

        /// <summary>
        /// With a wrong password the Connect task still completes, so the outcome shows only in the
        /// callbacks: onDisconnected fires within 5000 ms and onConnected is never raised.
        /// </summary>
        [Fact]
        public void AWrongPasswordDisconnectsWithoutConnecting()
        {
            using (var obs = new Obs())
            using (var client = new OBSWebSokcet { Address = obs.Address, Password = "wrong" })
            {
                bool connected = false;
                var disconnected = new ManualResetEventSlim();
                client.onConnected = () => connected = true;
                client.onDisconnected = () => disconnected.Set();
                client.Connect().Wait();
                Assert.True(disconnected.Wait(5000));
                Assert.False(connected);
            }
        }

        /// <summary>
        /// Getters with no usable answer fall back to cached or empty values without waiting out a
        /// reply. While connected, an unknown scene returns the very list from the previous
        /// GetSceneItemList call and an unknown source gives id 0, all within 3000 ms.
        /// </summary>
        [Fact]
        public void GettersAnswerAtOnceFromTheirCacheWhenNotConnectedOrRefused()
        {
            using (var obs = new Obs())
            {
                var client = Connect(obs);
                var scenes = client.GetSceneList();
                var items = client.GetSceneItemList("Break");
                var watch = Stopwatch.StartNew();
                Assert.Same(items, client.GetSceneItemList("No scene"));
                Assert.Equal(0, client.GetSceneItemId("本番", "No source"));
                // Both inputs yield an empty text here: the shipped テロップ text, and the result for
                // an input that does not exist.
                Assert.Equal("", (string)client.GetInputSettings("テロップ")["text"]);
                Assert.Equal("", (string)client.GetInputSettings("No input")["text"]);
                Assert.InRange(watch.ElapsedMilliseconds, 0, 3000);

                // After Disconnect, GetSceneList returns the cached instance and GetSceneItemId
                // gives 0 even for Logo, which exists on the server, both within 1000 ms.
                client.Disconnect();
                Assert.True(App.WaitUntil(() => !client.isConnected));
                watch.Restart();
                Assert.Same(scenes, client.GetSceneList());
                Assert.Equal(0, client.GetSceneItemId("本番", "Logo"));
                Assert.InRange(watch.ElapsedMilliseconds, 0, 1000);
                client.Dispose();
            }
        }
    }
}
