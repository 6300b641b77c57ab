/*
 * Drives the quick-button panel of the main form. Each quick button's Tag holds 0 when the button
 * is empty, n for the dataset at index n-1, or -n for the sequence at index n-1, and the add,
 * drag-swap, duplicate and flash handlers all read or rewrite that encoding. QuickButtonColor
 * keeps each button's resting colour by its position in QuickButtonList, so the flash timer can
 * blink buttons of running sequences and then restore them. Global hotkeys with ids KEY_MIN to
 * KEY_MAX are filled by KeyMapping, registered against the window handle, and come back through
 * WndProc as clicks on the matching buttons or on the dataset step buttons.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;

using MetroFramework.Forms;

using Hnx8.ReadJEnc;

using Machan_CommonLib;

using System.Drawing;

namespace TelopAssistants
{
    public partial class ControlMain : MetroForm
    {
        #region Quick Button Event -----------------------------------------------------------------------

        /// <summary>
        /// Blinks every quick button whose sequence worker is busy and puts every other button back
        /// to its stored colour, then caps the log list.
        /// </summary>
        private void FlashTimer_Tick(object sender, EventArgs e)
        {

            try
            {
                for (int num = 0; num < QuickButtonList.Length; num++)
                {
                    // Only negative tags point at sequences; empty (0) and dataset (positive)
                    // buttons take the else branch and keep their stored colour.
                    if (QuickButtonList[num].Tag != null && (int)QuickButtonList[num].Tag < 0)
                    {
                        // The tag is turned back into a list index as -Tag-1, so Tag -3 gives
                        // index 2; the Count check skips tags left pointing past the end of the
                        // worker list.
                        if ((0 - (int)QuickButtonList[num].Tag) - 1 < Rule_SequenceWorker.Count && Rule_SequenceWorker[(0 - (int)QuickButtonList[num].Tag) - 1].IsBusy)
                        {
                            // Alternates between Transparent and the stored colour, so a busy
                            // button changes colour on each tick and completes a blink every two
                            // ticks.
                            QuickButtonList[num].BackColor = (QuickButtonList[num].BackColor == Color.Transparent) ? QuickButtonColor[num] : Color.Transparent;
                        }
                        else
                        {
                            // Once the worker stops, this resets the colour, so a button never
                            // stays Transparent after its blink ends.
                            QuickButtonList[num].BackColor = QuickButtonColor[num];
                        }
                    }
                    else
                    {
                        QuickButtonList[num].BackColor = QuickButtonColor[num];
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging goes through Invoke when the handler runs off the UI thread, because the
                // list box may only be touched from its own thread.
                if (InvokeRequired)
                { Invoke(new Action(() => { LogList.Items.Add("ErrorOccupt,FlashTimer_Tick," + ex.Message); })); }
                else
                { LogList.Items.Add("ErrorOccupt,FlashTimer_Tick," + ex.Message); }
            }
            // Trims the oldest entries from the front until 50000 remain, so the log list cannot
            // grow without bound; this runs on every tick, whether or not an error occurred.
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    if (LogList.Items.Count > 50000)
                    {
                        while (LogList.Items.Count > 50000)
                        {
                            LogList.Items.RemoveAt(0);
                        }
                    }
                }));
            }
            else
            {
                if (LogList.Items.Count > 50000)
                {
                    while (LogList.Items.Count > 50000)
                    {
                        LogList.Items.RemoveAt(0);
                    }
                }
            }
        }
        #endregion //----------------------------------------------------

        #region Context Menu -----------------------------------------------------------------------

        /// <summary>
        /// Duplicates the selected sequence by inserting deep clones of its step list and frame at
        /// the selected index, so the copy sits before the original and the original moves down
        /// one. The parallel lists Rule_SequenceSet, Rule_SequenceFrame, Rule_SequenceWorker,
        /// SelectSequence and SequenceList must all grow at the same index to stay aligned.
        /// </summary>
        private void SeqDuplicate_Menu_Click(object sender, EventArgs e)
        {
            if (SequenceList.SelectedItem != null)
            {
                // DeepClone keeps the copy from sharing step objects with the original, so an edit
                // to one sequence does not show up in the other.
                Rule_SequenceSet.Insert(SequenceList.SelectedIndex, ListUtil.DeepClone<List<SequenceSet>>(Rule_SequenceSet[SequenceList.SelectedIndex]));
                Rule_SequenceFrame.Insert(SequenceList.SelectedIndex, ListUtil.DeepClone<SequenceMainFrame>(Rule_SequenceFrame[SequenceList.SelectedIndex]));
                SelectSequence.Items.Insert(SequenceList.SelectedIndex, Rule_SequenceFrame[SequenceList.SelectedIndex].Name);
                // Buttons on the original and the sequences after it move down with them.
                for (int i = 0; i < QuickButtonList.Length; i++)
                {
                    // A sequence tag of -(k+1) gives -Tag = k+1, so the test holds for k >=
                    // SelectedIndex. With SelectedIndex 2, a button on index 2 (Tag -3) becomes
                    // Tag -4 and follows the original to index 3. Dataset and empty tags give -Tag
                    // <= 0 and are never changed.
                    if (SequenceList.SelectedIndex < 0 - (int)QuickButtonList[i].Tag)
                    {
                        QuickButtonList[i].Tag = (int)QuickButtonList[i].Tag - 1;
                    }
                }
                // Each sequence gets its own cancellable worker running Bw_DoWork, and the flash
                // timer reads IsBusy on it by index.
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += Bw_DoWork;
                bw.WorkerSupportsCancellation = true;
                Rule_SequenceWorker.Insert(SequenceList.SelectedIndex, bw);
                // Reads the name from the frame just inserted, which is the clone and carries the
                // same name. The list item goes in last, since inserting it moves the selection
                // down one.
                SequenceList.Items.Insert(SequenceList.SelectedIndex, Rule_SequenceFrame[SequenceList.SelectedIndex].Name);
            }
        }
        #endregion Context Menu ------------------------------------------------------------------------

        #region QuickButton EventHandler -----------------------------------------------------------------------

        /// <summary>
        /// Allows a Move drop only while the mouse-down flag is set, which keeps other drag sources
        /// from being dropped on the buttons.
        /// </summary>
        private void Quick01_DragEnter(object sender, DragEventArgs e)
        {
            if (this.MoudeDowned)
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Swaps the Tag, caption and colour of the dragged button and the button it was dropped
        /// on. The data text is the dragged button's Name, which is looked up across all child
        /// controls.
        /// </summary>
        private void Quick01_DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            System.Windows.Forms.Button dropBtn = (System.Windows.Forms.Button)sender;
            string s = (string)e.Data.GetData(System.Windows.Forms.DataFormats.Text);
            if (s == null)
            {
                return;
            }
            var found = this.Controls.Find(s, true);
            var dragBtn = found.Length != 0 ? (Button)found[0] : null;

            // Dropping a button on itself, or a name that matches no control, leaves both buttons
            // unchanged.
            if (dropBtn != dragBtn && dropBtn != null && dragBtn != null)
            {
                int wkTag = (int)dropBtn.Tag;
                string wkStr = dropBtn.Text;
                Color wkBackColor = dropBtn.BackColor;

                dropBtn.Tag = dragBtn.Tag;
                dropBtn.Text = dragBtn.Text;
                dropBtn.BackColor = dragBtn.BackColor;

                dragBtn.Tag = wkTag;
                dragBtn.Text = wkStr;
                dragBtn.BackColor = wkBackColor;

                // The stored colours follow the swap by list position; otherwise the flash timer
                // would paint each button back to its old colour on the next tick.
                QuickButtonColor[Array.IndexOf(QuickButtonList, dropBtn)] = dropBtn.BackColor;
                QuickButtonColor[Array.IndexOf(QuickButtonList, dragBtn)] = dragBtn.BackColor;
            }
        }

        /// <summary>
        /// Starts the drag when the mouse leaves a button with the flag set. The button's Name is
        /// sent as the drag text so that Quick01_DragDrop can find it again, and the flag is
        /// cleared after the drag so the next leave does not start another.
        /// </summary>
        private void Quick01_MouseLeave(object sender, EventArgs e)
        {
            if (this.MoudeDowned)
            {
                System.Windows.Forms.Button dragBtn = (System.Windows.Forms.Button)sender;
                dragBtn.DoDragDrop(dragBtn.Name, DragDropEffects.All);
                this.MoudeDowned = false;
            }
        }


        #endregion //-------------------------------------------------

        #region SelectList EventHandler -----------------------------------------------------------------------

        /// <summary>
        /// Picking an entry in either selector also checks the matching radio button, so the chosen
        /// item is the one that will be registered.
        /// </summary>
        private void SelectDataSet_SelectedIndexChanged(object sender, EventArgs e)
        {
            Reg_Sel_DataSet.Checked = true;
        }

        private void SelectSequence_SelectedIndexChanged(object sender, EventArgs e)
        {
            Reg_Sel_Sequence.Checked = true;
        }
        #endregion //-------------------------------------------------
        #region Choses Event -----------------------------------------------------------------------

        /// <summary>
        /// Fills the first empty quick button (Tag 0) with the last dataset. The tag is offset by
        /// one, so dataset 0 gets Tag 1 and 0 can still mean empty. When no button is free, nothing
        /// happens.
        /// </summary>
        private void Dataset_Add_Panel_Click(object sender, EventArgs e)
        {
            for (int num = 0; num < QuickButtonList.Length; num++)
            {
                if ((int)QuickButtonList[num].Tag == 0)
                {
                    QuickButtonList[num].Tag = lastDataSetList + 1;
                    QuickButtonList[num].Text = DataSetList.Items[lastDataSetList].ToString();
                    return;
                }
            }
        }

        /// <summary>
        /// Same search, but the tag is negated: lastSequenceList 2 gives Tag -3, which the flash
        /// timer maps back to index 2.
        /// </summary>
        private void Sequence_Add_Panel_Click(object sender, EventArgs e)
        {
            for (int num = 0; num < QuickButtonList.Length; num++)
            {
                if ((int)QuickButtonList[num].Tag == 0)
                {
                    QuickButtonList[num].Tag = 0 - (lastSequenceList + 1);
                    QuickButtonList[num].Text = SequenceList.Items[lastSequenceList].ToString();
                    return;
                }
            }
        }


        #endregion //-------------------------------------------------


        #region Assign KEY EVENT(KeyAssign and WndProc callback) -----------------------------------------------------------------------
        /// <summary>
        /// Hotkey ids run from 128 to 144, which is 17 ids: fifteen quick buttons plus dataset
        /// forward and reverse.
        /// </summary>
        const int KEY_MIN = 128; //Not use 0000-0127
        const int KEY_MAX = 144;

        #endregion //----------------------------------------------------

        #region Common Event -----------------------------------------------------------------------

        /// <summary>
        /// Saves only when the directory helper does not return the string "false". Setting the
        /// text also raises BaseDirectory_TextChanged when the path changes, which saves as well.
        /// </summary>
        private void SelectBaseDir_Click(object sender, EventArgs e)
        {
            string Dir = Machan_Components.SelectDirectory(BaseDirectory.Text, Properties.Resources.MSG_BASE_SELECTDIR);
            if (Dir != "false")
            {
                BaseDirectory.Text = Dir;
                Setting_Save(sender, e);
            }
        }

        private void BaseDirectory_TextChanged(object sender, EventArgs e)
        {
            Setting_Save(sender, e);
        }
        #endregion //-------------------------------------------------
        #region Regist Mode Event -------------------------------------------

        private void GoRegist_CheckedChanged(object sender, EventArgs e)
        {
            // Register mode is shown with a pink panel background, and the button caption comes
            // from the Japanese resources when the UI language is Japanese.
            QucikGroup.BackColor = GoRegist.Checked ? Color.LightPink : SystemColors.Window;
            if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ja")
            {
                GoRegist.Text = GoRegist.Checked ? Properties.Resources_ja.MODE_QUICK_REGIST : Properties.Resources_ja.MODE_QUICK_RUN;
            }
            else { GoRegist.Text = GoRegist.Checked ? Properties.Resources.MODE_QUICK_REGIST : Properties.Resources.MODE_QUICK_RUN; }
        }
        #endregion //-------------------------------------------------

        #region Seqence Event -------------------------------------------
        /// <summary>
        /// Owner-draws sequence rows with an Aqua background while that sequence's frame reports it
        /// is running. A negative index, as when the list is empty, draws nothing.
        /// </summary>
        private void SequenceList_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }

            Color backgroundColor = SystemColors.Window;
            SolidBrush foreColor = new SolidBrush(e.ForeColor);

            //実行中ならハイライト
            if (Rule_SequenceWorker.Count > e.Index)
            {
                // The guard compares against the worker count, while the flag is read from the
                // frame list, so the two lists must have the same length.
                if (Rule_SequenceFrame[e.Index].isRunning)
                {
                    backgroundColor = Color.Aqua;
                }
            }

            //描画モード変更（OwnerDrawで、背景色が反映されないため
            e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State, e.ForeColor, backgroundColor);
            // The event args are rebuilt above because their background colour is read-only;
            // DrawBackground then paints with the chosen colour.
            e.DrawBackground();
            e.Graphics.DrawString(SequenceList.Items[e.Index].ToString(), e.Font, foreColor, e.Bounds, StringFormat.GenericDefault);
            // The brush is created for each item, so it is disposed here after the text is drawn.
            foreColor.Dispose();
            e.DrawFocusRectangle();
        }

        private void SequenceList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                SequenceList.ClearSelected();
            }
            if (e.KeyCode == Keys.Delete)
            {
                SequenceDel_Click(sender, e);
            }
            if (e.KeyCode == Keys.I)
            {
                SequenceAdd_Click(sender, e);
            }
            if (e.KeyCode == Keys.D)
            {
                SeqDuplicate_Menu_Click(sender, e);
            }
        }
        #endregion //-------------------------------------------------

        #region Dataset Event -------------------------------------------

        private void DataSetList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DataSetList.ClearSelected();
            }
            if (e.KeyCode == Keys.Delete)
            {
                TagLine_Del_Click(sender, e);
            }
            if (e.KeyCode == Keys.I)
            {
                TagLine_Add_Click(sender, e);
            }
            if (e.KeyCode == Keys.D)
            {
                DataSetDuplicate_Menu_Click(sender, e);
            }
        }
        #endregion //-------------------------------------------------

        #region Key Assign Event -------------------------------------------
        /// <summary>
        /// Fills KeyAssign for ids 128 to 144 from the key settings, in row-and-column order of the
        /// button grid and then forward and reverse. RegistHotkey calls it first, so changed
        /// settings take effect.
        /// </summary>
        public void KeyMapping()
        {
            KeyAssign[KEY_MIN] = KeyData.R1C1;
            KeyAssign[129] = KeyData.R1C2;
            KeyAssign[130] = KeyData.R1C3;
            KeyAssign[131] = KeyData.R1C4;
            KeyAssign[132] = KeyData.R1C5;
            KeyAssign[133] = KeyData.R2C1;
            KeyAssign[134] = KeyData.R2C2;
            KeyAssign[135] = KeyData.R2C3;
            KeyAssign[136] = KeyData.R2C4;
            KeyAssign[137] = KeyData.R2C5;
            KeyAssign[138] = KeyData.R3C1;
            KeyAssign[139] = KeyData.R3C2;
            KeyAssign[140] = KeyData.R3C3;
            KeyAssign[141] = KeyData.R3C4;
            KeyAssign[142] = KeyData.R3C5;
            KeyAssign[143] = KeyData.Foward;
            KeyAssign[KEY_MAX] = KeyData.Reverse;
        }

        /// <summary>
        /// The base handler runs first, then a WM_HOTKEY message whose wParam is one of the
        /// registered ids is turned into a click on the button with the same position in
        /// KeyMapping. The event args are passed as null.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == NativeMethods.WM_HOTKEY && (int)m.WParam >= KEY_MIN && (int)m.WParam <= KEY_MAX)
            {
                if ((int)m.WParam == KEY_MIN) { Quick01_Click(Quick01, null); }
                if ((int)m.WParam == 129) { Quick01_Click(Quick02, null); }
                if ((int)m.WParam == 130) { Quick01_Click(Quick03, null); }
                if ((int)m.WParam == 131) { Quick01_Click(Quick04, null); }
                if ((int)m.WParam == 132) { Quick01_Click(Quick05, null); }
                if ((int)m.WParam == 133) { Quick01_Click(Quick06, null); }
                if ((int)m.WParam == 134) { Quick01_Click(Quick07, null); }
                if ((int)m.WParam == 135) { Quick01_Click(Quick08, null); }
                if ((int)m.WParam == 136) { Quick01_Click(Quick09, null); }
                if ((int)m.WParam == 137) { Quick01_Click(Quick10, null); }
                if ((int)m.WParam == 138) { Quick01_Click(Quick11, null); }
                if ((int)m.WParam == 139) { Quick01_Click(Quick12, null); }
                if ((int)m.WParam == 140) { Quick01_Click(Quick13, null); }
                if ((int)m.WParam == 141) { Quick01_Click(Quick14, null); }
                if ((int)m.WParam == 142) { Quick01_Click(Quick15, null); }
                if ((int)m.WParam == 143) { DataSet_Fwd_Click(DataSet_Fwd, null); }
                if ((int)m.WParam == KEY_MAX) { DataSet_Rev_Click(DataSet_Rev, null); }
            }
        }

        /// <summary>
        /// Any edit in the property grid rebinds all hotkeys. The old ones are unregistered first,
        /// because Win32 keeps an earlier hotkey with the same window and id until it is
        /// unregistered.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            UnregistHotkey();
            RegistHotkey();
        }

        public void RegistHotkey()
        {
            KeyMapping();
            // Modifier bits in Keys are converted to MOD_ flags, and the XOR strips them from the
            // key code. For example, Control|F1 registers MOD_CONTROL with the virtual key F1.
            for (int i = KEY_MIN; i <= KEY_MAX; i++)
            {
                int AltOnOff = NativeMethods.MOD_NONE;
                if ((KeyAssign[i] & Keys.Alt) == Keys.Alt) { AltOnOff |= NativeMethods.MOD_ALT; }
                if ((KeyAssign[i] & Keys.Shift) == Keys.Shift) { AltOnOff |= NativeMethods.MOD_SHIFT; }
                if ((KeyAssign[i] & Keys.Control) == Keys.Control) { AltOnOff |= NativeMethods.MOD_CONTROL; }
                NativeMethods.RegisterHotKey(Handle, i, AltOnOff, KeyAssign[i] ^ (KeyAssign[i] & (Keys.Shift | Keys.Control | Keys.Alt)));
            }
        }

        public void UnregistHotkey()
        {
            for (int i = KEY_MIN; i <= KEY_MAX; i++)
            {
                NativeMethods.UnregisterHotKey(Handle, i);
            }
        }
        #endregion //-------------------------------------------------

        /// <summary>
        /// Disposes the designer components container before the base form releases its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
