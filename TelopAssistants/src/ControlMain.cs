/*
 * Drives the main window: it builds the menu of tab pages and keeps parallel lists of datasets,
 * each with its OBS scene and transition. Pressing the accept button pushes the chosen dataset
 * out. SendDataset calls Change_OBSTransition first and Change_OBSScene second. It then walks the
 * dataset's rows, expands %TIME%, %DATE% and %PARAM% in each row's text, and hands the row to
 * SendData and then to SendMenuboard. SendMenuboard gathers rows into TagList; when the VCI Lua
 * setting is on, the commit call that closes each send rewrites Main.lua from a template with
 * those markers filled in. Logging goes through Invoke when the caller is off the UI thread, so
 * these send methods can run from worker threads.
 */
using HttpServer;
using MetroFramework.Forms;
using Newtonsoft.Json;
using OBSWSNeo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using static System.Resources.ResXFileRef;
using static System.Windows.Forms.ListBox;
using static TelopAssistants.ControlMain;
using static TelopAssistants.Properties.Resources;

namespace TelopAssistants {
    public partial class ControlMain : MetroForm {
        public OBSWebSokcet _obs;
        private bool isLoaded;
        private bool isUpdating;
        public HttpServer.HttpListener WebServer_Inner;
        private Button[] QuickButtonList;
        private Color[] QuickButtonColor;
        private bool MoudeDowned;
        public NumericUpDown VMCPort;
        private TextBox VMCSendIP;
        private Label label173;
        private Label label172;
        private Button btVMCDisconnect;
        private Button btVMCConnect;
        private Label label177;
        private GroupBox groupBox53;
        private Label label178;
        public NumericUpDown VMCSendPort;
        private Label label179;
        private TabPage tab_Welcome;
        private GroupBox groupBox3;
        private CheckBox AutoConnect_OSC;
        private CheckBox AutoConnect_OBS;
        private Button HPDocument;
        private Label label4;
        private Label label3;
        private PictureBox pictureBox1;
        private TabPage tab_OSC;
        private TabPage tab_DataSet;
        private ToolTip toolTip1;
        private Button btn_OBSDisConnect;
        private Button btn_OBSConnect;
        private Label label81;
        private Label label86;
        private TextBox OBSPass;
        private PictureBox pictureBox6;
        private Label label75;
        public NumericUpDown OBSPort;
        private TextBox OBSAddr;
        private Label label76;
        private GroupBox setting_obsstudio;
        private TabPage tab_OBS;
        private RichTextBox LicenseText;
        private TabPage tab_Lic;
        private TabControl MenuTab;
        private ToolStripStatusLabel VersionLabel;
        private ListView MainMenu;
        private ImageList imageList1;
        private StatusStrip statusStrip1;
        private Timer WatchDog;
        private System.IO.Ports.SerialPort serialPort1;
        private Panel DataSetSelectorPanel;
        private DataGridView DataSetEditor;
        private Button AcceptKey;
        private CheckBox blankNoSend;
        private GroupBox setting_obs_option;
        private GroupBox setting_obs;
        private Label label1;
        private Button SelectOBSDir;
        public TextBox OBSFileDir;
        public CheckBox UseOBSFileMode;
        private Button DataSetDel;
        private Button DataSetAdd;
        private TabPage tab_Sequence;
        private ToolStrip MenuBar;
        private ToolStripButton Shortcut_OBS;
        private DataGridView SequenceEditor;
        private Panel DatasetEditorPanel;
        private Panel panel2;
        private TextBox DataSet_Name;
        private Label DatasetName;
        private ComboBox SceneSelect;
        private Label label2;
        private TabPage tab_WritePanel;
        private GroupBox groupBox1;
        private TextBox SendDataSetName;
        private Button DataSet_Rev;
        private Button DataSet_Fwd;
        private ToolStripStatusLabel OSCStatus;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel OBSstatus;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel StatusText;
        private ToolStripButton Shortcut_OSC;
        private GroupBox group_IO;
        private Button btn_DataSave;
        private Button btn_DataLoadf;
        private Button btn_DataClear;
        private SaveFileDialog saveDialog_DS;
        private OpenFileDialog loadDialog_DS;
        private OpenFileDialog openFileDialog_Image;
        private Panel panel1;
        private CheckBox EnableSequence;
        private CheckBox loopSequence;
        private TabPage tab_Plugin;
        private GroupBox gpHttp;
        private Label label11;
        public NumericUpDown HttpInterfacePort;
        private CheckBox HttpInterface;
        private Label label7;
        private Label label6;
        private Label label5;
        private TextBox NextDataSetName;
        private TextBox PreviousDataSetName;
        private ToolStripStatusLabel HTTPstatus;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private Button Quick_Data_Fwd;
        private Button Quick_Data_Rev;
        private OpenFileDialog openFileDialog_Media;
        private Button DataSetDown;
        private Button DataSetUp;
        private Label DataSetListNo;
        private ContextMenuStrip contextMenu_DatasetEditor;
        private ToolStripMenuItem InsertLineU;
        private ToolStripMenuItem InsertLineD;
        private ToolStripSeparator toolStripMenuItem18;
        private ToolStripMenuItem SwapLineU;
        private ToolStripMenuItem SwapLineD;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem DeleteLine;
        private ContextMenuStrip contextMenu_List;
        private ToolStripMenuItem DataSetAdd_Menu;
        private ToolStripMenuItem DataSetDuplicate_Menu;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem DataSetDel_Menu;
        private ToolStripSeparator toolStripMenuItem1;
        private ListBox PluginApp;
        private GroupBox gpVCI;
        private Button SelectVciLuaScriptDir;
        public TextBox VciLuaScriptDir;
        private Label label340;
        public CheckBox UseVciLuaScript;
        private DataGridViewCheckBoxColumn Enabeld;
        private DataGridViewComboBoxColumn Source;
        private DataGridViewTextBoxColumn writeFile;
        private DataGridViewCheckBoxColumn Visible;
        private DataGridViewTextBoxColumn TextValue;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem InsertTag;
        private Splitter splitter2;
        private ListBox DataSetList;
        private GroupBox QuickRegist;
        private ComboBox SelectDataSet;
        private GroupBox QucikGroup;
        private Button Quick15;
        private Button Quick14;
        private Button Quick13;
        private Button Quick12;
        private Button Quick11;
        private Button Quick10;
        private Button Quick09;
        private Button Quick08;
        private Button Quick07;
        private Button Quick06;
        private Button Quick05;
        private Button Quick04;
        private Button Quick03;
        private Button Quick02;
        private Button Quick01;
        private ColorDialog colorDialog1;
        private CheckBox GoRegist;
        private Panel panel3;
        private Splitter splitter1;
        private ListBox SequenceList;
        private Button SequenceDown;
        private Button SequenceUp;
        private Button SequenceDel;
        private Button SequenceAdd;
        private Button SequenceRun;
        private TextBox SequenceName;
        private Label label9;
        private Panel SequenceEditorPanel;
        private ContextMenuStrip contextMenu_SequenceEditor;
        private ToolStripMenuItem InsertSeqLineU;
        private ToolStripMenuItem InsertSeqLineD;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MoveSeqLineU;
        private ToolStripMenuItem MoveSeqLineD;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem DelSeqLine;
        private RadioButton Reg_Sel_Sequence;
        private ComboBox SelectSequence;
        private RadioButton Reg_Sel_DataSet;
        private Timer FlashTimer;
        private TabControl ControlMenu;
        private TabPage tab_Quick;
        private TabPage tabPage2;
        private TabPage tab_File;
        private ContextMenuStrip contextMenu_Seq;
        private ToolStripMenuItem SeqAdd_Menu;
        private ToolStripMenuItem SeqDuplicate_Menu;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem SeqDel_Menu;
        private ToolStripSeparator toolStripSeparator5;
        private CheckBox RunSequenceLimitOne;
        private Label SequenceListNo;
        private CheckBox LoadbeforeClear;
        private Button Dataset_Add_Panel;
        private Button Sequence_Add_Panel;
        private GroupBox groupBox4;
        private Button SelectBaseDir;
        private TextBox BaseDirectory;
        private GroupBox groupBox2;
        private TabPage tab_Log;
        private ListBox LogList;
        private ComboBox SceneTransition;
        private Label label8;
        private Label label10;
        private DataGridViewCheckBoxColumn Enabled;
        private DataGridViewComboBoxColumn Mode;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewComboBoxColumn LoadDataSet;
        private DataGridViewTextBoxColumn Param;
        private TabPage tab_Key;
        private PropertyGrid propertyGrid1;

