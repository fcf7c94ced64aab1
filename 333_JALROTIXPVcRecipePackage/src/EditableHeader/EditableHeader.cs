/*
 * Makes a DataGridView column header editable in place. A small button is painted inside the
 * header; pressing it opens a text box over the header, and closing the box writes its text back
 * to the column's HeaderText. DataGridViewEditableTextBoxColumn installs
 * EditableDataGridViewColumnHeaderCell as its header cell type. When the cell joins a grid it
 * subscribes to the grid's layout events, and each of those clears the cached button rectangle and
 * closes an open editor. EditorButtonBounds computes the button rectangle lazily and also widens
 * the cell's right padding so the caption stays clear of the button. One static HeaderTextbox is
 * shared by every editable header cell and sits in the grid's Controls only while it is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace JALROTIX.PVcRecipePackage.EditableHeader
{
    /// <summary>
    /// A text column whose header cell is created as an EditableDataGridViewColumnHeaderCell.
    /// </summary>
    public class DataGridViewEditableTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewEditableTextBoxColumn()
        {
            // Setting the base DefaultHeaderCellType makes the grid build the editable header cell
            // for this column instead of the standard header cell.
            base.DefaultHeaderCellType = typeof(EditableDataGridViewColumnHeaderCell);
        }

        /// <summary>
        /// Returns the editable header cell type whatever was assigned through the base property.
        /// </summary>
        public Type DefaultHeaderCellType
        {
            get { return typeof(EditableDataGridViewColumnHeaderCell); }
        }
    }

    public class EditableDataGridViewColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// This text box is static, so every editable header cell in the process shares the one
        /// instance. The cell that opens it attaches its own handlers, and HideTextBox detaches
        /// them again.
        /// </summary>
        private static readonly HeaderTextbox TextBox = new HeaderTextbox();

        /// <summary>
        /// True while this cell's editor is open. It makes Paint draw the button pressed and tells
        /// ResetDropDown that it must close the box.
        /// </summary>
        private bool _textBoxShowing;
        /// <summary>
        /// Set when the editor lost focus because the header button was pressed. The next
        /// OnMouseDown clears it and returns, so that press closes the editor without reopening it
        /// at once.
        /// </summary>
        private bool _lostFocusOnDropDownButtonClick;

        /// <summary>
        /// Cached button rectangle in grid client coordinates. Rectangle.Empty means
        /// EditorButtonBounds must recompute it.
        /// </summary>
        private Rectangle editButtonBoundsValue = Rectangle.Empty;
        /// <summary>
        /// Right padding already added to the cell style for the button, kept so AdjustPadding can
        /// apply only the difference.
        /// </summary>
        private int currentEditButtonPaddingOffset;

        public EditableDataGridViewColumnHeaderCell()
        {
            // Header text typed into the editor is limited to 31 characters.
            TextBox.MaxLength = 31;
        }

        public void CopyFrom(DataGridViewColumnHeaderCell oldHeaderCell)
        {
            ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
            ErrorText = oldHeaderCell.ErrorText;
            Tag = oldHeaderCell.Tag;
            ToolTipText = oldHeaderCell.ToolTipText;
            Value = oldHeaderCell.Value;
            ValueType = oldHeaderCell.ValueType;

            TextBox.MaxLength = 31;

            // HasStyle is checked first so that reading Style does not create an empty style
            // object on the source cell.
            if (oldHeaderCell.HasStyle)
            {
                Style = oldHeaderCell.Style;
            }

            var oldEditableHeaderCell = oldHeaderCell as EditableDataGridViewColumnHeaderCell;
            if (oldEditableHeaderCell == null)
                return;
        }

        /// <summary>
        /// The copy gets only what CopyFrom transfers. The cached button bounds and the editor
        /// state start fresh, so the clone begins closed and computes its own button.
        /// </summary>
        public override object Clone()
        {
            var newEditHeaderCell = new EditableDataGridViewColumnHeaderCell();
            newEditHeaderCell.CopyFrom(this);
            return newEditHeaderCell;
        }

        protected override void OnDataGridViewChanged()
        {
            // On detach the grid is null, so nothing is touched and the method returns before
            // reaching the base call.
            if (DataGridView == null)
                return;

            // This runs before the event subscriptions, so a grid bound to something other than a
            // BindingSource throws here and the cell never hooks its events.
            VerifyDataSource();

            HandleDataGridViewEvents();

            // Computing the button now also applies the padding adjustment before the first paint.
            SetEditButtonBounds();

            base.OnDataGridViewChanged();
        }

        // Ensures that the DataSource property is set to a BindingSource
        private void VerifyDataSource()
        {
            // A grid with no data source passes; only a non-null source of another type is
            // rejected.
            if (DataGridView == null || DataGridView.DataSource == null)
                return;

            var bs = DataGridView.DataSource as BindingSource;
            if (bs == null)
                throw new NotSupportedException("The DataSource property of the containing DataGridView control must be set to a BindingSource.");
        }

        /// <summary>
        /// Each of these events can move or resize the header, and every handler ends in
        /// ResetDropDown.
        /// </summary>
        private void HandleDataGridViewEvents()
        {
            DataGridView.Scroll += DataGridView_Scroll;
            DataGridView.ColumnRemoved += DataGridView_ColumnRemoved;
            DataGridView.ColumnDisplayIndexChanged += DataGridView_ColumnDisplayIndexChanged;
            DataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
            DataGridView.ColumnHeadersHeightChanged += DataGridView_ColumnHeadersHeightChanged;
            DataGridView.SizeChanged += DataGridView_SizeChanged;
            DataGridView.DataSourceChanged += DataGridView_DataSourceChanged;
            DataGridView.DataBindingComplete += DataGridView_DataBindingComplete;
        }

        private void DataGridView_ColumnRemoved(Object sender, DataGridViewColumnEventArgs e)
        {
            ResetDropDown();
        }

        private void DataGridView_Scroll(Object sender, ScrollEventArgs e)
        {
            // Vertical scrolling leaves the header row where it is, so only horizontal scrolling
            // resets.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                ResetDropDown();
        }

        private void DataGridView_ColumnDisplayIndexChanged(Object sender, DataGridViewColumnEventArgs e)
        {
            ResetDropDown();
        }

        private void DataGridView_ColumnWidthChanged(Object sender, DataGridViewColumnEventArgs e)
        {
            ResetDropDown();
        }

        private void DataGridView_ColumnHeadersHeightChanged(Object sender, EventArgs e)
        {
            ResetDropDown();
        }

        private void DataGridView_SizeChanged(Object sender, EventArgs e)
        {
            ResetDropDown();
        }

        private void DataGridView_DataBindingComplete(Object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Only a full list reset is treated as a layout change; other binding completions
            // leave the header alone.
            if (e.ListChangedType == ListChangedType.Reset)
                ResetDropDown();
        }

        private void DataGridView_DataSourceChanged(Object sender, EventArgs e)
        {
            VerifyDataSource();
            ResetDropDown();
        }

        /// <summary>
        /// Drops the cached button rectangle so the next read recomputes it from the new layout. An
        /// open editor is also closed, and HideTextBox commits its text as it does so.
        /// </summary>
        private void ResetDropDown()
        {
            InvalidateEditButtonBounds();
            if (_textBoxShowing)
            {
                HideTextBox();
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                      DataGridViewElementStates cellState, object value, object formattedValue,
                                      string errorText, DataGridViewCellStyle cellStyle,
                                      DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                      DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                       advancedBorderStyle, paintParts);

            var button = EditorButtonBounds;
            // SetEditButtonBounds clamps the size to the header's room, which can produce zero or
            // negative sizes on small headers. In that case no button is drawn.
            if (button.Width < 1 || button.Height < 1)
                return;

            if (Application.RenderWithVisualStyles)
            {
                var drawState = PushButtonState.Normal;

                if (_textBoxShowing)
                {
                    drawState = PushButtonState.Pressed;
                }
                // With visual styles the button is a themed push button labelled with three dots,
                // drawn pressed while the editor is open.
                ButtonRenderer.DrawButton(graphics, button, "...", InheritedStyle.Font, false, drawState);
            }
            else
            {
                // Without visual styles a plain button gets a filled triangle pointing down.
                // pushed shifts it one pixel right and down while the button is pressed. Example:
                // for a 16x16 button at (100,10), unpressed, the points are (107,21), (104,17) and
                // (111,17).
                var pushed = 0;
                var drawState = PushButtonState.Normal;
                if (_textBoxShowing)
                {
                    drawState = PushButtonState.Pressed;
                    pushed = 1;
                }
                ButtonRenderer.DrawButton(graphics, button, drawState);

                Point[] arrowPoints =
                    {
                        new Point(button.Width/2 + button.Left - 1 + pushed, button.Height*3/4 + button.Top - 1 + pushed),
                        new Point(button.Width/4 + button.Left + pushed, button.Height/2 + button.Top - 1 + pushed),
                        new Point(button.Width*3/4 + button.Left - 1 + pushed, button.Height/2 + button.Top - 1 + pushed)
                    };

                graphics.FillPolygon(SystemBrushes.ControlText, arrowPoints);
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (_lostFocusOnDropDownButtonClick)
            {
                _lostFocusOnDropDownButtonClick = false;
                return;
            }

            var headerRectangle = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);

            // On resizable columns, a press within 6 pixels of the cell's left edge is left to the
            // grid for resizing. In left-to-right layout the right edge gets the same 6-pixel
            // margin.
            if (OwningColumn.Resizable == DataGridViewTriState.True)
            {
                if ((DataGridView.RightToLeft == RightToLeft.No &&
                     headerRectangle.Width - e.X < 6) ||
                    e.X < 6)
                {
                    return;
                }
            }

            // e.X and e.Y are relative to the cell, while EditorButtonBounds is in grid
            // coordinates. The header's display rectangle is added to convert between them, and
            // the scrolled-off width of the first displayed column is subtracted when that column
            // is this one.
            var hiddenWidth = 0;

            if (DataGridView.RightToLeft == RightToLeft.No &&
                DataGridView.FirstDisplayedScrollingColumnIndex == ColumnIndex)
            {
                hiddenWidth = DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
            }

            if (EditorButtonBounds.Contains(e.X + headerRectangle.Left - hiddenWidth, e.Y + headerRectangle.Top))
            {
                // A cell edit in progress is committed, first to the grid and then to the
                // BindingSource, before the header editor takes focus.
                if (DataGridView.IsCurrentCellInEditMode)
                {
                    DataGridView.EndEdit();
                    var bs = DataGridView.DataSource as BindingSource;
                    if (bs != null)
                        bs.EndEdit();
                }
                ShowHeaderTextBox();
            }
            base.OnMouseDown(e);
        }

        public void ShowHeaderTextBox()
        {
            // If the current row is the new-row placeholder, the current cell is cleared before
            // the editor opens.
            if (DataGridView.CurrentRow != null && DataGridView.CurrentRow.IsNewRow)
                DataGridView.CurrentCell = null;

            TextBox.Text = OwningColumn.HeaderText;
            // Handlers and bounds are set before the box becomes visible. The box is then added to
            // the grid's Controls, which must happen before Focus can take effect.
            HandleTextBoxEvents();
            SetHeaderTextBoxBounds();
            TextBox.Visible = true;
            _textBoxShowing = true;
            DataGridView.Controls.Add(TextBox);
            TextBox.Focus();

            // Repaints the header so the button shows as pressed.
            DataGridView.InvalidateCell(this);
        }

        private void HandleTextBoxEvents()
        {
            TextBox.MouseClick += EditTextBox_MouseClick;
            TextBox.LostFocus += EditTextBox_LostFocus;
            TextBox.KeyDown += EditTextBox_KeyDown;
        }

        private void UnhandleTextBoxEvents()
        {
            TextBox.MouseClick -= EditTextBox_MouseClick;
            TextBox.LostFocus -= EditTextBox_LostFocus;
            TextBox.KeyDown -= EditTextBox_KeyDown;
        }

        private void EditTextBox_MouseClick(Object sender, MouseEventArgs e)
        {
            TextBox.DisplayRectangle.Contains(e.X, e.Y);
        }

        private void EditTextBox_LostFocus(Object sender, EventArgs e)
        {
            var buttonBounds = EditorButtonBounds;

            // MousePosition is in screen coordinates, so it is converted to grid client
            // coordinates, the same space as EditorButtonBounds, to tell whether the press that
            // took focus hit the button.
            if (buttonBounds.Contains(DataGridView.PointToClient(new Point(
                                                         Control.MousePosition.X,
                                                         Control.MousePosition.Y))))
            {
                _lostFocusOnDropDownButtonClick = true;

            }

            HideTextBox();
        }

        private void EditTextBox_KeyDown(Object sender, KeyEventArgs e)
        {
            // Return and Escape both close the editor through HideTextBox, which writes the typed
            // text to the header in either case.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    HideTextBox();
                    break;

                case Keys.Escape:
                    HideTextBox();
                    break;
            }
        }

        public void HideTextBox()
        {
            // The header text is taken from the box each time the editor closes, and the handlers
            // are removed so the shared box no longer reports to this cell.
            OwningColumn.HeaderText = TextBox.Text;

            _textBoxShowing = false;

            TextBox.Visible = false;

            UnhandleTextBoxEvents();
            DataGridView.Controls.Remove(TextBox);

            DataGridView.InvalidateCell(this);
        }

        protected Rectangle EditorButtonBounds
        {
            get
            {
                // The bounds are recomputed when empty, which happens after ResetDropDown or
                // before the first use. A stored negative size is also recomputed, on every read
                // until the header has room.
                if (editButtonBoundsValue == Rectangle.Empty)
                {
                    SetEditButtonBounds();
                }
                else if (editButtonBoundsValue.Width < 0 || editButtonBoundsValue.Height < 0)
                {
                    SetEditButtonBounds();
                }

                return editButtonBoundsValue;
            }
        }


        // Invalidates the bounds of the drop-down button.
        private void InvalidateEditButtonBounds()
        {
            if (!editButtonBoundsValue.IsEmpty)
            {
                editButtonBoundsValue = Rectangle.Empty;
            }
        }

        // Sets the bounds of the drop-down button.
        private void SetEditButtonBounds()
        {
            // Worked example: font height 15 gives a size of 20. With a header height of 23, a
            // bottom border of 1, no padding and visual styles on, the vertical room is 1+0+1+0+2
            // = 4, so the size is clamped to 19. For a cell spanning x 100 to 200 with bottom 23,
            // top = 23-19-4 = 0 and left = 200-19-3 = 178. The padding offset is then 22.
            var headerCellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);

            var buttonSize = InheritedStyle.Font.Height + 5;

            // The returned rectangle is used as border widths: Top is the top border and Height
            // the bottom border.
            var borderWidths = BorderWidths(DataGridView.AdjustColumnHeaderBorderStyle(DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

            var totalVerticalWidth = 1 + borderWidths.Top + borderWidths.Height + InheritedStyle.Padding.Vertical;
            var visualStyleEnabled = (Application.RenderWithVisualStyles && DataGridView.EnableHeadersVisualStyles);

            if (visualStyleEnabled)
                totalVerticalWidth += 2;

            if (buttonSize > DataGridView.ColumnHeadersHeight - totalVerticalWidth)
                buttonSize = DataGridView.ColumnHeadersHeight - totalVerticalWidth;

            if (buttonSize > headerCellBounds.Width - 3)
                buttonSize = headerCellBounds.Width - 3;

            var topOffset = visualStyleEnabled ? 4 : 1;

            var top = headerCellBounds.Bottom - buttonSize - topOffset;

            var leftOffset = visualStyleEnabled ? 3 : 1;

            int left;

            // In right-to-left layout the button sits at the header's left edge instead of its
            // right.
            if (DataGridView.RightToLeft == RightToLeft.No)
            {
                left = headerCellBounds.Right - buttonSize - leftOffset;
            }
            else
            {
                left = headerCellBounds.Left + leftOffset;
            }
            editButtonBoundsValue = new Rectangle(left, top, buttonSize, buttonSize);
            // The reserved padding is the button size plus its edge offset, so the caption stops
            // before the button.
            AdjustPadding(buttonSize + leftOffset);
        }

        // Causes the contents within the cell to be repositioned based on the width of the drop-down button.
        private void AdjustPadding(int newDropDownButtonPaddingOffset)
        {
            // Only the change since the last call is added, because InheritedStyle already
            // includes the earlier adjustment. Example: a first call with 22 adds 22 on the right;
            // a later call with 18 adds -4.
            var paddingAdjustment = newDropDownButtonPaddingOffset - currentEditButtonPaddingOffset;
            if (paddingAdjustment != 0)
            {
                currentEditButtonPaddingOffset = newDropDownButtonPaddingOffset;
                var adjustmentPadding = new Padding(0, 0, paddingAdjustment, 0);
                Style.Padding = Padding.Add(InheritedStyle.Padding, adjustmentPadding);
            }
        }


        private void SetHeaderTextBoxBounds()
        {
            // The editor spans from the header's left edge to 3 pixels short of the button,
            // aligned with the button's top, with a fixed height of 24.
            var headerCellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);

            var x = headerCellBounds.Left;
            var y = EditorButtonBounds.Top;
            var width = headerCellBounds.Width - EditorButtonBounds.Width - 3;
            var height = 24;

            TextBox.Bounds = new Rectangle(x, y, width, height);
        }
    }

    internal class HeaderTextbox : TextBox
    {
        public HeaderTextbox()
        {
            // The box starts hidden and out of the tab order, and is shown only through
            // ShowHeaderTextBox.
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            TabStop = false;
        }
        protected override Boolean IsInputKey(Keys keyData)
        {
            // Treating every key as an input key keeps keys such as Return, Escape, Tab and the
            // arrows from being taken for dialog navigation, so they reach KeyDown.
            return true;
        }
        protected override Boolean ProcessKeyMessage(ref Message m)
        {
            // Key messages go straight to the box's own key event processing, skipping the parent
            // preview step of the default implementation, so the grid does not act on keys typed
            // into the header.
            return ProcessKeyEventArgs(ref m);
        }
    }
}
