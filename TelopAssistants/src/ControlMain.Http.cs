/*
 * Handles cell editing and painting for the data set and sequence grids, form startup, reordering
 * of data sets, and a local HTTP interface that outside pages use to read and change data sets,
 * trigger sends and sequences, and fetch static files. Turning HttpInterface on starts a listener
 * on the loopback address. Each request goes to OnRequest, which strips slashes and ".." parts
 * from the path and then either matches one of a fixed set of command names or serves a file from
 * the document root or the Plugin folder beside the executable. Most commands reach the form and
 * the shared Rule_ lists through Invoke, but some read those lists directly on the calling thread.
 * Data set positions in the HTTP API count from 1 and are converted to 0-based indexes. Reordering
 * keeps both list boxes, the four parallel Rule_ lists and the quick button tags in step.
 */
using Machan_CommonLib;
using Newtonsoft.Json.Linq;
using OBSWSNeo;
using Rug.Osc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Hnx8.ReadJEnc;
using HttpServer;
using MetroFramework.Forms;
using TelopAssistants.Properties;
using static TelopAssistants.ControlMain;

namespace TelopAssistants {
    public partial class ControlMain : MetroForm {
        /// <summary>
        /// Column 1 holds the source name, and its type is looked up in OBS_sourceList. For an
        /// image source or an "ffmpeg_source" source, editing column 4 opens a file picker instead
        /// of inline text editing. The chosen path is stored, made relative to SelectBaseDir when
        /// it lies inside that folder. Any exception is logged to LogList.
        /// </summary>
        private void DataSetEditor_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            try {
                // A null cell becomes an empty string, so the dictionary lookup and the ToLower
                // calls below do not throw.
                string rowName = (string)(DataSetEditor.Rows[e.RowIndex].Cells[1].Value != null ? DataSetEditor.Rows[e.RowIndex].Cells[1].Value : "");
                string rowType = OBS_sourceList.ContainsKey(rowName) ? OBS_sourceList[rowName] : "";
                // The type test is a case-insensitive substring match, so any OBS type name that
                // contains "image" counts.
                if (rowType.ToLower().IndexOf("image") >= 0 && e.ColumnIndex == 4) {
                    if (openFileDialog_Image.ShowDialog() == DialogResult.OK) {
                        string result = openFileDialog_Image.FileName;
                        if (Settings.Default.SelectBaseDir.Length > 0 && Directory.Exists(Settings.Default.SelectBaseDir)) {
                            // The path is trimmed only when the base folder is its prefix, and the
                            // +1 also drops the separator. For example, base "D:\assets" and file
                            // "D:\assets\logo.png" become "logo.png".
                            if (result.IndexOf(Settings.Default.SelectBaseDir) == 0) {
                                result = result.Substring(Settings.Default.SelectBaseDir.Length + 1);
                            }
                        }
                        DataSetEditor.Rows[e.RowIndex].Cells[4].Value = result;
                        // Cancelling the edit keeps the grid out of text-edit mode, so the value
                        // set from the dialog stays in the cell.
                        e.Cancel = true;
                        // Runs the data set list's selection handler again once the cell holds its
                        // new value.
                        DataSetList_SelectedIndexChanged(sender, e);
                    }
                }
                // Same flow as the image branch above, but media sources use the media file
                // dialog.
                if (rowType.ToLower().IndexOf("ffmpeg_source") >= 0 && e.ColumnIndex == 4) {
                    if (openFileDialog_Media.ShowDialog() == DialogResult.OK) {
                        string result = openFileDialog_Media.FileName;
                        if (Settings.Default.SelectBaseDir.Length > 0 && Directory.Exists(Settings.Default.SelectBaseDir)) {
                            if (result.IndexOf(Settings.Default.SelectBaseDir) == 0) {
                                result = result.Substring(Settings.Default.SelectBaseDir.Length + 1);
                            }
                        }
                        DataSetEditor.Rows[e.RowIndex].Cells[4].Value = result;
                        e.Cancel = true;
                        DataSetList_SelectedIndexChanged(sender, e);
                    }
                }
            }
            catch (Exception ex) {
                // The log entry is added on the UI thread whichever thread raised the error.
                if (this.InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,DS_CellEdit," + ex.Message);
                    }));
                }
                else {
                    LogList.Items.Add("ErrorOccupt,DS_CellEdit," + ex.Message);
                }
            }
        }

        /// <summary>
        /// When column 4 names an existing file, this handler draws that file as a picture
        /// stretched over the whole cell, in place of the file name text.
        /// </summary>
        private void DataSetEditor_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            try {
                // The header row has index -1 and is painted the default way.
                if (e.RowIndex >= 0) {
                    string rowName = (string)(DataSetEditor.Rows[e.RowIndex].Cells[1].Value != null ? DataSetEditor.Rows[e.RowIndex].Cells[1].Value : "");
                    string fileName = (string)(DataSetEditor.Rows[e.RowIndex].Cells[4].Value != null ? DataSetEditor.Rows[e.RowIndex].Cells[4].Value : "");
                    string rowType = OBS_sourceList.ContainsKey(rowName) ? OBS_sourceList[rowName] : "";

                    // Only invalid path characters are replaced, so separators and the drive colon
                    // stay. A name relative to the base folder is looked up there, as it is sent;
                    // Path.Combine keeps a full path such as "C:\x.png" as it is.
                    foreach (char disallowChar in Path.GetInvalidPathChars()) {
                        fileName = fileName.Replace(disallowChar, '_');
                    }
                    if (Settings.Default.SelectBaseDir.Length > 0 && Directory.Exists(Settings.Default.SelectBaseDir)) {
                        fileName = Path.Combine(Settings.Default.SelectBaseDir, fileName);
                    }

                    // The inner test also requires the file to exist, so a picture is drawn only
                    // in column 4 with an existing file, whatever the source type.
                    if (rowType.IndexOf("image") >= 0 || File.Exists(fileName)) {
                        if (e.ColumnIndex == 4 && File.Exists(fileName)) {
                            // The bitmap is loaded from disk on every paint of this cell and
                            // disposed straight after. A file that is not a readable image makes
                            // the Bitmap constructor throw, and the error is logged as
                            // DS_CellPaint.
                            using (Bitmap img = new Bitmap(fileName))
                            if ((e.PaintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background) {
                                // Background and selection background are painted first, so the
                                // picture sits on top of them.
                                DataGridViewPaintParts paintPartsBackground = e.PaintParts & (DataGridViewPaintParts.Background | DataGridViewPaintParts.SelectionBackground);
                                e.Paint(e.ClipBounds, paintPartsBackground);
                                e.Graphics.DrawImage(img, e.CellBounds);
                                // Every remaining part except the content foreground is painted
                                // next. Borders and focus are kept, but the file name text is not
                                // drawn over the picture.
                                DataGridViewPaintParts paintPartsBorders = e.PaintParts & ~paintPartsBackground;
                                paintPartsBorders &= ~DataGridViewPaintParts.ContentForeground;
                                e.Paint(e.ClipBounds, paintPartsBorders);
                                // Marking the event handled stops the grid's default painting,
                                // which would otherwise cover the picture.
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                if (this.InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,DS_CellPaint," + ex.Message);
                    }));
                }
                else {
                    LogList.Items.Add("ErrorOccupt,DS_CellPaint," + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sending F4 opens the drop-down as soon as a combo box cell in the column named
        /// "ComboBox" is entered, so the user does not need an extra click.
        /// </summary>
        private void SequenceEditor_CellEnter(object sender, DataGridViewCellEventArgs e) {
            DataGridView view = (DataGridView)sender;
            if (view.Columns[e.ColumnIndex].Name == "ComboBox") {
                if (view.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn) {
                    SendKeys.Send("{F4}");
                }
            }
        }

        /// <summary>
        /// Column 2 of the sequence grid holds a time span. Editing it opens InputDialog with the
        /// current value instead of inline text editing. On OK, the result is written back in
        /// TimeSpan's default text form; for example, 90 seconds becomes "00:01:30".
        /// </summary>
        private void SequenceEditor_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
            try {
                // The cell is read before the column test, with null treated as an empty string.
                string text = (string)(SequenceEditor.Rows[e.RowIndex].Cells[2].Value != null ? SequenceEditor.Rows[e.RowIndex].Cells[2].Value : "");

                if (e.ColumnIndex == 2) {
                    InputDialog dxDlg = new InputDialog();
                    var cTime = new TimeSpan(0);
                    // When parsing fails, TryParse sets cTime to zero. So an empty or unreadable
                    // cell, such as "abc", opens the dialog at 00:00:00.
                    TimeSpan.TryParse(text, out cTime);
                    // The returned value is used only when the dialog's DialogResult is OK.
                    cTime = dxDlg.ShowViewT(cTime);
                    if (dxDlg.DialogResult == DialogResult.OK) {
                        SequenceEditor.Rows[e.RowIndex].Cells[2].Value = cTime.ToString();
                        e.Cancel = true;
                        SequenceList_SelectedIndexChanged(sender, e);
                    }
                }
            }
            catch (Exception ex) {
                if (this.InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,DS_CellBeginEdit," + ex.Message);
                    }));
                }
                else {
                    LogList.Items.Add("ErrorOccupt,DS_CellBeginEdit," + ex.Message);
                }
            }
        }

        /// <summary>
        /// The body is empty. SequenceEditor_Validating calls this handler with a null argument, so
        /// any code added here must allow e to be null.
        /// </summary>
        private void SequenceEditor_CellValueChanged(object sender, DataGridViewCellEventArgs e) {

        }

        /// <summary>
        /// Once the form first appears, the first menu item is focused and FlashTimer starts. The
        /// OBS and OSC connect handlers run if their auto-connect boxes are checked. Hotkeys are
        /// unregistered and then registered again.
        /// </summary>
        private void ControlMain_Shown(object sender, EventArgs e) {
            this.MainMenu.FocusedItem = this.MainMenu.Items[0];
            this.MainMenu.Items[0].Selected = true;
            FlashTimer.Enabled = true;
            if (this.AutoConnect_OBS.Checked) {
                btn_OBSConnect_Click(sender, e);
            }
            if (this.AutoConnect_OSC.Checked) {
                btVMCConnect_Click(sender, e);
            }
            this.UnregistHotkey();
            this.RegistHotkey();
        }

        private void SequenceEditor_Validating(object sender, CancelEventArgs e) {
            SequenceEditor_CellValueChanged(sender, null);
        }

        private void HttpInterface_CheckedChanged(object sender, EventArgs e) {
            try {
                if (WebServer_Inner != null) {
                    WebServer_Inner.Stop();
                    WebServer_Inner = null;
                    HTTPstatus.BackColor = Color.Yellow;
                }

                // The plugin page list is rebuilt on every toggle, and it is left empty when the
                // interface is turned off.
                PluginApp.Items.Clear();
                if (HttpInterface.Checked) {
                    WebServer_Inner = HttpServer.HttpListener.Create(IPAddress.Loopback, (int)HttpInterfacePort.Value);
                    WebServer_Inner.RequestReceived += OnRequest;
                    WebServer_Inner.Start(5);
                    HTTPstatus.BackColor = Color.Aqua;
                    try {
                        // Only .html and .htm files are listed, matched case-insensitively. Files
                        // from the document root are shown by name alone; files from the Plugin
                        // folder get a leading backslash.
                        var HTML = Directory.EnumerateFiles(HttpDocRoot_Path).Where(s => s.EndsWith(".html", StringComparison.CurrentCultureIgnoreCase) || s.EndsWith(".htm", StringComparison.CurrentCultureIgnoreCase));
                        foreach (var f in HTML) {
                            PluginApp.Items.Add(Path.GetFileName(f));
                        }
                        var HTML2 = Directory.EnumerateFiles(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Plugin")).Where(s => s.EndsWith(".html", StringComparison.CurrentCultureIgnoreCase) || s.EndsWith(".htm", StringComparison.CurrentCultureIgnoreCase));
                        foreach (var f in HTML2) {
                            PluginApp.Items.Add("\\" + Path.GetFileName(f));
                        }
                    }
                    catch (Exception ex) {
                        if (this.InvokeRequired) {
                            this.Invoke(new Action(() => {
                                LogList.Items.Add("ErrorOccupt,Http1," + ex.Message);
                            }));
                        }
                        else {
                            LogList.Items.Add("ErrorOccupt,Http1," + ex.Message);
                        }
                    }
                }
                else {
                    HTTPstatus.BackColor = Color.Red;
                }
            }
            catch (Exception ex) {
                HTTPstatus.BackColor = Color.Red;
                if (this.InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,Http2," + ex.Message);
                    }));
                }
                else {
                    LogList.Items.Add("ErrorOccupt,Http2," + ex.Message);
                }
            }
        }

        /// <summary>
        /// Handles every request to the HTTP interface. It normalizes the path and then dispatches
        /// on it: command names answer in JSON, and anything else is served as a file. An exception
        /// that escapes a branch becomes a 500 response.
        /// </summary>
        public void OnRequest(object sender, RequestEventArgs e) {
            IRequest request = e.Request;
            IResponse response = e.Response;
            string uripath = request.Uri.AbsolutePath;


            try {
                // "/" serves index.html from the document root if that file exists; otherwise the
                // built-in home page is written. In the second case the path becomes empty after
                // the replace below and matches no command. Path.Combine then gives the root
                // folder itself, which fails File.Exists, so nothing more is written.
                if (uripath.Substring(uripath.Length - 1) == "/") {
                    if (File.Exists(Path.Combine(HttpDocRoot_Path, "index.html"))) {
                        uripath = "index.html";
                    }
                    else {
                        response.ContentType.Value = "text/html; charset=utf-8";
                        StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                        oswriter.Write(Resources.HTML_SENDHOME);
                        oswriter.Flush();
                    }
                }
                // Every "/", "../" and "..\" is removed. So "/get_dataset" becomes "get_dataset",
                // and "/img/a.png" becomes "imga.png", which means files in subfolders cannot be
                // addressed. IsInsideFolder still checks the final path.
                uripath = Regex.Replace(uripath, @"(/|\.\./|\.\.\\)", "");

                string HTTP_Path = "";
                string HTTP_Base = HttpDocRoot_Path;
                try {
                    HTTP_Path = Path.Combine(HttpDocRoot_Path, uripath);
                    // A leading "@" serves from the Plugin folder instead of the document root.
                    // For example, "/@viewer.html" maps to Plugin\viewer.html.
                    if (uripath.Length > 0 && uripath.Substring(0, 1) == "@") {
                        uripath = uripath.Substring(1);
                        HTTP_Base = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Plugin");
                        HTTP_Path = Path.Combine(HTTP_Base, uripath);
                    }
                }
                catch (Exception ex) {
                    if (this.InvokeRequired) {
                        this.Invoke(new Action(() => {
                            LogList.Items.Add("ErrorOccupt,Http3," + ex.Message);
                        }));
                    }
                    else {
                        LogList.Items.Add("ErrorOccupt,Http3," + ex.Message);
                    }
                }
                // With send=no, only the list selection moves forward one step, because any sender
                // other than Quick_Data_Rev moves forward. Otherwise DataSet_Fwd_Click runs. The
                // reply holds the list length and the new 1-based position, where 0 means nothing
                // is selected.
                if (uripath == "move_dataset_forward") {
                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string commit_string = query["send"];

                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    this.Invoke(new Action(() => {
                        if (commit_string?.ToLower() == "no") {
                            Quick_Data_Rev_Click(Quick_Data_Fwd, e);
                        }
                        else {
                            DataSet_Fwd_Click(null, null);
                        }
                        var item = new Machan_CommonLib.JsonConverter();
                        item.Item["Length"] = DataSetList.Items.Count;
                        item.Item["Position"] = DataSetList.SelectedIndex + 1;
                        oswriter.Write(item.Text);
                        oswriter.Flush();
                    }));
                }
                else if (uripath == "move_dataset_reverse") {
                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string commit_string = query["send"];

                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    this.Invoke(new Action(() => {
                        if (commit_string?.ToLower() == "no") {
                            Quick_Data_Rev_Click(Quick_Data_Rev, e);
                        }
                        else {
                            DataSet_Rev_Click(null, null);
                        }
                        var item = new Machan_CommonLib.JsonConverter();
                        item.Item["Length"] = DataSetList.Items.Count;
                        item.Item["Position"] = DataSetList.SelectedIndex + 1;
                        oswriter.Write(item.Text);
                        oswriter.Flush();
                    }));
                }
                else if (uripath == "get_dataset") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter writer = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonConverter();
                    var items = new Machan_CommonLib.JsonListConverter();
                    var name = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string position_str = name["position"];
                    int position_int = 0;
                    int.TryParse(position_str, out position_int);
                    position_int--;
                    if (position_int < 0 || position_int >= Rule_DataSet.Count) {
                        writer.Write("[]");
                        writer.Flush();
                        response.Status = HttpStatusCode.BadRequest;
                    }
                    else {
                        var DDS = Rule_DataSet[position_int];
                        items.Clear();
                        for (int i = 0; i < DDS.Count; i++) {
                            var dds_item = new Machan_CommonLib.JsonConverter();
                            // Item ids in the reply count from 1, matching the id parameter of
                            // set_dataset.
                            dds_item.Item["id"] = i + 1;
                            dds_item.Item["enable"] = DDS[i].enable;
                            dds_item.Item["sourceName"] = DDS[i].sourceName;
                            dds_item.Item["fileName"] = DDS[i].fileName;
                            dds_item.Item["visible"] = DDS[i].visible;
                            dds_item.Item["text"] = DDS[i].text;
                            items.Item.Add(dds_item);
                        }
                        // "Item" holds the text produced by the list converter for the entries
                        // built above.
                        item.Item["Item"] = items.Text;
                        item.Item["Name"] = Rule_DataSetName[position_int];
                        item.Item["Scene"] = Rule_DataSetScene[position_int];
                        item.Item["Transition"] = Rule_DataSetTransition[position_int];
                        item.Item["TotalLength"] = Rule_DataSet[position_int].Count;
                        item.Item["DatasetLength"] = Rule_DataSet.Count;
                        item.Item["position"] = position_int + 1;
                        writer.Write(item.Text);
                        writer.Flush();
                    }
                }
                else if (uripath == "set_dataset") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonConverter();

                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string commit_string = query["send"];
                    string position_str = query["position"];
                    int position_int = 0;
                    int.TryParse(position_str, out position_int);
                    position_int--;
                    string id_str = query["id"];
                    int id_int = 0;
                    int.TryParse(id_str, out id_int);
                    id_int--;
                    if (position_int < 0 || position_int >= Rule_DataSet.Count) {
                        oswriter.Write("[]");
                        oswriter.Flush();
                        response.Status = HttpStatusCode.BadRequest;
                    }
                    else {
                        var DDS = Rule_DataSet[position_int];
                        if (id_int < 0 || id_int >= DDS.Count) {
                            oswriter.Write("[]");
                            oswriter.Flush();
                            response.Status = HttpStatusCode.BadRequest;
                            // Returning here ends OnRequest, after the 400 reply has been written.
                            return;
                        }
                        // enable and visible must be present, since a missing one throws and the
                        // outer handler answers 500. "on" (an HTML checkbox) or "true" in any case
                        // means true; anything else means false. The lists are changed on the UI
                        // thread, where the editor changes them too.
                        this.Invoke(new Action(() => {
                            DDS[id_int].enable = query["enable"].ToString().ToLower() == "on" || query["enable"].ToString().ToLower() == "true";
                            DDS[id_int].sourceName = query["sourceName"];
                            DDS[id_int].fileName = query["fileName"];
                            DDS[id_int].visible = query["visible"].ToString().ToLower() == "on" || query["visible"].ToString().ToLower() == "true";
                            DDS[id_int].text = query["text"];
                            Rule_DataSetScene[position_int] = query["Scene"];
                            Rule_DataSetTransition[position_int] = query["Transition"];
                            Rule_DataSetName[position_int] = query["Name"];

                            // Refreshes the editor view through the selection handler, with
                            // no_Update as the sender.
                            DataSetList_SelectedIndexChanged(no_Update, null);
                        }));
                        oswriter.Write(item.Text);
                        oswriter.Flush();
                        // With send=yes, the updated data set is sent after the reply body has
                        // been written.
                        if (commit_string?.ToLower() == "yes") {
                            SendDataset(position_int, "");
                        }
                    }
                }
                else if (uripath == "send") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };

                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string position_str = query["position"];
                    int pos_int = 0;
                    int.TryParse(position_str, out pos_int);
                    pos_int -= 1;
                    if (pos_int == -1) {
                        if (!string.IsNullOrEmpty(query["name"])) {
                            pos_int = Rule_DataSetName.IndexOf(query["name"]);
                        }
                    }
                    if (pos_int == -1) {
                        pos_int = lastDataSetList;
                    }
                    if (pos_int < 0 || pos_int >= Rule_DataSet.Count) {
                        oswriter.Write("[]");
                        oswriter.Flush();
                        response.Status = HttpStatusCode.BadRequest;
                    }
                    else {
                        this.Invoke(new Action(() => { SendDataset(pos_int, ""); }));
                        oswriter.Write("[]");
                        oswriter.Flush();
                    }
                }
                else if (uripath == "run_sequence") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };

                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string position_str = query["position"];
                    int pos_int = 0;
                    int.TryParse(position_str, out pos_int);
                    pos_int -= 1;
                    if (pos_int == -1) {
                        if (!string.IsNullOrEmpty(query["name"])) {
                            this.Invoke(new Action(() => {
                                pos_int = SequenceList.Items.IndexOf(query["name"]);
                            }));
                        }
                    }
                    if (pos_int == -1) {
                        pos_int = lastSequenceList;
                    }
                    if (pos_int < 0 || pos_int >= Rule_SequenceFrame.Count) {
                        oswriter.Write("[]");
                        oswriter.Flush();
                        response.Status = HttpStatusCode.BadRequest;
                    }
                    else {
                        this.Invoke(new Action(() => {
                            RunSequence(pos_int, "", true);
                        }));
                        oswriter.Write("[]");
                        oswriter.Flush();
                    }
                }
                else if (uripath == "check_id") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonConverter();
                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    string name_str = query["name"];
                    int id_int = Rule_DataSetName.IndexOf(name_str);
                    item.Item["id"] = id_int;
                    item.Item["name"] = name_str;
                    oswriter.Write(item.Text);
                    oswriter.Flush();
                }
                else if (uripath == "check_source") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonListConverter();
                    foreach (var kvp in OBS_sourceList) {
                        var item_kvp = new Machan_CommonLib.JsonConverter();
                        item_kvp.Item["sourceName"] = kvp.Key;
                        item_kvp.Item["sourceType"] = kvp.Value;
                        item.Item.Add(item_kvp.Text);
                    }
                    oswriter.Write(item.Text);
                    oswriter.Flush();
                }
                else if (uripath == "check_version") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonConverter();
                    this.Invoke(new Action(() => {
                        item.Item["Version"] = VersionLabel.Text;
                    }));
                    oswriter.Write(item.Text);
                    oswriter.Flush();
                }
                else if (uripath == "set_direct") {
                    response.ContentType.Value = "application/json; charset=utf-8";
                    StreamWriter writer = new StreamWriter(response.Body) { AutoFlush = true };
                    var item = new Machan_CommonLib.JsonConverter();
                    var query = HttpUtility.ParseQueryString(request.Uri.Query.ToString());
                    this.Invoke(new Action(() => {
                        if (query["sceneName"] != null) {
                            int pos_int = -1;
                            if (pos_int == -1) {
                                if (!string.IsNullOrEmpty(query["sceneName"])) {
                                    pos_int = Rule_DataSetName.IndexOf(query["sceneName"]);
                                }
                            }
                            if (pos_int == -1) {
                                pos_int = lastDataSetList;
                            }
                            if (pos_int >= 0 && pos_int < Rule_DataSet.Count) {
                                // This call is already on the UI thread, so this nested Invoke
                                // runs the send straight away.
                                this.Invoke(new Action(() => { SendDataset(pos_int, ""); }));
                                writer.Write("[]");
                                writer.Flush();
                            }
                            else {
                                try {
                                    if (!string.IsNullOrEmpty(query["sceneName"])) {
                                        if (this.InvokeRequired) {
                                            this.Invoke(new Action(() => {
                                                LogList.Items.Add("Request-Scene-http," + query["sceneName"]);
                                            }));
                                        }
                                        else {
                                            LogList.Items.Add("Request-Scene-http," + query["sceneName"]);
                                        }
                                        Change_OBSScene(query["sceneName"]);
                                    }
                                }
                                catch (Exception ex) {
                                    if (this.InvokeRequired) {
                                        this.Invoke(new Action(() => {
                                            LogList.Items.Add("ErrorOccupt,Request-Scene-http," + ex.Message);
                                        }));
                                    }
                                    else {
                                        LogList.Items.Add("ErrorOccupt,Request-Scene-http," + ex.Message);
                                    }
                                }
                            }
                        }
                        // enable and visible must be present, because a missing one throws. Invoke
                        // passes the exception back to this request, and the outer handler answers
                        // 500.
                        SendData(query["enable"].ToString().ToLower() == "on" || query["enable"].ToString().ToLower() == "true", query["sourceName"], query["fileName"], query["visible"].ToString().ToLower() == "on" || query["visible"].ToString().ToLower() == "true", query["text"]);
                        SendMenuboard(query["enable"].ToString().ToLower() == "on" || query["enable"].ToString().ToLower() == "true", query["sourceName"], query["fileName"], query["visible"].ToString().ToLower() == "on" || query["visible"].ToString().ToLower() == "true", query["text"], true);
                    }));
                    // The empty converter's text is written after any "[]" written above.
                    writer.Write(item.Text);
                    writer.Flush();
                }
                else {
                    // Any path that is not a command is served as a file only if it stays inside
                    // the chosen base folder and exists. Otherwise no body is written. The content
                    // type is taken from the file extension.
                    if (IsInsideFolder(HTTP_Base, HTTP_Path) && File.Exists(HTTP_Path)) {
                        response.ContentType = new HttpServer.Headers.ContentTypeHeader(HttpServer.ContentTypeHelper.GetType(Path.GetExtension(HTTP_Path)).ToString());
                        // FileShare.ReadWrite lets the file be opened while another program has it
                        // open for writing. The content is copied one byte at a time.
                        using (FileStream fs = new FileStream(HTTP_Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                            while (fs.Position < fs.Length) {
                                response.Body.WriteByte((byte)fs.ReadByte());
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                StreamWriter oswriter = new StreamWriter(response.Body) { AutoFlush = true };
                oswriter.Write("500 - Internal Error.");
                oswriter.Flush();
                response.Status = HttpStatusCode.InternalServerError;
                if (this.InvokeRequired) {
                    this.Invoke(new Action(() => {
                        LogList.Items.Add("ErrorOccupt,Http4," + ex.Message);
                    }));
                }
                else {
                    LogList.Items.Add("ErrorOccupt,Http4," + ex.Message);
                }
            }
        }

        /// <summary>
        /// Both paths are expanded to full form before the prefix test. A separator is appended to
        /// the root so that "C:\web" does not match "C:\web2\a.html", while "C:\web\a.html" does
        /// match. The comparison ignores case. Any exception, including one for an empty path,
        /// returns false.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path) {
            try {
                string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? Path.Combine(".", path) : path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Serves both quick buttons, and the direction depends on the sender. With an empty list
        /// it does nothing. With no selection, the first item is selected before the step, so with
        /// 3 items forward goes from none to index 1 and reverse stays at 0. Movement stops at the
        /// ends and does not wrap.
        /// </summary>
        private void Quick_Data_Rev_Click(object sender, EventArgs e) {
            if (DataSetList.Items.Count == 0) return;
            if (DataSetList.SelectedIndex == -1) DataSetList.SelectedIndex = 0;
            if (sender == Quick_Data_Rev) {
                if (DataSetList.SelectedIndex > 0) { DataSetList.SelectedIndex--; }
            }
            else {
                if (DataSetList.SelectedIndex + 1 < DataSetList.Items.Count) { DataSetList.SelectedIndex++; }
            }
        }

        private void DataSetUp_Click(object sender, EventArgs e) {
            int selpos = DataSetList.SelectedIndex;
            // The selection is cleared and its handler run before the lists change, so nothing
            // stays selected while items are removed and reinserted.
            DataSetList.SelectedIndex = -1;
            DataSetList_SelectedIndexChanged(sender, e);
            DatasetEditorPanel.Visible = false;

            // Moving is possible only from index 1 upward. For index 0 or no selection, the
            // selection is still cleared and the editor panel hidden.
            if (selpos > 0 && selpos < DataSetList.Items.Count) {
                string tmp;
                tmp = (string)DataSetList.Items[selpos];
                DataSetList.Items.RemoveAt(selpos);
                DataSetList.Items.Insert(selpos - 1, tmp);
                tmp = (string)SelectDataSet.Items[selpos];
                SelectDataSet.Items.RemoveAt(selpos);
                SelectDataSet.Items.Insert(selpos - 1, tmp);
                // The four Rule_ lists share DataSetList's indexes, so each one swaps the same
                // pair of positions.
                ListUtil.Swap<List<DataSet>>(Rule_DataSet, selpos, selpos - 1);
                ListUtil.Swap<string>(Rule_DataSetName, selpos, selpos - 1);
                ListUtil.Swap<string>(Rule_DataSetScene, selpos, selpos - 1);
                ListUtil.Swap<string>(Rule_DataSetTransition, selpos, selpos - 1);
                DataSetList.SelectedIndex = selpos - 1;
                // QuickButton Change
                for (var i = 0; i < QuickButtonList.Length; i++) {
                    // Tags equal to selpos and selpos+1 trade values; for example, with selpos 2,
                    // tag 2 becomes 3 and tag 3 becomes 2. The continue statements stop a tag just
                    // raised from 2 to 3 from matching the second test and dropping back to 2.
                    if (selpos == (int)QuickButtonList[i].Tag) {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                        continue;
                    }
                    if (selpos + 1 == (int)QuickButtonList[i].Tag) {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                        continue;
                    }
                }
            }
        }
    }
}
