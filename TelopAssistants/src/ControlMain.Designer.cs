namespace TelopAssistants
{
    public partial class ControlMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ControlMain));
            this.VMCPort = new System.Windows.Forms.NumericUpDown();
            this.VMCSendIP = new System.Windows.Forms.TextBox();
            this.label173 = new System.Windows.Forms.Label();
            this.label172 = new System.Windows.Forms.Label();
            this.btVMCDisconnect = new System.Windows.Forms.Button();
            this.btVMCConnect = new System.Windows.Forms.Button();
            this.label177 = new System.Windows.Forms.Label();
            this.groupBox53 = new System.Windows.Forms.GroupBox();
            this.label178 = new System.Windows.Forms.Label();
            this.VMCSendPort = new System.Windows.Forms.NumericUpDown();
            this.label179 = new System.Windows.Forms.Label();
            this.tab_Welcome = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.SelectBaseDir = new System.Windows.Forms.Button();
            this.BaseDirectory = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RunSequenceLimitOne = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.AutoConnect_OSC = new System.Windows.Forms.CheckBox();
            this.AutoConnect_OBS = new System.Windows.Forms.CheckBox();
            this.HPDocument = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tab_OSC = new System.Windows.Forms.TabPage();
            this.tab_DataSet = new System.Windows.Forms.TabPage();
            this.DatasetEditorPanel = new System.Windows.Forms.Panel();
            this.DataSetEditor = new System.Windows.Forms.DataGridView();
            this.Enabeld = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.writeFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Visible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TextValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenu_DatasetEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertLineU = new System.Windows.Forms.ToolStripMenuItem();
            this.InsertLineD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.SwapLineU = new System.Windows.Forms.ToolStripMenuItem();
            this.SwapLineD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.InsertTag = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SceneTransition = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.Dataset_Add_Panel = new System.Windows.Forms.Button();
            this.DataSetListNo = new System.Windows.Forms.Label();
            this.SceneSelect = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.DataSet_Name = new System.Windows.Forms.TextBox();
            this.DatasetName = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.DataSetList = new System.Windows.Forms.ListBox();
            this.contextMenu_List = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DataSetAdd_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.DataSetDuplicate_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.DataSetDel_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.DataSetSelectorPanel = new System.Windows.Forms.Panel();
            this.DataSetDown = new System.Windows.Forms.Button();
            this.DataSetUp = new System.Windows.Forms.Button();
            this.Quick_Data_Fwd = new System.Windows.Forms.Button();
            this.Quick_Data_Rev = new System.Windows.Forms.Button();
            this.DataSetDel = new System.Windows.Forms.Button();
            this.DataSetAdd = new System.Windows.Forms.Button();
            this.AcceptKey = new System.Windows.Forms.Button();
            this.btn_OBSDisConnect = new System.Windows.Forms.Button();
            this.btn_OBSConnect = new System.Windows.Forms.Button();
            this.label81 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.OBSPass = new System.Windows.Forms.TextBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.label75 = new System.Windows.Forms.Label();
            this.OBSPort = new System.Windows.Forms.NumericUpDown();
            this.OBSAddr = new System.Windows.Forms.TextBox();
            this.label76 = new System.Windows.Forms.Label();
            this.setting_obsstudio = new System.Windows.Forms.GroupBox();
            this.blankNoSend = new System.Windows.Forms.CheckBox();
            this.tab_OBS = new System.Windows.Forms.TabPage();
            this.setting_obs_option = new System.Windows.Forms.GroupBox();
            this.setting_obs = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SelectOBSDir = new System.Windows.Forms.Button();
            this.OBSFileDir = new System.Windows.Forms.TextBox();
            this.UseOBSFileMode = new System.Windows.Forms.CheckBox();
            this.LicenseText = new System.Windows.Forms.RichTextBox();
            this.tab_Lic = new System.Windows.Forms.TabPage();
            this.MenuTab = new System.Windows.Forms.TabControl();
            this.tab_WritePanel = new System.Windows.Forms.TabPage();
            this.ControlMenu = new System.Windows.Forms.TabControl();
            this.tab_Quick = new System.Windows.Forms.TabPage();
            this.QucikGroup = new System.Windows.Forms.GroupBox();
            this.Quick15 = new System.Windows.Forms.Button();
            this.Quick14 = new System.Windows.Forms.Button();
            this.Quick13 = new System.Windows.Forms.Button();
            this.Quick12 = new System.Windows.Forms.Button();
            this.Quick11 = new System.Windows.Forms.Button();
            this.Quick10 = new System.Windows.Forms.Button();
            this.Quick09 = new System.Windows.Forms.Button();
            this.Quick08 = new System.Windows.Forms.Button();
            this.Quick07 = new System.Windows.Forms.Button();
            this.Quick06 = new System.Windows.Forms.Button();
            this.Quick05 = new System.Windows.Forms.Button();
            this.Quick04 = new System.Windows.Forms.Button();
            this.Quick03 = new System.Windows.Forms.Button();
            this.Quick02 = new System.Windows.Forms.Button();
            this.Quick01 = new System.Windows.Forms.Button();
            this.QuickRegist = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.Reg_Sel_Sequence = new System.Windows.Forms.RadioButton();
            this.SelectSequence = new System.Windows.Forms.ComboBox();
            this.Reg_Sel_DataSet = new System.Windows.Forms.RadioButton();
            this.GoRegist = new System.Windows.Forms.CheckBox();
            this.SelectDataSet = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.NextDataSetName = new System.Windows.Forms.TextBox();
            this.PreviousDataSetName = new System.Windows.Forms.TextBox();
            this.SendDataSetName = new System.Windows.Forms.TextBox();
            this.DataSet_Rev = new System.Windows.Forms.Button();
            this.DataSet_Fwd = new System.Windows.Forms.Button();
            this.tab_Sequence = new System.Windows.Forms.TabPage();
            this.SequenceEditorPanel = new System.Windows.Forms.Panel();
            this.SequenceEditor = new System.Windows.Forms.DataGridView();
            this.Enabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Mode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LoadDataSet = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Param = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenu_SequenceEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.InsertSeqLineU = new System.Windows.Forms.ToolStripMenuItem();
            this.InsertSeqLineD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MoveSeqLineU = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveSeqLineD = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.DelSeqLine = new System.Windows.Forms.ToolStripMenuItem();
            this.panel3 = new System.Windows.Forms.Panel();
            this.Sequence_Add_Panel = new System.Windows.Forms.Button();
            this.SequenceListNo = new System.Windows.Forms.Label();
            this.SequenceName = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.EnableSequence = new System.Windows.Forms.CheckBox();
            this.loopSequence = new System.Windows.Forms.CheckBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.SequenceList = new System.Windows.Forms.ListBox();
            this.contextMenu_Seq = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SeqAdd_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.SeqDuplicate_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.SeqDel_Menu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SequenceDown = new System.Windows.Forms.Button();
            this.SequenceUp = new System.Windows.Forms.Button();
            this.SequenceDel = new System.Windows.Forms.Button();
            this.SequenceAdd = new System.Windows.Forms.Button();
            this.SequenceRun = new System.Windows.Forms.Button();
            this.tab_Plugin = new System.Windows.Forms.TabPage();
            this.gpVCI = new System.Windows.Forms.GroupBox();
            this.SelectVciLuaScriptDir = new System.Windows.Forms.Button();
            this.VciLuaScriptDir = new System.Windows.Forms.TextBox();
            this.label340 = new System.Windows.Forms.Label();
            this.UseVciLuaScript = new System.Windows.Forms.CheckBox();
            this.gpHttp = new System.Windows.Forms.GroupBox();
            this.PluginApp = new System.Windows.Forms.ListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.HttpInterfacePort = new System.Windows.Forms.NumericUpDown();
            this.HttpInterface = new System.Windows.Forms.CheckBox();
            this.tab_File = new System.Windows.Forms.TabPage();
            this.LoadbeforeClear = new System.Windows.Forms.CheckBox();
            this.group_IO = new System.Windows.Forms.GroupBox();
            this.btn_DataSave = new System.Windows.Forms.Button();
            this.btn_DataLoadf = new System.Windows.Forms.Button();
            this.btn_DataClear = new System.Windows.Forms.Button();
            this.tab_Log = new System.Windows.Forms.TabPage();
            this.LogList = new System.Windows.Forms.ListBox();
            this.tab_Key = new System.Windows.Forms.TabPage();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.VersionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.HTTPstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.OSCStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.OBSstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MenuBar = new System.Windows.Forms.ToolStrip();
            this.Shortcut_OBS = new System.Windows.Forms.ToolStripButton();
            this.Shortcut_OSC = new System.Windows.Forms.ToolStripButton();
            this.WatchDog = new System.Windows.Forms.Timer(this.components);
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.saveDialog_DS = new System.Windows.Forms.SaveFileDialog();
            this.loadDialog_DS = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog_Image = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog_Media = new System.Windows.Forms.OpenFileDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.FlashTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.VMCPort)).BeginInit();
            this.groupBox53.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VMCSendPort)).BeginInit();
            this.tab_Welcome.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tab_OSC.SuspendLayout();
            this.tab_DataSet.SuspendLayout();
            this.DatasetEditorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataSetEditor)).BeginInit();
            this.contextMenu_DatasetEditor.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenu_List.SuspendLayout();
            this.DataSetSelectorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OBSPort)).BeginInit();
            this.setting_obsstudio.SuspendLayout();
            this.tab_OBS.SuspendLayout();
            this.setting_obs_option.SuspendLayout();
            this.setting_obs.SuspendLayout();
            this.tab_Lic.SuspendLayout();
            this.MenuTab.SuspendLayout();
            this.tab_WritePanel.SuspendLayout();
            this.ControlMenu.SuspendLayout();
            this.tab_Quick.SuspendLayout();
            this.QucikGroup.SuspendLayout();
            this.QuickRegist.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tab_Sequence.SuspendLayout();
            this.SequenceEditorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SequenceEditor)).BeginInit();
            this.contextMenu_SequenceEditor.SuspendLayout();
            this.panel3.SuspendLayout();
            this.contextMenu_Seq.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tab_Plugin.SuspendLayout();
            this.gpVCI.SuspendLayout();
            this.gpHttp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HttpInterfacePort)).BeginInit();
            this.tab_File.SuspendLayout();
            this.group_IO.SuspendLayout();
            this.tab_Log.SuspendLayout();
            this.tab_Key.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.MenuBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // VMCPort
            // 
            resources.ApplyResources(this.VMCPort, "VMCPort");
            this.VMCPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.VMCPort.Name = "VMCPort";
            this.VMCPort.Value = new decimal(new int[] {
            39544,
            0,
            0,
            0});
            this.VMCPort.ValueChanged += new System.EventHandler(this.Setting_Save);
            // 
            // VMCSendIP
            // 
            resources.ApplyResources(this.VMCSendIP, "VMCSendIP");
            this.VMCSendIP.Name = "VMCSendIP";
            this.VMCSendIP.TextChanged += new System.EventHandler(this.Setting_Save);
            // 
            // label173
            // 
            resources.ApplyResources(this.label173, "label173");
            this.label173.Name = "label173";
            // 
            // label172
            // 
            resources.ApplyResources(this.label172, "label172");
            this.label172.Name = "label172";
            // 
            // btVMCDisconnect
            // 
            resources.ApplyResources(this.btVMCDisconnect, "btVMCDisconnect");
            this.btVMCDisconnect.Name = "btVMCDisconnect";
            this.btVMCDisconnect.UseVisualStyleBackColor = true;
            this.btVMCDisconnect.Click += new System.EventHandler(this.btVMCDisconnect_Click);
            // 
            // btVMCConnect
            // 
            resources.ApplyResources(this.btVMCConnect, "btVMCConnect");
            this.btVMCConnect.Name = "btVMCConnect";
            this.btVMCConnect.UseVisualStyleBackColor = true;
            this.btVMCConnect.Click += new System.EventHandler(this.btVMCConnect_Click);
            // 
            // label177
            // 
            resources.ApplyResources(this.label177, "label177");
            this.label177.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.label177.Name = "label177";
            // 
            // groupBox53
            // 
            this.groupBox53.Controls.Add(this.VMCPort);
            this.groupBox53.Controls.Add(this.VMCSendIP);
            this.groupBox53.Controls.Add(this.label173);
            this.groupBox53.Controls.Add(this.label178);
            this.groupBox53.Controls.Add(this.VMCSendPort);
            this.groupBox53.Controls.Add(this.label179);
            resources.ApplyResources(this.groupBox53, "groupBox53");
            this.groupBox53.Name = "groupBox53";
            this.groupBox53.TabStop = false;
            // 
            // label178
            // 
            resources.ApplyResources(this.label178, "label178");
            this.label178.Name = "label178";
            // 
            // VMCSendPort
            // 
            resources.ApplyResources(this.VMCSendPort, "VMCSendPort");
            this.VMCSendPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.VMCSendPort.Name = "VMCSendPort";
            this.VMCSendPort.Value = new decimal(new int[] {
            39545,
            0,
            0,
            0});
            this.VMCSendPort.ValueChanged += new System.EventHandler(this.Setting_Save);
            // 
            // label179
            // 
            resources.ApplyResources(this.label179, "label179");
            this.label179.Name = "label179";
            // 
            // tab_Welcome
            // 
            this.tab_Welcome.Controls.Add(this.groupBox4);
            this.tab_Welcome.Controls.Add(this.groupBox2);
            this.tab_Welcome.Controls.Add(this.groupBox3);
            this.tab_Welcome.Controls.Add(this.HPDocument);
            this.tab_Welcome.Controls.Add(this.label4);
            this.tab_Welcome.Controls.Add(this.label3);
            this.tab_Welcome.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.tab_Welcome, "tab_Welcome");
            this.tab_Welcome.Name = "tab_Welcome";
            this.tab_Welcome.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.SelectBaseDir);
            this.groupBox4.Controls.Add(this.BaseDirectory);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // SelectBaseDir
            // 
            resources.ApplyResources(this.SelectBaseDir, "SelectBaseDir");
            this.SelectBaseDir.Name = "SelectBaseDir";
            this.SelectBaseDir.UseVisualStyleBackColor = true;
            this.SelectBaseDir.Click += new System.EventHandler(this.SelectBaseDir_Click);
            // 
            // BaseDirectory
            // 
            resources.ApplyResources(this.BaseDirectory, "BaseDirectory");
            this.BaseDirectory.Name = "BaseDirectory";
            this.BaseDirectory.TextChanged += new System.EventHandler(this.BaseDirectory_TextChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RunSequenceLimitOne);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // RunSequenceLimitOne
            // 
            resources.ApplyResources(this.RunSequenceLimitOne, "RunSequenceLimitOne");
            this.RunSequenceLimitOne.Name = "RunSequenceLimitOne";
            this.RunSequenceLimitOne.UseVisualStyleBackColor = true;
            this.RunSequenceLimitOne.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.AutoConnect_OSC);
            this.groupBox3.Controls.Add(this.AutoConnect_OBS);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // AutoConnect_OSC
            // 
            resources.ApplyResources(this.AutoConnect_OSC, "AutoConnect_OSC");
            this.AutoConnect_OSC.Name = "AutoConnect_OSC";
            this.AutoConnect_OSC.UseVisualStyleBackColor = true;
            this.AutoConnect_OSC.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // AutoConnect_OBS
            // 
            resources.ApplyResources(this.AutoConnect_OBS, "AutoConnect_OBS");
            this.AutoConnect_OBS.Name = "AutoConnect_OBS";
            this.AutoConnect_OBS.UseVisualStyleBackColor = true;
            this.AutoConnect_OBS.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // HPDocument
            // 
            resources.ApplyResources(this.HPDocument, "HPDocument");
            this.HPDocument.Name = "HPDocument";
            this.HPDocument.UseVisualStyleBackColor = true;
            this.HPDocument.Click += new System.EventHandler(this.HPDocument_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // tab_OSC
            // 
            this.tab_OSC.Controls.Add(this.label172);
            this.tab_OSC.Controls.Add(this.btVMCDisconnect);
            this.tab_OSC.Controls.Add(this.btVMCConnect);
            this.tab_OSC.Controls.Add(this.label177);
            this.tab_OSC.Controls.Add(this.groupBox53);
            resources.ApplyResources(this.tab_OSC, "tab_OSC");
            this.tab_OSC.Name = "tab_OSC";
            this.tab_OSC.UseVisualStyleBackColor = true;
            // 
            // tab_DataSet
            // 
            this.tab_DataSet.Controls.Add(this.DatasetEditorPanel);
            this.tab_DataSet.Controls.Add(this.splitter2);
            this.tab_DataSet.Controls.Add(this.DataSetList);
            this.tab_DataSet.Controls.Add(this.DataSetSelectorPanel);
            resources.ApplyResources(this.tab_DataSet, "tab_DataSet");
            this.tab_DataSet.Name = "tab_DataSet";
            this.tab_DataSet.UseVisualStyleBackColor = true;
            // 
            // DatasetEditorPanel
            // 
            this.DatasetEditorPanel.Controls.Add(this.DataSetEditor);
            this.DatasetEditorPanel.Controls.Add(this.panel2);
            resources.ApplyResources(this.DatasetEditorPanel, "DatasetEditorPanel");
            this.DatasetEditorPanel.Name = "DatasetEditorPanel";
            // 
            // DataSetEditor
            // 
            this.DataSetEditor.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.DataSetEditor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataSetEditor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Enabeld,
            this.Source,
            this.writeFile,
            this.Visible,
            this.TextValue});
            this.DataSetEditor.ContextMenuStrip = this.contextMenu_DatasetEditor;
            resources.ApplyResources(this.DataSetEditor, "DataSetEditor");
            this.DataSetEditor.MultiSelect = false;
            this.DataSetEditor.Name = "DataSetEditor";
            this.DataSetEditor.RowTemplate.Height = 21;
            this.DataSetEditor.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.DataSetEditor_CellBeginEdit);
            this.DataSetEditor.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataSetEditor_CellValueChanged);
            this.DataSetEditor.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataSetEditor_CellEnter);
            this.DataSetEditor.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataSetList_SelectedIndexChanged);
            this.DataSetEditor.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataSetEditor_CellMouseMove);
            this.DataSetEditor.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataSetEditor_CellPainting);
            this.DataSetEditor.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataSetEditor_CellValueChanged);
            this.DataSetEditor.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataSetEditor_DataError);
            this.DataSetEditor.Leave += new System.EventHandler(this.DataSetList_SelectedIndexChanged);
            // 
            // Enabeld
            // 
            resources.ApplyResources(this.Enabeld, "Enabeld");
            this.Enabeld.Name = "Enabeld";
            this.Enabeld.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Source
            // 
            resources.ApplyResources(this.Source, "Source");
            this.Source.Name = "Source";
            this.Source.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Source.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // writeFile
            // 
            resources.ApplyResources(this.writeFile, "writeFile");
            this.writeFile.Name = "writeFile";
            // 
            // Visible
            // 
            resources.ApplyResources(this.Visible, "Visible");
            this.Visible.Name = "Visible";
            // 
            // TextValue
            // 
            this.TextValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.TextValue, "TextValue");
            this.TextValue.Name = "TextValue";
            this.TextValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // contextMenu_DatasetEditor
            // 
            this.contextMenu_DatasetEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertLineU,
            this.InsertLineD,
            this.toolStripMenuItem18,
            this.SwapLineU,
            this.SwapLineD,
            this.toolStripSeparator1,
            this.DeleteLine,
            this.toolStripMenuItem3,
            this.InsertTag});
            this.contextMenu_DatasetEditor.Name = "contextMenu_DatasetEditor";
            resources.ApplyResources(this.contextMenu_DatasetEditor, "contextMenu_DatasetEditor");
            // 
            // InsertLineU
            // 
            this.InsertLineU.Name = "InsertLineU";
            resources.ApplyResources(this.InsertLineU, "InsertLineU");
            this.InsertLineU.Click += new System.EventHandler(this.InsertLineU_Click);
            // 
            // InsertLineD
            // 
            this.InsertLineD.Name = "InsertLineD";
            resources.ApplyResources(this.InsertLineD, "InsertLineD");
            this.InsertLineD.Click += new System.EventHandler(this.InsertLineD_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            resources.ApplyResources(this.toolStripMenuItem18, "toolStripMenuItem18");
            // 
            // SwapLineU
            // 
            this.SwapLineU.Name = "SwapLineU";
            resources.ApplyResources(this.SwapLineU, "SwapLineU");
            this.SwapLineU.Click += new System.EventHandler(this.SwapLineU_Click);
            // 
            // SwapLineD
            // 
            this.SwapLineD.Name = "SwapLineD";
            resources.ApplyResources(this.SwapLineD, "SwapLineD");
            this.SwapLineD.Click += new System.EventHandler(this.SwapLineD_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // DeleteLine
            // 
            this.DeleteLine.Name = "DeleteLine";
            resources.ApplyResources(this.DeleteLine, "DeleteLine");
            this.DeleteLine.Click += new System.EventHandler(this.DeleteLine_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // InsertTag
            // 
            this.InsertTag.Name = "InsertTag";
            resources.ApplyResources(this.InsertTag, "InsertTag");
            this.InsertTag.Click += new System.EventHandler(this.InsertTag_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.SceneTransition);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.Dataset_Add_Panel);
            this.panel2.Controls.Add(this.DataSetListNo);
            this.panel2.Controls.Add(this.SceneSelect);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.DataSet_Name);
            this.panel2.Controls.Add(this.DatasetName);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // SceneTransition
            // 
            this.SceneTransition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SceneTransition.FormattingEnabled = true;
            resources.ApplyResources(this.SceneTransition, "SceneTransition");
            this.SceneTransition.Name = "SceneTransition";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // Dataset_Add_Panel
            // 
            resources.ApplyResources(this.Dataset_Add_Panel, "Dataset_Add_Panel");
            this.Dataset_Add_Panel.Name = "Dataset_Add_Panel";
            this.Dataset_Add_Panel.UseVisualStyleBackColor = true;
            this.Dataset_Add_Panel.Click += new System.EventHandler(this.Dataset_Add_Panel_Click);
            // 
            // DataSetListNo
            // 
            resources.ApplyResources(this.DataSetListNo, "DataSetListNo");
            this.DataSetListNo.Name = "DataSetListNo";
            // 
            // SceneSelect
            // 
            this.SceneSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SceneSelect.FormattingEnabled = true;
            resources.ApplyResources(this.SceneSelect, "SceneSelect");
            this.SceneSelect.Name = "SceneSelect";
            this.SceneSelect.SelectedIndexChanged += new System.EventHandler(this.DataSetList_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // DataSet_Name
            // 
            resources.ApplyResources(this.DataSet_Name, "DataSet_Name");
            this.DataSet_Name.Name = "DataSet_Name";
            this.DataSet_Name.TextChanged += new System.EventHandler(this.DataSetList_SelectedIndexChanged);
            this.DataSet_Name.Leave += new System.EventHandler(this.DataSetList_SelectedIndexChanged);
            // 
            // DatasetName
            // 
            resources.ApplyResources(this.DatasetName, "DatasetName");
            this.DatasetName.Name = "DatasetName";
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // DataSetList
            // 
            this.DataSetList.ContextMenuStrip = this.contextMenu_List;
            resources.ApplyResources(this.DataSetList, "DataSetList");
            this.DataSetList.FormattingEnabled = true;
            this.DataSetList.Name = "DataSetList";
            this.DataSetList.SelectedIndexChanged += new System.EventHandler(this.DataSetList_SelectedIndexChanged);
            this.DataSetList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataSetList_KeyDown);
            // 
            // contextMenu_List
            // 
            this.contextMenu_List.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataSetAdd_Menu,
            this.DataSetDuplicate_Menu,
            this.toolStripMenuItem2,
            this.DataSetDel_Menu,
            this.toolStripMenuItem1});
            this.contextMenu_List.Name = "contextMenu_List";
            resources.ApplyResources(this.contextMenu_List, "contextMenu_List");
            // 
            // DataSetAdd_Menu
            // 
            this.DataSetAdd_Menu.Name = "DataSetAdd_Menu";
            resources.ApplyResources(this.DataSetAdd_Menu, "DataSetAdd_Menu");
            this.DataSetAdd_Menu.Click += new System.EventHandler(this.TagLine_Add_Click);
            // 
            // DataSetDuplicate_Menu
            // 
            this.DataSetDuplicate_Menu.Name = "DataSetDuplicate_Menu";
            resources.ApplyResources(this.DataSetDuplicate_Menu, "DataSetDuplicate_Menu");
            this.DataSetDuplicate_Menu.Click += new System.EventHandler(this.DataSetDuplicate_Menu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // DataSetDel_Menu
            // 
            this.DataSetDel_Menu.Name = "DataSetDel_Menu";
            resources.ApplyResources(this.DataSetDel_Menu, "DataSetDel_Menu");
            this.DataSetDel_Menu.Click += new System.EventHandler(this.TagLine_Del_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // DataSetSelectorPanel
            // 
            this.DataSetSelectorPanel.Controls.Add(this.DataSetDown);
            this.DataSetSelectorPanel.Controls.Add(this.DataSetUp);
            this.DataSetSelectorPanel.Controls.Add(this.Quick_Data_Fwd);
            this.DataSetSelectorPanel.Controls.Add(this.Quick_Data_Rev);
            this.DataSetSelectorPanel.Controls.Add(this.DataSetDel);
            this.DataSetSelectorPanel.Controls.Add(this.DataSetAdd);
            this.DataSetSelectorPanel.Controls.Add(this.AcceptKey);
            resources.ApplyResources(this.DataSetSelectorPanel, "DataSetSelectorPanel");
            this.DataSetSelectorPanel.Name = "DataSetSelectorPanel";
            // 
            // DataSetDown
            // 
            resources.ApplyResources(this.DataSetDown, "DataSetDown");
            this.DataSetDown.Name = "DataSetDown";
            this.DataSetDown.UseVisualStyleBackColor = true;
            this.DataSetDown.Click += new System.EventHandler(this.DataSetDown_Click);
            // 
            // DataSetUp
            // 
            resources.ApplyResources(this.DataSetUp, "DataSetUp");
            this.DataSetUp.Name = "DataSetUp";
            this.DataSetUp.UseVisualStyleBackColor = true;
            this.DataSetUp.Click += new System.EventHandler(this.DataSetUp_Click);
            // 
            // Quick_Data_Fwd
            // 
            resources.ApplyResources(this.Quick_Data_Fwd, "Quick_Data_Fwd");
            this.Quick_Data_Fwd.Name = "Quick_Data_Fwd";
            this.Quick_Data_Fwd.UseVisualStyleBackColor = true;
            this.Quick_Data_Fwd.Click += new System.EventHandler(this.Quick_Data_Rev_Click);
            // 
            // Quick_Data_Rev
            // 
            resources.ApplyResources(this.Quick_Data_Rev, "Quick_Data_Rev");
            this.Quick_Data_Rev.Name = "Quick_Data_Rev";
            this.Quick_Data_Rev.UseVisualStyleBackColor = true;
            this.Quick_Data_Rev.Click += new System.EventHandler(this.Quick_Data_Rev_Click);
            // 
            // DataSetDel
            // 
            resources.ApplyResources(this.DataSetDel, "DataSetDel");
            this.DataSetDel.Name = "DataSetDel";
            this.DataSetDel.UseVisualStyleBackColor = true;
            this.DataSetDel.Click += new System.EventHandler(this.TagLine_Del_Click);
            // 
            // DataSetAdd
            // 
            resources.ApplyResources(this.DataSetAdd, "DataSetAdd");
            this.DataSetAdd.Name = "DataSetAdd";
            this.DataSetAdd.UseVisualStyleBackColor = true;
            this.DataSetAdd.Click += new System.EventHandler(this.TagLine_Add_Click);
            // 
            // AcceptKey
            // 
            resources.ApplyResources(this.AcceptKey, "AcceptKey");
            this.AcceptKey.Name = "AcceptKey";
            this.AcceptKey.UseVisualStyleBackColor = true;
            this.AcceptKey.Click += new System.EventHandler(this.AcceptKey_Click);
            // 
            // btn_OBSDisConnect
            // 
            resources.ApplyResources(this.btn_OBSDisConnect, "btn_OBSDisConnect");
            this.btn_OBSDisConnect.Name = "btn_OBSDisConnect";
            this.btn_OBSDisConnect.UseVisualStyleBackColor = true;
            this.btn_OBSDisConnect.Click += new System.EventHandler(this.btn_OBSDisConnect_Click);
            // 
            // btn_OBSConnect
            // 
            resources.ApplyResources(this.btn_OBSConnect, "btn_OBSConnect");
            this.btn_OBSConnect.Name = "btn_OBSConnect";
            this.btn_OBSConnect.UseVisualStyleBackColor = true;
            this.btn_OBSConnect.Click += new System.EventHandler(this.btn_OBSConnect_Click);
            // 
            // label81
            // 
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            // 
            // label86
            // 
            resources.ApplyResources(this.label86, "label86");
            this.label86.Name = "label86";
            // 
            // OBSPass
            // 
            resources.ApplyResources(this.OBSPass, "OBSPass");
            this.OBSPass.Name = "OBSPass";
            this.toolTip1.SetToolTip(this.OBSPass, resources.GetString("OBSPass.ToolTip"));
            this.OBSPass.TextChanged += new System.EventHandler(this.Setting_Save);
            // 
            // pictureBox6
            // 
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // label75
            // 
            resources.ApplyResources(this.label75, "label75");
            this.label75.Name = "label75";
            // 
            // OBSPort
            // 
            resources.ApplyResources(this.OBSPort, "OBSPort");
            this.OBSPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.OBSPort.Name = "OBSPort";
            this.toolTip1.SetToolTip(this.OBSPort, resources.GetString("OBSPort.ToolTip"));
            this.OBSPort.Value = new decimal(new int[] {
            4444,
            0,
            0,
            0});
            this.OBSPort.ValueChanged += new System.EventHandler(this.Setting_Save);
            // 
            // OBSAddr
            // 
            resources.ApplyResources(this.OBSAddr, "OBSAddr");
            this.OBSAddr.Name = "OBSAddr";
            this.toolTip1.SetToolTip(this.OBSAddr, resources.GetString("OBSAddr.ToolTip"));
            this.OBSAddr.TextChanged += new System.EventHandler(this.Setting_Save);
            // 
            // label76
            // 
            resources.ApplyResources(this.label76, "label76");
            this.label76.Name = "label76";
            // 
            // setting_obsstudio
            // 
            this.setting_obsstudio.Controls.Add(this.label81);
            this.setting_obsstudio.Controls.Add(this.label86);
            this.setting_obsstudio.Controls.Add(this.OBSPass);
            this.setting_obsstudio.Controls.Add(this.pictureBox6);
            this.setting_obsstudio.Controls.Add(this.label75);
            this.setting_obsstudio.Controls.Add(this.OBSPort);
            this.setting_obsstudio.Controls.Add(this.OBSAddr);
            this.setting_obsstudio.Controls.Add(this.label76);
            resources.ApplyResources(this.setting_obsstudio, "setting_obsstudio");
            this.setting_obsstudio.Name = "setting_obsstudio";
            this.setting_obsstudio.TabStop = false;
            // 
            // blankNoSend
            // 
            resources.ApplyResources(this.blankNoSend, "blankNoSend");
            this.blankNoSend.Name = "blankNoSend";
            this.blankNoSend.UseVisualStyleBackColor = true;
            this.blankNoSend.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // tab_OBS
            // 
            this.tab_OBS.Controls.Add(this.setting_obs_option);
            this.tab_OBS.Controls.Add(this.setting_obs);
            this.tab_OBS.Controls.Add(this.setting_obsstudio);
            this.tab_OBS.Controls.Add(this.btn_OBSDisConnect);
            this.tab_OBS.Controls.Add(this.btn_OBSConnect);
            resources.ApplyResources(this.tab_OBS, "tab_OBS");
            this.tab_OBS.Name = "tab_OBS";
            this.tab_OBS.UseVisualStyleBackColor = true;
            // 
            // setting_obs_option
            // 
            this.setting_obs_option.Controls.Add(this.blankNoSend);
            resources.ApplyResources(this.setting_obs_option, "setting_obs_option");
            this.setting_obs_option.Name = "setting_obs_option";
            this.setting_obs_option.TabStop = false;
            // 
            // setting_obs
            // 
            this.setting_obs.Controls.Add(this.label1);
            this.setting_obs.Controls.Add(this.SelectOBSDir);
            this.setting_obs.Controls.Add(this.OBSFileDir);
            this.setting_obs.Controls.Add(this.UseOBSFileMode);
            resources.ApplyResources(this.setting_obs, "setting_obs");
            this.setting_obs.Name = "setting_obs";
            this.setting_obs.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SelectOBSDir
            // 
            resources.ApplyResources(this.SelectOBSDir, "SelectOBSDir");
            this.SelectOBSDir.Name = "SelectOBSDir";
            this.SelectOBSDir.UseVisualStyleBackColor = true;
            this.SelectOBSDir.Click += new System.EventHandler(this.SelectOBSDir_Click);
            // 
            // OBSFileDir
            // 
            resources.ApplyResources(this.OBSFileDir, "OBSFileDir");
            this.OBSFileDir.Name = "OBSFileDir";
            this.OBSFileDir.TextChanged += new System.EventHandler(this.Setting_Save);
            // 
            // UseOBSFileMode
            // 
            resources.ApplyResources(this.UseOBSFileMode, "UseOBSFileMode");
            this.UseOBSFileMode.Name = "UseOBSFileMode";
            this.UseOBSFileMode.UseVisualStyleBackColor = true;
            this.UseOBSFileMode.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // LicenseText
            // 
            resources.ApplyResources(this.LicenseText, "LicenseText");
            this.LicenseText.Name = "LicenseText";
            // 
            // tab_Lic
            // 
            this.tab_Lic.Controls.Add(this.LicenseText);
            resources.ApplyResources(this.tab_Lic, "tab_Lic");
            this.tab_Lic.Name = "tab_Lic";
            this.tab_Lic.UseVisualStyleBackColor = true;
            // 
            // MenuTab
            // 
            resources.ApplyResources(this.MenuTab, "MenuTab");
            this.MenuTab.Controls.Add(this.tab_Welcome);
            this.MenuTab.Controls.Add(this.tab_DataSet);
            this.MenuTab.Controls.Add(this.tab_WritePanel);
            this.MenuTab.Controls.Add(this.tab_Sequence);
            this.MenuTab.Controls.Add(this.tab_OSC);
            this.MenuTab.Controls.Add(this.tab_OBS);
            this.MenuTab.Controls.Add(this.tab_Plugin);
            this.MenuTab.Controls.Add(this.tab_Lic);
            this.MenuTab.Controls.Add(this.tab_File);
            this.MenuTab.Controls.Add(this.tab_Log);
            this.MenuTab.Controls.Add(this.tab_Key);
            this.MenuTab.Name = "MenuTab";
            this.MenuTab.SelectedIndex = 0;
            // 
            // tab_WritePanel
            // 
            this.tab_WritePanel.Controls.Add(this.ControlMenu);
            resources.ApplyResources(this.tab_WritePanel, "tab_WritePanel");
            this.tab_WritePanel.Name = "tab_WritePanel";
            this.tab_WritePanel.UseVisualStyleBackColor = true;
            this.tab_WritePanel.Enter += new System.EventHandler(this.tabQuick_Enter);
            // 
            // ControlMenu
            // 
            resources.ApplyResources(this.ControlMenu, "ControlMenu");
            this.ControlMenu.Controls.Add(this.tab_Quick);
            this.ControlMenu.Controls.Add(this.tabPage2);
            this.ControlMenu.Multiline = true;
            this.ControlMenu.Name = "ControlMenu";
            this.ControlMenu.SelectedIndex = 0;
            // 
            // tab_Quick
            // 
            this.tab_Quick.Controls.Add(this.QucikGroup);
            this.tab_Quick.Controls.Add(this.QuickRegist);
            resources.ApplyResources(this.tab_Quick, "tab_Quick");
            this.tab_Quick.Name = "tab_Quick";
            this.tab_Quick.UseVisualStyleBackColor = true;
            this.tab_Quick.Enter += new System.EventHandler(this.tabQuick_Enter);
            // 
            // QucikGroup
            // 
            this.QucikGroup.Controls.Add(this.Quick15);
            this.QucikGroup.Controls.Add(this.Quick14);
            this.QucikGroup.Controls.Add(this.Quick13);
            this.QucikGroup.Controls.Add(this.Quick12);
            this.QucikGroup.Controls.Add(this.Quick11);
            this.QucikGroup.Controls.Add(this.Quick10);
            this.QucikGroup.Controls.Add(this.Quick09);
            this.QucikGroup.Controls.Add(this.Quick08);
            this.QucikGroup.Controls.Add(this.Quick07);
            this.QucikGroup.Controls.Add(this.Quick06);
            this.QucikGroup.Controls.Add(this.Quick05);
            this.QucikGroup.Controls.Add(this.Quick04);
            this.QucikGroup.Controls.Add(this.Quick03);
            this.QucikGroup.Controls.Add(this.Quick02);
            this.QucikGroup.Controls.Add(this.Quick01);
            resources.ApplyResources(this.QucikGroup, "QucikGroup");
            this.QucikGroup.Name = "QucikGroup";
            this.QucikGroup.TabStop = false;
            // 
            // Quick15
            // 
            this.Quick15.AllowDrop = true;
            resources.ApplyResources(this.Quick15, "Quick15");
            this.Quick15.Name = "Quick15";
            this.Quick15.UseVisualStyleBackColor = true;
            this.Quick15.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick15.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick15.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick15.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick15.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick14
            // 
            this.Quick14.AllowDrop = true;
            resources.ApplyResources(this.Quick14, "Quick14");
            this.Quick14.Name = "Quick14";
            this.Quick14.UseVisualStyleBackColor = true;
            this.Quick14.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick14.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick14.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick14.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick14.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick13
            // 
            this.Quick13.AllowDrop = true;
            resources.ApplyResources(this.Quick13, "Quick13");
            this.Quick13.Name = "Quick13";
            this.Quick13.UseVisualStyleBackColor = true;
            this.Quick13.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick13.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick13.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick13.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick12
            // 
            this.Quick12.AllowDrop = true;
            resources.ApplyResources(this.Quick12, "Quick12");
            this.Quick12.Name = "Quick12";
            this.Quick12.UseVisualStyleBackColor = true;
            this.Quick12.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick12.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick12.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick12.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick11
            // 
            this.Quick11.AllowDrop = true;
            resources.ApplyResources(this.Quick11, "Quick11");
            this.Quick11.Name = "Quick11";
            this.Quick11.UseVisualStyleBackColor = true;
            this.Quick11.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick11.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick11.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick11.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick10
            // 
            this.Quick10.AllowDrop = true;
            resources.ApplyResources(this.Quick10, "Quick10");
            this.Quick10.Name = "Quick10";
            this.Quick10.UseVisualStyleBackColor = true;
            this.Quick10.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick10.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick10.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick10.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick09
            // 
            this.Quick09.AllowDrop = true;
            resources.ApplyResources(this.Quick09, "Quick09");
            this.Quick09.Name = "Quick09";
            this.Quick09.UseVisualStyleBackColor = true;
            this.Quick09.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick09.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick09.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick09.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick09.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick08
            // 
            this.Quick08.AllowDrop = true;
            resources.ApplyResources(this.Quick08, "Quick08");
            this.Quick08.Name = "Quick08";
            this.Quick08.UseVisualStyleBackColor = true;
            this.Quick08.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick08.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick08.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick08.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick08.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick07
            // 
            this.Quick07.AllowDrop = true;
            resources.ApplyResources(this.Quick07, "Quick07");
            this.Quick07.Name = "Quick07";
            this.Quick07.UseVisualStyleBackColor = true;
            this.Quick07.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick07.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick07.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick07.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick07.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick06
            // 
            this.Quick06.AllowDrop = true;
            resources.ApplyResources(this.Quick06, "Quick06");
            this.Quick06.Name = "Quick06";
            this.Quick06.UseVisualStyleBackColor = true;
            this.Quick06.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick06.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick06.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick06.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick06.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick05
            // 
            this.Quick05.AllowDrop = true;
            resources.ApplyResources(this.Quick05, "Quick05");
            this.Quick05.Name = "Quick05";
            this.Quick05.UseVisualStyleBackColor = true;
            this.Quick05.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick05.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick05.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick05.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick05.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick04
            // 
            this.Quick04.AllowDrop = true;
            resources.ApplyResources(this.Quick04, "Quick04");
            this.Quick04.Name = "Quick04";
            this.Quick04.UseVisualStyleBackColor = true;
            this.Quick04.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick04.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick04.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick04.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick03
            // 
            this.Quick03.AllowDrop = true;
            resources.ApplyResources(this.Quick03, "Quick03");
            this.Quick03.Name = "Quick03";
            this.Quick03.UseVisualStyleBackColor = true;
            this.Quick03.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick03.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick03.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick03.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick02
            // 
            this.Quick02.AllowDrop = true;
            resources.ApplyResources(this.Quick02, "Quick02");
            this.Quick02.Name = "Quick02";
            this.Quick02.UseVisualStyleBackColor = true;
            this.Quick02.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick02.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick02.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick02.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // Quick01
            // 
            this.Quick01.AllowDrop = true;
            resources.ApplyResources(this.Quick01, "Quick01");
            this.Quick01.Name = "Quick01";
            this.Quick01.UseVisualStyleBackColor = true;
            this.Quick01.Click += new System.EventHandler(this.Quick01_Click);
            this.Quick01.DragDrop += new System.Windows.Forms.DragEventHandler(this.Quick01_DragDrop);
            this.Quick01.DragEnter += new System.Windows.Forms.DragEventHandler(this.Quick01_DragEnter);
            this.Quick01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Quick01_MouseDown);
            this.Quick01.MouseLeave += new System.EventHandler(this.Quick01_MouseLeave);
            // 
            // QuickRegist
            // 
            this.QuickRegist.Controls.Add(this.label10);
            this.QuickRegist.Controls.Add(this.Reg_Sel_Sequence);
            this.QuickRegist.Controls.Add(this.SelectSequence);
            this.QuickRegist.Controls.Add(this.Reg_Sel_DataSet);
            this.QuickRegist.Controls.Add(this.GoRegist);
            this.QuickRegist.Controls.Add(this.SelectDataSet);
            resources.ApplyResources(this.QuickRegist, "QuickRegist");
            this.QuickRegist.Name = "QuickRegist";
            this.QuickRegist.TabStop = false;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // Reg_Sel_Sequence
            // 
            resources.ApplyResources(this.Reg_Sel_Sequence, "Reg_Sel_Sequence");
            this.Reg_Sel_Sequence.Name = "Reg_Sel_Sequence";
            this.Reg_Sel_Sequence.UseVisualStyleBackColor = true;
            // 
            // SelectSequence
            // 
            this.SelectSequence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectSequence.FormattingEnabled = true;
            resources.ApplyResources(this.SelectSequence, "SelectSequence");
            this.SelectSequence.Name = "SelectSequence";
            this.SelectSequence.SelectedIndexChanged += new System.EventHandler(this.SelectSequence_SelectedIndexChanged);
            // 
            // Reg_Sel_DataSet
            // 
            resources.ApplyResources(this.Reg_Sel_DataSet, "Reg_Sel_DataSet");
            this.Reg_Sel_DataSet.Checked = true;
            this.Reg_Sel_DataSet.Name = "Reg_Sel_DataSet";
            this.Reg_Sel_DataSet.TabStop = true;
            this.Reg_Sel_DataSet.UseVisualStyleBackColor = true;
            // 
            // GoRegist
            // 
            resources.ApplyResources(this.GoRegist, "GoRegist");
            this.GoRegist.Name = "GoRegist";
            this.GoRegist.UseVisualStyleBackColor = true;
            this.GoRegist.CheckedChanged += new System.EventHandler(this.GoRegist_CheckedChanged);
            // 
            // SelectDataSet
            // 
            this.SelectDataSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectDataSet.FormattingEnabled = true;
            resources.ApplyResources(this.SelectDataSet, "SelectDataSet");
            this.SelectDataSet.Name = "SelectDataSet";
            this.SelectDataSet.SelectedIndexChanged += new System.EventHandler(this.SelectDataSet_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.NextDataSetName);
            this.groupBox1.Controls.Add(this.PreviousDataSetName);
            this.groupBox1.Controls.Add(this.SendDataSetName);
            this.groupBox1.Controls.Add(this.DataSet_Rev);
            this.groupBox1.Controls.Add(this.DataSet_Fwd);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // NextDataSetName
            // 
            resources.ApplyResources(this.NextDataSetName, "NextDataSetName");
            this.NextDataSetName.Name = "NextDataSetName";
            this.NextDataSetName.ReadOnly = true;
            // 
            // PreviousDataSetName
            // 
            resources.ApplyResources(this.PreviousDataSetName, "PreviousDataSetName");
            this.PreviousDataSetName.Name = "PreviousDataSetName";
            this.PreviousDataSetName.ReadOnly = true;
            // 
            // SendDataSetName
            // 
            resources.ApplyResources(this.SendDataSetName, "SendDataSetName");
            this.SendDataSetName.Name = "SendDataSetName";
            this.SendDataSetName.ReadOnly = true;
            // 
            // DataSet_Rev
            // 
            resources.ApplyResources(this.DataSet_Rev, "DataSet_Rev");
            this.DataSet_Rev.Name = "DataSet_Rev";
            this.DataSet_Rev.UseVisualStyleBackColor = true;
            this.DataSet_Rev.Click += new System.EventHandler(this.DataSet_Rev_Click);
            // 
            // DataSet_Fwd
            // 
            resources.ApplyResources(this.DataSet_Fwd, "DataSet_Fwd");
            this.DataSet_Fwd.Name = "DataSet_Fwd";
            this.DataSet_Fwd.UseVisualStyleBackColor = true;
            this.DataSet_Fwd.Click += new System.EventHandler(this.DataSet_Fwd_Click);
            // 
            // tab_Sequence
            // 
            this.tab_Sequence.Controls.Add(this.SequenceEditorPanel);
            this.tab_Sequence.Controls.Add(this.splitter1);
            this.tab_Sequence.Controls.Add(this.SequenceList);
            this.tab_Sequence.Controls.Add(this.panel1);
            resources.ApplyResources(this.tab_Sequence, "tab_Sequence");
            this.tab_Sequence.Name = "tab_Sequence";
            this.tab_Sequence.UseVisualStyleBackColor = true;
            // 
            // SequenceEditorPanel
            // 
            this.SequenceEditorPanel.Controls.Add(this.SequenceEditor);
            this.SequenceEditorPanel.Controls.Add(this.panel3);
            resources.ApplyResources(this.SequenceEditorPanel, "SequenceEditorPanel");
            this.SequenceEditorPanel.Name = "SequenceEditorPanel";
            // 
            // SequenceEditor
            // 
            this.SequenceEditor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SequenceEditor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Enabled,
            this.Mode,
            this.Time,
            this.LoadDataSet,
            this.Param});
            this.SequenceEditor.ContextMenuStrip = this.contextMenu_SequenceEditor;
            resources.ApplyResources(this.SequenceEditor, "SequenceEditor");
            this.SequenceEditor.MultiSelect = false;
            this.SequenceEditor.Name = "SequenceEditor";
            this.SequenceEditor.RowTemplate.Height = 21;
            this.SequenceEditor.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SequenceEditor.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.SequenceEditor_CellBeginEdit);
            this.SequenceEditor.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.SequenceEditor_CellEndEdit);
            this.SequenceEditor.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataSetEditor_CellEnter);
            this.SequenceEditor.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.SequenceEditor_CellMouseMove);
            this.SequenceEditor.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.SequenceEditor_CellValueChanged);
            this.SequenceEditor.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.DataSetEditor_DataError);
            this.SequenceEditor.Validating += new System.ComponentModel.CancelEventHandler(this.SequenceEditor_Validating);
            // 
            // Enabled
            // 
            resources.ApplyResources(this.Enabled, "Enabled");
            this.Enabled.Name = "Enabled";
            // 
            // Mode
            // 
            this.Mode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(this.Mode, "Mode");
            this.Mode.Items.AddRange(new object[] {
            "相対時間（⊿）",
            "実時間"});
            this.Mode.Name = "Mode";
            // 
            // Time
            // 
            resources.ApplyResources(this.Time, "Time");
            this.Time.Name = "Time";
            // 
            // LoadDataSet
            // 
            this.LoadDataSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(this.LoadDataSet, "LoadDataSet");
            this.LoadDataSet.Name = "LoadDataSet";
            this.LoadDataSet.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // Param
            // 
            resources.ApplyResources(this.Param, "Param");
            this.Param.Name = "Param";
            // 
            // contextMenu_SequenceEditor
            // 
            this.contextMenu_SequenceEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InsertSeqLineU,
            this.InsertSeqLineD,
            this.toolStripSeparator2,
            this.MoveSeqLineU,
            this.MoveSeqLineD,
            this.toolStripSeparator3,
            this.DelSeqLine});
            this.contextMenu_SequenceEditor.Name = "contextMenu_DatasetEditor";
            resources.ApplyResources(this.contextMenu_SequenceEditor, "contextMenu_SequenceEditor");
            // 
            // InsertSeqLineU
            // 
            this.InsertSeqLineU.Name = "InsertSeqLineU";
            resources.ApplyResources(this.InsertSeqLineU, "InsertSeqLineU");
            this.InsertSeqLineU.Click += new System.EventHandler(this.InsertSeqLineU_Click);
            // 
            // InsertSeqLineD
            // 
            this.InsertSeqLineD.Name = "InsertSeqLineD";
            resources.ApplyResources(this.InsertSeqLineD, "InsertSeqLineD");
            this.InsertSeqLineD.Click += new System.EventHandler(this.InsertSeqLineD_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // MoveSeqLineU
            // 
            this.MoveSeqLineU.Name = "MoveSeqLineU";
            resources.ApplyResources(this.MoveSeqLineU, "MoveSeqLineU");
            this.MoveSeqLineU.Click += new System.EventHandler(this.MoveSeqLineU_Click);
            // 
            // MoveSeqLineD
            // 
            this.MoveSeqLineD.Name = "MoveSeqLineD";
            resources.ApplyResources(this.MoveSeqLineD, "MoveSeqLineD");
            this.MoveSeqLineD.Click += new System.EventHandler(this.MoveSeqLineD_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // DelSeqLine
            // 
            this.DelSeqLine.Name = "DelSeqLine";
            resources.ApplyResources(this.DelSeqLine, "DelSeqLine");
            this.DelSeqLine.Click += new System.EventHandler(this.DelSeqLine_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.Sequence_Add_Panel);
            this.panel3.Controls.Add(this.SequenceListNo);
            this.panel3.Controls.Add(this.SequenceName);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.EnableSequence);
            this.panel3.Controls.Add(this.loopSequence);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // Sequence_Add_Panel
            // 
            resources.ApplyResources(this.Sequence_Add_Panel, "Sequence_Add_Panel");
            this.Sequence_Add_Panel.Name = "Sequence_Add_Panel";
            this.Sequence_Add_Panel.UseVisualStyleBackColor = true;
            this.Sequence_Add_Panel.Click += new System.EventHandler(this.Sequence_Add_Panel_Click);
            // 
            // SequenceListNo
            // 
            resources.ApplyResources(this.SequenceListNo, "SequenceListNo");
            this.SequenceListNo.Name = "SequenceListNo";
            // 
            // SequenceName
            // 
            resources.ApplyResources(this.SequenceName, "SequenceName");
            this.SequenceName.Name = "SequenceName";
            this.SequenceName.TextChanged += new System.EventHandler(this.SequenceName_TextChanged);
            this.SequenceName.Leave += new System.EventHandler(this.SequenceName_TextChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // EnableSequence
            // 
            resources.ApplyResources(this.EnableSequence, "EnableSequence");
            this.EnableSequence.Name = "EnableSequence";
            this.EnableSequence.UseVisualStyleBackColor = true;
            this.EnableSequence.CheckedChanged += new System.EventHandler(this.SequenceName_TextChanged);
            // 
            // loopSequence
            // 
            resources.ApplyResources(this.loopSequence, "loopSequence");
            this.loopSequence.Name = "loopSequence";
            this.loopSequence.UseVisualStyleBackColor = true;
            this.loopSequence.CheckedChanged += new System.EventHandler(this.SequenceName_TextChanged);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // SequenceList
            // 
            this.SequenceList.ContextMenuStrip = this.contextMenu_Seq;
            resources.ApplyResources(this.SequenceList, "SequenceList");
            this.SequenceList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.SequenceList.FormattingEnabled = true;
            this.SequenceList.Name = "SequenceList";
            this.SequenceList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.SequenceList_DrawItem);
            this.SequenceList.SelectedIndexChanged += new System.EventHandler(this.SequenceList_SelectedIndexChanged);
            this.SequenceList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SequenceList_KeyDown);
            // 
            // contextMenu_Seq
            // 
            this.contextMenu_Seq.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SeqAdd_Menu,
            this.SeqDuplicate_Menu,
            this.toolStripSeparator4,
            this.SeqDel_Menu,
            this.toolStripSeparator5});
            this.contextMenu_Seq.Name = "contextMenu_List";
            resources.ApplyResources(this.contextMenu_Seq, "contextMenu_Seq");
            // 
            // SeqAdd_Menu
            // 
            this.SeqAdd_Menu.Name = "SeqAdd_Menu";
            resources.ApplyResources(this.SeqAdd_Menu, "SeqAdd_Menu");
            this.SeqAdd_Menu.Click += new System.EventHandler(this.SequenceAdd_Click);
            // 
            // SeqDuplicate_Menu
            // 
            this.SeqDuplicate_Menu.Name = "SeqDuplicate_Menu";
            resources.ApplyResources(this.SeqDuplicate_Menu, "SeqDuplicate_Menu");
            this.SeqDuplicate_Menu.Click += new System.EventHandler(this.SeqDuplicate_Menu_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // SeqDel_Menu
            // 
            this.SeqDel_Menu.Name = "SeqDel_Menu";
            resources.ApplyResources(this.SeqDel_Menu, "SeqDel_Menu");
            this.SeqDel_Menu.Click += new System.EventHandler(this.SequenceDel_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SequenceDown);
            this.panel1.Controls.Add(this.SequenceUp);
            this.panel1.Controls.Add(this.SequenceDel);
            this.panel1.Controls.Add(this.SequenceAdd);
            this.panel1.Controls.Add(this.SequenceRun);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // SequenceDown
            // 
            resources.ApplyResources(this.SequenceDown, "SequenceDown");
            this.SequenceDown.Name = "SequenceDown";
            this.SequenceDown.UseVisualStyleBackColor = true;
            this.SequenceDown.Click += new System.EventHandler(this.SequenceDown_Click);
            // 
            // SequenceUp
            // 
            resources.ApplyResources(this.SequenceUp, "SequenceUp");
            this.SequenceUp.Name = "SequenceUp";
            this.SequenceUp.UseVisualStyleBackColor = true;
            this.SequenceUp.Click += new System.EventHandler(this.SequenceUp_Click);
            // 
            // SequenceDel
            // 
            resources.ApplyResources(this.SequenceDel, "SequenceDel");
            this.SequenceDel.Name = "SequenceDel";
            this.SequenceDel.UseVisualStyleBackColor = true;
            this.SequenceDel.Click += new System.EventHandler(this.SequenceDel_Click);
            // 
            // SequenceAdd
            // 
            resources.ApplyResources(this.SequenceAdd, "SequenceAdd");
            this.SequenceAdd.Name = "SequenceAdd";
            this.SequenceAdd.UseVisualStyleBackColor = true;
            this.SequenceAdd.Click += new System.EventHandler(this.SequenceAdd_Click);
            // 
            // SequenceRun
            // 
            resources.ApplyResources(this.SequenceRun, "SequenceRun");
            this.SequenceRun.Name = "SequenceRun";
            this.SequenceRun.UseVisualStyleBackColor = true;
            this.SequenceRun.Click += new System.EventHandler(this.SequenceRun_Click);
            // 
            // tab_Plugin
            // 
            this.tab_Plugin.Controls.Add(this.gpVCI);
            this.tab_Plugin.Controls.Add(this.gpHttp);
            resources.ApplyResources(this.tab_Plugin, "tab_Plugin");
            this.tab_Plugin.Name = "tab_Plugin";
            this.tab_Plugin.UseVisualStyleBackColor = true;
            // 
            // gpVCI
            // 
            this.gpVCI.Controls.Add(this.SelectVciLuaScriptDir);
            this.gpVCI.Controls.Add(this.VciLuaScriptDir);
            this.gpVCI.Controls.Add(this.label340);
            this.gpVCI.Controls.Add(this.UseVciLuaScript);
            resources.ApplyResources(this.gpVCI, "gpVCI");
            this.gpVCI.Name = "gpVCI";
            this.gpVCI.TabStop = false;
            // 
            // SelectVciLuaScriptDir
            // 
            resources.ApplyResources(this.SelectVciLuaScriptDir, "SelectVciLuaScriptDir");
            this.SelectVciLuaScriptDir.Name = "SelectVciLuaScriptDir";
            this.SelectVciLuaScriptDir.UseVisualStyleBackColor = true;
            this.SelectVciLuaScriptDir.Click += new System.EventHandler(this.SelectVciLuaScriptDir_Click);
            // 
            // VciLuaScriptDir
            // 
            resources.ApplyResources(this.VciLuaScriptDir, "VciLuaScriptDir");
            this.VciLuaScriptDir.Name = "VciLuaScriptDir";
            this.VciLuaScriptDir.TextChanged += new System.EventHandler(this.UseVciLuaScript_CheckedChanged);
            this.VciLuaScriptDir.Enter += new System.EventHandler(this.VciLuaScriptDir_Enter);
            // 
            // label340
            // 
            resources.ApplyResources(this.label340, "label340");
            this.label340.Name = "label340";
            // 
            // UseVciLuaScript
            // 
            resources.ApplyResources(this.UseVciLuaScript, "UseVciLuaScript");
            this.UseVciLuaScript.Name = "UseVciLuaScript";
            this.UseVciLuaScript.UseVisualStyleBackColor = true;
            this.UseVciLuaScript.CheckedChanged += new System.EventHandler(this.UseVciLuaScript_CheckedChanged);
            // 
            // gpHttp
            // 
            this.gpHttp.Controls.Add(this.PluginApp);
            this.gpHttp.Controls.Add(this.label11);
            this.gpHttp.Controls.Add(this.HttpInterfacePort);
            this.gpHttp.Controls.Add(this.HttpInterface);
            resources.ApplyResources(this.gpHttp, "gpHttp");
            this.gpHttp.Name = "gpHttp";
            this.gpHttp.TabStop = false;
            // 
            // PluginApp
            // 
            resources.ApplyResources(this.PluginApp, "PluginApp");
            this.PluginApp.FormattingEnabled = true;
            this.PluginApp.Name = "PluginApp";
            this.PluginApp.SelectedIndexChanged += new System.EventHandler(this.PluginApp_SelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // HttpInterfacePort
            // 
            resources.ApplyResources(this.HttpInterfacePort, "HttpInterfacePort");
            this.HttpInterfacePort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.HttpInterfacePort.Name = "HttpInterfacePort";
            this.HttpInterfacePort.Value = new decimal(new int[] {
            15001,
            0,
            0,
            0});
            // 
            // HttpInterface
            // 
            resources.ApplyResources(this.HttpInterface, "HttpInterface");
            this.HttpInterface.Name = "HttpInterface";
            this.HttpInterface.UseVisualStyleBackColor = true;
            this.HttpInterface.CheckedChanged += new System.EventHandler(this.HttpInterface_CheckedChanged);
            // 
            // tab_File
            // 
            this.tab_File.Controls.Add(this.LoadbeforeClear);
            this.tab_File.Controls.Add(this.group_IO);
            resources.ApplyResources(this.tab_File, "tab_File");
            this.tab_File.Name = "tab_File";
            this.tab_File.UseVisualStyleBackColor = true;
            // 
            // LoadbeforeClear
            // 
            resources.ApplyResources(this.LoadbeforeClear, "LoadbeforeClear");
            this.LoadbeforeClear.Checked = true;
            this.LoadbeforeClear.CheckState = System.Windows.Forms.CheckState.Checked;
            this.LoadbeforeClear.Name = "LoadbeforeClear";
            this.LoadbeforeClear.UseVisualStyleBackColor = true;
            this.LoadbeforeClear.CheckedChanged += new System.EventHandler(this.Setting_Save);
            // 
            // group_IO
            // 
            this.group_IO.Controls.Add(this.btn_DataSave);
            this.group_IO.Controls.Add(this.btn_DataLoadf);
            this.group_IO.Controls.Add(this.btn_DataClear);
            resources.ApplyResources(this.group_IO, "group_IO");
            this.group_IO.Name = "group_IO";
            this.group_IO.TabStop = false;
            // 
            // btn_DataSave
            // 
            resources.ApplyResources(this.btn_DataSave, "btn_DataSave");
            this.btn_DataSave.Name = "btn_DataSave";
            this.btn_DataSave.UseVisualStyleBackColor = true;
            this.btn_DataSave.Click += new System.EventHandler(this.btn_DataSave_Click);
            // 
            // btn_DataLoadf
            // 
            resources.ApplyResources(this.btn_DataLoadf, "btn_DataLoadf");
            this.btn_DataLoadf.Name = "btn_DataLoadf";
            this.btn_DataLoadf.UseVisualStyleBackColor = true;
            this.btn_DataLoadf.Click += new System.EventHandler(this.btn_DataLoadf_Click);
            // 
            // btn_DataClear
            // 
            resources.ApplyResources(this.btn_DataClear, "btn_DataClear");
            this.btn_DataClear.Name = "btn_DataClear";
            this.btn_DataClear.UseVisualStyleBackColor = true;
            this.btn_DataClear.Click += new System.EventHandler(this.btn_DataClear_Click);
            // 
            // tab_Log
            // 
            this.tab_Log.Controls.Add(this.LogList);
            resources.ApplyResources(this.tab_Log, "tab_Log");
            this.tab_Log.Name = "tab_Log";
            this.tab_Log.UseVisualStyleBackColor = true;
            // 
            // LogList
            // 
            resources.ApplyResources(this.LogList, "LogList");
            this.LogList.FormattingEnabled = true;
            this.LogList.Items.AddRange(new object[] {
            resources.GetString("LogList.Items")});
            this.LogList.Name = "LogList";
            // 
            // tab_Key
            // 
            this.tab_Key.Controls.Add(this.propertyGrid1);
            resources.ApplyResources(this.tab_Key, "tab_Key");
            this.tab_Key.Name = "tab_Key";
            this.tab_Key.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // VersionLabel
            // 
            resources.ApplyResources(this.VersionLabel, "VersionLabel");
            this.VersionLabel.Name = "VersionLabel";
            // 
            // MainMenu
            // 
            this.MainMenu.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.MainMenu.AutoArrange = false;
            resources.ApplyResources(this.MainMenu, "MainMenu");
            this.MainMenu.FullRowSelect = true;
            this.MainMenu.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.MainMenu.HideSelection = false;
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("MainMenu.Items6")))});
            this.MainMenu.LargeImageList = this.imageList1;
            this.MainMenu.MultiSelect = false;
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.ShowGroups = false;
            this.MainMenu.SmallImageList = this.imageList1;
            this.MainMenu.TileSize = new System.Drawing.Size(32, 32);
            this.MainMenu.UseCompatibleStateImageBehavior = false;
            this.MainMenu.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.MainMenu_ItemSelectionChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "OBS.png");
            this.imageList1.Images.SetKeyName(1, "VMC.png");
            this.imageList1.Images.SetKeyName(2, "HELP.png");
            this.imageList1.Images.SetKeyName(3, "Flip.png");
            this.imageList1.Images.SetKeyName(4, "MainImage.png");
            this.imageList1.Images.SetKeyName(5, "Seq.png");
            this.imageList1.Images.SetKeyName(6, "icon_Apli1.png");
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HTTPstatus,
            this.toolStripStatusLabel4,
            this.OSCStatus,
            this.toolStripStatusLabel2,
            this.OBSstatus,
            this.toolStripStatusLabel3,
            this.VersionLabel,
            this.toolStripStatusLabel1,
            this.StatusText});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // HTTPstatus
            // 
            this.HTTPstatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.HTTPstatus.Name = "HTTPstatus";
            resources.ApplyResources(this.HTTPstatus, "HTTPstatus");
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            resources.ApplyResources(this.toolStripStatusLabel4, "toolStripStatusLabel4");
            // 
            // OSCStatus
            // 
            this.OSCStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            resources.ApplyResources(this.OSCStatus, "OSCStatus");
            this.OSCStatus.Name = "OSCStatus";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // OBSstatus
            // 
            this.OBSstatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            resources.ApplyResources(this.OBSstatus, "OBSstatus");
            this.OBSstatus.Name = "OBSstatus";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // StatusText
            // 
            resources.ApplyResources(this.StatusText, "StatusText");
            this.StatusText.Name = "StatusText";
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // MenuBar
            // 
            resources.ApplyResources(this.MenuBar, "MenuBar");
            this.MenuBar.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.MenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Shortcut_OBS,
            this.Shortcut_OSC});
            this.MenuBar.Name = "MenuBar";
            this.MenuBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // Shortcut_OBS
            // 
            this.Shortcut_OBS.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.Shortcut_OBS, "Shortcut_OBS");
            this.Shortcut_OBS.Name = "Shortcut_OBS";
            this.Shortcut_OBS.Click += new System.EventHandler(this.btn_OBSConnect_Click);
            // 
            // Shortcut_OSC
            // 
            this.Shortcut_OSC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.Shortcut_OSC, "Shortcut_OSC");
            this.Shortcut_OSC.Name = "Shortcut_OSC";
            this.Shortcut_OSC.Click += new System.EventHandler(this.btVMCConnect_Click);
            // 
            // WatchDog
            // 
            this.WatchDog.Interval = 5000;
            // 
            // saveDialog_DS
            // 
            this.saveDialog_DS.DefaultExt = "ds";
            this.saveDialog_DS.FileName = "default.ds";
            resources.ApplyResources(this.saveDialog_DS, "saveDialog_DS");
            // 
            // loadDialog_DS
            // 
            this.loadDialog_DS.DefaultExt = "ds";
            this.loadDialog_DS.FileName = "default.ds";
            resources.ApplyResources(this.loadDialog_DS, "loadDialog_DS");
            // 
            // openFileDialog_Image
            // 
            this.openFileDialog_Image.DefaultExt = "jpg";
            this.openFileDialog_Image.FileName = "image";
            resources.ApplyResources(this.openFileDialog_Image, "openFileDialog_Image");
            // 
            // openFileDialog_Media
            // 
            this.openFileDialog_Media.DefaultExt = "jpg";
            this.openFileDialog_Media.FileName = "image";
            resources.ApplyResources(this.openFileDialog_Media, "openFileDialog_Media");
            // 
            // FlashTimer
            // 
            this.FlashTimer.Interval = 500;
            this.FlashTimer.Tick += new System.EventHandler(this.FlashTimer_Tick);
            // 
            // ControlMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.MenuTab);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.MenuBar);
            this.Name = "ControlMain";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlMain_FormClosing);
            this.Load += new System.EventHandler(this.ControlMain_Load);
            this.Shown += new System.EventHandler(this.ControlMain_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.VMCPort)).EndInit();
            this.groupBox53.ResumeLayout(false);
            this.groupBox53.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VMCSendPort)).EndInit();
            this.tab_Welcome.ResumeLayout(false);
            this.tab_Welcome.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tab_OSC.ResumeLayout(false);
            this.tab_OSC.PerformLayout();
            this.tab_DataSet.ResumeLayout(false);
            this.DatasetEditorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DataSetEditor)).EndInit();
            this.contextMenu_DatasetEditor.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenu_List.ResumeLayout(false);
            this.DataSetSelectorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OBSPort)).EndInit();
            this.setting_obsstudio.ResumeLayout(false);
            this.setting_obsstudio.PerformLayout();
            this.tab_OBS.ResumeLayout(false);
            this.setting_obs_option.ResumeLayout(false);
            this.setting_obs_option.PerformLayout();
            this.setting_obs.ResumeLayout(false);
            this.setting_obs.PerformLayout();
            this.tab_Lic.ResumeLayout(false);
            this.MenuTab.ResumeLayout(false);
            this.tab_WritePanel.ResumeLayout(false);
            this.ControlMenu.ResumeLayout(false);
            this.tab_Quick.ResumeLayout(false);
            this.QucikGroup.ResumeLayout(false);
            this.QuickRegist.ResumeLayout(false);
            this.QuickRegist.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab_Sequence.ResumeLayout(false);
            this.SequenceEditorPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SequenceEditor)).EndInit();
            this.contextMenu_SequenceEditor.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.contextMenu_Seq.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tab_Plugin.ResumeLayout(false);
            this.gpVCI.ResumeLayout(false);
            this.gpVCI.PerformLayout();
            this.gpHttp.ResumeLayout(false);
            this.gpHttp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HttpInterfacePort)).EndInit();
            this.tab_File.ResumeLayout(false);
            this.tab_File.PerformLayout();
            this.group_IO.ResumeLayout(false);
            this.tab_Log.ResumeLayout(false);
            this.tab_Key.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.MenuBar.ResumeLayout(false);
            this.MenuBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
