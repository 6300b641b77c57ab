/*
 * Edits datasets and timed sequences, runs the quick buttons that fire them, and drives the
 * background workers that play sequences. Datasets and sequences are kept in parallel lists (the
 * four Rule_DataSet lists, and Rule_SequenceSet, Rule_SequenceFrame and Rule_SequenceWorker) that
 * must stay index-aligned with the list boxes and combo boxes, so adding, deleting, moving or
 * duplicating an entry updates them together. A quick button's Tag encodes its target: 0 is empty,
 * a positive n is dataset n - 1, and a negative -n is sequence n - 1. Moves and deletes rewrite
 * these tags. SequenceList_SelectedIndexChanged writes the sequence grid back into the model, and
 * RunSequence starts a sequence's worker. That worker's Bw_DoWork loop polls every 500 ms and
 * hands each step to the UI thread with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using MetroFramework.Forms;
using Rug.Osc;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using OBSWSNeo;
using Newtonsoft.Json.Linq;
using Hnx8.ReadJEnc;
using MetroFramework;
using Machan_CommonLib;
using System.ServiceModel;
using System.Data;

namespace TelopAssistants
{
    public partial class ControlMain : MetroForm
    {
        #region

        /// <summary>
        /// Moves the selected dataset one place down. It first clears the selection and calls
        /// DataSetList_SelectedIndexChanged, so that handler sees no selected set. It then hides
        /// the editor before reordering, and at the end reselects the set at its new place.
        /// </summary>
        private void DataSetDown_Click(object sender, EventArgs e)
        {
            int idx = DataSetList.SelectedIndex;

            DataSetList.SelectedIndex = -1;
            DataSetList_SelectedIndexChanged(sender, e);
            DatasetEditorPanel.Visible = false; //ちょっとクドイけど座標在処確定後吐き出し中の場合が有り得るので画面更新中断

            // The last set can't move down, and idx -1 (nothing selected) is skipped as well.
            if (idx >= 0 && idx < DataSetList.Items.Count - 1)
            {
                // Both list controls and the four Rule_DataSet lists are swapped at the same pair
                // of indexes, so they stay aligned.
                string tx = (string)DataSetList.Items[idx];
                DataSetList.Items.RemoveAt(idx);
                DataSetList.Items.Insert(idx + 1, tx);
                tx = (string)SelectDataSet.Items[idx];
                SelectDataSet.Items.RemoveAt(idx);
                SelectDataSet.Items.Insert(idx + 1, tx);

                ListUtil.Swap(Rule_DataSet, idx, idx + 1);
                ListUtil.Swap(Rule_DataSetName, idx, idx + 1);
                ListUtil.Swap(Rule_DataSetScene, idx, idx + 1);
                ListUtil.Swap(Rule_DataSetTransition, idx, idx + 1);

                DataSetList.SelectedIndex = idx + 1;

                //並びと共に紐づく一覧のボタンを買える
                for (int i = 0; i < this.QuickButtonList.Length; i++)
                {
                    // Dataset buttons hold index + 1. With idx 2, a button tagged 3 (the moved
                    // set) becomes 4 and one tagged 4 becomes 3. The else keeps a button changed
                    // by the first branch from being changed back by the second.
                    if (idx + 1 == (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                    }
                    else if (idx + 2 == (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                    }
                }
            }
        }


        #region DataSetEditor

        /// <summary>
        /// Inserts a blank five-cell row above the row last under the mouse
        /// (DataSetEditor_RowCursor, set in DataSetEditor_CellMouseMove), not above the selected
        /// row. A cursor of -1 means the pointer was last over the header.
        /// </summary>
        private void InsertLineU_Click(object sender, EventArgs e)
        {
            int idx = DataSetEditor_RowCursor;
            if (idx != -1)
            {
                DataSetEditor.Rows.Insert(idx, false, "", "", false, "");
                // The new row now sits at idx, so this selects it.
                DataSetEditor.Rows[idx].Selected = true;

            }
        }

        private void InsertLineD_Click(object sender, EventArgs e)
        {
            int idx = DataSetEditor_RowCursor;
            if (idx != -1)
            {
                DataSetEditor.Rows.Insert(idx + 1, false, "", "", false, "");
                // The new row sits at idx + 1, so this selects the row it was inserted after.
                DataSetEditor.Rows[idx].Selected = true;
            }
        }

        /// <summary>
        /// Swaps the hovered row with the one above by copying values rather than moving rows. With
        /// A at idx-1 and B at idx, inserting a copy of B at idx-1 gives B' A B. A copy of the row
        /// now at idx (A) then gives B' A' A B, and the two removals at idx+1 drop A and B.
        /// </summary>
        private void SwapLineU_Click(object sender, EventArgs e)
        {
            var idx = DataSetEditor_RowCursor;
            if (idx > 0)
            {
                DataSetEditor.Rows.Insert(idx - 1, (bool)DataSetEditor.Rows[idx].Cells[0].Value, DataSetEditor.Rows[idx].Cells[1].Value, DataSetEditor.Rows[idx].Cells[2].Value, (bool)DataSetEditor.Rows[idx].Cells[3].Value, DataSetEditor.Rows[idx].Cells[4].Value);
                DataSetEditor.Rows.Insert(idx, DataSetEditor.Rows[idx].Cells[0].Value, DataSetEditor.Rows[idx].Cells[1].Value, DataSetEditor.Rows[idx].Cells[2].Value, DataSetEditor.Rows[idx].Cells[3].Value, DataSetEditor.Rows[idx].Cells[4].Value);
                DataSetEditor.Rows.RemoveAt(idx + 1);
                DataSetEditor.Rows.RemoveAt(idx + 1);
            }
        }

        /// <summary>
        /// Swaps the hovered row with the one below. With A at idx and B at idx+1, a copy of A at
        /// idx+2 gives A B A'. A copy of B at idx+2 gives A B B' A', and two removals at idx leave
        /// B' A'.
        /// </summary>
        private void SwapLineD_Click(object sender, EventArgs e)
        {
            var idx = DataSetEditor_RowCursor;
            // idx < Count - 2 keeps idx + 1 below the grid's last row, so the last row is never
            // used as the lower partner.
            if (idx > -1 && idx < DataSetEditor.Rows.Count - 2)
            {
                DataSetEditor.Rows.Insert(idx + 2, (bool)DataSetEditor.Rows[idx].Cells[0].Value, DataSetEditor.Rows[idx].Cells[1].Value, DataSetEditor.Rows[idx].Cells[2].Value, (bool)DataSetEditor.Rows[idx].Cells[3].Value, DataSetEditor.Rows[idx].Cells[4].Value);
                DataSetEditor.Rows.Insert(idx + 2, DataSetEditor.Rows[idx + 1].Cells[0].Value, DataSetEditor.Rows[idx + 1].Cells[1].Value, DataSetEditor.Rows[idx + 1].Cells[2].Value, DataSetEditor.Rows[idx + 1].Cells[3].Value, DataSetEditor.Rows[idx + 1].Cells[4].Value);
                DataSetEditor.Rows.RemoveAt(idx);
                DataSetEditor.Rows.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Removes the hovered row. The range check drops the header cursor and any cursor out of
        /// range.
        /// </summary>
        private void DeleteLine_Click(object sender, EventArgs e)
        {
            var idx = DataSetEditor_RowCursor;
            if (idx > -1 && idx < DataSetEditor.Rows.Count)
            {
                DataSetEditor.Rows.RemoveAt(idx);
            }
        }

        #endregion

        /// <summary>
        /// Tracks the row under the pointer for the row buttons above. The header row gives -1.
        /// </summary>
        private void DataSetEditor_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataSetEditor_RowCursor = e.RowIndex;
        }

        /// <summary>
        /// Duplicates the selected dataset. Clones of its data, name, scene and transition are
        /// inserted at the selected index, so the copy takes that place and the original moves to
        /// index + 1.
        /// </summary>
        private void DataSetDuplicate_Menu_Click(object sender, EventArgs e)
        {
            if (DataSetList.SelectedItem != null)
            {

                // Every index here is read from DataSetList.SelectedIndex, so DataSetList itself
                // is changed last, after the other lists and the buttons.
                Rule_DataSet.Insert(DataSetList.SelectedIndex, ListUtil.DeepClone<List<DataSet>>(Rule_DataSet[DataSetList.SelectedIndex]));
                Rule_DataSetName.Insert(DataSetList.SelectedIndex, ListUtil.DeepClone(Rule_DataSetName[DataSetList.SelectedIndex]));
                Rule_DataSetScene.Insert(DataSetList.SelectedIndex, ListUtil.DeepClone(Rule_DataSetScene[DataSetList.SelectedIndex]));
                Rule_DataSetTransition.Insert(DataSetList.SelectedIndex, ListUtil.DeepClone(Rule_DataSetTransition[DataSetList.SelectedIndex]));
                SelectDataSet.Items.Insert(DataSetList.SelectedIndex, DataSetList.Items[DataSetList.SelectedIndex].ToString());
                // Buttons on the original and the sets after it move down with them.
                for (int i = 0; i < QuickButtonList.Length; i++)
                {
                    // With selected index 2, tags 3 and up rise by one. Empty (0) and sequence
                    // (negative) tags can never exceed the index, so they stay as they are.
                    if (DataSetList.SelectedIndex < (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                    }
                }

                DataSetList.Items.Insert(DataSetList.SelectedIndex, DataSetList.Items[DataSetList.SelectedIndex].ToString());
            }
        }

        #region tabConfig

        private void PluginApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.PluginApp.Text))
            {
                // The empty case is ruled out above, so Substring(0, 1) has a character to read.
                if (PluginApp.Text.Substring(0, 1) == @"\")
                {
                    Process.Start(@"http://" + "127.0.0.1" + ":" + HttpInterfacePort.Value.ToString() + @"/@/" + PluginApp.Text.Substring(1));
                }
                else
                {
                    Process.Start(@"http://" + "127.0.0.1" + ":" + HttpInterfacePort.Value.ToString() + @"/" + PluginApp.Text);
                }


            }
        }

        /// <summary>
        /// Lets the user pick the Lua script folder, starting from the current text. The text is
        /// replaced only when the returned string isn't "false".
        /// </summary>
        private void SelectVciLuaScriptDir_Click(object sender, EventArgs e)
        {
            string dir = Machan_Components.SelectDirectory(this.VciLuaScriptDir.Text, Properties.Resources.MSG_LUA_SELECTDIR);
            if (dir != "false")
            {
                this.VciLuaScriptDir.Text = dir;
            }
        }

        /// <summary>
        /// On entering the box, an empty or missing folder is replaced by a fixed default path
        /// under the user profile's AppData\LocalLow folder. An existing folder is left as typed.
        /// </summary>
        private void VciLuaScriptDir_Enter(object sender, EventArgs e)
        {
            if (this.VciLuaScriptDir.Text == "" || !Directory.Exists(this.VciLuaScriptDir.Text))
            {
                this.VciLuaScriptDir.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"AppData\LocalLow\infiniteloop Co,Ltd\VirtualCast\EmbeddedScriptWorkspace\メニューボード");
            }
        }

        #endregion

        /// <summary>
        /// Appends ten rows, one for each of TEXT1–TEXT5 and NAME1–NAME5. Each row has the tag in
        /// the third cell and the fourth cell checked. Afterwards the grid's last row is selected.
        /// </summary>
        private void InsertTag_Click(object sender, EventArgs e)
        {
            string[] tags = { "TEXT1", "TEXT2", "TEXT3", "TEXT4", "TEXT5", "NAME1", "NAME2", "NAME3", "NAME4", "NAME5" };
            foreach (var tag in tags)
            {
                DataSetEditor.Rows.Add(false, "", tag, true, "");
            }
            DataSetEditor.Rows[DataSetEditor.Rows.Count - 1].Selected = true;

        }

        /// <summary>
        /// Saves the settings as soon as the check box changes.
        /// </summary>
        private void UseVciLuaScript_CheckedChanged(object sender, EventArgs e)
        {
            Setting_Save(sender, e);
        }

        /// <summary>
        /// Shared click handler for the quick buttons. With GoRegist checked, a click assigns the
        /// chosen dataset or sequence to the button; otherwise it fires what the button holds.
        /// </summary>
        private void Quick01_Click(object sender, EventArgs e)
        {
            if (GoRegist.Checked == true)
            {
                // The press ended in a click, so leaving the button starts no drag.
                MoudeDowned = false;
                // Tags follow the combos filled in tabQuick_Enter, whose index 0 is a separator.
                // Dataset n sits at combo index n + 1, and that value becomes the tag. Sequence n
                // is stored negated, as -(n + 1). Choosing the separator gives tag 0 and a blank
                // button.
                if (this.Reg_Sel_DataSet.Checked == true)
                {
                    ((Button)sender).Tag = this.SelectDataSet.SelectedIndex;
                    if (this.SelectDataSet.SelectedIndex > 0)
                    {
                        ((Button)sender).Text = this.SelectDataSet.Text;
                    }
                    else
                    {
                        ((Button)sender).Text = "";
                    }
                }
                else
                {
                    ((Button)sender).Tag = 0 - this.SelectSequence.SelectedIndex;
                    if (this.SelectSequence.SelectedIndex > 0)
                    {
                        ((Button)sender).Text = this.SelectSequence.Text;
                    }
                    else
                    {
                        ((Button)sender).Text = "";
                    }
                }
            }
            else
            {
                // Tag 0 does nothing. A positive tag t sends dataset t - 1 with no parameter. A
                // negative tag -t selects sequence t - 1 in SequenceList and runs it.
                if (((Button)sender).Tag != null)
                {
                    if ((int)((Button)sender).Tag > 0)
                    {
                        SendDataset((int)((Button)sender).Tag - 1, "");
                    }
                    else if ((int)((Button)sender).Tag < 0)
                    {
                        // SequenceRun_Click runs lastSequenceList, which
                        // SequenceList_SelectedIndexChanged sets when it loads the newly selected
                        // sequence, so the selection has to change first. If that sequence's
                        // worker is already busy, the run call stops it instead.
                        SequenceList.SelectedItem = SequenceList.Items[(0 - (int)((Button)sender).Tag) - 1];
                        SequenceRun_Click(sender, e);
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds both choice combos from the current datasets and sequences, each with a
        /// separator at index 0. That makes combo index = list index + 1, matching the tag scheme
        /// in Quick01_Click. Both combos are then reset to the separator.
        /// </summary>
        private void tabQuick_Enter(object sender, EventArgs e)
        {
            // Under Mono a click inside the page can raise Enter again while the focus is already
            // in it. The choices are only reset when the focus comes from outside.
            if (((Control)sender).ContainsFocus) return;
            this.SelectDataSet.Items.Clear();
            this.SelectDataSet.Items.Add("-----------");
            this.SelectDataSet.Items.AddRange(Rule_DataSetName.ToArray());
            this.SelectSequence.Items.Clear();
            this.SelectSequence.Items.Add("-----------");
            for (int i = 0; i < Rule_SequenceFrame.Count; i++)
            {
                this.SelectSequence.Items.Add(Rule_SequenceFrame[i].Name);
            }
            SelectDataSet.SelectedIndex = 0;
            SelectSequence.SelectedIndex = 0;
        }

        /// <summary>
        /// Reads Control.MouseButtons, the buttons held right now, rather than e.Button. A right
        /// press opens a color dialog and stores the chosen color in QuickButtonColor at the
        /// button's position in QuickButtonList. A left press in registration mode sets MoudeDowned
        /// so a drag can start; any other press clears it.
        /// </summary>
        private void Quick01_MouseDown(object sender, MouseEventArgs e)
        {
            bool isRightPressed = (System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Right) == System.Windows.Forms.MouseButtons.Right;
            if (isRightPressed)
            {
                this.colorDialog1.Color = ((Button)sender).BackColor;
                if (DialogResult.OK == this.colorDialog1.ShowDialog())
                {
                    ((Button)sender).BackColor = this.colorDialog1.Color;
                    QuickButtonColor[Array.IndexOf(QuickButtonList, (Button)sender)] = this.colorDialog1.Color;
                }
            }
            bool isLeftPressed = (System.Windows.Forms.Control.MouseButtons & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left;
            if (isLeftPressed && GoRegist.Checked == true)
            {
                MoudeDowned = true;
            }
            else
            {
                MoudeDowned = false;
            }
        }

        /// <summary>
        /// Does two jobs. Unless the sender is the no_Update marker, it first writes the editor's
        /// contents back into the sequence at lastSequenceList. Then, if the selection moved, it
        /// loads the newly selected sequence into the editor. SequenceEditor_CellEndEdit and the
        /// move buttons call it directly to get the write-back.
        /// </summary>
        private void SequenceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // isUpdating blocks re-entry while this handler changes list items and editor fields,
            // which raise their own change events. The finally clears it on every exit, including
            // the early returns.
            if (!isLoaded || isUpdating) return;

            try
            {
                isUpdating = true;

                // no_Update is compared by reference. Only that object as sender skips the
                // write-back and the button refresh and goes straight to reloading.
                if (!ReferenceEquals(sender, no_Update))
                {
                    // Write-back needs a loaded sequence (lastSequenceList not -1) and a visible
                    // editor.
                    if (lastSequenceList >= 0
                        && SequenceEditorPanel.Visible
                        && Rule_SequenceSet.Count > 0)
                    {
                        // Makes the name unique among the other entries. Renaming sequence 2 to
                        // "Intro" while sequence 0 is "Intro" gives "Intro_1", or "Intro_2" if
                        // "Intro_1" is also taken. A match at lastSequenceList itself is the name
                        // it already has, so it counts as free.
                        string newName = SequenceName.Text;
                        int idx = 1;
                        while (SequenceList.Items.IndexOf(newName) >= 0 && SequenceList.Items.IndexOf(newName) != lastSequenceList)
                        {
                            newName = SequenceName.Text + "_" + idx.ToString();
                            idx++;
                        }

                        var f = Rule_SequenceFrame[lastSequenceList];
                        f.Name = newName;
                        f.enable = EnableSequence.Checked;
                        f.loopMode = loopSequence.Checked;
                        SequenceList.Items[lastSequenceList] = newName;
                        SelectSequence.Items[lastSequenceList] = newName;

                        var q = Rule_SequenceSet[lastSequenceList];
                        // The stored steps are rebuilt from scratch from the grid rows, skipping
                        // the grid's new-row placeholder.
                        q.Clear();

                        for (int i = 0; i < SequenceEditor.Rows.Count; i++)
                        {
                            if (!SequenceEditor.Rows[i].IsNewRow)
                            {
                                // Empty cells are read as defaults: unchecked and empty strings.
                                bool Enabled =
                                    SequenceEditor.Rows[i].Cells[0].Value != null
                                    ? (bool)SequenceEditor.Rows[i].Cells[0].Value
                                    : false;

                                // Run mode is the position of the cell's text in column 1's item
                                // list. Text not in the list gives -1, which is stored as 0.
                                int RunMode =
                                    ((DataGridViewComboBoxColumn)SequenceEditor.Columns[1]).Items
                                    .IndexOf(SequenceEditor.Rows[i].Cells[1].Value ?? "");

                                string name = (string)(SequenceEditor.Rows[i].Cells[3].Value != null
                                ? SequenceEditor.Rows[i].Cells[3].Value : "");

                                string time = (string)
                                    (SequenceEditor.Rows[i].Cells[2].Value != null
                                    ? SequenceEditor.Rows[i].Cells[2].Value
                                    : "");

                                string param = (string)(SequenceEditor.Rows[i].Cells[4].Value != null
                                ? SequenceEditor.Rows[i].Cells[4].Value : "");

                                var mySequenceSet = new SequenceSet();
                                mySequenceSet.enable = Enabled;
                                mySequenceSet.expression_mode = RunMode >= 0 ? RunMode : 0;
                                mySequenceSet.runSourceName = name;
                                mySequenceSet.Param = param;
                                TimeSpan dt;
                                // The cell holds TimeSpan's own form, as its editor writes it. If
                                // parsing fails, the step time becomes 00:00:00. "00:01:30" gives 90
                                // seconds, "00:00:01.5000000" 1.5 seconds.
                                TimeSpan.TryParse(time, System.Globalization.CultureInfo.InvariantCulture, out dt);
                                mySequenceSet.time = dt;

                                q.Add(mySequenceSet);
                            }
                        }
                    }

                    ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Clear();

                    ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.AddRange(Rule_DataSetName.ToArray());
                    // Column 3's choices are rebuilt on every pass: the dataset names, then every
                    // sequence name prefixed with ◆. That prefix is how Bw_DoWork tells a nested
                    // sequence from a dataset.
                    for (int i = 0; i < Rule_SequenceFrame.Count; i++)
                    {
                        ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Add("◆" + Rule_SequenceFrame[i].Name);
                    }

                    //選択されているシーケンス名が変更になってたのでボタンに反映しなおす
                    for (int i = 0; i < QuickButtonList.Length; i++)
                    {
                        // A button with Tag -(lastSequenceList + 1) shows this sequence, so its
                        // text follows the stored name.
                        if (lastSequenceList >= 0 && lastSequenceList + 1 == 0 - (int)QuickButtonList[i].Tag)
                        {
                            this.QuickButtonList[i].Text = Rule_SequenceFrame[lastSequenceList].Name;
                        }
                    }

                    // If the selection hasn't changed (after a cell edit, for example), the editor
                    // keeps its rows and nothing is reloaded.
                    if (lastSequenceList == SequenceList.SelectedIndex)
                    {
                        return;
                    }
                }

                // lastSequenceList is cleared before the editor is emptied and refilled, so no
                // sequence counts as loaded while the grid is half filled.
                lastSequenceList = -1;
                SequenceName.Text = "";
                EnableSequence.Checked = false;
                loopSequence.Checked = false;
                SequenceEditor.Rows.Clear();
                // With nothing selected (index -1), the editor stays empty and hidden.
                if (SequenceList.SelectedIndex < 0)
                {
                    SequenceEditorPanel.Visible = false;
                    return;
                }
                else
                {
                    SequenceEditorPanel.Visible = true;
                }

                var rs = Rule_SequenceSet[SequenceList.SelectedIndex];
                var fr = Rule_SequenceFrame[SequenceList.SelectedIndex];
                for (int i = 0; i < rs.Count; i++)
                {
                    // A combo cell whose value isn't among its column's items raises DataError.
                    // Names no longer in the list, such as a deleted dataset, are therefore added
                    // back as choices before the row is shown.
                    if (!((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Contains(rs[i].runSourceName))
                    {
                        ((DataGridViewComboBoxColumn)SequenceEditor.Columns[3]).Items.Add(rs[i].runSourceName);
                    }
                    // TimeSpan.ToString gives [-]hh:mm:ss[.fffffff] for times under a day, which the
                    // TimeSpan parse reads back. 90 seconds shows as 00:01:30.
                    SequenceEditor.Rows.Add(rs[i].enable, ((DataGridViewComboBoxColumn)SequenceEditor.Columns[1]).Items[rs[i].expression_mode], rs[i].time.ToString(), rs[i].runSourceName, rs[i].Param);
                }
                // Only now is the loaded sequence recorded, so the next change writes back into
                // it.
                lastSequenceList = SequenceList.SelectedIndex;
                // The label is 1-based: index 0 shows "No.1".
                SequenceListNo.Text = "No." + (SequenceList.SelectedIndex + 1).ToString();
                SequenceName.Text = fr.Name;
                EnableSequence.Checked = fr.enable;
                loopSequence.Checked = fr.loopMode;
            }
            finally
            {
                isUpdating = false;
            }
        }

        /// <summary>
        /// Deletes the selected sequence from every parallel list, along with its worker and its
        /// quick buttons. lastSequenceList is cleared first, so no later write-back lands on the
        /// shifted indexes.
        /// </summary>
        private void SequenceDel_Click(object sender, EventArgs e)
        {
            if (SequenceList.SelectedItem != null)
            {
                SequenceEditorPanel.Visible = false;
                lastSequenceList = -1;
                int idx = SequenceList.SelectedIndex;
                Rule_SequenceFrame.RemoveAt(idx);
                Rule_SequenceSet.RemoveAt(idx);
                SequenceList.Items.RemoveAt(idx);
                SelectSequence.Items.RemoveAt(idx);

                // Cancelling only sets the worker's cancellation flag. Bw_DoWork ends because the
                // frame it looks up by reference is no longer in Rule_SequenceFrame.
                if (Rule_SequenceWorker[idx].IsBusy) Rule_SequenceWorker[idx].CancelAsync();
                Rule_SequenceWorker.RemoveAt(idx);

                for (int i = 0; i < this.QuickButtonList.Length; i++)
                {
                    // Sequence buttons hold -(index + 1). Deleting index 1 empties a button tagged
                    // -2 and resets its color to transparent, and a button tagged -3 becomes -2 to
                    // follow its sequence. Dataset and empty tags are skipped.
                    if ((int)QuickButtonList[i].Tag < 0)
                    {
                        if (idx == (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = 0;
                            QuickButtonList[i].Text = "";
                            QuickButtonList[i].BackColor = Color.Transparent;
                        }
                        else if (idx < (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends an empty sequence named "*", or "*_1", "*_2" and so on if taken. It goes into
        /// the model lists, both name lists and the worker list, all at the same index. Each
        /// sequence gets its own cancellable BackgroundWorker running Bw_DoWork, which RunSequence
        /// starts.
        /// </summary>
        private void SequenceAdd_Click(object sender, EventArgs e)
        {
            string newName = "*";
            int idx = 1;
            while (SequenceList.Items.IndexOf(newName) >= 0)
            {
                newName = "*_" + idx.ToString();
                idx++;
            }
            Rule_SequenceSet.Add(new List<SequenceSet>());
            Rule_SequenceFrame.Add(new SequenceMainFrame() { Name = newName });
            SequenceList.Items.Add(newName);
            SelectSequence.Items.Add(newName);

            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork +=
            new DoWorkEventHandler(Bw_DoWork);
            bw.WorkerSupportsCancellation = true;

            Rule_SequenceWorker.Add(bw);
        }

        /// <summary>
        /// Plays one sequence on a worker thread. Each pass looks the frame up by reference to get
        /// its current index, handles the row at PlayPointer, then waits 500 ms. The loop ends only
        /// through the breaks below: the frame is gone, isRunning or enable is false, or a
        /// non-looping run has passed its last row. Errors within a pass are logged to LogList and
        /// the loop continues.
        /// </summary>
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            SequenceMainFrame frm = (SequenceMainFrame)e.Argument;
            try
            {
                while (!e.Cancel)
                {
                    try
                    {
                        // The index is looked up on every pass because moves and deletes shift it.
                        int frmIdx = Rule_SequenceFrame.IndexOf(frm);
                        if (frmIdx >= 0)
                        {

                            var f = Rule_SequenceFrame[frmIdx];
                            var seqSet = Rule_SequenceSet[frmIdx];

                            if (!f.isRunning)
                            {
                                e.Cancel = true;
                                break;
                            }
                            int nowRow;
                            if (f.enable && f.isRunning)
                            {
                                // An empty set or a negative pointer gives row 0.
                                nowRow = seqSet.Count == 0 || f.PlayPointer < 0
                                   ? 0 : f.PlayPointer;

                                // Once the pointer has passed the end it resets. A looping
                                // sequence restarts at row 0, and any other sequence ends.
                                if (nowRow >= seqSet.Count)
                                {
                                    f.PlayPointer = 0;

                                    if (frm.loopMode == true)
                                    {
                                        nowRow = 0;
                                    }
                                    else
                                    {
                                        e.Cancel = true;
                                        break;
                                    }
                                }

                                // A disabled row is skipped by advancing the pointer, without
                                // waiting its time.
                                if (seqSet[nowRow].enable == true)
                                {

                                    // Mode 0 waits the row's time and then fires; mode 1 fires at
                                    // a clock time.
                                    if (seqSet[nowRow].expression_mode != 1) //通常
                                    {
                                        // The row's time minus 500 ms is waited here, and the
                                        // pass's 500 ms delay at the end adds the rest. A row of
                                        // 00:00:03 therefore fires about 3 seconds after the step
                                        // before it. Times of 500 ms or less wait only the pass
                                        // delay.
                                        if ((int)seqSet[nowRow].time.TotalMilliseconds - 500 > 0)
                                        {
                                            Task.Delay((int)seqSet[nowRow].time.TotalMilliseconds - 500).Wait();
                                        }
                                        // A run stopped during the wait sends nothing more.
                                        if (!f.isRunning) continue;

                                        // Invoke runs the step on the UI thread and blocks the
                                        // worker until it finishes. The captured nowRow and the
                                        // pointer change are therefore settled before the next
                                        // pass.
                                        this.Invoke(new Action(() =>
                                        {
                                            string src = seqSet[nowRow].runSourceName;

                                            // A leading ◆ names a sequence. It is found by
                                            // matching against every sequence name with the prefix
                                            // added, then started with a forced start and the
                                            // row's Param as given.
                                            if (src.IndexOf("◆") == 0)
                                            {
                                                var seqList = new List<string>();

                                                //シーケンスには「◆」マークを付けた名称となる
                                                for (int i = 0; i < Rule_SequenceFrame.Count; i++)
                                                {
                                                    seqList.Add("◆" + Rule_SequenceFrame[i].Name);
                                                }

                                                int iSrc = seqList.IndexOf(src);

                                                if (iSrc >= 0)
                                                {
                                                    RunSequence(iSrc, seqSet[nowRow].Param, true);
                                                }
                                            }
                                            else
                                            {
                                                // Any other name is looked up in DataSetList, and a
                                                // name that isn't found sends nothing. The row's
                                                // Param is used, or the Param the run was started
                                                // with when the row's Param is empty.
                                                int iSrc = DataSetList.Items.IndexOf(src);

                                                if (iSrc >= 0)
                                                {
                                                    SendDataset(
                                                        iSrc
                                                        , string.IsNullOrEmpty(seqSet[nowRow].Param)
                                                        ? f.Param : seqSet[nowRow].Param
                                                        );
                                                }
                                            }

                                            // After the last row a running sequence carries on only
                                            // in loop mode. The next pass then sees isRunning false
                                            // and exits.
                                            if (nowRow >= seqSet.Count - 1)
                                            {
                                                f.isRunning &= f.loopMode;
                                            }
                                            f.PlayPointer++;
                                        }));
                                    }
                                    else //正確に実行
                                    {
                                        // Mode 1 reads the row's time as a time of day and matches
                                        // it in whole seconds against the clock. 13:30:00 (48600
                                        // seconds) fires while the clock reads 13:30:00.x. Until
                                        // then the pointer stays on this row. A time with a
                                        // fraction of a second never matches.
                                        if (seqSet[nowRow].time.TotalSeconds == (int)DateTime.Now.TimeOfDay.TotalSeconds)
                                        {
                                            // Same dispatch as in mode 0.
                                            this.Invoke(new Action(() =>
                                            {
                                                string src = seqSet[nowRow].runSourceName;

                                                if (src.IndexOf("◆") == 0)
                                                {
                                                    var seqList = new List<string>();

                                                    //シーケンスには「◆」マークを付けた名称となる
                                                    for (int i = 0; i < Rule_SequenceFrame.Count; i++)
                                                    {
                                                        seqList.Add("◆" + Rule_SequenceFrame[i].Name);
                                                    }

                                                    int iSrc = seqList.IndexOf(src);

                                                    if (iSrc >= 0)
                                                    {
                                                        RunSequence(iSrc, seqSet[nowRow].Param, true);
                                                    }
                                                }
                                                else
                                                {

                                                    int iSrc = DataSetList.Items.IndexOf(seqSet[nowRow].runSourceName);

                                                    if (iSrc >= 0)
                                                    {
                                                        SendDataset(
                                                            iSrc
                                                            , string.IsNullOrEmpty(seqSet[nowRow].Param)
                                                            ? f.Param : seqSet[nowRow].Param
                                                            );
                                                    }
                                                }
                                                if (nowRow >= seqSet.Count - 1)
                                                {
                                                    f.isRunning &= f.loopMode;
                                                }
                                                f.PlayPointer++;
                                            }));
                                        }
                                    }
                                }
                                else
                                {
                                    f.PlayPointer++;
                                }
                            }
                            else
                            {
                                // A disabled sequence ends its run.
                                e.Cancel = true;
                                break;
                            }
                        }
                        else
                        {
                            // The sequence was deleted or cleared, so there is nothing left to run.
                            e.Cancel = true;
                            break;
                        }

                        // Poll interval between passes, which is also part of each mode-0 row's
                        // wait.
                        System.Threading.Tasks.Task.Delay(500).Wait();
                    }
                    catch (Exception ex)
                    {
                        // The catch runs on the worker thread, so the log entry is added through
                        // Invoke there.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new Action(() =>
                            {
                                LogList.Items.Add("ErrorOccupt,Bw_DoWork," + ex.Message);
                            }));
                        }
                        else
                        {
                            this.LogList.Items.Add("ErrorOccupt,Bw_DoWork," + ex.Message);
                        }
                    }
                }
            }
            finally
            {
                // However the loop ends, the frame is marked not running and the list is redrawn
                // on the UI thread. BeginInvoke posts the redraw without making the ending worker
                // wait.
                if (frm != null)
                    frm.isRunning = false;

                this.BeginInvoke(new Action(() =>
                    {
                        SequenceList.Refresh();
                    }));
            }
        }

        /// <summary>
        /// Moves the selected sequence up one place, in the same order as DataSetDown_Click. It
        /// clears the selection and runs the handler so the editor is written back and closed,
        /// hides the editor, swaps the names, models and workers, then reselects.
        /// </summary>
        private void SequenceUp_Click(object sender, EventArgs e)
        {
            int idx = this.SequenceList.SelectedIndex;
            this.SequenceList.SelectedIndex = -1;
            this.SequenceList_SelectedIndexChanged(sender, e);
            SequenceEditorPanel.Visible = false; //ちょっとクドイけど座標在処確定後吐き出し中の場合が有り得るので画面更新中断

            // The first sequence can't move up.
            if (idx > 0 && idx < this.SequenceList.Items.Count)
            {
                string tx = (string)SequenceList.Items[idx];
                SequenceList.Items.RemoveAt(idx);
                SequenceList.Items.Insert(idx - 1, tx);
                tx = (string)SelectSequence.Items[idx];
                SelectSequence.Items.RemoveAt(idx);
                SelectSequence.Items.Insert(idx - 1, tx);
                ListUtil.Swap(Rule_SequenceSet, idx, idx - 1);
                ListUtil.Swap(Rule_SequenceFrame, idx, idx - 1);
                ListUtil.Swap(Rule_SequenceWorker, idx, idx - 1);

                this.SequenceList.SelectedIndex = idx - 1;

                for (int i = 0; i < this.QuickButtonList.Length; i++)
                {
                    // Sequence buttons hold -(index + 1). With idx 2, the moved sequence's buttons
                    // go from -3 to -2 and its neighbour's from -2 to -3. The else keeps a button
                    // from being changed twice.
                    if ((int)QuickButtonList[i].Tag < 0)
                    {
                        if (idx == (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                        }
                        else
                        if (idx - 1 == (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected sequence down one place, mirroring SequenceUp_Click.
        /// </summary>
        private void SequenceDown_Click(object sender, EventArgs e)
        {
            int idx = this.SequenceList.SelectedIndex;
            this.SequenceList.SelectedIndex = -1;
            this.SequenceList_SelectedIndexChanged(sender, e);
            SequenceEditorPanel.Visible = false; //ちょっとクドイけど座標在処確定後吐き出し中の場合が有り得るので画面更新中断

            // The last sequence can't move down.
            if (idx >= 0 && idx < this.SequenceList.Items.Count - 1)
            {
                string tx = (string)SequenceList.Items[idx];
                SequenceList.Items.RemoveAt(idx);
                SequenceList.Items.Insert(idx + 1, tx);
                tx = (string)SelectSequence.Items[idx];
                SelectSequence.Items.RemoveAt(idx);
                SelectSequence.Items.Insert(idx + 1, tx);
                ListUtil.Swap(Rule_SequenceSet, idx, idx + 1);
                ListUtil.Swap(Rule_SequenceFrame, idx, idx + 1);
                ListUtil.Swap(Rule_SequenceWorker, idx, idx + 1);

                this.SequenceList.SelectedIndex = idx + 1;

                for (int i = 0; i < this.QuickButtonList.Length; i++)
                {
                    // With idx 1, buttons tagged -2 become -3 and those tagged -3 become -2.
                    if ((int)QuickButtonList[i].Tag < 0)
                    {
                        if (idx == (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                        }
                        else
                        if (idx + 1 == (0 - (int)QuickButtonList[i].Tag) - 1)
                        {
                            QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs or stops the sequence loaded in the editor, with no parameter. A non-forced run of
        /// a busy sequence stops it.
        /// </summary>
        private void SequenceRun_Click(object sender, EventArgs e)
        {
            RunSequence(lastSequenceList, "", false);
        }

        /// <summary>
        /// Starts the sequence at index, or stops it when it is already running and isForceStart is
        /// false. Nested starts from Bw_DoWork pass isForceStart true, so they start the target
        /// from row 0 with the given Param even when it is running.
        /// </summary>
        void RunSequence(int index, string Param, bool isForceStart)
        {
            if (index < 0) return;

            // With RunSequenceLimitOne set, every other sequence is told to stop. Setting
            // isRunning false ends its worker on its next pass, and CancelAsync is also requested
            // on busy workers.
            if (Properties.Settings.Default.RunSequenceLimitOne)
            {
                foreach (var myFrm in Rule_SequenceFrame)
                {
                    if (myFrm != Rule_SequenceFrame[index])
                    {
                        myFrm.isRunning = false;
                    }
                }

                foreach (var myWrk in Rule_SequenceWorker)
                {
                    if (myWrk != Rule_SequenceWorker[index])
                    {
                        if (myWrk?.IsBusy == true)
                        {
                            myWrk.CancelAsync();
                        }
                    }
                }
            }
            var f = Rule_SequenceFrame[index];
            if (isForceStart || !Rule_SequenceWorker[index].IsBusy)
            {
                f.isRunning = true;
                f.PlayPointer = 0;
                f.Param = Param;
                // The frame goes in as the worker argument, and Bw_DoWork finds its index by
                // reference. A forced start of a busy sequence starts it over in its running
                // worker, which reads the reset pointer on its next pass.
                if (!Rule_SequenceWorker[index].IsBusy)
                    Rule_SequenceWorker[index].RunWorkerAsync(Rule_SequenceFrame[index]);
            }
            else
            {
                // Busy and not forced: clearing isRunning makes the worker end on its next pass,
                // and its finally marks the frame stopped.
                f.isRunning = false;
            }
        }
        /// <summary>
        /// Each finished cell edit is written back at once. The selection hasn't changed, so the
        /// handler saves and returns without reloading the grid.
        /// </summary>
        private void SequenceEditor_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            SequenceList_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Each dataset cell change runs the dataset list's selection handler.
        /// </summary>
        private void DataSetEditor_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataSetList_SelectedIndexChanged(sender, e);
        }
        /// <summary>
        /// Keeps the frame's name, enable and loop flags current while typing. The name goes in as
        /// typed; a duplicate gets its _n suffix only at the next write-back in
        /// SequenceList_SelectedIndexChanged. Changes are ignored while that handler is filling the
        /// fields.
        /// </summary>
        private void SequenceName_TextChanged(object sender, EventArgs e)
        {
            if (!isLoaded || isUpdating) return;

            if (lastSequenceList >= 0 && SequenceEditorPanel.Visible)
            {
                var f = Rule_SequenceFrame[lastSequenceList];
                f.Name = SequenceName.Text;
                f.enable = EnableSequence.Checked;
                f.loopMode = loopSequence.Checked;
            }
        }
        #endregion

        /// <summary>
        /// Records the hovered sequence row for the row buttons below. Over the header it is -1.
        /// </summary>
        private void SequenceEditor_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            SequenceEditor_RowCursor = e.RowIndex;
        }

        /// <summary>
        /// Inserts a blank step above the hovered row: unchecked, run mode value 0, time 00:00:00
        /// and no source. The fifth cell is left empty.
        /// </summary>
        private void InsertSeqLineU_Click(object sender, EventArgs e)
        {
            int idx = SequenceEditor_RowCursor;
            if (idx != -1)
            {
                SequenceEditor.Rows.Insert(idx, false, 0, "00:00:00", "");
                SequenceEditor.Rows[idx].Selected = true;
            }
        }

        /// <summary>
        /// Inserts the same blank step below the hovered row. The hovered row, not the new one, is
        /// selected.
        /// </summary>
        private void InsertSeqLineD_Click(object sender, EventArgs e)
        {
            int idx = SequenceEditor_RowCursor;
            if (idx != -1)
            {
                SequenceEditor.Rows.Insert(idx + 1, false, 0, "00:00:00", "");
                SequenceEditor.Rows[idx].Selected = true;
            }
        }

        /// <summary>
        /// Swaps the hovered step with the one above by copying values, using the same
        /// insert-twice, remove-twice steps as SwapLineU_Click.
        /// </summary>
        private void MoveSeqLineU_Click(object sender, EventArgs e)
        {
            var idx = SequenceEditor_RowCursor;
            if (idx > 0)
            {
                SequenceEditor.Rows.Insert(idx - 1, (bool)SequenceEditor.Rows[idx].Cells[0].Value, SequenceEditor.Rows[idx].Cells[1].Value, SequenceEditor.Rows[idx].Cells[2].Value, SequenceEditor.Rows[idx].Cells[3].Value, SequenceEditor.Rows[idx].Cells[4].Value);
                SequenceEditor.Rows.Insert(idx, SequenceEditor.Rows[idx].Cells[0].Value, SequenceEditor.Rows[idx].Cells[1].Value, SequenceEditor.Rows[idx].Cells[2].Value, SequenceEditor.Rows[idx].Cells[3].Value, SequenceEditor.Rows[idx].Cells[4].Value);
                SequenceEditor.Rows.RemoveAt(idx + 1);
                SequenceEditor.Rows.RemoveAt(idx + 1);
            }
        }

        /// <summary>
        /// Swaps the hovered step with the one below, as in SwapLineD_Click. Count - 2 keeps the
        /// grid's last row out of the swap.
        /// </summary>
        private void MoveSeqLineD_Click(object sender, EventArgs e)
        {
            var idx = SequenceEditor_RowCursor;
            if (idx > -1 && idx < SequenceEditor.Rows.Count - 2)
            {
                SequenceEditor.Rows.Insert(idx + 2, (bool)SequenceEditor.Rows[idx].Cells[0].Value, SequenceEditor.Rows[idx].Cells[1].Value, SequenceEditor.Rows[idx].Cells[2].Value, SequenceEditor.Rows[idx].Cells[3].Value, SequenceEditor.Rows[idx].Cells[4].Value);
                SequenceEditor.Rows.Insert(idx + 2, SequenceEditor.Rows[idx + 1].Cells[0].Value, SequenceEditor.Rows[idx + 1].Cells[1].Value, SequenceEditor.Rows[idx + 1].Cells[2].Value, SequenceEditor.Rows[idx + 1].Cells[3].Value, SequenceEditor.Rows[idx + 1].Cells[4].Value);
                SequenceEditor.Rows.RemoveAt(idx);
                SequenceEditor.Rows.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Removes the hovered step. The row inserts, moves and deletes here change only the grid;
        /// SequenceList_SelectedIndexChanged copies the grid into the stored sequence.
        /// </summary>
        private void DelSeqLine_Click(object sender, EventArgs e)
        {
            var idx = SequenceEditor_RowCursor;
            if (idx > -1 && idx < SequenceEditor.Rows.Count)
            {
                SequenceEditor.Rows.RemoveAt(idx);
            }
        }
    }
}
