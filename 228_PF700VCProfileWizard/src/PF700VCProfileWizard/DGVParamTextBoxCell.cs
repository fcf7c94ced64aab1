using System;
using System.Windows.Forms;
using System.Drawing;
using RADrvWizardControls;

namespace PF700VCProfileWizard
{
    public class DGVParamTextBoxCell : DataGridViewCell
    {
        public int stuff = 1;

        public DGVParamTextBoxCell()
            : base()
        {
        }

        /// <summary>
        /// Represents the ParameterNumber of the DataGridViewParamTextBox editing control
        /// </summary>
        public int ParameterNumber
        {
            // Reads through the grid's active editing control rather than storing a value in the
            // cell. It only reflects this cell while the cell is being edited, and it assumes the
            // cell is already attached to a DataGridView.
            get
            {
                // Access the Editing Control to set/get
                ParameterTextBox dgvt = this.DataGridView.EditingControl as ParameterTextBox;
                if (dgvt != null)
                {
                    // The value comes from whichever ParameterTextBox is editing now, which may
                    // belong to a different cell if another cell is in edit mode.
                    return dgvt.ParameterNumber;
                }
                else
                {
                    // Editing Control was null, return invalid param number
                    return -1;
                }
            }
            // The value is dropped without notice when no ParameterTextBox is editing, so it must
            // be set after InitializeEditingControl has run.
            set
            {
                // Access the Editing Control to set/get
                ParameterTextBox dgvt = this.DataGridView.EditingControl as ParameterTextBox;
                if (dgvt != null)
                {
                    dgvt.ParameterNumber = value;
                }
            }
        }


        /// <summary>
        /// Represents the PortNumber of the DataGridViewParamTextBox editing control
        /// </summary>
        public int PortNumber
        {
            // Same rule as ParameterNumber: -1 signals that no ParameterTextBox editor is active.
            get
            {
                // Access the Editing Control to set/get
                ParameterTextBox dgvt = this.DataGridView.EditingControl as ParameterTextBox;
                if (dgvt != null)
                {
                    return dgvt.PortNumber;
                }
                else
                {
                    // Editing Control was null, return invalid port number
                    return -1;
                }
            }
            // The value is dropped without notice when no ParameterTextBox is editing.
            set
            {
                // Access the Editing Control to set/get
                ParameterTextBox dgvt = this.DataGridView.EditingControl as ParameterTextBox;
                if (dgvt != null)
                {
                    dgvt.PortNumber = value;
                }
            }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        public override Type EditType
        {
            get
            {
                // The grid creates or reuses a DGVParameterTextBox as the editor, so the
                // ParameterTextBox casts above succeed whenever this cell type is being edited.
                return typeof(DGVParameterTextBox);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        public override object DefaultNewRowValue
        {
            get
            {
                // New rows start with an empty string, which matches ValueType string rather than
                // null.
                return "";
            }
        }
    }

    /// <summary>
    /// Represents the TextBox used for displaying and modifying the value of a DataGridViewParamTextBoxCell
    /// </summary>
    public class DGVParameterTextBox : ParameterTextBox, IDataGridViewEditingControl
    {
        // This member represents the IDataGridViewEditingControl's dataGridView property
	    private DataGridView m_DataGridView;	
        // This member represents the IDataGridViewEditingControl's editingControlRowIndex property
	    private int m_RowIndex;	
        // This member represents the IDataGridViewEditingControl's valueChanged property
        private bool m_bValueChanged;
        // This method passes the properties of the cell to the cell's editing control
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        // This property represents the dataGridView property of the control.
        public DataGridView EditingControlDataGridView
        {
            get {return m_DataGridView;}
            set {m_DataGridView = value;}
        }	

        /// This property represents the formatted value that's to be displayed to the user.
        /// For this control, which is a TextBox, the formatted value is the same as the 
        /// Text property's value.
        public object EditingControlFormattedValue
        {
            get { return this.Text; }
            set
            {
                // Values that are not strings, including null, leave the current text unchanged
                // instead of clearing it.
                string NewText = value as string;
                if (NewText != null)
                {
                    this.Text = NewText;
                }
            }
        }
				 
        // This property represents the editingControlRowIndex property of the control.
        public int EditingControlRowIndex
        {
            get {return m_RowIndex;}
            set {m_RowIndex = value;}
        }	
			
        // This property represents the valueChanged property of the control.
        public bool EditingControlValueChanged
        {
            get {return m_bValueChanged;}
            set {m_bValueChanged = value;}
        }	


        // This method determines if a keystroke is a regular input key and should therefore be treated by the
        // DataGridView as input to the control, as opposed to a special navigation key.  
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
           // Let the DataGridView know when special keystrokes are hit so control can apply them.
            if ((keyData & Keys.Alt) == Keys.Alt ||
                (keyData & Keys.Tab) == Keys.Tab ||
                (keyData & Keys.Return) == Keys.Return ||
                (keyData & Keys.Return) == Keys.Return)
            {
                // Returning false hands Alt, Tab and Return combinations to the grid for
                // navigation and commit. Every other key, arrows included, stays in the text box.
                // The masks are tested bitwise, so any key whose code shares those bits is also
                // routed to the grid.
                return false;
            }
            return true;
        }	
        // This property returns the appropriate cursor for the control's panel that is to be displayed when the mouse pointer 
        // rests on it.
        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }


        // This method returns the formatted value of the cell's data. 
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Select all the text
            if (selectAll)
            {
                // With selectAll false the caret and selection are kept as they are.
                base.SelectAll();
            }
        }

        public bool RepositionEditingControlOnValueChange
        {
            // Editor size and position do not depend on the text, so the grid need not re-lay it
            // out on each change.
            get { return false; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            m_bValueChanged = true;
            // Raising the dirty flag on every keystroke lets the grid know the cell has an
            // uncommitted edit, so it will push the text back to the cell value when editing ends.
            // This assumes EditingControlDataGridView was set by the grid before any text change.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            m_bValueChanged = true;
            // After validation the edit is treated as committed, so the dirty flag is cleared
            // while m_bValueChanged stays true.
            EditingControlDataGridView.NotifyCurrentCellDirty(false);
        }


    }
}
