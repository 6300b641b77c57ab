/*
 * Reuses one modal dialog for four kinds of input (integer, signed time, free text and a two-item
 * choice). Each ShowView method removes all tab pages, re-adds only the page it needs and seeds
 * its editor before calling ShowDialog. When the dialog closes with OK, the method returns the
 * edited value; otherwise it returns its argument unchanged. The OK handler validates the time
 * entry before accepting it, and the Shown/Activated handler clears DialogResult and puts focus on
 * the editor of the visible page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelopAssistants
{
    public partial class InputDialog : MetroFramework.Forms.MetroForm
    {
        public InputDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the time page is checked. ValueT keeps '_' prompt characters in Text for unfilled
        /// positions, so any '_' means an incomplete entry. The leading '#' mask position also
        /// accepts a digit or space, hence the separate check for an explicit + or - sign; on
        /// either failure the dialog stays open.
        /// </summary>
        private void InputOK_Click(object sender, EventArgs e)
        {
            if (tabControl1.TabPages[tabControl1.SelectedIndex].Name.Equals("InputTime"))
            {
                if (ValueT.Text.IndexOf("_") >= 0)
                {
                    MessageBox.Show(Properties.Resources.MSG_INPUTMISS_TEXT1, Properties.Resources.MSG_INPUTMISS_TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ValueT.Text.Length > 1 && ValueT.Text.Substring(0, 1) != "+" && ValueT.Text.Substring(0, 1) != "-")
                {
                    MessageBox.Show(Properties.Resources.MSG_INPUTMISS_TEXT2, Properties.Resources.MSG_INPUTMISS_TITLE,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return;
                }

            }
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Wired to both Shown and Activated, so whenever the dialog regains focus, DialogResult is
        /// reset to None and focus returns to the editor of the single page present.
        /// </summary>
        private void Dialog_Shown(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.None;

            if ((tabControl1.TabPages[tabControl1.SelectedIndex].Name.Equals("InputInt")))
            {
                ValueI.Focus();
            }
            if ((tabControl1.TabPages[tabControl1.SelectedIndex].Name.Equals("InputTime")))
            {
                ValueT.Focus();
            }
            if ((tabControl1.TabPages[tabControl1.SelectedIndex].Name.Equals("InputStr")))
            {
                ValueS.Focus();
            }
            if ((tabControl1.TabPages[tabControl1.SelectedIndex].Name.Equals("InputSelector")))
            {
                ValueSl.Focus();
            }
        }

        private void InputCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Leaves tabControl1 empty so the next ShowView call can add exactly one page.
        /// </summary>
        public void TabAllClear()
        {
            tabControl1.TabPages.Remove(InputInt);
            tabControl1.TabPages.Remove(InputTime);
            tabControl1.TabPages.Remove(InputStr);
            tabControl1.TabPages.Remove(InputSelector);
        }

        /// <summary>
        /// On OK the DomainUpDown text goes through int.Parse; on Cancel t_i comes back as given.
        /// </summary>
        public int ShowViewI(int t_i)
        {
            TabAllClear();
            tabControl1.TabPages.Add(InputInt);
            ValueI.Text = string.Format("{0}", t_i);
            ShowDialog();

            if (DialogResult == DialogResult.OK)
            {
                return int.Parse(ValueI.Text);
            }
            return t_i;
        }

        /// <summary>
        /// Builds sign plus HHmmssfff digits for the mask, e.g. 1:02:03.045 becomes "+010203045"
        /// and displays as +01:02:03.045. Negative spans are negated first so every component is
        /// non-negative. Only hours, minutes, seconds and milliseconds are used, so whole days do
        /// not appear in the text.
        /// </summary>
        public TimeSpan ShowViewT(TimeSpan t_t)
        {
            TabAllClear();
            string text;

            if (t_t.TotalMilliseconds >= 0)
            {
                text = string.Format("+{0:00}{1:00}{2:00}{3:000}", t_t.Hours, t_t.Minutes, t_t.Seconds, t_t.Milliseconds);
            }
            else
            {
                var negated = t_t.Negate();
                text = string.Format("-{0:00}{1:00}{2:00}{3:000}", negated.Hours, negated.Minutes, negated.Seconds, negated.Milliseconds);
            }
            ValueT.Text = text;
            tabControl1.TabPages.Add(InputTime);
            ShowDialog();

            if (DialogResult == DialogResult.OK)
            {
                DateTime day;
                // The leading character decides whether the parsed time of day is negated, so it
                // is read again here after OK.
                if (ValueT.Text.Substring(0, 1) == "+" || ValueT.Text.Substring(0, 1) == "-")
                {
                    // Strips the sign and parses the rest, where HH accepts only 00 to 23. If
                    // parsing fails, the given value is returned unchanged. For example,
                    // "-00:01:30.500" gives minus 90.5 seconds.
                    if (!DateTime.TryParseExact(ValueT.Text.Substring(1, ValueT.Text.Length - 1), "HH:mm:ss.fff",
                        null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite,
                            out day)) return t_t;

                    if (ValueT.Text.Substring(0, 1) == "-")
                    {
                        t_t = day.TimeOfDay.Negate();
                    }
                    else
                    {
                        t_t = day.TimeOfDay;
                    }
                }
                else
                {
                    if (!DateTime.TryParseExact(ValueT.Text, "HH:mm:ss.fff",
                        null, System.Globalization.DateTimeStyles.AllowLeadingWhite | System.Globalization.DateTimeStyles.AllowInnerWhite,
                            out day)) return t_t;
                    t_t = day.TimeOfDay;
                }

                return t_t;
            }

            return t_t;
        }

        public string ShowViewS(string t_s)
        {
            TabAllClear();
            tabControl1.TabPages.Add(InputStr);
            ValueS.Text = t_s;
            ShowDialog();

            if (DialogResult == DialogResult.OK)
            {
                return ValueS.Text;
            }
            return t_s;
        }

        /// <summary>
        /// Setting Text picks the matching entry of the DropDownList; on OK the selected entry's
        /// text is returned.
        /// </summary>
        public string ShowViewSl(string t_s)
        {
            TabAllClear();
            tabControl1.TabPages.Add(InputSelector);
            ValueSl.Text = t_s;
            ShowDialog();

            if (DialogResult == DialogResult.OK)
            {
                return ValueSl.Text;
            }
            return t_s;
        }
        private void EditMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Cut, Copy, Paste and Delete all act on ValueS, the only control that uses EditMenu.
        /// </summary>
        private void EditCopy_Click(object sender, EventArgs e)
        {
            ValueS.Copy();
        }

        private void EditCut_Click(object sender, EventArgs e)
        {
            ValueS.Cut();
        }

        private void EditPaste_Click(object sender, EventArgs e)
        {
            ValueS.Paste();
        }

        private void EditDel_Click(object sender, EventArgs e)
        {
            // Clear empties the whole text, not just the selection.
            ValueS.Clear();
        }
    }
}
