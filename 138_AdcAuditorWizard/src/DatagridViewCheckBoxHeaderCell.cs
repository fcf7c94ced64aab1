/*
 * Draws a column header with a tri-state checkbox beside the header text and turns clicks on that
 * checkbox into a CheckBoxClicked event. Paint measures the glyph, draws the header without its
 * text, then redraws the text shifted right and draws the checkbox. The mouse handlers share
 * m_isPressed and m_couldRePress: a press starts on the box, moves and leave update or cancel it,
 * and release over the box toggles the state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AdcAuditorWizard
{
	public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
	{

		Boolean? _bChecked;

		public DataGridViewCheckBoxHeaderCellEventArgs(Boolean? bChecked)
		{
			_bChecked = bChecked;
		}

		public Boolean? Checked
		{
			get { return _bChecked; }
		}
	}

	public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
	{
		/// <summary>
		/// Raised only from OnMouseUp after a completed click on the glyph; setting IsChecked in
		/// code does not raise it.
		/// </summary>
		public event EventHandler<DataGridViewCheckBoxHeaderCellEventArgs> CheckBoxClicked;

		public DatagridViewCheckBoxHeaderCell()
			: base()
		{
		}

		private Size m_checkBoxSize;

		/// <summary>
		/// Null shows the mixed glyph; setting it repaints the header when the cell is attached to
		/// a grid.
		/// </summary>
		public Boolean? IsChecked
		{
			get
			{
				return m_checked;
			}
			set
			{
				m_checked = value;
				if (this.DataGridView != null)
				{
					this.DataGridView.InvalidateCell(this);
				}
			}
		}

		protected override void Paint(
			Graphics graphics,
			Rectangle clipBounds,
			Rectangle cellBounds,
			int rowIndex,
			DataGridViewElementStates dataGridViewElementState,
			Object value,
			Object formattedValue,
			string errorText,
			DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts)
		{
			// Refreshed on every paint because GetCheckBoxRect, hit testing and GetPreferredSize
			// all read this size.
			m_checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
			Rectangle newRect = GetCheckBoxRect(cellBounds);
			bool ContentForeground = ((paintParts & DataGridViewPaintParts.ContentForeground) ==
				DataGridViewPaintParts.ContentForeground);
			// Stripping the text from the first pass stops it from being drawn under the checkbox.
			paintParts &= ~DataGridViewPaintParts.ContentForeground;

			// Paint everything except the content
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState,
				value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

			if (ContentForeground)
			{
				// Now we paint the text
				paintParts = DataGridViewPaintParts.ContentForeground;
				// Move the content area away from the checkbox
				Rectangle newCellBounds = new Rectangle(
					cellBounds.X + m_checkBoxSize.Width + 3, cellBounds.Y, cellBounds.Width - m_checkBoxSize.Width - 3, cellBounds.Height);
				Rectangle newClipBounds = new Rectangle(
					clipBounds.X + m_checkBoxSize.Width + 3, clipBounds.Y, clipBounds.Width - m_checkBoxSize.Width - 3, clipBounds.Height);
				base.Paint(graphics, newClipBounds, newCellBounds, rowIndex, dataGridViewElementState, value,
					formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

				// Figure out the checkbox state
				CheckBoxState CheckBoxes;
				if (!m_checked.HasValue)
				{
					CheckBoxes = CheckBoxState.MixedNormal;
				}
				else
				{
					if (m_checked == true)
					{
						CheckBoxes = CheckBoxState.CheckedNormal;
					}
					else
					{
						CheckBoxes = CheckBoxState.UncheckedNormal;
					}
				}

				//Select other image if cell is readonly
				if (this.DataGridView.ReadOnly)
				{
					// CheckBoxState runs Normal, Hot, Pressed, Disabled within each of unchecked,
					// checked and mixed, so +3 selects Disabled and +2 selects Pressed in the same
					// group.
					CheckBoxes += 3;//Disable shift
				}
				else if (m_isPressed)
				{
					CheckBoxes += 2;//Press shift
				}
				CheckBoxRenderer.DrawCheckBox(graphics, newRect.Location, (CheckBoxState)CheckBoxes);
			}
		}

		protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			Size preferredSize = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
			// Zero means Paint has not run yet, so the glyph is measured here instead.
			if (m_checkBoxSize.Width == 0)
			{
				m_checkBoxSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
			}
			preferredSize.Width += m_checkBoxSize.Width + 3;
			return preferredSize;
		}

		private
		 Rectangle GetCheckBoxRect(Rectangle cellBounds)
		{
			// For a 24-pixel-high cell and a 13-pixel glyph, the box sits at X + 3, Y + 5.
			return new Rectangle(
				new Point(cellBounds.X + 3, cellBounds.Y + (cellBounds.Height - m_checkBoxSize.Height) / 2),
				m_checkBoxSize);
		}

		private Boolean? m_checked;
		private Boolean m_isPressed;
		private Boolean m_couldRePress;

		protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
		{
			if (this.DataGridView == null || this.DataGridView.ReadOnly) return;

			// Check if the mouse pointer is over the checkbox
			if (IsMouseOverCheckBox(e.Location))
			{
				m_isPressed = true;
				m_couldRePress = true;
				this.DataGridView.InvalidateCell(this);
			}
			base.OnMouseDown(e);
		}

		private bool IsMouseOverCheckBox(Point cursor)
		{
			// e.Location is relative to the cell, so it is shifted by the cell's display position
			// to compare it with the grid-coordinate box, and edges count as hits. Example: a cell
			// at X 100 maps the point (5, 10) to (105, 10), which falls inside a box spanning 103
			// to 116.
			Rectangle cellRect = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
			Rectangle newRect = GetCheckBoxRect(cellRect);
			Point cell = new Point(cursor.X + cellRect.X, cursor.Y + cellRect.Y);
			if (cell.X >= newRect.X && cell.X <= newRect.X + newRect.Width &&
				cell.Y >= newRect.Y && cell.Y <= newRect.Y + newRect.Height)
			{
				return true;
			}
			return false;
		}

		protected override void OnMouseLeave(int rowIndex)
		{
			if (this.DataGridView == null || this.DataGridView.ReadOnly) return;

			// Cancels the press, so releasing the button elsewhere never toggles the state.
			m_isPressed = false;
			m_couldRePress = false;
			this.DataGridView.InvalidateCell(this);
			base.OnMouseLeave(rowIndex);
		}

		protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
		{
			if (this.DataGridView == null || this.DataGridView.ReadOnly) return;

			// Change the cell state if the user presses the mouse and moves "away" from the checkbox
			if (m_couldRePress == true)
			{
				Boolean bMouseOverCheckBox = IsMouseOverCheckBox(e.Location);
				if (bMouseOverCheckBox != m_isPressed)
				{
					m_isPressed = bMouseOverCheckBox;
					this.DataGridView.InvalidateCell(this);
				}
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(DataGridViewCellMouseEventArgs e)
		{
			if (this.DataGridView == null || this.DataGridView.ReadOnly) return;

			if (m_isPressed)
			{
				// The user has
				// * pressed the mouse
				// * moved over the checkbox
				// * release the mouse
				// We change the state of the checkbox and
				// invalidate the cell and header cell
				m_isPressed = false;
				m_couldRePress = false;

				if (IsMouseOverCheckBox(e.Location))
				{
					// Mixed becomes unchecked, unchecked becomes checked, and checked becomes
					// unchecked.
					if (m_checked == null)
					{
						m_checked = false;
					}
					else
					{
						m_checked = m_checked == true ? false : (Boolean?)true;
					}

					EventHandler<DataGridViewCheckBoxHeaderCellEventArgs> handler;
					// The delegate is read once into a local, so the null check and the call use
					// the same value.
					lock (this)
					{
						handler = this.CheckBoxClicked;
					}
					if (handler != null)
						handler(this, new DataGridViewCheckBoxHeaderCellEventArgs(m_checked));
				}

				// Invalidate cell
				this.DataGridView.InvalidateCell(this);
			}

			base.OnMouseUp(e);
		}
	}
}
