/*
 * Drives the main form's data set editor through its own click handlers and checks the private
 * lists that back it. Each test starts an App, switches to the data set page and adds sets through
 * the App helper. It then selects index -1 so the editor writes pending edits into
 * Rule_DataSetName, Rule_DataSet, Rule_DataSetScene and Rule_DataSetTransition before the
 * assertions read them. The tests cover reordering and renaming sets, editing rows by cursor
 * position, and picking image and media files relative to the base folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelopAssistants;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Builds one editor row in column order enable, source, file, visible, text, with both
        /// flags on and the file empty unless one is given.
        /// </summary>
        private static object[] Row(string source, string text, string file = "") => new object[] { true, source, file, true, text };

        /// <summary>
        /// The list box belongs to the UI thread, so both reading its items and changing its
        /// selection go through App.On.
        /// </summary>
        private static string[] Names(App app) => App.On(() => app.Get<ListBox>("DataSetList").Items.Cast<string>().ToArray());

        private static void Select(App app, int index) => App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = index);

        [Fact]
        public void SetsAreAddedDuplicatedDeletedMovedAndRenamed()
        {
            using (var app = new App())
            {
                app.Page(1);
                app.AddDataSet("A", Row("Caption", "a"));
                app.AddDataSet("B", Row("Caption", "b"));
                app.AddDataSet("C", Row("Caption", "c"));
                Select(app, 0);
                // Duplicating the selected set twice puts both copies right after it, as the next
                // assertion shows.
                app.Click("DataSetDuplicate_Menu_Click");
                app.Click("DataSetDuplicate_Menu_Click");
                Assert.Equal(new[] { "A", "A", "A", "B", "C" }, Names(app));
                Select(app, 1);
                // Deleting index 1 twice removes both copies and leaves A, B, C, so index 2 is C
                // when it moves up.
                app.Click("TagLine_Del_Click");
                Select(app, 1);
                app.Click("TagLine_Del_Click");
                Select(app, 2);
                app.Click("DataSetUp_Click");
                Assert.Equal(new[] { "A", "C", "B" }, Names(app));
                // Down moves C back, restoring A, B, C; the later text check a, b, c confirms that
                // B is at index 1 when it is renamed.
                app.Click("DataSetDown_Click");
                Select(app, 1);
                App.On(() => app.Get<TextBox>("DataSet_Name").Text = "Bee");
                // Selecting nothing stores the typed name; without this step the name list would
                // still hold B.
                Select(app, -1);
                Assert.Equal(new[] { "A", "Bee", "C" }, Names(app));
                Assert.Equal(new[] { "A", "Bee", "C" }, app.Get<List<string>>("Rule_DataSetName"));
                // Each set's first row text stayed with its set, so only the name list changed
                // through the rename.
                Assert.Equal(new[] { "a", "b", "c" }, app.Get<List<List<ControlMain.DataSet>>>("Rule_DataSet").Select(set => set[0].text));
            }
        }

        [Fact]
        public void RowsAreInsertedSwappedDeletedAndTagged()
        {
            using (var app = new App())
            {
                app.Page(1);
                app.AddDataSet("Rows", Row("Caption", "one"), Row("Title", "two"));
                App.On(() =>
                {
                    // The scene and transition boxes get items first, so the texts set later match
                    // existing entries.
                    app.Get<ComboBox>("SceneSelect").Items.AddRange(new object[] { "Break", "Main" });
                    app.Get<ComboBox>("SceneTransition").Items.AddRange(new object[] { "Fade", "Cut" });
                });
                Select(app, 0);
                // Trace from rows one, two: insert below 0 gives one, blank, two; swap 2 up gives
                // one, two, blank; swap 0 down gives two, one, blank; delete 2 gives two, one;
                // insert above 0 gives blank, two, one; the swap down at the last row leaves that
                // order; the tag insert then adds ten rows after them.
                foreach (var (cursor, handler) in new[] { (0, "InsertLineD_Click"), (2, "SwapLineU_Click"), (0, "SwapLineD_Click"), (2, "DeleteLine_Click"), (0, "InsertLineU_Click"), (2, "SwapLineD_Click"), (0, "InsertTag_Click") })
                {
                    App.On(() =>
                    {
                        app.Set("DataSetEditor_RowCursor", cursor);
                        app.Click(handler);
                    });
                }
                App.On(() =>
                {
                    app.Get<ComboBox>("SceneSelect").Text = "Break";
                    app.Get<ComboBox>("SceneTransition").Text = "Cut";
                });
                Select(app, -1);
                var rows = app.Get<List<List<ControlMain.DataSet>>>("Rule_DataSet")[0];
                Assert.Equal(new[] { "", "two", "one" }, rows.Take(3).Select(row => row.text));
                // The ten tag rows are told apart by their file column: five TEXT rows, then five
                // NAME rows.
                Assert.Equal(new[] { "TEXT1", "TEXT2", "TEXT3", "TEXT4", "TEXT5", "NAME1", "NAME2", "NAME3", "NAME4", "NAME5" }, rows.Skip(3).Select(row => row.fileName));
                Assert.Equal("Break", app.Get<List<string>>("Rule_DataSetScene")[0]);
                Assert.Equal("Cut", app.Get<List<string>>("Rule_DataSetTransition")[0]);
            }
        }

        [Fact]
        public void ImageAndMediaRowsPickFilesRelativeToTheBaseFolder()
        {
            // The base folder holds a red picture under img and an empty media file, so each
            // picked path can be made relative to it.
            string baseDir = Path.Combine(Path.GetTempPath(), "telop-base");
            Directory.CreateDirectory(Path.Combine(baseDir, "img"));
            using (var picture = new Bitmap(4, 4))
            {
                using (var graphics = Graphics.FromImage(picture)) graphics.Clear(Color.Red);
                picture.Save(Path.Combine(baseDir, "img", "pic.png"), ImageFormat.Png);
            }
            File.WriteAllText(Path.Combine(baseDir, "clip.mp4"), "");
            using (var app = new App(s => s.SelectBaseDir = baseDir))
            {
                app.Page(1);
                // The two sources get image and media types before the rows are added; beginning
                // an edit of the text cell on these rows is expected to open a file dialog.
                var sources = app.Get<Dictionary<string, string>>("OBS_sourceList");
                sources["Logo"] = "image_source";
                sources["Clip"] = "ffmpeg_source";
                app.AddDataSet("Pictures", Row("Logo", ""), Row("Clip", ""));
                Select(app, 0);
                var editor = app.Get<DataGridView>("DataSetEditor");
                foreach (var (row, file) in new[] { (0, "img/pic.png"), (1, "clip.mp4") })
                {
                    // Column 4 is the text cell; in the dialog the topmost exact ComboBox is the
                    // file name box, and the absolute path typed there must come back relative to
                    // the base folder with forward slashes, as in img/pic.png.
                    App.Modal(() => { app.Call("DataSetEditor_CellBeginEdit", editor, new DataGridViewCellCancelEventArgs(4, row)); return null; }, dialog =>
                    {
                        dialog.Controls.OfType<ComboBox>().Where(box => box.GetType() == typeof(ComboBox)).OrderBy(box => box.Top).First().Text = Path.Combine(baseDir, file);
                        dialog.Controls.OfType<Button>().First(button => button.Text == "Open").PerformClick();
                    });
                    Assert.Equal(file, App.On(() => editor.Rows[row].Cells[4].Value));
                }
                // The image row shows its picture, found in the base folder.
                int shown = App.On(() =>
                {
                    // Renders the whole grid and samples the middle pixel of the first row's text
                    // cell; the picture is red throughout, so a red pixel shows it is drawn
                    // instead of the path text.
                    var cell = editor.GetCellDisplayRectangle(4, 0, false);
                    using (var shot = new Bitmap(editor.Width, editor.Height))
                    {
                        editor.DrawToBitmap(shot, new Rectangle(0, 0, editor.Width, editor.Height));
                        return shot.GetPixel(cell.X + cell.Width / 2, cell.Y + cell.Height / 2).ToArgb();
                    }
                });
                Assert.Equal(Color.Red.ToArgb(), shown);
            }
        }
    }
}
