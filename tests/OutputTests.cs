/*
 * Covers the form's outputs other than the Obs connection: Main.lua written from a template for
 * each accepted data set, OSC control over UDP in both directions, the key page and hotkeys, and
 * the request and error log with its system.log file. It also covers InputDialog's value parsing.
 * Each test builds its own App with the settings it needs. InputDialog is driven directly through
 * App.Modal and App.Open, which show the dialog modally and let the test act on it while it is
 * open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Rug.Osc;
using TelopAssistants;
using Xunit;

namespace Tests
{
    public class OutputTests
    {
        [Fact]
        public void EachSentSetWritesMainLuaFromTheTemplateWhileTheOptionIsOn()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telop-lua");
            Directory.CreateDirectory(dir);
            string lua = Path.Combine(dir, "Main.lua");
            // File.Delete does nothing when the file is missing, and removing an earlier output
            // keeps it from making the test pass.
            File.Delete(lua);
            using (var app = new App(s => { s.UseVciLuaScript = true; s.VciLuaScriptDir = dir; }))
            {
                // LuaDocRoot_Path points at the lua folder beside the test binaries, where the
                // template is read from. InsertTag_Click fills the empty set with tag rows.
                app.Set("LuaDocRoot_Path", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lua"));
                app.Page(1);
                int index = app.AddDataSet("Board");
                App.On(() =>
                {
                    app.Get<ListBox>("DataSetList").SelectedIndex = index;
                    app.Click("InsertTag_Click");
                    var rows = app.Get<DataGridView>("DataSetEditor").Rows;
                    rows[0].Cells[0].Value = true;
                    rows[0].Cells[4].Value = "Line 1\r\nLine 2";
                    rows[5].Cells[0].Value = true;
                    rows[5].Cells[3].Value = false;
                    rows[5].Cells[4].Value = "Hidden";
                });
                app.Click("AcceptKey_Click");
                string[] written = File.ReadAllLines(lua);
                // The CR LF typed into row 0 must appear escaped as \r\n inside the Lua string
                // literal. TEXT2, whose row was left untouched, keeps its %%TEXT2%% placeholder.
                Assert.Contains("    TEXT1 = \"Line 1\\r\\nLine 2\",", written);
                Assert.Contains("    NAME1 = \"\",", written);
                Assert.Contains("    TEXT2 = \"%%TEXT2%%\",", written);

                // With the option unchecked on the form, accepting must not write Main.lua again.
                File.Delete(lua);
                App.On(() => app.Get<CheckBox>("UseVciLuaScript").Checked = false);
                app.Click("AcceptKey_Click");
                Assert.False(File.Exists(lua));
            }
        }

        /// <summary>
        /// Encodes one OSC message with Rug.Osc and sends it as a single UDP datagram to the given
        /// loopback port, using a new UdpClient for each message.
        /// </summary>
        private static void Osc(int port, string address, params object[] args)
        {
            using (var client = new UdpClient())
            {
                byte[] data = new OscMessage(address, args).ToByteArray();
                client.Send(data, data.Length, "127.0.0.1", port);
            }
        }

        /// <summary>
        /// The form listens on VMCPort and sends to VMCSendPort, where peer is bound to read what
        /// the form emits; both ports come from App.FreePort. Sets A and B have one row each, and
        /// sequences X, Y and Z each have one frame that uses set A.
        /// </summary>
        [Fact]
        public void OscMessagesMoveShowAndRunAndSentRowsGoOutAsOsc()
        {
            int listen = App.FreePort(), send = App.FreePort();
            using (var peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, send)))
            using (var app = new App(s => { s.VMCPort = listen; s.VMCSendPort = send; }))
            {
                app.Page(1);
                app.AddDataSet("A", new object[] { true, "SrcA", "", true, "Text A" });
                app.AddDataSet("B", new object[] { true, "SrcB", "", true, "Text B" });
                app.Page(2);
                foreach (string name in new[] { "X", "Y", "Z" })
                {
                    app.AddSequence(name, false, new object[] { true, 0, "00:00:02", "A", "" });
                }
                var frames = app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame");
                app.Click("btVMCConnect_Click");
                Assert.Equal(Color.Aqua, App.On(() => app.Get<ToolStripStatusLabel>("OSCStatus").BackColor));
                var list = app.Get<ListBox>("DataSetList");
                Func<int> selected = () => App.On(() => list.SelectedIndex);
                string Sent() => app.Log().LastOrDefault(line => line.StartsWith("Request-Dataset,"));

                // Forward with nothing selected moves to index 0 and sends set A. Its row reaches
                // the peer with /Telop/ followed by the source name as the address and the value
                // as the only argument.
                Osc(listen, "/Telop/Dataset/Forward");
                Assert.True(App.WaitUntil(() => selected() == 0 && Sent() == "Request-Dataset,SrcA"));
                var remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] packet = peer.Receive(ref remote);
                var row = OscMessage.Read(packet, packet.Length);
                Assert.Equal(new object[] { "/Telop/SrcA", "Text A" }, new[] { row.Address, row[0] });
                Osc(listen, "/Telop/Dataset/Forward");
                Assert.True(App.WaitUntil(() => selected() == 1 && Sent() == "Request-Dataset,SrcB"));
                // Reverse only moves the selection. Show takes either an index, where 1 selects B,
                // or a name, here A.
                Osc(listen, "/Telop/Dataset/Reverse");
                Assert.True(App.WaitUntil(() => selected() == 0));
                Osc(listen, "/Telop/Dataset/Show", 1);
                Assert.True(App.WaitUntil(() => Sent() == "Request-Dataset,SrcB"));
                Osc(listen, "/Telop/Dataset/Show", "A");
                Assert.True(App.WaitUntil(() => Sent() == "Request-Dataset,SrcA"));

                // Sequence Run also takes an index or a name. 5 is past the three sequences and
                // must be ignored without an error log line, 2 starts the third sequence and Y the
                // second, while the first stays idle.
                Osc(listen, "/Telop/Sequence/Run", 5);
                Osc(listen, "/Telop/Sequence/Run", 2);
                Assert.True(App.WaitUntil(() => frames[2].isRunning));
                Osc(listen, "/Telop/Sequence/Run", "Y");
                Assert.True(App.WaitUntil(() => frames[1].isRunning));
                Assert.False(frames[0].isRunning);
                Assert.DoesNotContain(app.Log(), line => line.StartsWith("ErrorOccupt,VMCOnMessage"));

                app.Click("btVMCDisconnect_Click");
                Assert.Equal(Color.Red, App.On(() => app.Get<ToolStripStatusLabel>("OSCStatus").BackColor));
            }
        }

        /// <summary>
        /// Ctrl+F5 is set on the KeyData object's R1C1 property and the property-changed handler is
        /// called directly. The handler must store the key under id 128 in KeyAssign and save it to
        /// the R1C1 setting.
        /// </summary>
        [Fact]
        public void TheKeyPageReassignsHotkeysAndHotkeysRunButtonsForwardAndReverse()
        {
            using (var app = new App())
            {
                app.Page(1);
                app.AddDataSet("A", new object[] { true, "SrcA", "", true, "a" });
                app.AddDataSet("B", new object[] { true, "SrcB", "", true, "b" });
                App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = 1);
                // With B selected, Dataset_Add_Panel_Click places B on the panel, and id 128 later
                // runs that panel entry.
                app.Click("Dataset_Add_Panel_Click");
                App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = -1);
                object keys = app.Get<object>("KeyData");
                App.On(() => keys.GetType().GetProperty("R1C1").SetValue(keys, Keys.F5 | Keys.Control));
                app.Call("propertyGrid1_PropertyValueChanged", null, null);
                Assert.Equal(Keys.F5 | Keys.Control, app.Get<Dictionary<int, Keys>>("KeyAssign")[128]);
                Assert.Equal(Keys.F5 | Keys.Control, TelopAssistants.Properties.Settings.Default.R1C1);

                // Builds a window message with the id as WParam, hands it to the form's WndProc on
                // the UI thread and returns the last Request-Dataset log line.
                string Hotkey(int id)
                {
                    App.On(() => app.Call("WndProc", Message.Create(app.Form.Handle, 0x0312, (IntPtr)id, IntPtr.Zero)));
                    return app.Log().Last(line => line.StartsWith("Request-Dataset,"));
                }
                Assert.Equal("Request-Dataset,SrcB", Hotkey(128));
                // Starting from no selection, 143 steps forward to A and then B, and 144 steps
                // back to A.
                Assert.Equal("Request-Dataset,SrcA", Hotkey(143));
                Assert.Equal("Request-Dataset,SrcB", Hotkey(143));
                Assert.Equal("Request-Dataset,SrcA", Hotkey(144));
            }
        }

        /// <summary>
        /// A row with an unknown source logs a Source-type not found error. That line and the
        /// request line must both be in system.log under App.ConfigRoot once the form is closed, so
        /// the file is read only after the using block has disposed the app.
        /// </summary>
        [Fact]
        public void RequestsAndErrorsAreListedAndWrittenToSystemLogOnClose()
        {
            using (var app = new App())
            {
                app.Page(1);
                app.AddDataSet("A", new object[] { true, "Nowhere", "", true, "a" });
                App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = 0);
                app.Click("AcceptKey_Click");
                Assert.Contains("ErrorOccupt,SendData1,Source-type not found:Nowhere", app.Log());
            }
            string[] log = File.ReadAllLines(Path.Combine(App.ConfigRoot, "system.log"));
            Assert.Contains("Request-Dataset,Nowhere", log);
            Assert.Contains("ErrorOccupt,SendData1,Source-type not found:Nowhere", log);
        }

        /// <summary>
        /// Each call shows the dialog modally, sets a value, then clicks Accept or Cancel. The time
        /// field is a sign followed by hhmmss and milliseconds: -000130500 is minus 0 h 1 min 30 s
        /// 500 ms, or -90.5 s. +250000000, an hour of 25, returns the initial 5 s, and Cancel
        /// returns the initial text instead of the typed one.
        /// </summary>
        [Fact]
        public void TheInputDialogReturnsIntegersTimesTextsAndChoices()
        {
            var dialog = App.On(() => new InputDialog());
            Assert.Equal(42, App.Modal(() => dialog.ShowViewI(3), form => { dialog.ValueI.Text = "42"; form.AcceptButton.PerformClick(); }));
            Assert.Equal(TimeSpan.FromSeconds(-90.5), App.Modal(() => dialog.ShowViewT(TimeSpan.Zero), form => { dialog.ValueT.Text = "-000130500"; form.AcceptButton.PerformClick(); }));
            Assert.Equal(TimeSpan.FromSeconds(5), App.Modal(() => dialog.ShowViewT(TimeSpan.FromSeconds(5)), form => { dialog.ValueT.Text = "+250000000"; form.AcceptButton.PerformClick(); }));
            Assert.Equal("typed", App.Modal(() => dialog.ShowViewS("given"), form => { dialog.ValueS.Text = "typed"; form.AcceptButton.PerformClick(); }));
            Assert.Equal("字幕", App.Modal(() => dialog.ShowViewSl("音声ガイド"), form =>
            {
                ((ComboBox)form.Controls.Find("ValueSl", true)[0]).SelectedItem = "字幕";
                form.AcceptButton.PerformClick();
            }));
            Assert.Equal("given", App.Modal(() => dialog.ShowViewS("given"), form => { dialog.ValueS.Text = "dropped"; form.CancelButton.PerformClick(); }));
        }

        /// <summary>
        /// A value of the wrong length, +0001, or one without a sign, 0000000500, must raise a
        /// message box titled Input error and leave the dialog open. App.Open runs the click so the
        /// test can close that box. +000000500 is then accepted as 0.5 s.
        /// </summary>
        [Fact]
        public void TheTimeInputRefusesAnIncompleteOrUnsignedValue()
        {
            var dialog = App.On(() => new InputDialog());
            var (shown, form) = App.Open(() => dialog.ShowViewT(TimeSpan.FromSeconds(5)));
            foreach (string refused in new[] { "+0001", "0000000500" })
            {
                App.On(() => dialog.ValueT.Text = refused);
                var (clicked, message) = App.Open(() => { form.AcceptButton.PerformClick(); return null; });
                Assert.Equal("Input error", App.On(() => message.Text));
                App.On(() => message.Close());
                App.Finish(clicked);
                Assert.True(App.On(() => form.Visible));
            }
            App.On(() => dialog.ValueT.Text = "+000000500");
            App.On(() => form.AcceptButton.PerformClick());
            Assert.Equal(TimeSpan.FromSeconds(0.5), App.Finish(shown));
        }
    }
}
