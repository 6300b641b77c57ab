/*
 * Tests the sequence page: editing the sequence list and its steps, timing a step through the
 * input dialog, and running sequences. The run tests cover nested sequences, loops, the
 * one-at-a-time setting and clock-time steps. WithDataSets makes data sets A, whose text holds
 * %PARAM%, and B, then opens the sequence page. Progress is seen through the send count of each
 * source in the log and through private lists indexed by sequence position: Rule_SequenceFrame,
 * Rule_SequenceSet and Rule_SequenceWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelopAssistants;
using Xunit;

namespace Tests
{
    public class SequenceTests
    {
        /// <summary>
        /// A step row is the enabled flag, the expression mode, the time text, the target and the
        /// parameter. A target starting with ◆ names another sequence instead of a data set.
        /// </summary>
        private static object[] Step(string target, string time = "00:00:01", int mode = 0, string param = "") => new object[] { true, mode, time, target, param };

        private static string[] Names(App app) => App.On(() => app.Get<ListBox>("SequenceList").Items.Cast<string>().ToArray());

        private static void Select(App app, int index) => App.On(() => app.Get<ListBox>("SequenceList").SelectedIndex = index);

        /// <summary>
        /// Only exact lines count, so each send of a source is counted once, however the log grows.
        /// </summary>
        private static int Sent(App app, string source) => app.Log().Count(line => line == "Request-Dataset," + source);

        private static App WithDataSets(Action<TelopAssistants.Properties.Settings> settings = null)
        {
            var app = new App(settings);
            app.Page(1);
            app.AddDataSet("A", new object[] { true, "SrcA", "", true, "a %PARAM%" });
            app.AddDataSet("B", new object[] { true, "SrcB", "", true, "b" });
            app.Page(2);
            return app;
        }

        [Fact]
        public void SequencesAreAddedDuplicatedDeletedMovedAndTimedThroughTheInputDialog()
        {
            using (var app = WithDataSets())
            {
                app.AddSequence("One", false, Step("A"));
                app.AddSequence("Two", true, Step("B"), Step("A", param: "p"));
                Select(app, 1);
                // Puts "Two" on Quick01; the button is checked again after the list has been
                // reordered.
                app.Click("Sequence_Add_Panel_Click");
                Select(app, 0);
                // The copy of One goes in next to it, giving One, One, Two.
                app.Click("SeqDuplicate_Menu_Click");
                Assert.Equal(new[] { "One", "One", "Two" }, Names(app));
                Select(app, 1);
                // Deleting the copy leaves One, Two; Two then moves up and back down, and the
                // second move works without reselecting, so the selection followed Two.
                app.Click("SequenceDel_Click");
                Select(app, 1);
                app.Click("SequenceUp_Click");
                Assert.Equal(new[] { "Two", "One" }, Names(app));
                app.Click("SequenceDown_Click");
                Assert.Equal(new[] { "One", "Two" }, Names(app));
                Select(app, 1);
                var editor = app.Get<DataGridView>("SequenceEditor");
                // Beginning an edit in column 2, the time column, of row 0 opens the InputDialog
                // modally. The assertion below expects this entry to store 90.5 seconds on Two's
                // first step.
                App.Modal(() => { app.Call("SequenceEditor_CellBeginEdit", editor, new DataGridViewCellCancelEventArgs(2, 0)); return null; }, dialog =>
                {
                    ((InputDialog)dialog).ValueT.Text = "+000130500";
                    dialog.AcceptButton.PerformClick();
                });
                // The three moves together leave Two's rows in their first order, which the Param
                // check below relies on.
                App.On(() =>
                {
                    app.Set("SequenceEditor_RowCursor", 0);
                    app.Click("MoveSeqLineD_Click");
                    app.Set("SequenceEditor_RowCursor", 1);
                    app.Click("MoveSeqLineU_Click");
                    app.Click("MoveSeqLineD_Click");
                });
                Select(app, -1);
                int button = (int)App.On(() => app.Get<Button>("Quick01").Tag);
                // Sequence tags count from -1 for index 0, so -button - 1 turns the tag back into
                // a list index; after the moves it must still point at Two.
                Assert.Equal("Two", Names(app)[-button - 1]);
                var frames = app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame");
                // The loop flags moved with their sequences: One is not a loop and Two is.
                Assert.Equal(new[] { false, true }, frames.Select(frame => frame.loopMode));
                var steps = app.Get<List<List<ControlMain.SequenceSet>>>("Rule_SequenceSet")[1];
                Assert.Equal(TimeSpan.FromSeconds(90.5), steps[0].time);
                Assert.Equal(new[] { "", "p" }, steps.Select(step => step.Param));
            }
        }

        [Fact]
        public void ASequenceSendsItsStepsAndNestedSequencesThenStops()
        {
            using (var app = WithDataSets())
            {
                app.AddSequence("Inner", false, Step("B", "00:00:02"));
                // The second row is disabled, so A may go out only once. Inner is then started
                // twice in a row.
                int outer = app.AddSequence("Outer", false, Step("A", param: "first"), new object[] { false, 0, "00:00:01", "A", "" }, Step("◆Inner"), Step("◆Inner"));
                var frames = app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame");
                Select(app, outer);
                app.Click("SequenceRun_Click");
                // Waiting for the running flag first keeps the later wait for the stop from
                // passing before the run has begun.
                Assert.True(App.WaitUntil(() => frames[outer].isRunning));
                Assert.True(App.WaitUntil(() => Sent(app, "SrcB") == 1));
                Assert.Equal(1, Sent(app, "SrcA"));
                // Index 0 is Inner, which was added first; both it and Outer must finish.
                Assert.True(App.WaitUntil(() => !frames[outer].isRunning && !frames[0].isRunning));
                Assert.Equal(1, Sent(app, "SrcA"));
                // The second ◆Inner started Inner again while it still waited, so B went out once.
                Assert.Equal(1, Sent(app, "SrcB"));
                // The run must not log an error from the worker's DoWork.
                Assert.DoesNotContain(app.Log(), line => line.StartsWith("ErrorOccupt,Bw_DoWork"));
            }
        }

        [Fact]
        public void ALoopRunsUntilStoppedAndOneAtATimeStopsTheOthers()
        {
            // With RunSequenceLimitOne set, starting a sequence must stop any other that is
            // running.
            using (var app = WithDataSets(s => s.RunSequenceLimitOne = true))
            {
                int loop = app.AddSequence("Loop", true, Step("A"), Step("B", "00:00:02"));
                int other = app.AddSequence("Other", false, Step("B", "00:00:05"));
                var frames = app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame");
                Select(app, loop);
                app.Click("SequenceRun_Click");
                // A sent twice shows the loop came back round after B's 2-second wait.
                Assert.True(App.WaitUntil(() => Sent(app, "SrcA") == 2, 10000));
                // Stopped while B's step waits: B is not sent and the loop stays stopped.
                System.Threading.Thread.Sleep(1000);
                // Clicking run again while the sequence runs stops it.
                app.Click("SequenceRun_Click");
                System.Threading.Thread.Sleep(2000);
                Assert.False(frames[loop].isRunning);
                int sent = Sent(app, "SrcA");
                // After the stop, A stays at 2 and B at 1, so no step was sent late.
                Assert.Equal(new[] { 2, 1 }, new[] { sent, Sent(app, "SrcB") });

                app.Click("SequenceRun_Click");
                Assert.True(App.WaitUntil(() => Sent(app, "SrcA") > sent));
                // Starting Other while the loop runs must stop the loop at once, because of the
                // one-at-a-time setting.
                app.Call("RunSequence", other, "", true);
                Assert.False(frames[loop].isRunning);
                Assert.True(frames[other].isRunning);

                // The worker is fetched before Other is deleted. It must then finish even though
                // Other's step was still inside its 5-second wait.
                var worker = app.Get<List<BackgroundWorker>>("Rule_SequenceWorker")[other];
                Select(app, other);
                app.Click("SequenceDel_Click");
                Assert.True(App.WaitUntil(() => !worker.IsBusy));
            }
        }

        [Fact]
        public void AClockStepFiresAtItsTimeOfDayAndKeepsItsMode()
        {
            using (var app = WithDataSets())
            {
                // A time of day three seconds ahead. With mode 1, the first step waits for that
                // clock time instead of a duration.
                string at = DateTime.Now.AddSeconds(3).ToString("HH:mm:ss");
                app.AddSequence("Inner", false, Step("B"));
                int clock = app.AddSequence("Clock", false, Step("◆Inner", at, 1), Step("A"));
                Select(app, clock);
                Select(app, -1);
                // Mode 1 must survive being stored in the rule list.
                Assert.Equal(1, app.Get<List<List<ControlMain.SequenceSet>>>("Rule_SequenceSet")[clock][0].expression_mode);
                app.Call("RunSequence", clock, "", false);
                // Nothing may go out in the first 1.5 seconds, but B must go out within the next
                // 6, at the clock time.
                Assert.False(App.WaitUntil(() => Sent(app, "SrcB") > 0, 1500));
                Assert.True(App.WaitUntil(() => Sent(app, "SrcB") == 1, 6000));
                Assert.True(App.WaitUntil(() => !app.Get<List<ControlMain.SequenceMainFrame>>("Rule_SequenceFrame")[clock].isRunning));
                // After the clock step, A follows once and the sequence ends.
                Assert.Equal(new[] { 1, 1 }, new[] { Sent(app, "SrcA"), Sent(app, "SrcB") });
            }
        }
    }
}
