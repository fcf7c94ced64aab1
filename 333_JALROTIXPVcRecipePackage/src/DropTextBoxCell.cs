/*
 * Grid text cell that paints a combo-box drop button at its right edge while selected. When
 * editing starts, it fills the editing control with the item list and drop-down style of its
 * column, then copies in the cell's current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace JALROTIX.PVcRecipePackage
{
    public class DropTextBoxCell : DataGridViewTextBoxCell
    {
        [Browsable(false)]
        public string[] Items { get; set; }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Default text, background and borders are drawn first, so the button is painted on
            // top of them.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            if ((cellState & DataGridViewElementStates.Selected) != 0)
            {
                var rectangleButtonDrop = cellBounds;
                // This is a square whose side equals the cell height, flush with the right edge.
                // For example, a 100x22 cell at x=10 gives a 22x22 square starting at x=88.
                Rectangle rectangleSquare = new Rectangle(rectangleButtonDrop.Right - rectangleButtonDrop.Height, 
                    rectangleButtonDrop.Top, rectangleButtonDrop.Height, rectangleButtonDrop.Height);
                ComboBoxRenderer.DrawDropDownButton(graphics, rectangleSquare, ComboBoxState.Normal);
            }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // If the grid hosts a different control type, setup stops after the base
            // initialization.
            if (!(DataGridView.EditingControl is DropTextBoxEditingControl e))
                return;

            // Loading stays true while the items, style and value are pushed in, and is cleared at
            // the end.
            e.Loading = true;

            // Items and style come only from an owning DropTextBoxColumn.
            if (DataGridView.Columns[ColumnIndex] is DropTextBoxColumn c)
            {
                e.DropDownStyle = c.DropDownStyle;
                // The grid can reuse its editing control, so clearing first keeps items from a
                // previous edit from piling up.
                e.Items.Clear();
                if (c.Items != null)
                {
                    e.Items.AddRange(c.Items.ToArray());
                }
            }

            // A null value leaves the control's text as the base initialization set it.
            if (Value != null)
            {
                string formattedValue = Value.ToString();
                 e.EditingControlFormattedValue = formattedValue;
            }
            e.Loading = false;
        }

        public override Type EditType=> typeof(DropTextBoxEditingControl);

        public override Type ValueType=>typeof(string);

        /// <summary>
        /// New rows start with an empty string rather than null.
        /// </summary>
        public override object DefaultNewRowValue=> string.Empty;
    }
}
