/*
 * Starts the application through the App harness with a preset OBS address and checks three
 * things. The settings text box and the saved settings stay in step. Each menu entry shows its own
 * set of tab pages. Disposing the harness leaves the data set file and the system log under
 * App.ConfigRoot.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MenuSwitchesPagesAndClosingSaves()
        {
            string[] expected =
            {
                "tab_Welcome tab_Log", "tab_DataSet tab_WritePanel tab_File tab_Key", "tab_Sequence tab_WritePanel tab_File tab_Key",
                "tab_OBS", "tab_OSC", "tab_Plugin", "tab_Lic",
            };
            using (var app = new App(s => s.OBSAddr = "obs.local"))
            {
                // The address given to the harness's settings callback must already show in the
                // text box when the form is up.
                Assert.Equal("obs.local", App.On(() => app.Get<TextBox>("OBSAddr").Text));
                App.On(() => app.Get<TextBox>("OBSAddr").Text = "studio.local");
                // Reloading reads the settings back from storage, so the check below only passes
                // if editing the text box saved the new address.
                TelopAssistants.Properties.Settings.Default.Reload();
                Assert.Equal("studio.local", TelopAssistants.Properties.Settings.Default.OBSAddr);
                // Entries run from 6 down to 0, and each one indexes expected: entry 1, for
                // example, must show exactly the data set, write panel, file and key tabs, in that
                // order.
                for (int entry = 6; entry >= 0; entry--)
                {
                    app.Page(entry);
                    string pages = App.On(() => string.Join(" ", app.Get<TabControl>("MenuTab").TabPages.Cast<TabPage>().Select(p => p.Name)));
                    Assert.Equal(expected[entry], pages);
                }
                // Each editor stays hidden until something is selected.
                app.Page(2);
                Assert.False(App.On(() => app.Get<Panel>("SequenceEditorPanel").Visible));
                app.Page(1);
                Assert.False(App.On(() => app.Get<Panel>("DatasetEditorPanel").Visible));
                app.AddDataSet("Opening", new object[] { true, "Caption", "", true, "Hello" });
            }
            // These reads come after the using block, so they check what disposing the harness
            // wrote to disk.
            Assert.Contains("Opening", File.ReadAllText(Path.Combine(App.ConfigRoot, "dataset.dat")));
            Assert.Contains("TelopAssistants Ver.", File.ReadAllText(Path.Combine(App.ConfigRoot, "system.log")));
        }
    }
}