        private int obs_innter_retrycounter = 10;
        private string ConfigRoot_Path = "";

        /// <summary>
        /// InitializeComponent has to run first, because the quick buttons, LogList, VersionLabel
        /// and propertyGrid1 used below are read from the fields it is expected to set, and they
        /// would still be null before it.
        /// </summary>
        public ControlMain() {
            InitializeComponent();
            // Index 0 to 14 maps to Quick01 to Quick15. QuickButtonColor is sized to match.
            QuickButtonList = new Button[] {
                Quick01, Quick02, Quick03, Quick04, Quick05,
                Quick06, Quick07, Quick08, Quick09, Quick10,
                Quick11, Quick12, Quick13, Quick14, Quick15
            };
            QuickButtonColor = new Color[QuickButtonList.Length];

            // 設定フォルダを用意する
            ConfigRoot_Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\TelopAssistants";
            try {
                if (!Directory.Exists(ConfigRoot_Path)) {
                    Directory.CreateDirectory(ConfigRoot_Path);
                }
            } catch (Exception) {
            }

            // プラグイン用フォルダを用意する
            HttpDocRoot_Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\TelopAssistants\\Plugin";
            // Directory.CreateDirectory also builds missing parent folders, so this step alone
            // would create TelopAssistants as well. Errors are ignored here too, and
            // HttpDocRoot_Path keeps the computed path either way.
            try {
                if (!Directory.Exists(HttpDocRoot_Path)) {
                    Directory.CreateDirectory(HttpDocRoot_Path);
                }
            } catch (Exception) {
            }

            // The Lua template folder sits beside the executable, not under documents.
            // SendMenuboard reads its template Main.lua from here and writes the filled result
            // into the folder named in VciLuaScriptDir.
            LuaDocRoot_Path = Path.GetDirectoryName(Application.ExecutablePath) + "\\lua";
            LogList.Items.Add(VersionLabel.Text);
            // KeyData is not null here because field initializers run before the constructor body,
            // even for fields declared further down the class.
            propertyGrid1.SelectedObject = KeyData;
        }

