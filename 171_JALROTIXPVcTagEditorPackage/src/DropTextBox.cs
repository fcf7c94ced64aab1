/*
 * Defines a DataGridView column whose cells paint as text cells but show a combo-box drop-down
 * button while selected, and which edit through a DropTextBoxEditingControl. The column holds the
 * item list and DropDownStyle. When editing starts, the cell reads both from its owning column and
 * copies them, with the cell's current value, into the editing control. The column's CellTemplate
 * setter accepts only DropTextBoxCell instances or null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JALROTIX.PVcTagEditorPackage
{
    public class DropTextBoxColumn : DataGridViewColumn
    {

        /// <summary>
        /// Hidden from the property grid. DropTextBoxCell.InitializeEditingControl copies it into
        /// the editing control's item list each time editing starts, and a null value leaves that
        /// list empty.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> Items { get; set; }

        /// <summary>
        /// Copied to the editing control at the start of each edit; the constructor sets it to
        /// DropDown.
        /// </summary>
        public ComboBoxStyle DropDownStyle { get; set; }

        private DataGridViewCell cellTemplate = new DropTextBoxCell();

        public DropTextBoxColumn() : base(new DropTextBoxCell())
        {
            this.DropDownStyle = ComboBoxStyle.DropDown;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return cellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a DropTextBoxCell.
                if (value != null && !typeof(DropTextBoxCell).IsAssignableFrom(value.GetType()))
                {
                    // Subclasses of DropTextBoxCell pass this check, and null is accepted and
                    // stored as it is.
                    throw new InvalidCastException("Must be a DropTextBoxCell");
                }
                cellTemplate = value;
            }
        }

    }

    public class DropTextBoxCell : DataGridViewTextBoxCell
    {
        [Browsable(false)]
        public string[] Items { get; set; }


        protected override void Paint(
    Graphics graphics,
    Rectangle clipBounds,
    Rectangle cellBounds,
    int rowIndex,
    DataGridViewElementStates cellState,
    object value,
    object formattedValue,
    string errorText,
    DataGridViewCellStyle cellStyle,
    DataGridViewAdvancedBorderStyle advancedBorderStyle,
    DataGridViewPaintParts paintParts)
        {
            // Paint the base content
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
            value, formattedValue, errorText, cellStyle,
            advancedBorderStyle, paintParts);

            // The button is painted only on selected cells, so unselected cells look like plain
            // text boxes.
            if ((cellState & DataGridViewElementStates.Selected) != 0)
            {
                // Calculate the position of the button
                Rectangle cellRect = cellBounds;

                // the drop down button width = height so no calculation needed
                Rectangle buttonRect =
                new Rectangle(
                cellRect.Right - cellRect.Height,
                cellRect.Top, cellRect.Height, cellRect.Height);

                // Paint the button
                ComboBoxRenderer.DrawDropDownButton(
                graphics, buttonRect, System.Windows.Forms.VisualStyles.ComboBoxState.Normal);
            }

        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The grid creates the editing control from EditType; if the control is of some other
            // type, nothing more is set up.
            var dtb = DataGridView.EditingControl as DropTextBoxEditingControl;
            if (dtb == null)
            {
                return;
            }

            // Loading is set to true before the items and value are filled in and set back to
            // false at the end.
            dtb.Loading = true;
            // Items and style come from the owning column, not from this cell's own Items
            // property.
            var col = DataGridView.Columns[ColumnIndex] as DropTextBoxColumn;
            if (col == null)
            {
                return;
            }

            dtb.DropDownStyle = col.DropDownStyle;
            // Cleared first so that items from an earlier edit in a reused editing control do not
            // carry over.
            dtb.Items.Clear();
            if (col.Items != null)
            {
                dtb.Items.AddRange(col.Items.ToArray());
            }


            // A null cell value skips this, so the control's text is not set from the cell here.
            if (this.Value != null)
            {
                string val = this.Value.ToString();
                dtb.EditingControlFormattedValue = val;
            }

            dtb.Loading = false;
        }

        /// <summary>
        /// The grid creates an instance of this type to edit the cell, and InitializeEditingControl
        /// checks for it.
        /// </summary>
        public override System.Type EditType
        {
            get
            {
                // Return the type of the editing contol that DataGridViewCell uses.
                return typeof(DropTextBoxEditingControl);
            }
        }

        public override System.Type ValueType
        {
            get
            {
                // Return the type of the value that DataGridViewCell contains.
                return typeof(string);
            }
        }

        /// <summary>
        /// New rows start with an empty string rather than null, which matches the string
        /// ValueType.
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                return string.Empty;
            }
        }

    }

}
