using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HighSpeedTrendWizard.My.Resources;
using RADrvWizardControls;
using ZenmeTro;

namespace HighSpeedTrendWizard
{
    /// <summary>The trend buffers grid's column of parameters: its cells are TrendParamEditCells.</summary>
    public class TrendParamEditColumn : DataGridViewColumn
    {
        public TrendParamEditColumn() : base(new Cell())
        {
        }

        /// <summary>The column's cell: a TrendParamEditCell that keeps the list as its editor (the
        /// text box cell it is built on would put a text box of its own in the list's place, as
        /// Mono's does).</summary>
        private class Cell : TrendParamEditCell
        {
            public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
            {
                TrendParamEditControl ctl = DataGridView.EditingControl as TrendParamEditControl;
                if (ctl == null)
                {
                    base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                    return;
                }
                ctl.EditingControlDataGridView = DataGridView;
                if (Value != null) ctl.EditingControlFormattedValue = Value;
            }
        }
    }

    /// <summary>
    /// The editor of a trend buffer's parameter: a list of "not used" and the parameters of every
    /// port of the drive, each shown as the grid shows it. Its value is the TrendParamValue chosen.
    /// </summary>
    public class TrendParamEditControl : ComboBox, IDataGridViewEditingControl
    {
        private int rowIndex;
        private bool valueChanged;

        public TrendParamEditControl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        private void Fill()
        {
            RADrvAPIForm form = null;
            for (Control c = EditingControlDataGridView; c != null && form == null; c = c.Parent)
                form = c as RADrvAPIForm ?? (c is WizardPage ? ((WizardPage)c).SDKForm : null);
            Items.Clear();
            Items.Add(new TrendParamValue(new ParameterID(), Resources.NotUsed));
            if (form == null || form.DeviceAccessObj == null) return;
            DeviceAccess da = form.DeviceAccessObj;
            int[] ports;
            if (da.GetPortsInUse(out ports) != 0 || ports == null) ports = new[] { 0 };
            foreach (int port in ports)
            {
                int last;
                if (da.GetLastParameterNumber(port, out last) != 0) continue;
                for (int n = 1; n <= last; n++)
                {
                    bool exists;
                    ParameterID id = new ParameterID(port, n, ParameterType.RealParameter);
                    if (da.GetDoesParameterExists(id, out exists) != 0 || !exists) continue;
                    Items.Add(new TrendParamValue(id, new IndirectValue_3(id).GetDisplayString(form)));
                }
            }
        }

        public object EditingControlFormattedValue
        {
            get { return SelectedItem; }
            set
            {
                // The grid may hand the cell's text rather than its value; the text picks the same.
                TrendParamValue chosen = value as TrendParamValue;
                if (Items.Count == 0) Fill();
                if (value is string && SelectedItem != null && SelectedItem.ToString() == (string)value) return;
                SelectedIndex = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    TrendParamValue item = (TrendParamValue)Items[i];
                    if (chosen == null ? item.DisplayString == value as string : chosen.ID != null && item.ID.Port == chosen.ID.Port && item.ID.Number == chosen.ID.Number)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (EditingControlDataGridView == null || SelectedIndex < 0) return;
            valueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
