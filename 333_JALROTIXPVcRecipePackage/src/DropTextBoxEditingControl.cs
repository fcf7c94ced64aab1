using System;
using System.Windows.Forms;

namespace JALROTIX.PVcRecipePackage
{
    /// <summary>
    /// The editing control of a DropTextBoxCell: a combo box in which the user types a value or
    /// picks one from the column's list. While Loading is set (the cell fills it in), changes of
    /// the text do not mark the cell as edited.
    /// </summary>
    public class DropTextBoxEditingControl : ComboBox, IDataGridViewEditingControl
    {
        public bool Loading { get; set; }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = value as string ?? string.Empty; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// The combo box keeps the arrow keys (to move in the list) and Home/End while it is
        /// dropped down; every other key goes to the grid.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    return true;
                case Keys.Home:
                case Keys.End:
                case Keys.Left:
                case Keys.Right:
                    return DroppedDown || DropDownStyle != ComboBoxStyle.DropDownList;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectAll();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            NotifyChange();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            NotifyChange();
        }

        private void NotifyChange()
        {
            if (Loading || EditingControlDataGridView == null)
            {
                return;
            }
            EditingControlValueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
