/*
 * Exercises the form's HTTP interface with real requests to 127.0.0.1. Serving starts an App on a
 * given port with three one-row data sets A, B and C, whose sources are SrcA, SrcB and SrcC, and
 * then turns the interface on. Get returns status, content type and body, and LastSent reads the
 * log line the form writes when it sends a set. The tests check moving the selection, reading and
 * editing sets, sending, running sequences, error codes, a port already in use, and plugin files.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using TelopAssistants;
using Xunit;

namespace Tests
{
    public class HttpTests
    {
        /// <summary>
        /// Error statuses raise a WebException that still carries the response; taking that
        /// response lets tests read 400 and 500 answers like any other, while errors without a
        /// response still propagate.
        /// </summary>
        private static (int Status, string Type, string Body) Get(int port, string path)
        {
            var request = WebRequest.CreateHttp("http://127.0.0.1:" + port + path);
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return ((int)response.StatusCode, response.ContentType, reader.ReadToEnd());
            }
        }

        private static App Serving(int port, Action<TelopAssistants.Properties.Settings> settings = null)
        {
            // The caller's settings run after the port is set, so they can add to it.
            var app = new App(s => { s.HttpInterfacePort = port; settings?.Invoke(s); });
            app.Page(1);
            foreach (string name in new[] { "A", "B", "C" })
            {
                app.AddDataSet(name, new object[] { true, "Src" + name, "", true, name });
            }
            // Checking the box is what starts the server on the configured port.
            App.On(() => app.Get<CheckBox>("HttpInterface").Checked = true);
            return app;
        }

        /// <summary>
        /// Null means no set has been sent since the form started.
        /// </summary>
        private static string LastSent(App app) => app.Log().LastOrDefault(line => line.StartsWith("Request-Dataset,"));

        [Fact]
        public void HomePageAndMovingTheSelectionWithAndWithoutSending()
        {
            int port = App.FreePort();
            using (var app = Serving(port))
            {
                // An aqua status marks a server that started.
                Assert.Equal(Color.Aqua, App.On(() => app.Get<ToolStripStatusLabel>("HTTPstatus").BackColor));
                var home = Get(port, "/");
                Assert.Equal("text/html; charset=utf-8", home.Type);
                Assert.Contains("action=\"/run_sequence\"", home.Body);

                // Positions are 1-based and start at 1: one move forward gives 2 of 3, and send=no
                // moves without logging a send.
                Assert.Equal("{\"Length\":3,\"Position\":2}", Get(port, "/move_dataset_forward?send=no").Body);
                Assert.Null(LastSent(app));
                // Moving to 3 with sending on sends set C, so its source SrcC is logged.
                Assert.Equal("{\"Length\":3,\"Position\":3}", Get(port, "/move_dataset_forward").Body);
                Assert.Equal("Request-Dataset,SrcC", LastSent(app));
                Assert.Equal("{\"Length\":3,\"Position\":2}", Get(port, "/move_dataset_reverse?send=no").Body);
                Assert.Equal("Request-Dataset,SrcC", LastSent(app));
                Assert.Equal("{\"Length\":3,\"Position\":1}", Get(port, "/move_dataset_reverse").Body);
                Assert.Equal("Request-Dataset,SrcA", LastSent(app));
            }
        }

        [Fact]
        public void APortInUseTurnsTheStatusRed()
        {
            // Holding a free port with a listener makes the form's server fail to bind it.
            var taken = new TcpListener(IPAddress.Loopback, App.FreePort());
            taken.Start();
            try
            {
                using (var app = Serving(((IPEndPoint)taken.LocalEndpoint).Port))
                {
                    Assert.Equal(Color.Red, App.On(() => app.Get<ToolStripStatusLabel>("HTTPstatus").BackColor));
                    // The failure is logged with the ErrorOccupt,Http2 prefix.
                    Assert.Contains(app.Log(), line => line.StartsWith("ErrorOccupt,Http2,"));
                }
            }
            finally
            {
                taken.Stop();
            }
        }

        [Fact]
        public void CommandsReadEditSendRunAndCheck()
        {
            int port = App.FreePort();
            string files = Path.Combine(Path.GetTempPath(), "telop-direct");
            Directory.CreateDirectory(files);
            // File mode with OBSFileDir makes sends also write the text to files in that folder,
            // which the checks below read.
            using (var app = Serving(port, s => { s.UseOBSFileMode = true; s.OBSFileDir = files; }))
            {
                app.Page(2);
                app.AddSequence("Seq", false, new object[] { true, 0, "00:00:01", "B", "" });
                var frames = app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame");
                app.Get<Dictionary<string, string>>("OBS_sourceList")["Caption"] = "text_gdiplus_v2";

                var set = Get(port, "/get_dataset?position=2").Body;
                Assert.Contains("\"Name\":\"B\"", set);
                // The rows arrive as JSON strings inside the JSON answer, hence the escaped
                // quotes.
                Assert.Contains("\\\"sourceName\\\":\\\"SrcB\\\"", set);
                Assert.Contains("\"DatasetLength\":3", set);

                // Position 2 is set B at index 1 and id 1 is its first row; the row, name, scene
                // and transition are replaced and, with send=yes, the text is written to x.txt
                // after fileName x.
                Get(port, "/set_dataset?position=2&id=1&enable=on&sourceName=SrcX&fileName=x&visible=true&text=Edited&Scene=Main&Transition=Cut&Name=Bee&send=yes");
                var row = app.Get<List<List<ControlMain.DataSet>>>("Rule_DataSet")[1][0];
                Assert.Equal(new object[] { true, "SrcX", "x", true, "Edited" }, new object[] { row.enable, row.sourceName, row.fileName, row.visible, row.text });
                Assert.Equal(new[] { "Bee", "Main", "Cut" }, new[] { "Rule_DataSetName", "Rule_DataSetScene", "Rule_DataSetTransition" }.Select(list => app.Get<List<string>>(list)[1]));
                Assert.Equal("Edited", File.ReadAllText(Path.Combine(files, "x.txt")));

                Get(port, "/send?position=1");
                Assert.Equal("Request-Dataset,SrcA", LastSent(app));
                Get(port, "/send?name=C");
                Assert.Equal("Request-Dataset,SrcC", LastSent(app));
                App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = 1);
                // Without a position or name the selected set is sent; index 1 now has the source
                // SrcX.
                Get(port, "/send");
                Assert.Equal("Request-Dataset,SrcX", LastSent(app));

                Get(port, "/run_sequence?name=Seq");
                Assert.True(frames[0].isRunning);
                // A single one-second step without loop lets the sequence end within the wait.
                Assert.True(App.WaitUntil(() => !frames[0].isRunning));
                Get(port, "/run_sequence?position=1");
                Assert.True(frames[0].isRunning);

                // check_id answers the 0-based index, so C at position 3 is id 2.
                Assert.Equal("{\"id\":2,\"name\":\"C\"}", Get(port, "/check_id?name=C").Body);
                Assert.Equal("[\"{\\\"sourceName\\\":\\\"Caption\\\",\\\"sourceType\\\":\\\"text_gdiplus_v2\\\"}\"]", Get(port, "/check_source").Body);
                Assert.Equal("{\"Version\":\"TelopAssistants Ver.1.0.0\"}", Get(port, "/check_version").Body);

                // With fileName empty the file is named after the source, giving Lower.txt.
                Get(port, "/set_direct?enable=on&sourceName=Lower&fileName=&visible=on&text=Direct");
                Assert.Equal("Direct", File.ReadAllText(Path.Combine(files, "Lower.txt")));
                // A sceneName that names a data set also sends that set, here A.
                Get(port, "/set_direct?sceneName=A&enable=on&sourceName=Lower&fileName=&visible=on&text=Again");
                Assert.Equal("Request-Dataset,SrcA", LastSent(app));
                Assert.Equal("Again", File.ReadAllText(Path.Combine(files, "Lower.txt")));
            }
        }

        [Fact]
        public void WrongPositionsAnswer400AndMissingFlagsAnswer500()
        {
            int port = App.FreePort();
            using (Serving(port))
            {
                foreach (string path in new[] { "/get_dataset?position=4", "/set_dataset?position=0&id=1", "/send?position=9", "/run_sequence?position=1" })
                {
                    // Position 4 is past the three sets, 0 is before the first, 9 is past them for
                    // send, and there is no sequence for run_sequence position 1; each answers 400
                    // with an empty JSON array. Each path is requested twice, once for the status
                    // and once for the body.
                    Assert.Equal((400, "[]"), (Get(port, path).Status, Get(port, path).Body));
                }
                // Giving visible while leaving out enable and text is expected to answer 500.
                Assert.Equal(500, Get(port, "/set_dataset?position=1&id=1&visible=on").Status);
                Assert.Equal(500, Get(port, "/set_direct?sourceName=A&visible=on").Status);
            }
        }

        [Fact]
        public void PluginFilesAreServedWithTheirTypeAndListed()
        {
            int port = App.FreePort();
            // Files in Plugin under the config root are served from the site root, and files in
            // Plugin beside the executable are reached with a leading @.
            string plugin = Path.Combine(App.ConfigRoot, "Plugin");
            string beside = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Plugin");
            Directory.CreateDirectory(plugin);
            Directory.CreateDirectory(beside);
            File.WriteAllText(Path.Combine(plugin, "panel.html"), "<p>panel</p>");
            File.WriteAllText(Path.Combine(plugin, "panel.css"), "p { color: red }");
            File.WriteAllText(Path.Combine(beside, "tool.html"), "<p>tool</p>");
            File.WriteAllText(Path.Combine(App.ConfigRoot, "secret.txt"), "secret");
            try
            {
                using (var app = Serving(port))
                {
                    Assert.Equal((200, "text/html", "<p>panel</p>"), Get(port, "/panel.html"));
                    Assert.Equal((200, "text/css", "p { color: red }"), Get(port, "/panel.css"));
                    Assert.Equal((200, "text/html", "<p>tool</p>"), Get(port, "/@tool.html"));
                    // An encoded ../ pointing at a file one level above the plugin folder gets an
                    // empty body.
                    Assert.Equal("", Get(port, "/..%2Fsecret.txt").Body);
                    // Only HTML files are listed, and those beside the executable are prefixed
                    // with a backslash.
                    Assert.Equal(new[] { "panel.html", "\\tool.html" }, App.On(() => app.Get<ListBox>("PluginApp").Items.Cast<string>().ToArray()));
                    File.WriteAllText(Path.Combine(plugin, "index.html"), "<p>index</p>");
                    // An index.html added while serving replaces the home page, so plugin files
                    // are read for each request.
                    Assert.Equal("<p>index</p>", Get(port, "/").Body);
                }
            }
            finally
            {
                // Removing the folders and the extra file keeps later tests from seeing them.
                Directory.Delete(plugin, true);
                Directory.Delete(beside, true);
                File.Delete(Path.Combine(App.ConfigRoot, "secret.txt"));
            }
        }
    }
}
