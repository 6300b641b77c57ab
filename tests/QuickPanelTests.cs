/*
 * Tests the numbered quick panel buttons: registering a data set or sequence on one, running it,
 * dragging it to another slot, and keeping it aimed at the right set while sets are moved,
 * deleted, duplicated or cleared. A button's Tag tells what it holds, as the assertions show. A
 * positive Tag is a data set (C, the third set, is 3), a negative one a sequence (-1 for the
 * first), and 0 with empty text an empty slot. Every check of what a button does goes through Run,
 * which reads the request it added to the log.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class QuickPanelTests
    {
        /// <summary>
        /// Pads the number to two digits, so 1 gives "Quick01" and 12 gives "Quick12".
        /// </summary>
        private static Button Quick(App app, int number) => app.Get<Button>("Quick" + number.ToString("00"));

        /// <summary>
        /// Counts the log lines before the press and looks only at lines added after it. It returns
        /// the last new "Request-Dataset," line, or null when the press sent nothing, so earlier
        /// sends never leak into the result.
        /// </summary>
        private static string Run(App app, int number)
        {
            int count = app.Log().Length;
            // Every button goes through the one Quick01_Click handler; only the sender changes,
            // and that alone decides which slot runs.
            app.Call("Quick01_Click", Quick(app, number), EventArgs.Empty);
            return app.Log().Skip(count).LastOrDefault(line => line.StartsWith("Request-Dataset,"));
        }

        private static void Select(App app, int index) => App.On(() => app.Get<ListBox>("DataSetList").SelectedIndex = index);

        /// <summary>
        /// Each set gets source "Src" plus its name, so running the button that holds B should log
        /// "Request-Dataset,SrcB".
        /// </summary>
        private static App WithThreeSets()
        {
            var app = new App();
            app.Page(1);
            foreach (string name in new[] { "A", "B", "C" })
            {
                app.AddDataSet(name, new object[] { true, "Src" + name, "", true, name });
            }
            return app;
        }

        [Fact]
        public void ButtonsRegisterRunSwapAndTakeTheCurrentSetOrSequence()
        {
            using (var app = WithThreeSets())
            {
                app.Page(2);
                int sequence = app.AddSequence("Seq", false, new object[] { true, 0, "00:00:03", "A", "" });
                var page = app.Get<TabPage>("tab_Quick");
                App.On(() => app.Get<TabControl>("MenuTab").SelectedTab = app.Get<TabPage>("tab_WritePanel"));
                app.Call("tabQuick_Enter", page, EventArgs.Empty);
                App.On(() =>
                {
                    // With GoRegist checked, a click stores the current combo choice on the button
                    // instead of running it; SelectDataSet index 3 ends up as set C with Tag 3.
                    app.Get<CheckBox>("GoRegist").Checked = true;
                    app.Get<ComboBox>("SelectDataSet").Focus();
                    app.Get<ComboBox>("SelectDataSet").SelectedIndex = 3;
                    // Mono raises Enter again when a button in the page is clicked, the focus
                    // still in the combo.
                    app.Call("tabQuick_Enter", page, EventArgs.Empty);
                });
                Assert.Equal("Registration mode", App.On(() => app.Get<CheckBox>("GoRegist").Text));
                // A press that ends in a click leaves no drag to start when the mouse leaves.
                app.Set("MoudeDowned", true);
                app.Call("Quick01_Click", Quick(app, 1), EventArgs.Empty);
                Assert.False(app.Get<bool>("MoudeDowned"));
                // SelectSequence index 1 puts the sequence Seq on button 2, where it gets Tag -1.
                App.On(() => app.Get<ComboBox>("SelectSequence").SelectedIndex = 1);
                app.Call("Quick01_Click", Quick(app, 2), EventArgs.Empty);
                App.On(() => app.Get<CheckBox>("GoRegist").Checked = false);
                Assert.Equal(new object[] { "C", "Seq", 3, -1 }, App.On(() => new object[] { Quick(app, 1).Text, Quick(app, 2).Text, Quick(app, 1).Tag, Quick(app, 2).Tag }));
                Assert.Equal("Request-Dataset,SrcC", Run(app, 1));

                // The drag data carries the source button's name as text. Dropping it on Quick03
                // moves C there and leaves Quick01 empty with Tag 0.
                var data = new DataObject(DataFormats.Text, "Quick01");
                app.Call("Quick01_DragDrop", Quick(app, 3), new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new object[] { "", 0, "C", 3 }, App.On(() => new object[] { Quick(app, 1).Text, Quick(app, 1).Tag, Quick(app, 3).Text, Quick(app, 3).Tag }));

                // Outside registration mode, the add-to-panel commands fill an empty slot: B lands
                // on the freed Quick01, and the sequence then lands on Quick04.
                app.Page(1);
                Select(app, 1);
                app.Click("Dataset_Add_Panel_Click");
                Assert.Equal("Request-Dataset,SrcB", Run(app, 1));
                app.Page(2);
                App.On(() => app.Get<ListBox>("SequenceList").SelectedIndex = sequence);
                app.Click("Sequence_Add_Panel_Click");
                Assert.Equal(-1, App.On(() => Quick(app, 4).Tag));

                // Running a sequence button makes it blink. The test waits for Transparent and
                // then for the saved colour, so a button that never changes colour or never
                // changes back fails.
                Color color = App.On(() => Quick(app, 2).BackColor);
                app.Call("Quick01_Click", Quick(app, 2), EventArgs.Empty);
                Assert.True(App.WaitUntil(() => App.On(() => Quick(app, 2).BackColor) == Color.Transparent), "no blink");
                Assert.True(App.WaitUntil(() => App.On(() => Quick(app, 2).BackColor) == color), "no blink");
            }
        }

        [Fact]
        public void ButtonsFollowTheirSetsWhenSetsMoveOrGo()
        {
            using (var app = WithThreeSets())
            {
                // Puts A, B and C on buttons 1, 2 and 3.
                for (int set = 0; set < 3; set++)
                {
                    Select(app, set);
                    app.Click("Dataset_Add_Panel_Click");
                }
                // Moving C up and then A down reorders the list to C, A, B. Each button must still
                // send its own set, so the stored indexes have to follow the rows.
                Select(app, 2);
                app.Click("DataSetUp_Click");
                Assert.Equal(new[] { "Request-Dataset,SrcA", "Request-Dataset,SrcB", "Request-Dataset,SrcC" }, new[] { 1, 2, 3 }.Select(number => Run(app, number)));
                Select(app, 0);
                app.Click("DataSetDown_Click");
                Assert.Equal(new[] { "Request-Dataset,SrcA", "Request-Dataset,SrcB", "Request-Dataset,SrcC" }, new[] { 1, 2, 3 }.Select(number => Run(app, number)));

                // Row 1 now holds A, so deleting it must empty button 1, leaving Tag 0, no text
                // and no request.
                Select(app, 1);
                app.Click("TagLine_Del_Click");
                Assert.Equal(new object[] { 0, "", null }, new object[] { App.On(() => Quick(app, 1).Tag), App.On(() => Quick(app, 1).Text), Run(app, 1) });
                // Duplicating row 0 (C) inserts a row that shifts B's index, yet buttons 2 and 3
                // must still send B and C.
                Select(app, 0);
                app.Click("DataSetDuplicate_Menu_Click");
                Assert.Equal(new[] { "Request-Dataset,SrcB", "Request-Dataset,SrcC" }, new[] { 2, 3 }.Select(number => Run(app, number)));

                // Clearing all data sets leaves button 1 sending nothing; a new set D can then be
                // put on it again.
                app.Click("btn_DataClear_Click");
                Assert.Null(Run(app, 1));
                app.AddDataSet("D", new object[] { true, "SrcD", "", true, "d" });
                Select(app, 0);
                app.Click("Dataset_Add_Panel_Click");
                Assert.Equal("Request-Dataset,SrcD", Run(app, 1));
            }
        }
    }
}
