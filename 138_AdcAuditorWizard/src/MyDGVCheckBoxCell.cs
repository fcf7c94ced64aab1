/*
 * Paints a three-state checkbox cell followed by its own Text string in the default font. When the
 * cell or its grid is read-only, a disabled-looking glyph replaces the normal one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AdcAuditorWizard
{
	public class MyDGVCheckBoxCell : DataGridViewCheckBoxCell
	{
		public string Text
		{
			get;
			set;
		}

		public MyDGVCheckBoxCell()
			: base()
		{
			Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			ThreeState = true;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// These bounds are relative to the cell, so cellBounds offsets are added when placing
			// the glyph and the text.
			Rectangle glyphBounds = base.GetContentBounds(rowIndex);

			bool readOnly = this.ReadOnly || this.DataGridView.ReadOnly;
			if (readOnly)
			{
				paintParts &= ~DataGridViewPaintParts.ContentForeground;
			}

			base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
				errorText, cellStyle, advancedBorderStyle, paintParts);

			if (readOnly)
			{
				// Only true or CheckState.Checked draw as checked; Indeterminate, false and null
				// draw unchecked.
				bool isChecked = (value != null) && ((value.Equals(true))
					|| (value.Equals(CheckState.Checked)));
				CheckBoxRenderer.DrawCheckBox(graphics,
					new Point(cellBounds.X + glyphBounds.X, cellBounds.Y + glyphBounds.Y),
					(isChecked) ? CheckBoxState.CheckedDisabled
						: CheckBoxState.UncheckedDisabled);
			}

			Point textLocation = new Point();
			// Example: a 22-pixel cell at Y 40 with a 13-pixel font puts the text at Y 44 after
			// integer division.
			textLocation.Y = cellBounds.Y + (cellBounds.Height - Control.DefaultFont.Height) / 2;
			textLocation.X = cellBounds.X + glyphBounds.Right + 2;

			Color foreColor = cellStyle.ForeColor;

			if ((elementState & DataGridViewElementStates.Selected) != 0)
			{
				foreColor = cellStyle.SelectionForeColor;
			}

			using (Brush b = new SolidBrush(foreColor))
			{
				graphics.DrawString(Text, Control.DefaultFont, b, textLocation);
			}
		}
	} 
}
