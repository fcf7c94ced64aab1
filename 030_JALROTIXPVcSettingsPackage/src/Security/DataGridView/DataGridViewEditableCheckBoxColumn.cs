using System;
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage.Security.DataGridView
{
    /// <summary>
    /// Check box column whose header cells are EditableDataGridViewColumnHeaderCell, so the
    /// permission name in the header can be renamed in place.
    /// </summary>
    public class DataGridViewEditableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewEditableCheckBoxColumn()
        {
            // Set the Editable column header cell type.
            base.DefaultHeaderCellType = typeof(EditableDataGridViewColumnHeaderCell);
        }

        /// <summary>
        /// Returns the specialized type of the default cell used when a DataGridViewBand-derived class
        /// is not specified.
        /// </summary>
        public new Type DefaultHeaderCellType => typeof(EditableDataGridViewColumnHeaderCell);
    }
}
