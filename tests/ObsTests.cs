/*
 * Exercises the main form's connection to an Obs server through App, which clicks handlers by
 * name, reads controls and runs code on the UI thread with App.On. The connection status is read
 * from the color of the OBSstatus label: Aqua when connected, Red after a disconnect or a refused
 * password. The tests check the lists filled from the server, the order and content of the
 * requests sent when a data set is accepted, and a text-file mode that writes without any server.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class ObsTests
    {
        /// <summary>
        /// The label's color is read through App.On so that the control is accessed on the UI
        /// thread.
        /// </summary>
        private static Color Status(App app)
        {
            return App.On(() => app.Get<ToolStripStatusLabel>("OBSstatus").BackColor);
        }

        /// <summary>
        /// Builds a form set to the server's port and password, opens page 1 and clicks connect.
        /// The status turning Aqua and the transition list being filled are awaited separately, so
        /// the status alone is not taken to mean the lists are ready.
        /// </summary>
        private static App Connected(Obs obs)
        {
            var app = new App(s => { s.OBSPort = obs.Port; s.OBSPass = Obs.Password; });
            app.Page(1);
            app.Click("btn_OBSConnect_Click");
            Assert.True(App.WaitUntil(() => Status(app) == Color.Aqua), "not connected");
            Assert.True(App.WaitUntil(() => App.On(() => app.Get<ComboBox>("SceneTransition").Items.Count) > 0), "lists not filled");
            return app;
        }

        /// <summary>
        /// After the separator entry, scenes appear in the reverse of the server's order, while
        /// transitions keep the server's order. The source column groups each scene's items under a
        /// ■ header padded with ＿, and filters appear as source&gt;filter.
        /// </summary>
        [Fact]
        public void ConnectFillsListsReconnectsAfterADropAndDisconnects()
        {
            using (var obs = new Obs())
            using (var app = Connected(obs))
            {
                App.On(() =>
                {
                    Assert.Equal(new[] { "-------------", "Break", "本番" }, app.Get<ComboBox>("SceneSelect").Items.Cast<string>());
                    Assert.Equal(new[] { "-------------", "Fade", "Cut" }, app.Get<ComboBox>("SceneTransition").Items.Cast<string>());
                    var sources = ((DataGridViewComboBoxColumn)app.Get<DataGridView>("DataSetEditor").Columns[1]).Items.Cast<string>().ToList();
                    Assert.Equal("■本番＿＿＿＿＿＿＿＿＿＿", sources[0]);
                    Assert.Contains("テロップ>Blur", sources);
                    Assert.Contains("Logo>Color", sources);
                    Assert.Equal("■Break＿＿＿＿＿＿＿＿＿＿", sources[sources.Count - 2]);
                    Assert.Equal("Name", sources[sources.Count - 1]);
                });
                obs.Forget();
                // Closing the server side drops the form's session; the form is expected to
                // reconnect on its own, which shows as a new identify line and the status
                // returning to Aqua.
                obs.CloseConnections();
                Assert.True(obs.WaitFor("client identified"), "no reconnect");
                Assert.True(App.WaitUntil(() => Status(app) == Color.Aqua));
                // The disconnect button turns the status Red at once, so it is checked without
                // waiting; the server's line comes later and is awaited.
                app.Click("btn_OBSDisConnect_Click");
                Assert.Equal(Color.Red, Status(app));
                Assert.True(obs.WaitFor("client disconnected"));
            }
        }

        /// <summary>
        /// Each row is {flag, source, tag, scene-item visibility, value}. Accepting with Cut and 本番
        /// selected must send the transition first, then the program scene, and both before the
        /// first text change.
        /// </summary>
        [Fact]
        public void AcceptSendsTransitionSceneThenEachRow()
        {
            string media = Path.Combine(Path.GetTempPath(), "telop-media");
            Directory.CreateDirectory(media);
            // An empty logo.png is created so that the relative value logo.png has a file to
            // resolve to under SelectBaseDir.
            File.WriteAllText(Path.Combine(media, "logo.png"), "");
            using (var obs = new Obs())
            using (var app = Connected(obs))
            {
                TelopAssistants.Properties.Settings.Default.SelectBaseDir = media;
                int index = app.AddDataSet("Show",
                    new object[] { true, "テロップ", "", true, "At %TIME% on %DATE%%PARAM%" },
                    new object[] { true, "Logo", "", true, "logo.png" },
                    new object[] { true, "Clip", "", true, "/videos/clip.mp4" },
                    new object[] { true, "Page", "", true, "https://example.org/page" },
                    new object[] { true, "Page", "", true, "logo.png" },
                    new object[] { true, "テロップ>Blur", "", true, "" },
                    new object[] { true, "Name", "", false, "" },
                    new object[] { true, "", "TEXT1", true, "tag" });
                App.On(() =>
                {
                    app.Get<ListBox>("DataSetList").SelectedIndex = index;
                    app.Get<ComboBox>("SceneSelect").Text = "本番";
                    app.Get<ComboBox>("SceneTransition").Text = "Cut";
                });
                obs.Forget();
                app.Click("AcceptKey_Click");
                // The Name row's disable request is awaited as the last expected line; if the wait
                // fails, the message lists every recorded line.
                Assert.True(obs.WaitFor("sceneItemId\":2,\"sceneItemEnabled\":false"), string.Join("\n", obs.Lines));
                var lines = obs.Lines.ToList();
                Func<string, int> at = text => lines.FindIndex(line => line.Contains(text));
                // InRange(x, 0, y - 1) asserts that x was found and lies before y. A transition
                // line at 3 and a scene line at 4 give InRange(3, 0, 3), which passes; a missing
                // line gives -1 and fails.
                Assert.InRange(at("request SetCurrentSceneTransition {\"transitionName\":\"Cut\"}"), 0, at("request SetCurrentProgramScene {\"sceneName\":\"本番\"}") - 1);
                Assert.InRange(at("request SetCurrentProgramScene"), 0, at("changed $.inputs.テロップ.text") - 1);
                // %TIME% and %DATE% expand to the current time and date in the short formats "t"
                // and "d", and %PARAM% expands to the empty parameter of a plain accept.
                Assert.Contains(lines, line => line.Contains("changed $.inputs.テロップ.text = \"At " + DateTime.Now.ToString("t") + " on " + DateTime.Now.ToString("d") + "\""));
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Logo.file = \"" + Path.Combine(media, "logo.png") + "\""));
                // An absolute path for a media input goes to both local_file and file, and a URL
                // goes to the page's url. A relative file name on a page sets local_file to the
                // resolved path with is_local_file true.
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Clip.local_file = \"/videos/clip.mp4\""));
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Clip.file = \"/videos/clip.mp4\""));
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Page.url = \"https://example.org/page\""));
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Page.local_file = \"" + Path.Combine(media, "logo.png") + "\""));
                Assert.Contains(lines, line => line.Contains("changed $.inputs.Page.is_local_file = true"));
                Assert.Contains(lines, line => line.Contains("changed $.filters.テロップ[0].filterEnabled = true"));
                Assert.Contains(lines, line => line.Contains("request SetSceneItemEnabled {\"sceneName\":\"本番\",\"sceneItemId\":1,\"sceneItemEnabled\":true}"));
                // The source-less row refreshed the OBS lists; the set keeps its scene and transition.
                App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = -1);
                Assert.Equal(new[] { "本番", "Cut" }, new[] { app.Get<List<string>>("Rule_DataSetScene")[index], app.Get<List<string>>("Rule_DataSetTransition")[index] });
                obs.Forget();
                // Calling SendDataset with a parameter fills %PARAM%, so the text now ends with "
                // for Guest".
                app.Call("SendDataset", index, " for Guest");
                Assert.True(obs.WaitFor("for Guest\""));
            }
        }

        /// <summary>
        /// Runs without a server. With file mode on, each row's value goes to a .txt file in
        /// OBSFileDir, named by the tag when there is one and by the source otherwise. With
        /// blankNoSend set, the row with no source is not written.
        /// </summary>
        [Fact]
        public void BlankSourcesAreSkippedAndTextsGoToFilesInFileMode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telop-textfiles");
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            using (var app = new App(s => { s.blankNoSend = true; s.UseOBSFileMode = true; s.OBSFileDir = dir; }))
            {
                app.Page(1);
                int index = app.AddDataSet("Files",
                    new object[] { true, "Caption", "caption", true, "First" },
                    new object[] { true, "Title", "", true, "Second" },
                    new object[] { true, "", "blank", true, "Skipped" });
                app.Call("SendDataset", index, "");
                Assert.Equal("First", File.ReadAllText(Path.Combine(dir, "caption.txt")));
                Assert.Equal("Second", File.ReadAllText(Path.Combine(dir, "Title.txt")));
                Assert.False(File.Exists(Path.Combine(dir, "blank.txt")));
                // Each of the two rows with a source still logs a missing source type, yet its
                // file is written anyway.
                Assert.Equal(2, app.Log().Count(line => line.StartsWith("ErrorOccupt,SendData1,Source-type not found:")));
            }
        }

        /// <summary>
        /// A refused identify must leave the status Red. WaitUntil with a 1000 ms limit returning
        /// false shows the color never changed in that time.
        /// </summary>
        [Fact]
        public void WrongPasswordLeavesTheStatusRed()
        {
            using (var obs = new Obs())
            using (var app = new App(s => { s.OBSPort = obs.Port; s.OBSPass = "wrong"; }))
            {
                app.Click("btn_OBSConnect_Click");
                Assert.True(obs.WaitFor("identify refused"));
                Assert.True(App.WaitUntil(() => Status(app) == Color.Red));
                Assert.False(App.WaitUntil(() => Status(app) != Color.Red, 1000));
            }
        }
    }
}