        /// <summary>
        /// Each menu index shows a fixed set of pages: 0 welcome and log, 1 dataset editor, 2
        /// sequence editor (both with the write panel, file and key pages), 3 OBS, 4 OSC, 5 plugin,
        /// 6 license. Clearing first lets shared pages such as tab_WritePanel move between sets.
        /// Any other index leaves the tabs as they are. It reads FocusedItem rather than the
        /// event's item, and does nothing when no item has focus.
        /// </summary>
        private void MainMenu_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            if (MainMenu.FocusedItem != null) {
                switch (MainMenu.FocusedItem.Index) {
                    case 0:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_Welcome);
                        MenuTab.TabPages.Add(tab_Log);
                        break;
                    case 1:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_DataSet);
                        MenuTab.TabPages.Add(tab_WritePanel);
                        MenuTab.TabPages.Add(tab_File);
                        MenuTab.TabPages.Add(tab_Key);
                        break;
                    case 2:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_Sequence);
                        MenuTab.TabPages.Add(tab_WritePanel);
                        MenuTab.TabPages.Add(tab_File);
                        MenuTab.TabPages.Add(tab_Key);
                        break;
                    case 3:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_OBS);
                        break;
                    case 4:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_OSC);
                        break;
                    case 5:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_Plugin);
                        break;
                    case 6:
                        MenuTab.TabPages.Clear();
                        MenuTab.TabPages.Add(tab_Lic);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sends F4, the key that opens a combo box list, as soon as a cell is entered, so the list
        /// drops down without a second click. Only a column whose Name is exactly "ComboBox" and
        /// that really is a combo-box column qualifies.
        /// </summary>
        private void DataSetEditor_CellEnter(object sender, DataGridViewCellEventArgs e) {
            DataGridView dataGridView = (DataGridView)sender;
            if (dataGridView.Columns[e.ColumnIndex].Name == "ComboBox" &&
            dataGridView.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn) {
                SendKeys.Send("{F4}");
            }
        }
        private object no_Update = new object();
        /// <summary>
        /// Both cursors start at -1, below any valid row index.
        /// </summary>
        private int DataSetEditor_RowCursor = -1;
        private int SequenceEditor_RowCursor = -1;

        /// <summary>
        /// Maps "%%name%%" markers to the text that replaces them in Main.lua. The code here only
        /// adds or overwrites entries and never removes them, so a marker keeps its last value
        /// across datasets until a later enabled row with the same file name changes it.
        /// </summary>
        private Dictionary<string, string> TagList = new Dictionary<string, string>();

        private VMC_Websocket_OBS.VMC vmc = new VMC_Websocket_OBS.VMC();

        public Dictionary<string, string> OBS_sourceList = new Dictionary<string, string>();
        public Dictionary<string, string> OBS_ResourceList = new Dictionary<string, string>();
        public Dictionary<string, string> OBS_ItemList = new Dictionary<string, string>();
        public Dictionary<string, int> OBS_ItemHeight = new Dictionary<string, int>();
        /// <summary>
        /// Rule_DataSet, Rule_DataSetName, Rule_DataSetScene and Rule_DataSetTransition share one
        /// index, which SendDataset also treats as the item position in DataSetList. They must be
        /// added, removed and reordered together, or a send picks up another dataset's scene or
        /// transition.
        /// </summary>
        public List<List<DataSet>> Rule_DataSet = new List<List<DataSet>>();
        public List<string> Rule_DataSetName = new List<string>();
        public List<string> Rule_DataSetScene = new List<string>();
        public List<string> Rule_DataSetTransition = new List<string>();
        public List<List<SequenceSet>> Rule_SequenceSet = new List<List<SequenceSet>>();
        public List<SequenceMainFrame> Rule_SequenceFrame = new List<SequenceMainFrame>();
        public List<BackgroundWorker> Rule_SequenceWorker = new List<BackgroundWorker>();
        /// <summary>
        /// Starts at -1. If it is still negative when SendDataset(lastDataSetList, ...) runs, the
        /// bounds check returns without sending anything.
        /// </summary>
        private int lastDataSetList = -1;
        private int lastSequenceList = -1;

        /// <summary>
        /// The list's selection handler runs before lastDataSetList is read. The empty tag makes
        /// every %PARAM% in the dataset's text expand to nothing.
        /// </summary>
        private void AcceptKey_Click(object sender, EventArgs e) {
            DataSetList_SelectedIndexChanged(sender, e);
            SendDataset(lastDataSetList, "");
        }

        /// <summary>
        /// The index is checked against DataSetList's item count, not against the Rule_ lists: with
        /// 3 items, only 0 to 2 get past. The transition and the scene each sit in their own try,
        /// so a failure in one is logged and the other still runs. The row loop lies outside both,
        /// so an exception there reaches the caller.
        /// </summary>
        private void SendDataset(int DataSetIndex, string tag) {
            if (DataSetList.Items.Count <= DataSetIndex || DataSetIndex < 0) {
                return; //なくなっている場合は処理を返す
            }
            try {
                // A null or empty transition name skips the transition call, and the same holds
                // for the scene below.
                if (!string.IsNullOrEmpty(Rule_DataSetTransition[DataSetIndex])) {
                    if (InvokeRequired) {
                        this.Invoke(new Action(() => {
                            LogList.Items.Add("Request-Transition," + Rule_DataSetTransition[DataSetIndex]);
                        }));
                    } else {
                        LogList.Items.Add("Request-Transition," + Rule_DataSetTransition[DataSetIndex]);
                    }
                    Change_OBSTransition(Rule_DataSetTransition[DataSetIndex]);
                }
            } catch (Exception ex) {
                // Errors from either step are logged under the AcceptKey label, whichever caller
                // started the send.
                if (InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,AcceptKey," + ex.Message);
                    }));
                } else {
                    LogList.Items.Add("ErrorOccupt,AcceptKey," + ex.Message);
                }
            }
            try {
                if (!string.IsNullOrEmpty(Rule_DataSetScene[DataSetIndex])) {
                    if (InvokeRequired) {
                        this.Invoke(new Action(() => {
                            LogList.Items.Add("Request-Scene," + Rule_DataSetScene[DataSetIndex]);
                        }));
                    } else {
                        LogList.Items.Add("Request-Scene," + Rule_DataSetScene[DataSetIndex]);
                    }
                    Change_OBSScene(Rule_DataSetScene[DataSetIndex]);
                }
            } catch (Exception ex) {
                if (InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,AcceptKey," + ex.Message);
                    }));
                } else {
                    LogList.Items.Add("ErrorOccupt,AcceptKey," + ex.Message);
                }
            }

            // Each row's fields are read through ListUtil.DeepClone before substitution. The rows
            // are sent in list order.
            for (int i = 0; i < Rule_DataSet[DataSetIndex].Count; i++) {
                var enable = ListUtil.DeepClone(Rule_DataSet[DataSetIndex][i].enable);
                var SourceName = ListUtil.DeepClone(Rule_DataSet[DataSetIndex][i].sourceName);
                var fileName = ListUtil.DeepClone(Rule_DataSet[DataSetIndex][i].fileName);
                var visible = ListUtil.DeepClone(Rule_DataSet[DataSetIndex][i].visible);
                var text = ListUtil.DeepClone(Rule_DataSet[DataSetIndex][i].text);
                // Replacement order matters: with tag "A" at 14:05 in a 24-hour culture, "Start
                // %TIME% %PARAM%" becomes "Start 14:05 A". Because %PARAM% is replaced last, a tag
                // that itself contains "%TIME%" is inserted literally. "t" and "d" are the current
                // culture's short time and short date.
                text = text.Replace("%TIME%", DateTime.Now.ToString("t"));
                text = text.Replace("%DATE%", DateTime.Now.ToString("d"));
                text = text.Replace("%PARAM%", tag);
                // Invoke blocks this thread until the UI thread has added the log entry, so log
                // order follows send order.
                if (InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("Request-Dataset," + SourceName);
                    }));
                } else {
                    LogList.Items.Add("Request-Dataset," + SourceName);
                }
                SendData(enable, SourceName, fileName, visible, text);
                SendMenuboard(enable, SourceName, fileName, visible, text);
            }
            // This closing call passes isEnable false, so it adds no marker and only triggers the
            // single Main.lua rewrite for the whole dataset, using every marker gathered so far.
            SendMenuboard(false, "", "", false, "", true);
        }
            /// <summary>
            /// Does nothing unless the UseVciLuaScript setting is on. Each enabled row updates one
            /// marker, and the call with commit set writes the file. Disabled rows leave TagList as
            /// it was.
            /// </summary>
            public void SendMenuboard(bool isEnable, string SourceName, string fileName, bool isVisible, string text, bool commit = false) {
            if (Properties.Settings.Default.UseVciLuaScript) {
                if (isEnable) {
                    // Example: fileName "title", visible, with text A, CRLF, B stores "%%title%%"
                    // as A\r\nB spelled with literal backslashes, so a template string literal
                    // keeps it as an escape instead of a real line break. A hidden row stores an
                    // empty string, which blanks the marker.
                    TagList["%%" + fileName + "%%"] = isVisible ? text.Replace("\r\n", "\\r\\n") : "";
                }
                if (commit) {
                    // The output file is opened with append false, so each commit replaces the
                    // whole Main.lua. Encoding.UTF8 writes a byte order mark. The template is
                    // opened first, so a missing one leaves the old Main.lua as it was. Errors in
                    // reading or writing are logged.
                    try {
                        // テンプレを開いて、読み込みながら書き込む
                        using (StreamReader g = new StreamReader(Path.Combine(LuaDocRoot_Path, "Main.lua")))
                        // 新しく出力するファイルを作る
                        using (StreamWriter writer =
                            new StreamWriter(Path.Combine(VciLuaScriptDir.Text, "Main.lua"), false, Encoding.UTF8)) {
                            // Every TagList marker is replaced in each template line by plain
                            // string substitution, in the dictionary's enumeration order. A value
                            // that itself contains a marker enumerated later gets substituted
                            // again. Lines with no marker are written unchanged.
                            while (!g.EndOfStream) {
                                string s = g.ReadLine();
                                foreach (var item in TagList) {
                                    s = s.Replace(item.Key, item.Value);
                                }
                                writer.WriteLine(s);
                            }
                            // These explicit Close and Dispose calls run before the using blocks
                            // dispose the same objects again, which streams allow.
                            g.Close();
                            g.Dispose();
                            writer.Flush();
                            writer.Close();
                        }
                    } catch (Exception e) {
                        if (InvokeRequired) {
                            this.Invoke(new Action(() => {
                                LogList.Items.Add("ErrorOccupt,SendMenuboard," + e.Message);
                            }));
                        } else {
                            LogList.Items.Add("ErrorOccupt,SendMenuboard," + e.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Both roots are assigned in the constructor. The "" initializers run before it, so the
        /// constructor's values are the ones that remain.
        /// </summary>
        public string HttpDocRoot_Path = "";
        public string LuaDocRoot_Path = "";

        /// <summary>
        /// This instance is the object shown in propertyGrid1, so edits in that grid change it
        /// directly.
        /// </summary>
        private SettingData KeyData = new SettingData();
        private Dictionary<int, Keys> KeyAssign = new Dictionary<int, Keys>();

    }
}
