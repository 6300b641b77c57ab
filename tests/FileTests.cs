/*
 * Checks saving, loading and clearing of data sets and sequences through the form's file buttons,
 * and the three folder pickers. Pick answers each file dialog by typing a path and pressing a
 * button, while Sets, Sequences and AssertLoaded read the form's private lists and compare them
 * with what was built. The first test builds a full state, saves it, reloads it with and without
 * clearing, and then checks that the file written on close is loaded by the next start. The CSV
 * test loads the same files in two encodings and checks how columns map to rows, scenes,
 * transitions and steps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TelopAssistants;
using Xunit;

namespace Tests
{
    public class FileTests
    {
        /// <summary>
        /// Shared scratch folder under the temp path; each test creates it before use.
        /// </summary>
        private static readonly string Temp = Path.Combine(Path.GetTempPath(), "telop-files");

        /// <summary>
        /// Clicks a Save or Load button and answers its file dialog with a path.
        /// </summary>
        private static void Pick(App app, string handler, string path, string button)
        {
            App.Modal(() => { app.Click(handler); return null; }, dialog =>
            {
                // Only exact ComboBox instances count, and the topmost one is taken as the file
                // name box.
                dialog.Controls.OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).OrderBy(box => box.Top).First().Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            });
        }

        private static string[] Sets(App app) => app.Get<List<string>>("Rule_DataSetName").ToArray();

        private static string[] Sequences(App app) => app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame").Select(frame => frame.Name).ToArray();

        /// <summary>
        /// The expected state after loading show.ds, shared by the reload checks and by the fresh
        /// start, so every field the first test set up is compared in one place.
        /// </summary>
        private static void AssertLoaded(App app)
        {
            Assert.Equal(new[] { "Opening", "Closing" }, Sets(app));
            var rows = app.Get<List<List<ControlMain.DataSet>>>("Rule_DataSet");
            Assert.Equal("Hello\r\nWorld", rows[0][0].text);
            Assert.Equal(new[] { true, false }, rows[1].Select(row => row.visible));
            Assert.Equal("Main", app.Get<List<string>>("Rule_DataSetScene")[0]);
            Assert.Equal("Cut", app.Get<List<string>>("Rule_DataSetTransition")[0]);
            Assert.Equal(new[] { "Show" }, Sequences(app));
            Assert.True(app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame")[0].loopMode);
            var step = app.Get<List<List<ControlMain.SequenceSet>>>("Rule_SequenceSet")[0][0];
            // The step typed as 00:01:15 reads back as 75 seconds, one minute plus 15; mode 1, the
            // target set Closing and the parameter are kept as given.
            Assert.Equal(new object[] { 1, TimeSpan.FromSeconds(75), "Closing", "guest" }, new object[] { step.expression_mode, step.time, step.runSourceName, step.Param });
            // Quick01 was filled from the data set Closing and Quick02 from the sequence Show,
            // each with the tag shown; Quick01's color is expected back because both the button
            // and QuickButtonColor[0] were set to orange.
            Assert.Equal(new object[] { 2, "Closing", Color.Orange.ToArgb(), -1, "Show" }, App.On(() => new object[]
            {
                app.Get<Button>("Quick01").Tag, app.Get<Button>("Quick01").Text, app.Get<Button>("Quick01").BackColor.ToArgb(),
                app.Get<Button>("Quick02").Tag, app.Get<Button>("Quick02").Text,
            }));
            // The 40 pixel height given to the first Caption row is expected back keyed by source
            // name.
            Assert.Equal(40, app.Get<Dictionary<string, int>>("OBS_ItemHeight")["Caption"]);
        }

        [Fact]
        public void ADataFileKeepsEverythingAndClosingSavesWhatTheNextStartLoads()
        {
            Directory.CreateDirectory(Temp);
            string file = Path.Combine(Temp, "show.ds");
            // Removing any earlier save makes this run's save the only content of the file.
            File.Delete(file);
            // With LoadbeforeClear on, a load replaces the current sets and sequences.
            using (var app = new App(s => s.LoadbeforeClear = true))
            {
                app.Page(1);
                App.On(() =>
                {
                    app.Get<ComboBox>("SceneSelect").Items.Add("Main");
                    app.Get<ComboBox>("SceneTransition").Items.Add("Cut");
                });
                app.AddDataSet("Opening", new object[] { true, "Caption", "", true, "Hello\r\nWorld" });
                app.AddDataSet("Closing", new object[] { true, "Caption", "", true, "Bye" }, new object[] { false, "Title", "", false, "" });
                App.On(() =>
                {
                    app.Get<ListBox>("DataSetList").SelectedIndex = 0;
                    app.Get<ComboBox>("SceneSelect").Text = "Main";
                    app.Get<ComboBox>("SceneTransition").Text = "Cut";
                    app.Get<DataGridView>("DataSetEditor").Rows[0].Height = 40;
                    // Moving the selection from set 0 to set 1 stores set 0's scene, transition
                    // and row height, and leaves Closing selected for the panel button added next.
                    app.Get<ListBox>("DataSetList").SelectedIndex = 1;
                });
                app.Click("Dataset_Add_Panel_Click");
                app.Page(2);
                app.AddSequence("Show", true, new object[] { true, 1, "00:01:15", "Closing", "guest" });
                App.On(() => app.Get<ListBox>("SequenceList").SelectedIndex = 0);
                app.Click("Sequence_Add_Panel_Click");
                App.On(() => app.Get<Button>("Quick01").BackColor = app.Get<Color[]>("QuickButtonColor")[0] = Color.Orange);

                Pick(app, "btn_DataSave_Click", file, "Save");
                // Clearing empties both lists, so the next load is the only source of the checked
                // state.
                app.Click("btn_DataClear_Click");
                Assert.Empty(Sets(app));
                Assert.Empty(Sequences(app));
                Pick(app, "btn_DataLoadf_Click", file, "Open");
                AssertLoaded(app);

                App.On(() => app.Get<CheckBox>("LoadbeforeClear").Checked = false);
                Pick(app, "btn_DataLoadf_Click", file, "Open");
                // With clearing off, loaded names that already exist get the suffix _1 instead of
                // replacing the sets and sequences.
                Assert.Equal(new[] { "Opening", "Closing", "Opening_1", "Closing_1" }, Sets(app));
                Assert.Equal(new[] { "Show", "Show_1" }, Sequences(app));
                App.On(() => app.Get<CheckBox>("LoadbeforeClear").Checked = true);
                // Loading once more with clearing on leaves a single copy, which is the state
                // closing the form writes out.
                Pick(app, "btn_DataLoadf_Click", file, "Open");
            }
            // The App constructor deletes dataset.dat, so the file written when the first form
            // closed is copied aside and handed back through the dataset argument for the second
            // start.
            File.Copy(Path.Combine(App.ConfigRoot, "dataset.dat"), file, true);
            using (var app = new App(dataset: file))
            {
                AssertLoaded(app);
            }
        }

        [Fact]
        public void CsvFilesLoadAsDataSetsOrAsSequencesInUtf8AndShiftJis()
        {
            Directory.CreateDirectory(Temp);
            using (var app = new App())
            {
                // Code page 932 is Shift JIS; the same content is written and loaded once per
                // encoding, and the second round adds to the first because clearing stays off.
                foreach (var encoding in new[] { new UTF8Encoding(false), Encoding.GetEncoding(932) })
                {
                    string sets = Path.Combine(Temp, "sets.csv"), sequences = Path.Combine(Temp, "sequences.csv");
                    // The first column names each set and the scene and transition columns fill
                    // its scene and transition; both the name column and the テロップ column become
                    // rows, as the check on set 3 shows.
                    File.WriteAllText(sets, "name,テロップ,scene,transition\r\n開始,こんにちは,本番,Fade\r\n終了,さようなら,Break,Cut", encoding);
                    // Rows that share a name form one sequence with a step per row, so 進行 gets two
                    // steps and Other one; a loop value of 1 or 0 sets the loop mode.
                    File.WriteAllText(sequences, "name,dataset,loop,mode,time\r\n進行,開始,1,0,00:00:05\r\n進行,終了,1,1,12:00:00\r\nOther,開始,0,0,00:00:01", encoding);
                    app.Page(1);
                    // The same load button reads data sets on page 1 and sequences on page 2.
                    Pick(app, "btn_DataLoadf_Click", sets, "Open");
                    app.Page(2);
                    Pick(app, "btn_DataLoadf_Click", sequences, "Open");
                }
                Assert.Equal(new[] { "開始", "終了", "開始_1", "終了_1" }, Sets(app));
                var rows = app.Get<List<List<ControlMain.DataSet>>>("Rule_DataSet")[3];
                Assert.Equal(new[] { "name:終了", "テロップ:さようなら" }, rows.Select(row => row.sourceName + ":" + row.text));
                Assert.Equal(new[] { "本番", "Break", "本番", "Break" }, app.Get<List<string>>("Rule_DataSetScene"));
                Assert.Equal("Cut", app.Get<List<string>>("Rule_DataSetTransition")[3]);
                Assert.Equal(new[] { "進行", "Other", "進行_1", "Other_1" }, Sequences(app));
                var steps = app.Get<List<List<ControlMain.SequenceSet>>>("Rule_SequenceSet")[2];
                // Step times are TimeSpan values, so 12:00:00 reads back as twelve hours in the
                // same form.
                Assert.Equal(new[] { "開始:0:00:00:05", "終了:1:12:00:00" }, steps.Select(step => step.runSourceName + ":" + step.expression_mode + ":" + step.time));
                Assert.Equal(new[] { true, false, true, false }, app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame").Select(frame => frame.loopMode));
            }
        }

        /// <summary>
        /// Searches the folder dialog's tree for the node whose RealPath, read by reflection,
        /// equals path, expanding each node on the way. A branch is entered only if path starts
        /// with its RealPath and one slash; the MyComputer root is always entered. Trimming a
        /// trailing slash first keeps the slash single, so C:/a/ and C:/a both test against C:/a/.
        /// </summary>
        private static TreeNode Folder(TreeNode node, string path)
        {
            string real = (string)node.GetType().GetProperty("RealPath").GetValue(node);
            if (real == path) return node;
            if (real != "MyComputer://" && !path.StartsWith(real.TrimEnd('/') + "/")) return null;
            node.Expand();
            return node.Nodes.Cast<TreeNode>().Select(child => Folder(child, path)).FirstOrDefault(found => found != null);
        }

        [Fact]
        public void FolderButtonsSetTheirBoxesAndCancelLeavesThem()
        {
            string start = Path.Combine(Temp, "folders"), chosen = Path.Combine(start, "chosen");
            Directory.CreateDirectory(chosen);
            using (var app = new App())
            {
                foreach (var (handler, box) in new[] { ("SelectBaseDir_Click", "BaseDirectory"), ("SelectOBSDir_Click", "OBSFileDir"), ("SelectVciLuaScriptDir_Click", "VciLuaScriptDir") })
                {
                    App.On(() => app.Get<TextBox>(box).Text = start);
                    App.Modal(() => { app.Click(handler); return null; }, dialog =>
                    {
                        var tree = dialog.Controls.OfType<TreeView>().First();
                        tree.Nodes[0].Expand();
                        // The first top-level node is expanded and its children are searched in
                        // turn until one holds the chosen folder.
                        tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(node => Folder(node, chosen)).First(found => found != null);
                        dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    });
                    Assert.Equal(chosen, App.On(() => app.Get<TextBox>(box).Text));
                    // Cancel must leave the box at the folder chosen before.
                    App.Modal(() => { app.Click(handler); return null; }, dialog => dialog.CancelButton.PerformClick());
                    Assert.Equal(chosen, App.On(() => app.Get<TextBox>(box).Text));
                }
                // The base folder pick is also written to the settings.
                Assert.Equal(chosen, TelopAssistants.Properties.Settings.Default.SelectBaseDir);
            }
        }
    }
}
