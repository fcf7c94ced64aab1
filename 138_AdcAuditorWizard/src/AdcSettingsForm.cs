/*
 * Dialog that edits the audit settings held in an AdcInfo: a one-row grid of per-port write-mask
 * check boxes with an All column, a safety password box, and an embedded configuration control.
 * The constructor uses port 0's device info to decide whether the grid is shown, and each port's
 * info to decide whether the password panel is shown, then hands the AdcInfo to the config
 * control. Grid edits flow through CellValueChanged into UpdateAllSet or UpdateFromAllSet, which
 * share a reentrancy flag and write the mask to the offline device access at once. OnClosing
 * copies the mask to an online device on OK. The auditor button connects to a device if needed and
 * opens the audit dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using PelreVo;
using System.Globalization;
using System.Threading;
using System.ComponentModel;

// This is the settings form for the Auditor Wizard

namespace AdcAuditorWizard
{
    internal partial class AdcSettingsForm : Form
    {
        /// <summary>
        /// Builds the controls only; m_owner and m_adcInfo stay unset, unlike in the two-argument
        /// constructor below.
        /// </summary>
        public AdcSettingsForm()
        {
            InitializeComponent();
        }

        private IWin32Window m_owner;
        private AdcInfo m_adcInfo;
        /// <summary>
        /// Port-0 parameter whose bits, one per port, are shown in the grid row: bit i maps to grid
        /// column i+1.
        /// </summary>
        private readonly ParameterID m_writeMaskPar = new ParameterID(0, 888, ParameterType.RealParameter);
        /// <summary>
        /// Reentrancy flag: it is 1 while a grid update is running, so the CellValueChanged events
        /// raised by that update's own writes return early in UpdateAllSet and UpdateFromAllSet
        /// instead of cascading.
        /// </summary>
        private int m_onePortWriteBitAtATime;
        /// <summary>
        /// Port holding the safety card that owns the password, or -1 when none was found; -1 also
        /// hides the password panel.
        /// </summary>
        private int m_safetyPort = -1;

        public AdcSettingsForm(IWin32Window owner, AdcInfo adcInfo)
        {
            InitializeComponent();
            m_owner = owner;
            m_adcInfo = adcInfo;

            // In hard run the grid is locked, and UpdateAuditorButtonEnabled keeps the auditor
            // button off.
            if (adcInfo.IsHardRun)
            {
                auditorLabel.Text = Properties.Resources.Auditor_HardRun;
                dataGridView1.ReadOnly = true;
                dataGridView1.Enabled = false;
            }
            UpdateAuditorButtonEnabled();

            // determine if this is a PowerFlex 750
            int dt, en, parent;
            bool nv;
            string hw, sw;
            m_adcInfo.OfflineDA.GetPortDeviceInfo(0, out dt, out en, out parent, out nv, out hw, out sw);
            // Unless port 0 reports this device type and number, the write-mask panel is removed
            // and the field nulled; SaveWriteMask and OnClosing test for null to skip the mask.
            if (dt != 1 || en != 144)
            {
                // Hide PowerFlex 750 WriteMask grid
                pf750Panel.Dispose();
                Controls.Remove(pf750Panel);
                pf750Panel = null;
            }
            else
            {
                // The grid has no rows at design time; this single row 0 is the one every grid
                // method indexes.
                dataGridView1.Rows.Add();
                ((MyDGVCheckBoxCell)dataGridView1[0, 0]).Text = Properties.Resources.All;

                InitWriteMaskGrid();
            }

            // Ports whose info lookup returns nonzero are skipped. If several ports match a
            // safety-card pattern, the last one enumerated wins.
            foreach (int xport in adcInfo.PortInfo.Keys)
            {
                if (0 != m_adcInfo.OfflineDA.GetPortDeviceInfo(xport, out dt, out en, out parent, out nv, out hw, out sw))
                {
                    continue;
                }
                if (160 == en && 65 == parent)
                {
                    // m_safetyPort must be set before the Text assignment below, since that
                    // assignment raises TextChanged, which indexes PortInfo with it.
                    m_safetyPort = xport;
                    adcConfigControl1.SafetyCardPort = xport;
                    // The stored int is shown as unsigned, so a stored value of -1294967296
                    // appears as 3000000000.
                    passwordTextBox.Text = ((uint)m_adcInfo.PortInfo[xport].SafetyPassword).ToString(CultureInfo.CurrentCulture);
                }
                if (160 == en && 66 == parent)
                {
                    adcConfigControl1.S3SafetyCardPort = xport;
                }
            }
            // Without a safety card the password panel is hidden and the dialog shrinks by the
            // panel's height, so no gap is left.
            if (-1 == m_safetyPort)
            {
                int hide = safetyPanel.Height;
                safetyPanel.Visible = false;
                Height -= hide;
            }
           
            adcConfigControl1.Init(adcInfo);
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The mask reaches the online device only on OK, with a live connection and the grid
            // present; the offline copy is already kept current by SaveWriteMask on each edit.
            if (DialogResult == DialogResult.OK && m_adcInfo.OnlineDA != null && pf750Panel != null)
            {
                m_adcInfo.OnlineDA.SetParameterValue(m_writeMaskPar, GetWriteMaskParValue());
            }
        }

        private void SaveWriteMask()
        {
            if (pf750Panel == null)
            {
                return;
            }
            int writeMaskParValue = GetWriteMaskParValue();
            m_adcInfo.OfflineDA.SetParameterValue(m_writeMaskPar, writeMaskParValue);
        }

        /// <summary>
        /// Builds the mask from the grid: each writable (Tag false) checked cell in column i+1 sets
        /// bit i. Example: Port0 and Port3 checked and writable gives 1 | 8 = 9; cells outside the
        /// writable mask never contribute, even if their Value is true.
        /// </summary>
        private int GetWriteMaskParValue()
        {
            int writeMaskParValue = 0;
            for (int x = 1, i = 0; x < dataGridView1.Columns.Count; ++x, ++i)
            {
                DataGridViewCell cell = dataGridView1[x, 0];
                if ((bool)cell.Tag == false && (bool)cell.Value == true)
                {
                    writeMaskParValue |= 1 << i;
                }
            }
            return writeMaskParValue;
        }

        private void InitWriteMaskGrid()
        {
            int gridWriteMaskParValue;
            m_adcInfo.OfflineDA.GetParameterValue(m_writeMaskPar, out gridWriteMaskParValue);

            structFullParameterInfo finfo;
            m_adcInfo.OfflineDA.GetFullParameterDescription(m_writeMaskPar, out finfo);

            // The parameter's default value is taken as the set of ports that may be written at
            // all; a zero bit makes that port's cell blank and read-only.
            int maxWriteBitmask = finfo.nDefaultValue;
            // The bit of the port the offline data is connected through is always forced on, and
            // its cell is locked below.
            gridWriteMaskParValue |= 1 << m_adcInfo.OfflineConnectedPort;
            // Raising the flag makes the CellValueChanged events from the Value assignments in
            // this loop return early; UpdateAllSet then runs once at the end.
            m_onePortWriteBitAtATime = 1;
            // Example: default 5 (binary 101), stored 2, connected port 0. The value becomes 3,
            // then bit 1 is cleared because bit 1 of 5 is 0. That leaves Port0 checked and locked,
            // Port1 blank, and Port2 unchecked and editable.
            for (int x = 1, i = 0; x < dataGridView1.Columns.Count; ++x, ++i)
            {
                bool ReadOnly = (1 << i & maxWriteBitmask) == 0;
                if (ReadOnly)
                {
                    // We don't care about the value in the 'ReadOnly' parameter.
                    // We'll be using the maximum bit-mask to drive the display,
                    // so the bit of a port that can't be written is cleared.
                    gridWriteMaskParValue &= ~(1 << i);
                }
                dataGridView1[x, 0].Tag = ReadOnly; // Stash the 'ReadOnly' status in the Tag field
                bool Value = ((gridWriteMaskParValue & (1 << i)) != 0);
                dataGridView1[x, 0].Value = Value;
                if ((i == m_adcInfo.OfflineConnectedPort) | ReadOnly)
                {
                    dataGridView1[x, 0].ReadOnly = true;
                }
            }

            m_onePortWriteBitAtATime = 0;
            // Sets the All cell from the loaded values and, through SaveWriteMask, writes the
            // adjusted mask (connected-port bit set, unwritable bits cleared) back to the offline
            // device access.
            UpdateAllSet();
        }

        // The value in the rest of the columns has changed.
        // Update the All column to match.
        private void UpdateAllSet()
        {
            // Exchange sets the flag and returns its old value, so only the outermost call
            // proceeds; the finally block clears the flag even when a cast throws.
            if (Interlocked.Exchange(ref m_onePortWriteBitAtATime, 1) != 0)
            {
                return; // We are already taking care of the change
            }
            try
            {
                bool AnyOn = false;
                bool AnyOff = false;
                for (int x = 1, i = 0; x < dataGridView1.Columns.Count; ++x, ++i)
                {
                    DataGridViewCell cell = dataGridView1[x, 0];
                    // Locked and unwritable cells are ignored, so the connected port never affects
                    // the All state.
                    if (cell.ReadOnly || (bool)cell.Tag)
                    {
                        continue;
                    }
                    if ((bool)cell.Value == true)
                    {
                        AnyOn = true;
                    }
                    else
                    {
                        AnyOff = true;
                    }
                }
                // With no counted cells at all, AnyOff stays false and All shows checked.
                if (AnyOff == false)
                {
                    dataGridView1[0, 0].Value = true;
                    ((DataGridViewCheckBoxCell)dataGridView1[0, 0]).ThreeState = false;
                }
                else if (AnyOn == false)
                {
                    dataGridView1[0, 0].Value = false;
                    ((DataGridViewCheckBoxCell)dataGridView1[0, 0]).ThreeState = false;
                }
                else
                {
                    ((DataGridViewCheckBoxCell)dataGridView1[0, 0]).ThreeState = true;
                    // A mix of checked and unchecked ports shows All as indeterminate.
                    dataGridView1[0, 0].Value = CheckState.Indeterminate;
                }
                SaveWriteMask();
            }
            finally
            {
                m_onePortWriteBitAtATime = 0;
            }
        }

        // The value in the first column has changed.
        // Update the rest of the columns to match.
        private void UpdateFromAllSet()
        {
            if (Interlocked.Exchange(ref m_onePortWriteBitAtATime, 1) != 0)
            {
                return; // We are already taking care of the change
            }
            try
            {
                ((DataGridViewCheckBoxCell)dataGridView1[0, 0]).ThreeState = false;
                bool Value = false;
                // The All cell may hold a bool or a CheckState; Indeterminate and any other value
                // count as unchecked.
                object cellValue = dataGridView1[0, 0].Value;
                if (cellValue is bool)
                {
                    Value = (bool)cellValue;
                }
                else if (cellValue is CheckState)
                {
                    Value = ((CheckState)cellValue) == CheckState.Checked;
                }
                for (int x = 1; x < dataGridView1.Columns.Count; ++x)
                {
                    DataGridViewCell cell = dataGridView1[x, 0];
                    if (cell.ReadOnly || (bool)cell.Tag)
                    {
                        continue;
                    }
                    // Each assignment raises CellValueChanged, which reaches UpdateAllSet and
                    // returns at the flag check.
                    cell.Value = Value;
                }
                SaveWriteMask();
            }
            finally
            {
                m_onePortWriteBitAtATime = 0;
            }
        }

        private void auditorButton_Click(object sender, EventArgs e)
        {
            // The settings dialog is hidden while the device browser and the auditor dialog are
            // up; every exit, including the early returns, passes through finally, which shows it
            // again.
            Visible = false;
            bool disposeOnlineDA = false;
            try
            {
                m_adcInfo.ResetDownload();

                if (m_adcInfo.OnlineDA == null)
                {
                    // Set before browsing so that a connection this method opens, and only that
                    // one, is disposed in finally; a connection that already existed is left open.
                    disposeOnlineDA = true;
                    DeviceAccessDT da;
                    // A nonzero result means the browse did not produce a device; an error text is
                    // shown only when one was recorded.
                    if (m_adcInfo.OfflineDA.BrowseForDevice(m_owner.Handle.ToInt32(), eClientApp.sWizards, out da) != 0)
                    {
                        if (!String.IsNullOrEmpty(m_adcInfo.OfflineDA.LastError))
                        {
                            MessageBox.Show(m_adcInfo.OfflineDA.LastError);
                        }
                        return;
                    }

                    if (da == null)
                    {
                        return;
                    }
                    m_adcInfo.OnlineDA = da;
                }

                // A non-empty string from the download check aborts before the auditor dialog
                // opens.
                string downloadError = ValidateDevice.UpdateToDownload(m_adcInfo);
                if (!String.IsNullOrEmpty(downloadError))
                {
                    MessageBox.Show(downloadError);
                    return;
                }
                // The auditor works on a combined access built from both the offline and the
                // online device access.
                m_adcInfo.FullDA = new DeviceAccessAdcDt(m_adcInfo.OfflineDA, m_adcInfo.OnlineDA);
                AdcAuditorForm auditFrom = new AdcAuditorForm(m_adcInfo);
                auditFrom.ShowDialog(m_owner);
            }
            catch (Exception)
            {
                return; // This is to avoid showing exception dialogs
            }
            finally
            {
                if (disposeOnlineDA && m_adcInfo.OnlineDA != null)
                {
                    m_adcInfo.OnlineDA.Dispose();
                    m_adcInfo.OnlineDA = null;
                }

                Visible = true;
                // The config control is refreshed each time this path ends, whether or not the
                // audit dialog was reached.
                adcConfigControl1.UpdateGuiForSettings();
            }
        }

        #region Event Handlers

        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Since we have 'SelectionMode = DataGridViewSelectionMode.CellSelect',
            // normally our list of hot cells will be CheckBoxes.  This will allow us
            // to change the check state of a box like we would in an Excel spreadsheet
            // without having to press the Spacebar.
            if (e.RowIndex != -1)
            {
                // Committing the edit on mouse-up makes CellValueChanged fire for the click itself
                // rather than when the cell loses focus.
                dataGridView1.EndEdit();
            }
        }

        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            // Columns 2 and up are the editable ports and column 0 is All; column 1 is read-only
            // from the designer and triggers neither update.
            if (e.ColumnIndex >= 2)
            {
                UpdateAllSet();
            }
            else if (e.ColumnIndex == 0)
            {
                UpdateFromAllSet();
            }
        }
        private void helpButton_Click(object sender, EventArgs e)
        {
            autoHelp1.RequestHelp(this);
        }

        /// <summary>
        /// If the DataGridViewCell is 'ReadOnly' or is 'Disabled',
        /// draw the checkbox like a 'ReadOnly' or a 'Disabled' CheckBox.
        /// An 'Enabled' checkbox in combination with disabled row cells
        /// can sometimes appear to be online, which is confusing.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex >= 1 && e.RowIndex == 0)
            {
                DataGridViewCell cell = dataGridView1[e.ColumnIndex, e.RowIndex];
                if ((bool)cell.Tag) // Read Only Bit from Password
                {
                    // Ports outside the writable mask get a blank cell with no check box at all.
                    e.PaintBackground(e.CellBounds, false);
                    e.Handled = true;
                    return;
                }
                // Locked cells, such as the connected port, or a grid locked for hard run, get a
                // greyed glyph centred in the cell: for a 40-pixel-wide cell and a 13-pixel glyph,
                // x is offset by (40 - 13) / 2 = 13.
                if (cell.ReadOnly || cell.DataGridView.ReadOnly)
                {
                    Size boxSize = CheckBoxRenderer.GetGlyphSize(e.Graphics, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                    System.Windows.Forms.VisualStyles.CheckBoxState boxState;
                    // Values other than true, false, Checked or Unchecked, such as Indeterminate,
                    // are drawn as mixed.
                    if (cell.Value.Equals(true) || cell.Value.Equals(CheckState.Checked))
                    {
                        boxState = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled;
                    }
                    else if (cell.Value.Equals(false) || cell.Value.Equals(CheckState.Unchecked))
                    {
                        boxState = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled;
                    }
                    else
                    {
                        boxState = System.Windows.Forms.VisualStyles.CheckBoxState.MixedDisabled;
                    }
                    e.PaintBackground(e.CellBounds, false);
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.CellBounds.X + (e.CellBounds.Width - boxSize.Width) / 2,
                                                                        e.CellBounds.Y + (e.CellBounds.Height - boxSize.Height) / 2), boxState);
                    e.Handled = true;
                }
            }
        }

        private void adcConfigControl1_AdcSettingsChanged(object sender, EventArgs e)
        {
            UpdateAuditorButtonEnabled();
        }

        private void UpdateAuditorButtonEnabled()
        {
            if (m_adcInfo.IsHardRun)
            {
                auditorButton.Enabled = false;
                return;
            }

            bool Enabled = false;
            // An empty PortInfo leaves the button disabled.
            foreach (AdcPortInfo portInfo in m_adcInfo.PortInfo.Values)
            {
                // We can't count on an 'AdcSettingsChanged' event from the combo boxes
                // for when the item changes to 'None', so instead of just 'SafetyCardPort' 
                // and 'S3SafetyCardPort', check all ports.
                if (portInfo.Usage != AdcUsageSetting.A_AdcDisabled)
                {
                    Enabled = true;
                    break;
                }
            }
            auditorButton.Enabled = Enabled;
        }

        private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pasted text does not pass through KeyPress; TextChanged replaces it when it does not
            // parse.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
            {
                // accept digits and control characters such as backspace only
                e.Handled = true;
            }
        }

        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            // An emptied box is allowed and leaves the stored password unchanged.
            if (String.IsNullOrEmpty(passwordTextBox.Text))
            {
                return;
            }
            uint result;
            // Text that is not a 32-bit unsigned number, such as any value above 4294967295, is
            // replaced by the stored password; that assignment raises TextChanged again, which
            // then parses and stores the same value.
            if (!UInt32.TryParse(passwordTextBox.Text, out result))
            {
                string portVal = ((uint)m_adcInfo.PortInfo[m_safetyPort].SafetyPassword).ToString(CultureInfo.CurrentCulture);
                passwordTextBox.Text = portVal;
                return;
            }
            // Values above int.MaxValue wrap to negative ints in the default unchecked context, so
            // 3000000000 is stored as -1294967296; the uint casts used for display undo this.
            m_adcInfo.PortInfo[m_safetyPort].SafetyPassword = (int)result;
        }
#endregion
    }
}
