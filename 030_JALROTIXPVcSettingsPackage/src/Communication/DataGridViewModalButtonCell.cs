/*
 * A DataGridView text cell that hides its text and draws a "..." push button at its right edge, or
 * its left edge in right-to-left grids. Clicking the button opens a dialog for the CustPropDesc in
 * the cell's Tag. The button size comes from the font height, limited by the column header height
 * and the cell width. Computing the bounds also widens the cell's right padding so content does
 * not run under the button. OnMouseDown ignores light-gray cells and clicks near resize edges,
 * then picks CustPropertyDlg or CustGridPropertyDlg by the property's display style.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

using JALROTIX.PVcSettingsPackage.Communication.CommXmlParser;

namespace JALROTIX.PVcSettingsPackage.Communication
{
	/// <summary>
	/// Text cell hosting a button that opens a property dialog
	/// </summary>
	public class DataGridViewModalButtonCell : DataGridViewTextBoxCell
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DataGridViewModalButtonCell()
		{ }
		

		/// <summary>
		/// Return button bounds
		/// </summary>
		private Rectangle GetEditButtonBounds(Rectangle cellBounds)
		{
			// Same sizing as SetEditButtonBounds, but it takes the cell rectangle as an argument,
			// limits the width by cell width minus 2 and returns a rectangle 3 pixels wider than
			// it is tall.
			int width = this.InheritedStyle.Font.Height + 5;

			Rectangle borderWidths = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

			int vMargin = 1 + borderWidths.Top + borderWidths.Height + this.InheritedStyle.Padding.Vertical;

			bool visualStyleEnabled = Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
			if (visualStyleEnabled)
			{
				vMargin += 2;
			}
			if (width > (this.DataGridView.ColumnHeadersHeight - vMargin))
			{
				width = this.DataGridView.ColumnHeadersHeight - vMargin;
			}
			if (width > (cellBounds.Width - 2))
			{
				width = cellBounds.Width - 2;
			}

			int vOffset = visualStyleEnabled ? 4 : 1;
			int topEditButtonRect = cellBounds.Bottom - width - vOffset;

			int editButtonRectangleWidthWith = visualStyleEnabled ? 3 : 1;


			int buttonLeft = 0;
			if (this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No)
			{
				buttonLeft = (cellBounds.Right - width) - editButtonRectangleWidthWith;
			}
			else
			{
				buttonLeft = cellBounds.Left + editButtonRectangleWidthWith;
			}
			this.editButtonBoundsValue = new Rectangle(buttonLeft, topEditButtonRect, width + 3, width);
			this.editButtonBoundsValue.Y = cellBounds.Y + ((cellBounds.Height - this.editButtonBoundsValue.Height) / 2);
			this.AdjustPadding(width + editButtonRectangleWidthWith);
			return this.editButtonBoundsValue;
		}

		/// <summary>
		/// Recomputed on every read, so the button and the padding follow column resizing and
		/// scrolling.
		/// </summary>
		protected Rectangle EditorButtonBounds
		{
			get
			{
				SetEditButtonBounds();
				return this.editButtonBoundsValue;
			}
		}

		/// <summary>
		/// The button is a square whose side is the font height plus 5, capped by the header height
		/// minus the margins and by the cell width minus 3. It is then centred vertically. Example
		/// with visual styles: a 13 px font gives 18, and a 60x22 cell at Y 100 puts the button at
		/// Y 100 + (22 - 18) / 2 = 102, with its left edge at Right - 18 - 3.
		/// </summary>
		private void SetEditButtonBounds()
		{
			Rectangle cellBounds = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
			int width = this.InheritedStyle.Font.Height + 5;

			Rectangle borderWidths = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

			int vMargin = 1 + borderWidths.Top + borderWidths.Height + this.InheritedStyle.Padding.Vertical;

			bool visualStyleEnabled = Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
			if (visualStyleEnabled)
			{
				vMargin += 2;
			}
			if (width > (this.DataGridView.ColumnHeadersHeight - vMargin))
			{
				width = this.DataGridView.ColumnHeadersHeight - vMargin;
			}
			if (width > (cellBounds.Width - 3))
			{
				width = cellBounds.Width - 3;
			}

			int vOffset = visualStyleEnabled ? 4 : 1;
			int topEditButtonRect = cellBounds.Bottom - width - vOffset;

			int editButtonRectangleWidthWith = visualStyleEnabled ? 3 : 1;


			int buttonLeft = 0;
			if (this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No)
			{
				buttonLeft = (cellBounds.Right - width) - editButtonRectangleWidthWith;
			}
			else
			{
				buttonLeft = cellBounds.Left + editButtonRectangleWidthWith;
			}
			this.editButtonBoundsValue = new Rectangle(buttonLeft, topEditButtonRect, width, width);
			this.editButtonBoundsValue.Y = cellBounds.Y + ((cellBounds.Height - this.editButtonBoundsValue.Height) / 2);
			this.AdjustPadding(width + editButtonRectangleWidthWith);
		}
		
		/// <summary>
		/// Applies only the change since the last call. A first offset of 21 adds 21 px of right
		/// padding, a repeat of 21 does nothing, and a later 19 adds -2. The result is written into
		/// the cell's own Style.
		/// </summary>
		private void AdjustPadding(int newDropDownButtonPaddingOffset)
		{
			int paddingDelta = newDropDownButtonPaddingOffset - this.currentEditButtonPaddingOffset;
			if (paddingDelta != 0)
			{
				this.currentEditButtonPaddingOffset = newDropDownButtonPaddingOffset;
				System.Windows.Forms.Padding extraPadding = new System.Windows.Forms.Padding(0, 0, paddingDelta, 0);
				this.Style.Padding = System.Windows.Forms.Padding.Add(this.InheritedStyle.Padding, extraPadding);
			}
		}

		/// <summary>
		/// Painting a cell 
		/// </summary>
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Clearing the formatted value makes the base class paint background and borders
			// without any text.
			formattedValue = null;

			base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

			Rectangle editButtonBounds = EditorButtonBounds;
			//Draw button
			if (editButtonBounds.Width < 1 || editButtonBounds.Height < 1)
				return;


			PushButtonState pushButtonState = PushButtonState.Normal;

			Rectangle r1 = editButtonBounds;

			ButtonRenderer.DrawButton(graphics, r1, "...", this.InheritedStyle.Font, false, pushButtonState);

		}

		/// <summary>
		/// On a Mouse Click on the button, open the property dialog
		/// that matches the display style of the property in the cell tag
		/// </summary>
		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			int curRow = e.RowIndex;
			int curCol = e.ColumnIndex;
			// Clicks on header rows or columns carry negative indexes and are ignored.
			if (curRow < 0 || curCol < 0)
				return;

			// A light-gray background marks a disabled cell, so no dialog opens.
			if (this.DataGridView.Rows[curRow].Cells[curCol].Style.BackColor == Color.LightGray)
				return;
			Rectangle cellDisplayRectangle = this.DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);

			// On resizable columns, clicks within 6 px of a cell edge are left for column resizing
			// rather than treated as button presses.
			if (this.OwningColumn.Resizable == DataGridViewTriState.True)
			{
				if ((this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No) && ((cellDisplayRectangle.Width - e.X) < 6))
				{
					return;
				}
				if (e.X < 6)
				{
					return;
				}
			}

			// When the first displayed column is partly scrolled off, its display rectangle
			// excludes the hidden part, so that width is subtracted before testing the click
			// against the button.
			int hiddenWidth = 0;
			if (this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No)
			{
				if ((this.DataGridView.FirstDisplayedScrollingColumnIndex == this.ColumnIndex) && (this.DataGridView.FirstDisplayedScrollingRowIndex == this.RowIndex))
				{
					hiddenWidth = this.DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
				}
			}


			if (this.EditorButtonBounds.Contains(e.X + cellDisplayRectangle.Left - hiddenWidth, e.Y + cellDisplayRectangle.Top))
			{
				// The dialog opens only inside a DataGridViewModalButtonColumn and only when the
				// cell's Tag holds the property to edit.
				if (this.DataGridView.Columns[e.ColumnIndex] is DataGridViewModalButtonColumn 
					&& e.RowIndex != -1 
					&& this.Tag != null)
				{
					var custProperty = this.Tag as CustPropDesc;

					// Each dialog is modal and receives this cell, so it can find the device row
					// to update.
					if (custProperty.DispStyle == EnumDisplayStyle.POPUP_PANEL)
					{
						CustPropertyDlg curDlg = new CustPropertyDlg(custProperty, this);
						curDlg.ShowDialog();
					}
					else if (custProperty.DispStyle == EnumDisplayStyle.POPUP_GRID)
					{
						CustGridPropertyDlg gridPropertyDlg = new CustGridPropertyDlg(custProperty, this);
						gridPropertyDlg.ShowDialog();
					}
				}
			}
			// The base handler runs for every click that gets this far, whether or not a dialog
			// was shown.
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Last computed button rectangle, replaced on each bounds calculation.
		/// </summary>
		private Rectangle editButtonBoundsValue = Rectangle.Empty;

		/// <summary>
		/// Right padding currently added for the button, kept so AdjustPadding applies only
		/// differences.
		/// </summary>
		private int currentEditButtonPaddingOffset;
	}
}
