using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using JALROTIX.PVcSettingsPackage.Security.VM;

namespace JALROTIX.PVcSettingsPackage.Security.DataGridView
{
    /// <summary>
    /// Header cell that draws a small edit button and, when it is clicked, lays a textbox over the
    /// header. Return or losing focus commits the rename through UserRightsVM.RenameRight, and
    /// Escape discards it.
    /// </summary>
    public class EditableDataGridViewColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Copies the visible state of another header cell. Style is copied only when HasStyle is
        /// set, because reading Style on a cell that has none would create an empty one.
        /// </summary>
        public EditableDataGridViewColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell) : base()
        {
            ErrorText = oldHeaderCell.ErrorText;
            Tag = oldHeaderCell.Tag;
            ToolTipText = oldHeaderCell.ToolTipText;
            Value = oldHeaderCell.Value;
            if (oldHeaderCell.HasStyle)
            {
                Style = oldHeaderCell.Style;
            }
        }

        public EditableDataGridViewColumnHeaderCell()
        { }

        /// <summary>
        /// The grid clones header cells, for example when a column is copied. Overriding Clone
        /// keeps the derived type, and it also copies ContextMenuStrip and ValueType, which the
        /// constructor leaves out.
        /// </summary>
        public override object Clone()
        {
            var result = new EditableDataGridViewColumnHeaderCell(this)
                             {
                                 ContextMenuStrip = ContextMenuStrip,
                                 ValueType = ValueType
                             };

            return result;
        }


        /// <summary>
        /// Static, so one textbox is shared by every instance. ShowHeaderTextBox adds it to
        /// whichever grid is being edited, and HideHeaderTextBox removes it again.
        /// </summary>
        private readonly static HeaderTextbox m_TextBox = new HeaderTextbox();
        private string m_OriginalText = string.Empty;
        private bool m_TextBoxShowing;
        private Rectangle m_EditButtonBoundsValue = Rectangle.Empty;

        /// <summary>
        /// Set when the textbox loses focus because the edit button itself was clicked. The
        /// mouse-down that follows is then swallowed, so a second click on the button closes the
        /// box instead of reopening it.
        /// </summary>
        private bool m_LostFocusOnEditButtonClick;

        /// <summary>
        /// Padding width already added for the button. AdjustPadding applies only the change from
        /// this value.
        /// </summary>
        private int m_CurrentEditButtonPaddingOffset;

        protected override void OnDataGridViewChanged()
        {
            // DataGridView is null once the column is detached, and the bounds cannot be computed
            // without a grid.
            if (null == DataGridView)
            {
                return;
            }
            HandleDataGridViewEvents();
            SetEditButtonBounds();
            base.OnDataGridViewChanged();
        }

        private void HandleDataGridViewEvents()
        {
            DataGridView.Scroll += DataGridView_Scroll;
            DataGridView.ColumnDisplayIndexChanged += DataGridView_ColumnDisplayIndexChanged;
            DataGridView.ColumnWidthChanged += DataGridView_ColumnWidthChanged;
            DataGridView.ColumnHeadersHeightChanged += DataGridView_ColumnHeadersHeightChanged;
            DataGridView.SizeChanged += DataGridView_SizeChanged;
            DataGridView.DataSourceChanged += DataGridView_DataSourceChanged;
            DataGridView.DataBindingComplete += DataGridView_DataBindingComplete;
        }

        private void DataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            // Only horizontal scrolling moves column headers, so a vertical scroll leaves an open
            // editor in place.
            if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
            {
                ResetTextBox();
            }
        }

        private void DataGridView_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ResetTextBox();
        }

        private void DataGridView_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            ResetTextBox();
        }

        private void DataGridView_ColumnHeadersHeightChanged(object sender, EventArgs e)
        {
            // A height change moves only the button, so an open textbox is left alone.
            InvalidateEditButtonBounds();
        }

        private void DataGridView_SizeChanged(object sender, EventArgs e)
        {
            ResetTextBox();
        }

        private void DataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Reset means the bound list was rebuilt as a whole.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                ResetTextBox();
            }
        }

        private void DataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            ResetTextBox();
        }

        /// <summary>
        /// The event handler does very simple things, but how those map to the code in this implementation might not
        /// be equaly obvious until examined.  The simple things you need to consider when doing somthing like this
        /// are:
        ///	 - Do anything with the headertextbox need to be updated?
        ///	 - Does the EditButton need to be moved/resized?
        ///	 
        /// If the TextBox is showing then you need to update it so it doesn't get lost/misplaced.
        /// If the EditButton is showing, then again it needs to be move/resized, if you choose to just be hide/show
        /// based and always keep it the same size, you still need to move it around.
        /// 
        /// If you're clever, or willing to rewrite some or all of the base code for the DataGridView control you 
        /// can figure out if all your position/size are actually unchanged, and only then do you need to do nothing.
        /// </summary>
        private void ResetTextBox()
        {
            // The bounds are cleared first so that the next paint or hit test recomputes them for
            // the new layout.
            InvalidateEditButtonBounds();
            if (m_TextBoxShowing)
            {
                //old one is lost
                HideHeaderTextBox(false);
                // No new one is shown, this gets to lazy creation/positioning so there is a consistent standard set of
                // events for displaying the TextBox....
            }
        }

        protected override void Paint(Graphics graphics
            , Rectangle clipBounds
            , Rectangle cellBounds
            , int rowIndex
            , DataGridViewElementStates cellState
            , object value
            , object formattedValue
            , string errorText
            , DataGridViewCellStyle cellStyle
            , DataGridViewAdvancedBorderStyle advancedBorderStyle
            , DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics
                , clipBounds
                , cellBounds
                , rowIndex
                , cellState
                , value
                , formattedValue
                , errorText
                , cellStyle
                , advancedBorderStyle
                , paintParts);
            var editButtonBounds = EditorButtonBounds;
            // The size is clamped to the cell width minus 3, so a header 3 px wide or narrower
            // leaves no room and no button is drawn.
            if (editButtonBounds.Width < 1 || editButtonBounds.Height < 1)
            {
                return;
            }

            PushButtonState style;
            if (Application.RenderWithVisualStyles)
            {
                style = PushButtonState.Normal;
                if (m_TextBoxShowing)
                {
                    style = PushButtonState.Pressed;
                }
                ButtonRenderer.DrawButton(graphics, editButtonBounds, "...", InheritedStyle.Font, false, style);
            }
            else
            {
                // Classic style draws a downward triangle, shifted 1 px when pressed. For a 20x20
                // button at (0,0) the points are (9,14), (5,9) and (14,9).
                var pressedOffset = 0;
                style = PushButtonState.Normal;
                if (m_TextBoxShowing)
                {
                    style = PushButtonState.Pressed;
                    pressedOffset = 1;
                }
                ButtonRenderer.DrawButton(graphics, editButtonBounds, style);
                graphics.FillPolygon(SystemBrushes.ControlText
                    , new[] {
						                new Point(editButtonBounds.Width/2 + editButtonBounds.Left-1+pressedOffset, editButtonBounds.Height*3/4+editButtonBounds.Top-1+pressedOffset),
						                new Point(editButtonBounds.Width/4 + editButtonBounds.Left+pressedOffset, editButtonBounds.Height/2+editButtonBounds.Top-1+pressedOffset),
						                new Point(editButtonBounds.Width*3/4 + editButtonBounds.Left-1+pressedOffset, editButtonBounds.Height/2+editButtonBounds.Top-1+pressedOffset)
						                });
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (m_LostFocusOnEditButtonClick)
            {
                m_LostFocusOnEditButtonClick = false;
                return;
            }
            var headerCellBounds = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
            if (OwningColumn.Resizable == DataGridViewTriState.True)
            {
                // The outer 6 px are the resize grip. The left edge is always skipped, and the
                // right edge is skipped only in left-to-right layout.
                if ((DataGridView.RightToLeft == RightToLeft.No && headerCellBounds.Width - e.X < 6)
                    || e.X < 6)
                {
                    //Ignore because they'll be resizing now.
                    return;
                }
            }
            // When this column is first and partly scrolled off, its hidden width is subtracted so
            // the click maps onto the same coordinates as EditorButtonBounds.
            var adjustment = 0;
            if ((DataGridView.RightToLeft == RightToLeft.No)
                && DataGridView.FirstDisplayedScrollingColumnIndex == ColumnIndex)
            {
                adjustment = DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
            }
            // e.X and e.Y are relative to the cell. Adding the cell origin gives grid client
            // coordinates.
            if (EditorButtonBounds.Contains(e.X + headerCellBounds.Left - adjustment, e.Y + headerCellBounds.Top))
            {
                //Must End the EditCell so that the non-edit value is shown.
                if (DataGridView.IsCurrentCellInEditMode)
                {
                    DataGridView.EndEdit();
                    var currentBindingSource = DataGridView.DataSource as BindingSource;
                    if (null != currentBindingSource)
                    {
                        // Also commits the pending row of a bound list, not just the cell.
                        currentBindingSource.EndEdit();
                    }
                }
                ShowHeaderTextBox();
            }
            base.OnMouseDown(e);
        }

        public void ShowHeaderTextBox()
        {
            // Takes the current cell off the new-row placeholder before the header textbox takes
            // focus.
            if (null != DataGridView.CurrentRow
                && DataGridView.CurrentRow.IsNewRow)
            {
                DataGridView.CurrentCell = null;
            }

            m_TextBox.Text = OwningColumn.HeaderText;
            m_OriginalText = OwningColumn.HeaderText;
            // Permission names are limited to 16 characters.
            m_TextBox.MaxLength = 16;
            HandleTextBoxEvents();
            SetHeaderTextBoxBounds();
            m_TextBox.Visible = true;
            m_TextBoxShowing = true;
            // Hosting the box in the grid makes its bounds grid client coordinates, matching
            // GetCellDisplayRectangle.
            DataGridView.Controls.Add(m_TextBox);
            m_TextBox.Focus();
            //Make sure the button stays correct
            DataGridView.InvalidateCell(this);
        }

        public void HideHeaderTextBox(bool update)
        {
            if (!m_TextBoxShowing)
            {
                return;
            }
            // Names are trimmed and upper-cased on both sides, e.g. " admin " becomes "ADMIN". The
            // rename is applied only when update is true, the text differs and RenameRight accepts
            // it. Otherwise the normalised original text is put back.
            var newHeader = m_TextBox.Text.ToUpper().Trim();
            m_OriginalText = m_OriginalText.ToUpper().Trim();
            var setTo = m_OriginalText;

            if (update
                && (String.CompareOrdinal(m_OriginalText, newHeader) != 0)
                && UserRightsVM.RenameRight(m_OriginalText, newHeader))
            {
                //We did a change
                setTo = newHeader;
            }
            //Clear the cached value for next time (get triggered by the EditButtonClick event (by code) after we've
            // done out own LostFocus - so it doesn't try it again).
            m_OriginalText = OwningColumn.HeaderText;
            // Cleared before hiding. Hiding the focused box raises LostFocus while the handlers
            // are still attached, and this flag stops that handler from calling back in here.
            m_TextBoxShowing = false;
            m_TextBox.Visible = false;
            UnhandleTextBoxEvents();
            DataGridView.Controls.Remove(m_TextBox);
            //Cache the value (They way we do, we could call back to the datasource, but DataGridView doesn't
            // support the way we filled this inso neither will we for now...)
            //Set the Column.HeaderText (odd hack).
            OwningColumn.HeaderText = setTo;
            //Make sure the button, and cell stay correct
            DataGridView.InvalidateCell(this);
        }

        private void HandleTextBoxEvents()
        {
            m_TextBox.LostFocus += EditTextBox_LostFocus;
            m_TextBox.KeyDown += EditTextBox_KeyDown;
        }

        private void UnhandleTextBoxEvents()
        {
            m_TextBox.LostFocus -= EditTextBox_LostFocus;
            m_TextBox.KeyDown -= EditTextBox_KeyDown;
        }

        /// <summary>
        /// Any focus loss commits the edit. The mouse check records whether the edit button caused
        /// it.
        /// </summary>
        private void EditTextBox_LostFocus(object sender, EventArgs e)
        {
            var editButtonBounds = EditorButtonBounds;
            if (editButtonBounds.Contains(DataGridView.PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y))))
            {
                m_LostFocusOnEditButtonClick = true;
            }
            if (m_TextBoxShowing)
            {
                HideHeaderTextBox(true);
            }
        }

        private void EditTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits and Escape cancels. Other keys are left to the textbox.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    HideHeaderTextBox(true);
                    break;
                case Keys.Escape:
                    HideHeaderTextBox(false);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Computed lazily. Rectangle.Empty means the bounds have not been calculated yet.
        /// </summary>
        protected Rectangle EditorButtonBounds
        {
            get
            {
                if (m_EditButtonBoundsValue == Rectangle.Empty)
                {
                    SetEditButtonBounds();
                }
                return m_EditButtonBoundsValue;
            }
        }

        private void InvalidateEditButtonBounds()
        {
            // Only clears the value. The next read of EditorButtonBounds recomputes it.
            if (!m_EditButtonBoundsValue.IsEmpty)
            {
                m_EditButtonBoundsValue = Rectangle.Empty;
                //Don't resize or reposition right now, just clear the value for next time.
            }
        }

        /// <summary>
        /// Square button at the bottom-right of the header, or bottom-left in right-to-left layout.
        /// Its side is Font.Height + 5, clamped to the space below topOfButton and to the cell
        /// width minus 3. Example: font height 13 gives 18. With 1 px borders, no padding and
        /// visual styles, topOfButton is 5, so a 23 px header still fits 18. The top is then bottom
        /// - 18 - 4.
        /// </summary>
        private void SetEditButtonBounds()
        {
            //Don't call EditorButtonBounds, we're calulating it here.
            var headerCellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            //Do a little math to see how big we can make the button.  Can't make it bigger than the column header cell.
            var newSizeValue = InheritedStyle.Font.Height+5;
            var adjustmentForBorder = BorderWidths(DataGridView.AdjustColumnHeaderBorderStyle(DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));
            var topOfButton = 1 + adjustmentForBorder.Top + adjustmentForBorder.Height + InheritedStyle.Padding.Vertical;
            var vStandardOffset = Application.RenderWithVisualStyles && DataGridView.EnableHeadersVisualStyles;
            if (vStandardOffset)
            {
                topOfButton += 2;
            }
            if (newSizeValue > DataGridView.ColumnHeadersHeight - topOfButton)
            {
                newSizeValue = DataGridView.ColumnHeadersHeight - topOfButton;
            }
            if (newSizeValue > headerCellBounds.Width - 3)
            {
                newSizeValue = headerCellBounds.Width - 3;
            }
            var yOffset = vStandardOffset ? 4 : 1;
            var topValue = headerCellBounds.Bottom - newSizeValue - yOffset;
            var xOffset = vStandardOffset ? 3 : 1;
            int leftValue;
            if (DataGridView.RightToLeft == RightToLeft.No)
            {
                leftValue = headerCellBounds.Right - newSizeValue - xOffset;
            }
            else
            {
                leftValue = headerCellBounds.Left + xOffset;
            }
            m_EditButtonBoundsValue = new Rectangle(leftValue, topValue, newSizeValue, newSizeValue);
            // Widens the text padding by the button plus its offset so the header text does not
            // run under the button.
            AdjustPadding(newSizeValue + xOffset);
        }

        /// <summary>
        /// Center text with data right is padded so text region ends before editor,
        /// right adjust text with data left is padded so text begins after editor.
        /// </summary>
        /// <param name="newEditButtonPaddingOffset">int thats the width of button + its offset from the edges</param>
        private void AdjustPadding(int newEditButtonPaddingOffset)
        {
            // Only the change is added, so repeated layout passes do not pile up padding. Going
            // from 21 to 19 reduces the right padding by 2.
            var diffToCurrentSetting = newEditButtonPaddingOffset - m_CurrentEditButtonPaddingOffset;
            if (diffToCurrentSetting != 0)
            {
                m_CurrentEditButtonPaddingOffset = newEditButtonPaddingOffset;
                var paddingAdjustment = new Padding(0, 0, diffToCurrentSetting, 0);
                Style.Padding = Padding.Add(InheritedStyle.Padding, paddingAdjustment);
            }
        }

        private void SetHeaderTextBoxBounds()
        {
            var columnHeaderBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false);
            var textBoxLeft = columnHeaderBounds.Left;
            var textBoxTop = EditorButtonBounds.Top;
            var textBoxWidth = columnHeaderBounds.Width - EditorButtonBounds.Width - 3;
            // Fixed height regardless of header height. The width runs from the cell's left edge
            // to just before the button.
            var pixelFixHeight = 24;
            m_TextBox.Bounds = new Rectangle(textBoxLeft, textBoxTop, textBoxWidth, pixelFixHeight);
        }
    }

    /// <summary>
    /// Textbox for header editing. Keys go straight to its own KeyDown, so Return and Escape reach
    /// the editor instead of the form's accept or cancel buttons or the grid's navigation.
    /// </summary>
    public class HeaderTextbox : TextBox
    {
        public HeaderTextbox()
        {
            // Hidden until ShowHeaderTextBox, and kept out of the tab order.
            Visible = false;
            BorderStyle = BorderStyle.FixedSingle;
            TabStop = false;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            return ProcessKeyEventArgs(ref m);
        }
    }
}
