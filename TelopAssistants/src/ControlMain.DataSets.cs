/*
 * Loads, edits and clears the form's data sets and sequences. Each data set sits at the same index
 * in Rule_DataSet, Rule_DataSetName, Rule_DataSetScene, Rule_DataSetTransition and the DataSetList
 * box. Each sequence sits at the same index in Rule_SequenceSet, Rule_SequenceFrame,
 * Rule_SequenceWorker and SequenceList, so code that adds or removes an entry updates these lists
 * together. Data comes in from a JSON file through Load_DataSet or from a CSV file through the
 * load button. DataSetList_SelectedIndexChanged moves edits between the grid and the lists,
 * writing back the previous selection before it shows the new one. Quick buttons point at entries
 * through their Tag: a positive n means data set n-1, a negative -n means sequence n-1, and zero
 * means none.
 */
using MetroFramework;
using MetroFramework.Forms;
using Microsoft.Win32;
using Rug.Osc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace TelopAssistants
{
    public partial class ControlMain : MetroForm
    {
        /// <summary>
        /// データセットのロード関数
        /// </summary>
        /// <param name="Filename"></param>
        private void Load_DataSet(String Filename)
        {
            // isLoaded stays false during the load, so the selection handler returns early instead
            // of reading half-built lists. It is set true again at the end, even after an error.
            isLoaded = false;
            try
            {

                // With LoadbeforeClear set, the rule lists, the sequence grid and the
                // SelectDataSet box are emptied first. Otherwise loaded entries are appended after
                // the existing ones.
                if (Properties.Settings.Default.LoadbeforeClear)
                {
                    Rule_DataSet.Clear();
                    Rule_SequenceSet.Clear();
                    Rule_DataSetName.Clear();
                    Rule_DataSetScene.Clear();
                    Rule_DataSetTransition.Clear();
                    SequenceEditor.Rows.Clear();
                    SelectDataSet.Items.Clear();
                }
                // When SelectDataSet is empty it gets a dashed placeholder as its first item, so
                // the names added below follow that placeholder.
                if (SelectDataSet.Items.Count == 0) SelectDataSet.Items.Add("-----------");

                // There is one converter per section. The file stores each section as a JSON
                // string, and that string is parsed again by its own converter.
                Machan_CommonLib.JsonListConverter jsons = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonListConverter jsonTitle = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonListConverter jsonScene = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonListConverter jsonTransition = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonConverter jsonHeight = new Machan_CommonLib.JsonConverter();

                Machan_CommonLib.JsonListConverter jsonQuickSet = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonListConverter jsonSeqSet = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonListConverter jsonSeqFrame = new Machan_CommonLib.JsonListConverter();
                Machan_CommonLib.JsonConverter jsonFlex = new Machan_CommonLib.JsonConverter();

                string JsonText = "";
                // The whole file is read into memory and parsed as one object whose keys hold the
                // sections.
                using (StreamReader sr = new StreamReader(Filename))
                {
                    JsonText = sr.ReadToEnd();
                }
                jsonFlex.Text = JsonText;
                jsonFlex.DivideTransact_Message();
                // Each group of sections has its own try block, so a missing or wrongly typed key
                // loses only that group. A failure on DataSetName also skips the scene and
                // transition lines after it.
                try
                {
                    jsons.Text = (string)jsonFlex.Item["DataSetValue"];
                    jsonTitle.Text = (string)jsonFlex.Item["DataSetName"];

                    jsonScene.Text = (string)jsonFlex.Item["DataSetScene"];
                    jsonTransition.Text = (string)jsonFlex.Item["DataSetTransition"];
                }
                catch (Exception) { }

                try
                {
                    jsonSeqSet.Text = (string)jsonFlex.Item["SequenceSet"];
                    jsonSeqFrame.Text = (string)jsonFlex.Item["SequenceFrame"];
                }
                catch (Exception) { }

                try
                {
                    jsonHeight.Text = (string)jsonFlex.Item["DataSetHeight"];
                }
                catch (Exception) { }

                try
                {
                    jsonQuickSet.Text = (string)jsonFlex.Item["QuickSet"];
                }
                catch (Exception) { }

                // Each element of DataSetValue is a list with one entry per source. Each entry is
                // an object whose Item property holds the enable, sourceName, fileName, visible
                // and text fields.
                for (int i = 0; i < jsons.Item.Count; i++)
                {
                    Machan_CommonLib.JsonListConverter jsonList = new Machan_CommonLib.JsonListConverter();
                    jsonList.Text = (string)jsons.Item[i];
                    List<DataSet> addDataSet = new List<DataSet>();
                    for (int j = 0; j < jsonList.Item.Count; j++)
                    {
                        DataSet Set = new DataSet();
                        // jsonFlex is reused as a scratch parser, and its Text is replaced for
                        // every entry read.
                        jsonFlex.Text = ((Newtonsoft.Json.Linq.JObject)jsonList.Item[j])["Item"].ToString();
                        Set.enable = (bool)jsonFlex.Item["enable"];
                        Set.sourceName = (string)jsonFlex.Item["sourceName"];
                        Set.fileName = (string)jsonFlex.Item["fileName"];
                        Set.visible = (bool)jsonFlex.Item["visible"];
                        Set.text = (string)jsonFlex.Item["text"];
                        addDataSet.Add(Set);
                    }
                    Rule_DataSet.Add(addDataSet);

                    // A name already in DataSetList gets a suffix built from the original name.
                    // With A and A_1 present, the loop tries A_1 and then settles on A_2.
                    string strTitle = (string)jsonTitle.Item[i];
                    int sub = 1;
                    while (DataSetList.Items.IndexOf(strTitle) >= 0)
                    {
                        strTitle = jsonTitle.Item[i]?.ToString() + "_"+sub;
                        sub += 1;
                    }
                    // Scene and transition fall back to the dashed placeholder whenever reading
                    // the value at this index throws, for example when that list is shorter than
                    // DataSetValue.
                    try
                    {
                        Rule_DataSetScene.Add((string)jsonScene.Item[i]);
                    }
                    catch (Exception) { Rule_DataSetScene.Add("-----------"); }
                    try
                    {
                        Rule_DataSetTransition.Add((string)jsonTransition.Item[i]);
                    }
                    catch (Exception) { Rule_DataSetTransition.Add("-----------"); }
                    // The deduplicated name goes into the name list and into both list boxes, at
                    // the same position as the Rule_DataSet entry added above.
                    Rule_DataSetName.Add(strTitle);
                    DataSetList.Items.Add(strTitle);
                    SelectDataSet.Items.Add(strTitle);
                }
                // 入力欄の縦幅記録
                foreach (KeyValuePair<string, object> item in jsonHeight.Item)
                {
                    // Row heights are keyed by source name, and a height already stored for that
                    // source is replaced. Integers arrive as long, hence the double cast.
                    OBS_ItemHeight[item.Key] = (int)(long)item.Value;
                }
                // シーケンスデータの読み出し
                for (int i = 0; i < jsonSeqSet.Item.Count; i++)
                {
                    // SequenceSet and SequenceFrame are read as parallel arrays: element i of each
                    // holds the steps and the header of one sequence, and each is wrapped in an
                    // object with an Item property.
                    Machan_CommonLib.JsonListConverter jsonList = new Machan_CommonLib.JsonListConverter();
                    List<SequenceSet> SeqSet = new List<SequenceSet>();
                    jsonList.Text = ((Newtonsoft.Json.Linq.JObject)jsonSeqSet.Item[i])["Item"].ToString();
                    for (int j = 0; j < jsonList.Item.Count; j++)
                    {
                        SequenceSet seq = new SequenceSet();
                        jsonFlex.Text = ((Newtonsoft.Json.Linq.JObject)jsonList.Item[j])["Item"].ToString();
                        seq.enable = (bool)jsonFlex.Item["enable"];
                        // expression_mode is stored as an integer and time as seconds, so a stored
                        // 2.5 becomes a TimeSpan of 2.5 seconds. param is optional and defaults to
                        // an empty string.
                        seq.expression_mode = (int)((long)jsonFlex.Item["expression_mode"]);
                        seq.runSourceName = (string)jsonFlex.Item["runSourceName"];
                        seq.time = TimeSpan.FromSeconds((double)jsonFlex.Item["time"]);
                        seq.Param = jsonFlex.ContainsKey("param")?(string)jsonFlex.Item["param"]:"";
                        SeqSet.Add(seq);
                    }
                    Rule_SequenceSet.Add(SeqSet);
                    // シーケンスがダブって登録されないように調整
                    SequenceMainFrame frame = new SequenceMainFrame();
                    // A fresh converter is made before the frame is read, so keys from the last
                    // step entry don't carry over. jsonFlex keeps this new instance for the
                    // quick-button section below.
                    jsonFlex = new Machan_CommonLib.JsonConverter();
                    jsonFlex.Clear();
                    jsonFlex.Text = ((Newtonsoft.Json.Linq.JObject)jsonSeqFrame.Item[i])["Item"].ToString();
                    // A name that clashes with a sequence already in SequenceList gets the same
                    // _1, _2 suffixes as data sets.
                    string strTitle = (string)jsonFlex.Item["Name"];
                    int sub = 1;
                    while (SequenceList.Items.IndexOf(strTitle) >= 0)
                    {
                        strTitle = (string)jsonFlex.Item["Name"]+"_"+sub;
                        sub += 1;
                    }
                    frame.Name = strTitle;
                    frame.enable = (bool)jsonFlex.Item["enable"];
                    frame.loopMode = (bool)jsonFlex.Item["loopMode"];
                    // Playback of a loaded sequence starts at its first step.
                    frame.PlayPointer = 0;
                    Rule_SequenceFrame.Add(frame);
                    SequenceList.Items.Add(frame.Name);
                    SelectSequence.Items.Add(frame.Name);
                    // Each sequence gets its own cancellable BackgroundWorker running Bw_DoWork.
                    // The worker is added at the same index as the sequence's frame and steps.
                    BackgroundWorker Bw = new BackgroundWorker();
                    Bw.DoWork += Bw_DoWork;
                    Bw.WorkerSupportsCancellation = true;
                    Rule_SequenceWorker.Add(Bw);
                }
                // タグクイックの読み出し
                for (int i = 0; i < QuickButtonList.Length; i++)
                {
                    // QuickSet holds one object per button, read by the button's index, each with
                    // a position and an ARGB color.
                    jsonFlex.Text = jsonQuickSet.Item[i].ToString();
                    int pos = -1;
                    try
                    {
                        pos = (int)((long)jsonFlex.Item["position"]);
                    }
                    catch
                    {
                    }
                    // position uses the Tag encoding. 3 means the third data set, and -2 means the
                    // second sequence, Rule_SequenceFrame[1]. Zero, or a value beyond either list,
                    // resets the button to gray and empty.
                    if (pos != 0 && pos <= DataSetList.Items.Count && pos >= -SequenceList.Items.Count)
                    {
                        QuickButtonList[i].Tag = pos;
                        if (pos < 0)
                            QuickButtonList[i].Text = Rule_SequenceFrame[0 - pos - 1].Name;
                        else
                            QuickButtonList[i].Text = Rule_DataSetName[pos - 1];
                        // The color is kept both on the button and in QuickButtonColor, the array
                        // the other quick-button code reads.
                        QuickButtonList[i].BackColor = Color.FromArgb((int)((long)jsonFlex.Item["color"]));
                        QuickButtonColor[i] = Color.FromArgb((int)((long)jsonFlex.Item["color"]));
                    }
                    else
                    {
                        QuickButtonList[i].Tag = 0;
                        QuickButtonList[i].Text = "";
                        QuickButtonList[i].BackColor = Color.Gray;
                        QuickButtonColor[i] = Color.Gray;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error anywhere above ends the load at that point, and entries already added
                // stay. The message is logged, and it is marshalled to the UI thread when this
                // runs on another thread.
                if (this.InvokeRequired)
                    this.Invoke((Action)(() => { LogList.Items.Add("ErrorOccupt,Load_DataSet," + ex.Message); }));
                else
                    LogList.Items.Add("ErrorOccupt,Load_DataSet," + ex.Message);
            }
            isLoaded = true;
            // The handler is called directly so the labels and the editor panel refresh for the
            // current selection now that isLoaded is true.
            DataSetList_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// OBSのファイルディレクトリ参照ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectOBSDir_Click(object sender, EventArgs e)
        {
            // A folder picker opens at the current text. A returned string of "false" is treated
            // as a cancel and leaves the box unchanged.
            string targetDir = Machan_CommonLib.Machan_Components.SelectDirectory(OBSFileDir.Text, Properties.Resources.MSG_UD_SELECTDIR);
            if (targetDir != "false")
            {
                OBSFileDir.Text = targetDir;
            }
        }
        /// <summary>
        /// データセットタグ追加ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TagLine_Add_Click(object sender, EventArgs e)
        {
            // New entries are named "*", then "*_1", "*_2" and so on when those names are taken.
            string strTitle = "*";
            int sub = 1;
            while (DataSetList.Items.IndexOf(strTitle) >= 0)
            {
                strTitle = "*_"+sub;
                sub += 1;
            }
            // All the data set lists and both list boxes receive an entry so their indexes stay
            // aligned. Scene and transition start empty.
            Rule_DataSet.Add(new List<DataSet>());
            Rule_DataSetName.Add(strTitle);
            DataSetList.Items.Add(strTitle);
            Rule_DataSetScene.Add("");
            Rule_DataSetTransition.Add("");
            SelectDataSet.Items.Add(strTitle);
        }

        /// <summary>
        /// データセットタグ削除ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TagLine_Del_Click(object sender, EventArgs e)
        {
            if (DataSetList.SelectedItem != null)
            {
                // The panel is hidden and lastDataSetList is set to -1 before anything is removed.
                // A selection change raised during the removal then finds nothing to write back
                // into an index that has shifted.
                DatasetEditorPanel.Visible = false;
                lastDataSetList = -1;
                int index = DataSetList.SelectedIndex;
                // The same index is removed from every parallel list so the lists stay aligned.
                Rule_DataSet.RemoveAt(index);
                Rule_DataSetName.RemoveAt(index);
                Rule_DataSetScene.RemoveAt(index);
                Rule_DataSetTransition.RemoveAt(index);
                DataSetList.Items.RemoveAt(index);
                SelectDataSet.Items.RemoveAt(index);
                // Quick button Tags are 1-based, so the removed entry has Tag index+1. Deleting
                // index 2 clears buttons tagged 3 and turns a tag of 5 into 4. Sequence tags are
                // negative and stay as they are.
                for(int i = 0;i < QuickButtonList.Length; i++)
                {
                    if (index + 1 == (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = 0;
                        QuickButtonList[i].Text = "";
                        QuickButtonList[i].BackColor = Color.Transparent;
                    }
                    else if (index < (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                    }
                }
            }
        }

        /// <summary>
        /// 描画開始時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlMain_Load(object sender, EventArgs e)
        {
            // Settings are loaded when the form loads.
            Setting_Load(sender, e);
        }
        /// <summary>
        /// 描画終了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 設定保存
            Setting_Save(sender, e);
            try
            {
                // The log box is written line by line to system.log under ConfigRoot_Path,
                // replacing any earlier file. Write errors are ignored so closing isn't blocked.
                using(StreamWriter sw = new StreamWriter(Path.Combine(ConfigRoot_Path, "system.log")))
                {
                    foreach (string item in LogList.Items)
                    {
                        sw.WriteLine(item);
                    }
                    sw.Close();
                }
            }
            catch { }

            // Hotkeys are unregistered last, after the settings and the log are saved.
            UnregistHotkey();
        }

        /// <summary>
        /// データセットタグリスト選択変化時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler returns during a file load. isUpdating keeps changes made inside this
            // method from running it again while it is already running.
            if (!isLoaded)
                return;

            if (isUpdating)
                return;

            // 前後ボタンのテキスト更新
            PreviousDataSetName.Text = DataSetList.SelectedIndex > 0 && DataSetList.SelectedIndex < DataSetList.Items.Count ? DataSetList.Items[DataSetList.SelectedIndex - 1].ToString() : "----";
            // Like the previous label above, these labels show ---- past either end. With the
            // first of three items selected, previous reads ----, current shows the first name and
            // next shows the second.
            SendDataSetName.Text = DataSetList.SelectedIndex >= 0 && DataSetList.SelectedIndex < DataSetList.Items.Count ? DataSetList.Items[DataSetList.SelectedIndex].ToString() : "----";
            NextDataSetName.Text = DataSetList.SelectedIndex >= 0 && DataSetList.SelectedIndex + 1 < DataSetList.Items.Count ? DataSetList.Items[DataSetList.SelectedIndex + 1].ToString() : "----";

            try
            {
                isUpdating = true;
                // Callers pass no_Update as the sender to skip the write-back and the list refresh
                // and go straight to reloading the editor.
                if (sender != no_Update)
                {
                    // 一つ前のやつに画面にいれられた情報を格納する
                    if (lastDataSetList >= 0 && DatasetEditorPanel.Visible && Rule_DataSet.Count > 0)
                    {
                        // The stored list for the previous selection is emptied and rebuilt from
                        // the grid rows, skipping the new-row placeholder. Empty cells become
                        // false or an empty string.
                        List<DataSet> working = Rule_DataSet[lastDataSetList];
                        working.Clear();
                        string setName = DataSet_Name.Text;
                        int sub = 1;
                        // The typed name gets a suffix only when another entry already uses it.
                        // The entry's own current name doesn't count as a clash.
                        while (DataSetList.Items.IndexOf(setName) >= 0 && DataSetList.Items.IndexOf(setName) != lastDataSetList)
                        {
                            setName = DataSet_Name.Text + "_" + sub;
                            sub += 1;
                        }
                        // Scene, transition and name are written back at lastDataSetList in every
                        // parallel list and both list boxes.
                        Rule_DataSetScene[lastDataSetList] = SceneSelect.Text;
                        Rule_DataSetTransition[lastDataSetList] = SceneTransition.Text;
                        Rule_DataSetName[lastDataSetList] = setName;
                        DataSetList.Items[lastDataSetList] = setName;
                        SelectDataSet.Items[lastDataSetList] = setName;
                        for (int i = 0; i < DataSetEditor.Rows.Count; i++)
                        {
                            if (!DataSetEditor.Rows[i].IsNewRow)
                            {
                                DataSet set = new DataSet();
                                set.enable = (bool)(DataSetEditor.Rows[i].Cells[0].Value != null ? DataSetEditor.Rows[i].Cells[0].Value : false);
                                set.sourceName = (string)(DataSetEditor.Rows[i].Cells[1].Value != null ? DataSetEditor.Rows[i].Cells[1].Value : "");
                                set.fileName = (string)(DataSetEditor.Rows[i].Cells[2].Value != null ? DataSetEditor.Rows[i].Cells[2].Value : "");
                                set.visible = (bool)(DataSetEditor.Rows[i].Cells[3].Value != null ? DataSetEditor.Rows[i].Cells[3].Value : false);
                                set.text = (string)(DataSetEditor.Rows[i].Cells[4].Value != null ? DataSetEditor.Rows[i].Cells[4].Value : "");
                                working.Add(set);
                                // Each row's height is remembered under its source name, so it can
                                // be restored when a set using that source is shown.
                                OBS_ItemHeight[set.sourceName] = DataSetEditor.Rows[i].Height;
                            }
                        }
                    }
                    // シーンセレクトの修正
                    ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Clear();
                    ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.AddRange(Rule_DataSetName.ToArray());
                    // After the data set names, every sequence name is added with a ◆ prefix, so
                    // column 3 of the sequence grid offers both kinds of target with current
                    // names.
                    for (int i = 0; i < Rule_SequenceFrame.Count; i++)
                    {
                        ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Add("◆" + Rule_SequenceFrame[i].Name);
                    }

                    // クイックの名前更新
                    for (int i = 0; i < QuickButtonList.Length; i++)
                        if (lastDataSetList >= 0 && lastDataSetList + 1 == (int)QuickButtonList[i].Tag)
                            QuickButtonList[i].Text = Rule_DataSetName[lastDataSetList];

                    // Reselecting the same entry stops here after the write-back, and the finally
                    // block still clears isUpdating.
                    if (lastDataSetList == DataSetList.SelectedIndex)
                        return;
                }
                // From here the editor is reloaded for the new selection. lastDataSetList stays -1
                // until loading gets through, so an early return leaves nothing to write back next
                // time.
                lastDataSetList = -1;

                DataSet_Name.Text = "";
                DataSetEditor.Rows.Clear();
                // With nothing selected the panel is hidden and the grid stays empty.
                if (DataSetList.SelectedIndex < 0)
                {
                    DatasetEditorPanel.Visible = false;
                    return;
                }
                DatasetEditorPanel.Visible = true;
                // データ展開
                DataSetEditor.Rows.Clear();
                // The grid shows the stored list for the selected index, one row per entry in the
                // column order enable, source, file, visible, text.
                List<DataSet> setData = Rule_DataSet[DataSetList.SelectedIndex];
                for (int i = 0; i < setData.Count; i++)
                {
                    // A source name is added to the combo column's items before its row is added,
                    // because a value missing from those items would raise a grid data error.
                    if (!((DataGridViewComboBoxColumn)DataSetEditor.Columns[1]).Items.Contains(setData[i].sourceName))
                        ((DataGridViewComboBoxColumn)DataSetEditor.Columns[1]).Items.Add(setData[i].sourceName);
                    int row = DataSetEditor.Rows.Add(new object[] { setData[i].enable,
                        setData[i].sourceName,
                        setData[i].fileName, setData[i].visible, setData[i].text});
                    // A height recorded for this source name is applied to the new row; other rows
                    // keep the grid's default height.
                    if (OBS_ItemHeight.ContainsKey(setData[i].sourceName))
                    {
                        DataSetEditor.Rows[row].Height = OBS_ItemHeight[setData[i].sourceName];
                    }
                }
                // The shown number is 1-based, so index 0 displays No.1.
                DataSetListNo.Text = "No." + (DataSetList.SelectedIndex + 1);
                // lastDataSetList is set only now, which marks this entry as the one the next
                // selection change writes back.
                lastDataSetList = DataSetList.SelectedIndex;
                DataSet_Name.Text = Rule_DataSetName[lastDataSetList];
                // Scene and transition values missing from their drop-downs are added first so the
                // boxes can display them.
                if (SceneSelect.Items.IndexOf(Rule_DataSetScene[lastDataSetList]) < 0)
                {
                    SceneSelect.Items.Add(Rule_DataSetScene[lastDataSetList]);
                }
                SceneSelect.Text = Rule_DataSetScene[lastDataSetList];
                if (SceneTransition.Items.IndexOf(Rule_DataSetTransition[lastDataSetList]) < 0)
                {
                    SceneTransition.Items.Add(Rule_DataSetTransition[lastDataSetList]);
                }
                SceneTransition.Text = Rule_DataSetTransition[lastDataSetList];
            }
            finally
            {
                // isUpdating is cleared on every path out of the try, including the early returns.
                isUpdating = false;
            }
        }
        /// <summary>
        /// データセットエディタでエラー出た時の無効化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSetEditor_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling this event keeps the grid's default error dialog from appearing for bad
            // cell values, and the event is also marked cancelled.
            e.Cancel = true;
        }

        /// <summary>
        /// 戻るボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSet_Rev_Click(object sender, EventArgs e)
        {
            // Steps back one entry, which raises the selection handler and writes back any edits,
            // then runs AcceptKey_Click with the same arguments. Nothing happens at the first
            // entry.
            if (DataSetList.SelectedIndex > 0)
            {
                DataSetList.SelectedIndex -= 1;
                AcceptKey_Click(sender, e);
            }
        }
        /// <summary>
        /// 選択して進むボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSet_Fwd_Click(object sender, EventArgs e)
        {
            // Works like the back button in the other direction. Nothing happens at the last
            // entry.
            if (DataSetList.SelectedIndex < DataSetList.Items.Count - 1)
            {
                DataSetList.SelectedIndex += 1;
                AcceptKey_Click(sender, e);
            }

        }
        /// <summary>
        /// 全データをクリア
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DataClear_Click(object sender, EventArgs e)
        {
            // The selections are cleared first so the selection handlers run while the lists still
            // hold data.
            DataSetList.SelectedItem = null;
            SequenceList.SelectedItem = null;
            Rule_DataSet.Clear();
            Rule_DataSetName.Clear();
            Rule_DataSetScene.Clear();
            Rule_DataSetTransition.Clear();
            DataSetList.Items.Clear();
            SelectDataSet.Items.Clear();
            // Busy sequence workers get a cancellation request before the lists are emptied.
            // CancelAsync only sets a flag, which the worker's DoWork has to check.
            foreach (BackgroundWorker bw in Rule_SequenceWorker)
            {
                if (bw?.IsBusy == true)
                {
                    bw.CancelAsync();
                }
            }
            Rule_SequenceSet.Clear();
            Rule_SequenceFrame.Clear();
            Rule_SequenceWorker.Clear();
            SequenceList.Items.Clear();
            SelectSequence.Items.Clear();

            // クイックボタンクリア
            for (int i = 0; i < QuickButtonList.Length; i++)
            {
                // Every quick button goes back to unassigned: Tag zero, no text, gray on the
                // button and in QuickButtonColor.
                QuickButtonList[i].Tag = 0;
                QuickButtonList[i].Text = "";
                QuickButtonList[i].BackColor = Color.Gray;
                QuickButtonColor[i] = Color.Gray;
            }
        }
        /// <summary>
        /// データをファイルから読込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DataLoadf_Click(object sender, EventArgs e)
        {
            if (loadDialog_DS.ShowDialog() == DialogResult.OK)
            {

                // With LoadbeforeClear set, everything is cleared first, sequences and quick
                // buttons included.
                if (Properties.Settings.Default.LoadbeforeClear)
                {
                    btn_DataClear_Click(sender, e);
                }

                // 読込の時はモードに応じたデータを取る

                if (Path.GetExtension(loadDialog_DS.FileName).ToLower() == ".csv")
                {
                    // A CSV file loads as data sets when the data set tab is among MenuTab's
                    // pages, and as sequences otherwise.
                    if (MenuTab.TabPages.IndexOf(tab_DataSet) >= 0)
                    {
                        var fi = new FileInfo(loadDialog_DS.FileName);
                        // ReadJEnc detects the file's text encoding before the text is taken.
                        using (var reader = new Hnx8.ReadJEnc.FileReader(fi))
                        {
                            // 文字コードを取得する
                            reader.Read(fi);

                            // テキストを取得する
                            string str = reader.Text;
                            List<string> list = new List<string>();
                            // Lines are split on \n. The Trim below also removes a trailing \r and
                            // surrounding spaces.
                            list.AddRange(str.Split('\n'));
                            int num = 1;
                            try
                            {
                                List<string> header = new List<string>();
                                bool isHead = false;
                                for (int i = 0; i < list.Count; i++)
                                {
                                    List<DataSet> delegateData = new List<DataSet>();
                                    // Scene and transition keep this dashed value when the header
                                    // has no such column. A row too short to reach the column
                                    // gives an empty string instead.
                                    string scene = "--------";
                                    string transition = "--------";
                                    string quo = list[i];
                                    // .Net式
                                    // CSV圧縮を解除するのに使います。
                                    Regex regex = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

                                    // 分割
                                    string[] arraydata = regex.Split(quo.Trim());
                                    // The regex splits only on commas followed by an even number
                                    // of quote marks, which are the commas outside quotes.
                                    // a,"b,c",d gives a, "b,c" and d, and the quote marks stay in
                                    // the value.
                                    if (isHead)
                                    {
                                        // Columns named scene or transition, in any letter case,
                                        // set those values. Every other column, the first
                                        // included, becomes one enabled entry whose source and
                                        // file name are the header text and whose text is the
                                        // cell, visible only when the cell isn't empty.
                                        for (int j = 0; j < header.Count; j++)
                                        {
                                            switch (header[j].ToLower())
                                            {
                                                case "scene":
                                                    scene = arraydata.Length > j ? arraydata[j] : "";
                                                    break;
                                                case "transition":
                                                    transition = arraydata.Length > j ? arraydata[j] : "";
                                                    break;
                                                default:
                                                    DataSet set = new DataSet();
                                                    set.enable = true;
                                                    set.sourceName = header.Count > j ? header[j] : "";
                                                    set.fileName = set.sourceName;
                                                    set.text = arraydata.Length > j ? arraydata[j] : "";
                                                    set.visible = !String.IsNullOrEmpty(set.text);
                                                    delegateData.Add(set);
                                                    break;
                                            }
                                        }
                                        Rule_DataSet.Add(delegateData);
                                        Rule_DataSetScene.Add(scene);
                                        Rule_DataSetTransition.Add(transition);
                                        // The first cell names the data set, with the usual _1, _2
                                        // suffix on a clash.
                                        string strTitle = arraydata.Length > 0 ? arraydata[0] : "Data" + num;
                                        int sub = 1;
                                        while (DataSetList.Items.IndexOf(strTitle) >= 0)
                                        {
                                            strTitle = arraydata[0] + "_" + sub;
                                            sub += 1;
                                        }
                                        Rule_DataSetName.Add(strTitle);
                                        DataSetList.Items.Add(strTitle);
                                        SelectDataSet.Items.Add(strTitle);
                                        num += 1;
                                    }
                                    else
                                    {
                                        // The first line becomes the header, and every later line
                                        // is a data row.
                                        header.AddRange(arraydata);
                                        isHead = true;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An error stops the import at that row and logs it. Rows already
                                // added are kept.
                                if (this.InvokeRequired)
                                    this.Invoke((Action)(() => { LogList.Items.Add("ErrorOccupt,Load_DataFile1," + ex.Message); }));
                                else
                                    LogList.Items.Add("ErrorOccupt,Load_DataFile1," + ex.Message);
                            }
                        }
                    }
                    else
                    {
                        //シーケンスファイルを展開する
                        try
                        {
                            var fi2 = new FileInfo(loadDialog_DS.FileName);
                            using (var reader = new Hnx8.ReadJEnc.FileReader(fi2))
                            {
                                // 文字コードを取得する
                                reader.Read(fi2);

                                // テキストを取得する
                                string str = reader.Text;
                                List<string> list = new List<string>();
                                list.AddRange(str.Split('\n'));
                                int Seqnum = 1;
                                List<string> header = new List<string>();
                                bool isHead = false;
                                string SeqName = "";
                                // frame and SeqSet hold the sequence being built. It is committed
                                // to the lists only when the title changes or the file ends.
                                SequenceMainFrame frame = null;
                                List<SequenceSet> SeqSet = new List<SequenceSet>();
                                for (int i = 0; i < list.Count; i++)
                                {
                                    string quo = list[i];
                                    // .Net式
                                    // CSV圧縮を解除するのに使います。
                                    Regex regex = new Regex(",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)");

                                    // 分割
                                    string[] arraydata = regex.Split(quo.Trim());
                                    // Each data row is one step. Consecutive rows with the same
                                    // first cell form one sequence: rows Intro, Intro, Outro give
                                    // a sequence Intro with two steps and a sequence Outro with
                                    // one.
                                    if (isHead)
                                    {
                                        SequenceSet seq = new SequenceSet();
                                        SequenceMainFrame seqMF = new SequenceMainFrame();
                                        for (int j = 0; j < header.Count; j++)
                                        {
                                            // A dataset column sets the step's target. Loop and
                                            // mode count as on only when the cell is exactly 1.
                                            // Time goes through TimeSpan.TryParse, so 00:00:05 is
                                            // five seconds and an unparsable value gives zero.
                                            seq.enable = true;
                                            seqMF.isRunning = false;
                                            seqMF.PlayPointer = 0;
                                            seqMF.enable = true;
                                            if (header[j].ToLower() == "dataset") seq.runSourceName = arraydata.Length > j ? arraydata[j] : "";
                                            if (header[j].ToLower() == "name") seqMF.Name = arraydata.Length > j ? arraydata[j] : "Seq" + Seqnum;
                                            if (header[j].ToLower() == "loop") seqMF.loopMode = arraydata.Length > j ? arraydata[j].ToLower() == "1" : false;
                                            if (header[j].ToLower() == "mode") seq.expression_mode = arraydata.Length > j ? (arraydata[j].ToLower() == "1" ? 1 : 0) : 0;
                                            if (header[j].ToLower() == "time")
                                            {
                                                TimeSpan wait = new TimeSpan(0);
                                                if (arraydata.Length > j)
                                                {
                                                    TimeSpan.TryParse(arraydata[j], out wait);
                                                }
                                                seq.time = wait;
                                            }
                                        }
                                        if (seq.runSourceName == null) seq.runSourceName = "";
                                        string strTitle = arraydata.Length > 0 ? arraydata[0] : "Seq" + Seqnum;
                                        int sub = 1;
                                        // The clash check skips the name of the sequence being
                                        // built, which isn't in SequenceList yet. If Intro already
                                        // exists, the first Intro row becomes Intro_1, and the
                                        // next Intro row also resolves to Intro_1, so both land in
                                        // one sequence.
                                        while (SequenceList.Items.IndexOf(strTitle) >= 0 && SeqName != strTitle)
                                        {
                                            strTitle = arraydata.Length > 0 ? arraydata[0] + "_" + sub : "Seq" + Seqnum + "_" + sub;
                                            sub += 1;
                                        }
                                        // The row's title replaces any name set from a name column
                                        // above.
                                        seqMF.Name = strTitle;
                                        // When the title changes, the previous sequence is
                                        // committed with a new worker, and a fresh step list
                                        // starts for the current row.
                                        if (SeqName != "" && SeqName != strTitle)
                                        {
                                            Rule_SequenceFrame.Add(frame);
                                            Rule_SequenceSet.Add(SeqSet);
                                            SequenceList.Items.Add(frame.Name);
                                            SelectSequence.Items.Add(frame.Name);
                                            BackgroundWorker Bw = new BackgroundWorker();
                                            Bw.DoWork += Bw_DoWork;
                                            Bw.WorkerSupportsCancellation = true;
                                            Rule_SequenceWorker.Add(Bw);
                                            Seqnum += 1;
                                            if (Rule_SequenceFrame.Count >= 1)
                                            {
                                                SeqSet = new List<SequenceSet>();
                                            }
                                        }
                                        SeqSet.Add(seq);
                                        SeqName = strTitle;
                                        // frame always holds the header built from the latest row,
                                        // so a sequence's loop setting comes from its last row.
                                        frame = seqMF;
                                    }
                                    else
                                    {
                                        header.AddRange(arraydata);
                                        isHead = true;
                                    }
                                }
                                // 最後のシーケンスを登録
                                if (frame != null && SeqName != "")
                                {
                                    Rule_SequenceFrame.Add(frame);
                                    Rule_SequenceSet.Add(SeqSet);
                                    SequenceList.Items.Add(frame.Name);
                                    SelectSequence.Items.Add(frame.Name);
                                    BackgroundWorker Bw = new BackgroundWorker();
                                    Bw.DoWork += Bw_DoWork;
                                    Bw.WorkerSupportsCancellation = true;
                                    Rule_SequenceWorker.Add(Bw);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error stops the sequence import and is logged. Sequences
                            // committed before it stay.
                            if (this.InvokeRequired)
                                this.Invoke((Action)(() => { LogList.Items.Add("ErrorOccupt,Load_DataFile2," + ex.Message); }));
                            else
                                LogList.Items.Add("ErrorOccupt,Load_DataFile2," + ex.Message);
                        }
                    }
                }
                else
                {
                    // Any other extension is read in the JSON format by Load_DataSet.
                    Load_DataSet(loadDialog_DS.FileName);
                }
            }
        }
        /// <summary>
        /// データをファイルに保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DataSave_Click(object sender, EventArgs e)
        {
            if (saveDialog_DS.ShowDialog() == DialogResult.OK)
            {
                // Save_DataSet does the writing to the chosen file.
                Save_DataSet(saveDialog_DS.FileName);
            }
        }
    }
}
