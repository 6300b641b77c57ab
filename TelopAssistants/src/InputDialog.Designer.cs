namespace TelopAssistants
{
    partial class InputDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.InputCancel = new System.Windows.Forms.Button();
            this.InputOK = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.InputInt = new System.Windows.Forms.TabPage();
            this.ValueI = new System.Windows.Forms.DomainUpDown();
            this.InputTime = new System.Windows.Forms.TabPage();
            this.ValueT = new System.Windows.Forms.MaskedTextBox();
            this.InputStr = new System.Windows.Forms.TabPage();
            this.ValueS = new System.Windows.Forms.RichTextBox();
            this.EditMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.EditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.EditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.EditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.EditDel = new System.Windows.Forms.ToolStripMenuItem();
            this.InputSelector = new System.Windows.Forms.TabPage();
            this.ValueSl = new System.Windows.Forms.ComboBox();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.InputInt.SuspendLayout();
            this.InputTime.SuspendLayout();
            this.InputStr.SuspendLayout();
            this.EditMenu.SuspendLayout();
            this.InputSelector.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.InputCancel);
            this.panel1.Controls.Add(this.InputOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(20, 163);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(265, 39);
            this.panel1.TabIndex = 1;
            // 
            // InputCancel
            // 
            this.InputCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.InputCancel.Location = new System.Drawing.Point(131, 7);
            this.InputCancel.Name = "InputCancel";
            this.InputCancel.Size = new System.Drawing.Size(97, 22);
            this.InputCancel.TabIndex = 1;
            this.InputCancel.Text = "&Cancel";
            this.InputCancel.UseVisualStyleBackColor = true;
            this.InputCancel.Click += new System.EventHandler(this.InputCancel_Click);
            // 
            // InputOK
            // 
            this.InputOK.Location = new System.Drawing.Point(35, 6);
            this.InputOK.Name = "InputOK";
            this.InputOK.Size = new System.Drawing.Size(90, 23);
            this.InputOK.TabIndex = 0;
            this.InputOK.Text = "&OK";
            this.InputOK.UseVisualStyleBackColor = true;
            this.InputOK.Click += new System.EventHandler(this.InputOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.InputInt);
            this.tabControl1.Controls.Add(this.InputTime);
            this.tabControl1.Controls.Add(this.InputStr);
            this.tabControl1.Controls.Add(this.InputSelector);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(20, 60);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(265, 103);
            this.tabControl1.TabIndex = 1;
            // 
            // InputInt
            // 
            this.InputInt.Controls.Add(this.ValueI);
            this.InputInt.Location = new System.Drawing.Point(4, 22);
            this.InputInt.Name = "InputInt";
            this.InputInt.Padding = new System.Windows.Forms.Padding(3);
            this.InputInt.Size = new System.Drawing.Size(257, 77);
            this.InputInt.TabIndex = 0;
            this.InputInt.Text = "Numeric";
            this.InputInt.UseVisualStyleBackColor = true;
            // 
            // ValueI
            // 
            this.ValueI.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ValueI.Location = new System.Drawing.Point(67, 23);
            this.ValueI.Name = "ValueI";
            this.ValueI.Size = new System.Drawing.Size(131, 26);
            this.ValueI.TabIndex = 0;
            this.ValueI.Text = "0";
            this.ValueI.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // InputTime
            // 
            this.InputTime.Controls.Add(this.ValueT);
            this.InputTime.Location = new System.Drawing.Point(4, 22);
            this.InputTime.Name = "InputTime";
            this.InputTime.Padding = new System.Windows.Forms.Padding(3);
            this.InputTime.Size = new System.Drawing.Size(257, 77);
            this.InputTime.TabIndex = 1;
            this.InputTime.Text = "Time";
            this.InputTime.UseVisualStyleBackColor = true;
            // 
            // ValueT
            // 
            this.ValueT.Font = new System.Drawing.Font("ＭＳ ゴシック", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ValueT.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ValueT.Location = new System.Drawing.Point(21, 22);
            this.ValueT.Mask = "#00:00:00.000";
            this.ValueT.Name = "ValueT";
            this.ValueT.Size = new System.Drawing.Size(213, 31);
            this.ValueT.TabIndex = 1;
            this.ValueT.Text = "+000000000";
            this.ValueT.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ValueT.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
            // 
            // InputStr
            // 
            this.InputStr.Controls.Add(this.ValueS);
            this.InputStr.Location = new System.Drawing.Point(4, 22);
            this.InputStr.Name = "InputStr";
            this.InputStr.Padding = new System.Windows.Forms.Padding(3);
            this.InputStr.Size = new System.Drawing.Size(257, 77);
            this.InputStr.TabIndex = 2;
            this.InputStr.Text = "String";
            this.InputStr.UseVisualStyleBackColor = true;
            // 
            // ValueS
            // 
            this.ValueS.ContextMenuStrip = this.EditMenu;
            this.ValueS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ValueS.Location = new System.Drawing.Point(3, 3);
            this.ValueS.Name = "ValueS";
            this.ValueS.Size = new System.Drawing.Size(251, 71);
            this.ValueS.TabIndex = 0;
            this.ValueS.Text = "";
            // 
            // EditMenu
            // 
            this.EditMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditCut,
            this.EditCopy,
            this.EditPaste,
            this.toolStripMenuItem1,
            this.EditDel});
            this.EditMenu.Name = "EditMenu";
            this.EditMenu.Size = new System.Drawing.Size(171, 98);
            this.EditMenu.Opening += new System.ComponentModel.CancelEventHandler(this.EditMenu_Opening);
            // 
            // EditCut
            // 
            this.EditCut.Name = "EditCut";
            this.EditCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.EditCut.Size = new System.Drawing.Size(170, 22);
            this.EditCut.Text = "切り取り(&T)";
            this.EditCut.Click += new System.EventHandler(this.EditCut_Click);
            // 
            // EditCopy
            // 
            this.EditCopy.Name = "EditCopy";
            this.EditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.EditCopy.Size = new System.Drawing.Size(170, 22);
            this.EditCopy.Text = "コピー(&C)";
            this.EditCopy.Click += new System.EventHandler(this.EditCopy_Click);
            // 
            // EditPaste
            // 
            this.EditPaste.Name = "EditPaste";
            this.EditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.EditPaste.Size = new System.Drawing.Size(170, 22);
            this.EditPaste.Text = "貼り付け(&P)";
            this.EditPaste.Click += new System.EventHandler(this.EditPaste_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(167, 6);
            // 
            // EditDel
            // 
            this.EditDel.Name = "EditDel";
            this.EditDel.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
            this.EditDel.Size = new System.Drawing.Size(170, 22);
            this.EditDel.Text = "削除(&D)";
            this.EditDel.Click += new System.EventHandler(this.EditDel_Click);
            // 
            // InputSelector
            // 
            this.InputSelector.Controls.Add(this.ValueSl);
            this.InputSelector.Location = new System.Drawing.Point(4, 22);
            this.InputSelector.Margin = new System.Windows.Forms.Padding(2);
            this.InputSelector.Name = "InputSelector";
            this.InputSelector.Padding = new System.Windows.Forms.Padding(2);
            this.InputSelector.Size = new System.Drawing.Size(257, 77);
            this.InputSelector.TabIndex = 3;
            this.InputSelector.Text = "Select";
            this.InputSelector.UseVisualStyleBackColor = true;
            // 
            // ValueSl
            // 
            this.ValueSl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ValueSl.FormattingEnabled = true;
            this.ValueSl.Items.AddRange(new object[] {
            "音声ガイド",
            "字幕"});
            this.ValueSl.Location = new System.Drawing.Point(17, 26);
            this.ValueSl.Margin = new System.Windows.Forms.Padding(2);
            this.ValueSl.Name = "ValueSl";
            this.ValueSl.Size = new System.Drawing.Size(226, 20);
            this.ValueSl.TabIndex = 0;
            // 
            // InputDialog
            // 
            this.AcceptButton = this.InputOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.InputCancel;
            this.ClientSize = new System.Drawing.Size(305, 222);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Input";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.Dialog_Shown);
            this.Shown += new System.EventHandler(this.Dialog_Shown);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.InputInt.ResumeLayout(false);
            this.InputTime.ResumeLayout(false);
            this.InputTime.PerformLayout();
            this.InputStr.ResumeLayout(false);
            this.EditMenu.ResumeLayout(false);
            this.InputSelector.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button InputCancel;
        private System.Windows.Forms.Button InputOK;
        private System.Windows.Forms.TabPage InputInt;
        private System.Windows.Forms.TabPage InputTime;
        private System.Windows.Forms.TabPage InputStr;
        public System.Windows.Forms.TabControl tabControl1;
        public System.Windows.Forms.DomainUpDown ValueI;
        public System.Windows.Forms.RichTextBox ValueS;
        public System.Windows.Forms.MaskedTextBox ValueT;
        private System.Windows.Forms.ContextMenuStrip EditMenu;
        private System.Windows.Forms.ToolStripMenuItem EditCopy;
        private System.Windows.Forms.ToolStripMenuItem EditCut;
        private System.Windows.Forms.ToolStripMenuItem EditPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem EditDel;
        private System.Windows.Forms.TabPage InputSelector;
        private System.Windows.Forms.ComboBox ValueSl;
    }
}
