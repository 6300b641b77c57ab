using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelopAssistants;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The program's main form, started from a clean ~/TelopAssistants and default settings on
    /// one shared UI thread with a message loop. Private members are reached by reflection.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public static readonly string ConfigRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TelopAssistants");
        private static readonly Control ui = StartUiThread();
        public readonly ControlMain Form;

        public App(Action<TelopAssistants.Properties.Settings> settings = null, string dataset = null)
        {
            Directory.CreateDirectory(ConfigRoot);
            File.Delete(Path.Combine(ConfigRoot, "system.log"));
            File.Delete(Path.Combine(ConfigRoot, "dataset.dat"));
            if (dataset != null)
            {
                File.Copy(dataset, Path.Combine(ConfigRoot, "dataset.dat"));
            }
            var defaults = TelopAssistants.Properties.Settings.Default;
            foreach (SettingsProperty property in defaults.Properties)
            {
                defaults[property.Name] = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString((string)property.DefaultValue);
            }
            settings?.Invoke(defaults);
            Form = On(() => { var form = new ControlMain(); form.Show(); return form; });
        }

        private static Control StartUiThread()
        {
            Control control = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return control;
        }

        public static T On<T>(Func<T> work)
        {
            try
            {
                return (T)ui.Invoke(work);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void On(Action work)
        {
            On(() => { work(); return 0; });
        }

        public T Get<T>(string name)
        {
            return On(() => (T)Field(name).GetValue(Form));
        }

        public void Set(string name, object value)
        {
            On(() => Field(name).SetValue(Form, value));
        }

        public object Call(string name, params object[] args)
        {
            return On(() =>
            {
                try
                {
                    return typeof(ControlMain).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Form, args);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            });
        }

        /// <summary>
        /// Shows the pages of a main menu entry, as a click on it does.
        /// </summary>
        public void Page(int entry)
        {
            On(() =>
            {
                var menu = Get<ListView>("MainMenu");
                menu.Focus();
                menu.FocusedItem = menu.Items[entry];
                menu.Items[entry].Selected = true;
            });
        }

        /// <summary>
        /// Clicks a handler with no sender and no arguments, as the code itself does.
        /// </summary>
        public void Click(string handler)
        {
            Call(handler, null, EventArgs.Empty);
        }

        private static FieldInfo Field(string name)
        {
            return typeof(ControlMain).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public string[] Log()
        {
            return On(() => Get<ListBox>("LogList").Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }

        /// <summary>
        /// Adds a data set through the Add button, selects it and fills its editor rows
        /// (enable, source, file, visible, text), then stores them by selecting nothing.
        /// </summary>
        public int AddDataSet(string name, params object[][] rows)
        {
            return On(() =>
            {
                Click("TagLine_Add_Click");
                var list = Get<ListBox>("DataSetList");
                list.SelectedIndex = list.Items.Count - 1;
                Get<TextBox>("DataSet_Name").Text = name;
                var editor = Get<DataGridView>("DataSetEditor");
                foreach (var row in rows)
                {
                    var source = (DataGridViewComboBoxColumn)editor.Columns[1];
                    if (!source.Items.Contains(row[1])) source.Items.Add(row[1]);
                    editor.Rows.Add(row);
                }
                list.SelectedIndex = -1;
                return list.Items.Count - 1;
            });
        }

        /// <summary>
        /// Adds a sequence through the Add button, selects it and fills its steps (enable, mode
        /// 0 relative or 1 clock, time, data set or ◆sequence, param), then stores them by
        /// selecting nothing.
        /// </summary>
        public int AddSequence(string name, bool loop, params object[][] steps)
        {
            return On(() =>
            {
                Click("SequenceAdd_Click");
                var list = Get<ListBox>("SequenceList");
                list.SelectedIndex = list.Items.Count - 1;
                Get<TextBox>("SequenceName").Text = name;
                Get<CheckBox>("EnableSequence").Checked = true;
                Get<CheckBox>("loopSequence").Checked = loop;
                var editor = Get<DataGridView>("SequenceEditor");
                foreach (var step in steps)
                {
                    editor.Rows.Add(step[0], ((DataGridViewComboBoxColumn)editor.Columns[1]).Items[(int)step[1]], step[2], step[3], step[4]);
                }
                list.SelectedIndex = -1;
                return list.Items.Count - 1;
            });
        }

        /// <summary>
        /// Starts work that opens a modal window on the UI thread, answers that window once it is
        /// shown, and returns what the work returned after the window closed.
        /// </summary>
        public static object Modal(Func<object> work, Action<Form> answer)
        {
            var (result, window) = Open(work);
            On(() => answer(window));
            return Finish(result);
        }

        /// <summary>
        /// Starts work on the UI thread and returns it with the window it opens.
        /// </summary>
        public static (IAsyncResult, Form) Open(Func<object> work)
        {
            var before = On(() => Application.OpenForms.Cast<Form>().ToList());
            var result = ui.BeginInvoke(work);
            Form window = null;
            Assert.True(WaitUntil(() => (window = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible))) != null), "no window opened");
            return (result, window);
        }

        public static object Finish(IAsyncResult result)
        {
            Assert.True(result.AsyncWaitHandle.WaitOne(10000), "the window stayed open");
            return ui.EndInvoke(result);
        }

        public static bool WaitUntil(Func<bool> condition, int milliseconds = 8000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Disconnects OBS first: its socket is shared by every client in the process.
        /// </summary>
        public void Dispose()
        {
            Click("btn_OBSDisConnect_Click");
            On(() => Form.Close());
        }
    }

    /// <summary>
    /// The OBS stand-in (stubs/ObsStandIn) on a free port with a copy of its shipped state; each
    /// line it prints is kept.
    /// </summary>
    internal sealed class Obs : IDisposable
    {
        public readonly int Port = App.FreePort();
        public const string Password = "telop";
        private readonly Process process;
        private readonly List<string> lines = new List<string>();

        public Obs()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "TelopAssistants.sln"))) root = Path.GetDirectoryName(root);
            string dll = Directory.GetFiles(Path.Combine(root, "stubs", "ObsStandIn", "bin"), "ObsStandIn.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTime).First();
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + Port)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            Assert.True(WaitFor("listening"), "the OBS stand-in did not start");
        }

        public string Address => "ws://127.0.0.1:" + Port;

        public string[] Lines
        {
            get { lock (lines) return lines.ToArray(); }
        }

        public bool WaitFor(string text, int milliseconds = 8000)
        {
            return App.WaitUntil(() => Lines.Any(line => line.Contains(text)), milliseconds);
        }

        public void Forget()
        {
            lock (lines) lines.Clear();
        }

        /// <summary>
        /// Closes every client's connection, as OBS does when its server restarts.
        /// </summary>
        public void CloseConnections()
        {
            process.StandardInput.WriteLine("close");
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
