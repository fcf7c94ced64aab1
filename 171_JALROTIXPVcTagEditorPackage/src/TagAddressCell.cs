using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.Security.Permissions;
using System.Drawing.Design;



namespace JALROTIX.PVcTagEditorPackage
{
    /// <summary>
    /// Text cell that draws its own value and, only while selected, a "..." button; clicking that
    /// button reports the bound row's tag id and name to the tag editor service.
    /// </summary>
    public class TagAddressCell : DataGridViewTextBoxCell
    {
        #region Private Members
        /// <summary>
        /// Right padding already added for the button, so AdjustPadding applies only the difference
        /// and never stacks the same offset twice.
        /// </summary>
        int currentEditButtonPaddingOffset;
        /// <summary>
        /// Holds the button rectangle. GetEditButtonBounds and SetEditButtonBounds both overwrite
        /// it, so it reflects whichever ran last.
        /// </summary>
        Rectangle m_CellBoundsValue = Rectangle.Empty;
        #endregion
        #region Public Constructors
        /// <summary>
        /// Public Contructor
        /// </summary>
        public TagAddressCell()
            : base()
        {
            // set the default value of cell so that it never becomes null
            Value = String.Empty;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Used to get Edit Button Bounds
        /// </summary>
        /// <param name="cellBounds">Cell Bounds(Rectangle)</param>
        /// <returns>Edit Button Bounds(Rectangle)</returns>
        private Rectangle GetEditButtonBounds(Rectangle cellBounds)
        {
            // Starts at the font height plus 5, then is clamped by the column header height and by
            // the cell width.
            int editButtonDimension = this.InheritedStyle.Font.Height + 5;

            // Retrieve the value set by DataGridViewAdvancedBorderStyleInput
            Rectangle borderWidths = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(
                this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

            // Set up a default offset for the top and height of button
            int editButtonVerticalOffset = borderWidths.Top + borderWidths.Height + this.InheritedStyle.Padding.Vertical + 1;

            // Determine whether the application is visually styled
            bool renderedByThemes = System.Windows.Forms.Application.RenderWithVisualStyles && DataGridView.EnableHeadersVisualStyles;

            // Offset the height of the button by two additional pixels if buttons are themed
            if (renderedByThemes)
                editButtonVerticalOffset += 2;

            // Button should not be taller than the cell's height
            if (editButtonDimension > DataGridView.ColumnHeadersHeight - editButtonVerticalOffset)
                editButtonDimension = DataGridView.ColumnHeadersHeight - editButtonVerticalOffset;

            // Button should not be wider than the cell's width
            if (editButtonDimension > cellBounds.Width - 2)
                editButtonDimension = cellBounds.Width - 2;

            // Offset from the bottom of the cell to the button
            int editButtonHorizontalOffset = renderedByThemes ? 4 : 1;

            // Offset from the top of the cell to the top of the button
            int editButtonTop = cellBounds.Bottom - editButtonDimension - editButtonHorizontalOffset;

            // Offset from the side of the cell to the button
            int editButtonLeftRight = renderedByThemes ? 7 : 1;

            // Adjust by RightToLeft property
            int editButtonLeft;
            // In right-to-left layout the button sits at the cell's left edge.
            if (DataGridView.RightToLeft == RightToLeft.No)
                editButtonLeft = (cellBounds.Right - editButtonDimension) - editButtonLeftRight;
            else
                editButtonLeft = cellBounds.Left + editButtonLeftRight;

            // The button is 3 pixels wider than it is tall.
            m_CellBoundsValue = new Rectangle(editButtonLeft, editButtonTop, editButtonDimension + 3, editButtonDimension);

            // Put the button in the middle of the cell
            m_CellBoundsValue.Y = cellBounds.Y + (cellBounds.Height - m_CellBoundsValue.Height) / 2;

            // Adjust text padding
            AdjustPadding(editButtonDimension + editButtonLeftRight);
            return m_CellBoundsValue;
                                
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Call SetEditButtonBounds function for editor button bounds.
        /// </summary>
        protected Rectangle EditorButtonBounds
        {
            get
            {

                // Recomputes the bounds from the cell's current display rectangle on every read.
                // Reading it can also change the cell padding.
                SetEditButtonBounds();
                return m_CellBoundsValue;

            }
        }
        /// <summary>
        /// To set edit button bounds
        /// </summary>
        private void SetEditButtonBounds()
        {
            // With cutOverflow set to false, the full cell rectangle is returned, including any
            // part scrolled out of view.
            Rectangle cellBounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, RowIndex, false);
            int editButtonDimension = this.InheritedStyle.Font.Height + 5;

            // Retrieve the value set by DataGridViewAdvancedBorderStyleInput
            Rectangle borderWidths = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(
                this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(), false, false));

            // Set up a default offset for the top and height of button
            int editButtonVerticalOffset = borderWidths.Top + borderWidths.Height + this.InheritedStyle.Padding.Vertical + 1;

            // Determine whether the application is visually styled
            bool renderedByThemes = System.Windows.Forms.Application.RenderWithVisualStyles && DataGridView.EnableHeadersVisualStyles;

            // Offset the height of the button by two additional pixels if buttons are themed
            if (renderedByThemes)
                editButtonVerticalOffset += 2;

            // Button should not be taller than the cell's height
            if (editButtonDimension > DataGridView.ColumnHeadersHeight - editButtonVerticalOffset)
                editButtonDimension = DataGridView.ColumnHeadersHeight - editButtonVerticalOffset;

            // Button should not be wider than the cell's width
            if (editButtonDimension > cellBounds.Width - 2)
                editButtonDimension = cellBounds.Width - 2;

            // Offset from the bottom of the cell to the button
            int editButtonHorizontalOffset = renderedByThemes ? 4 : 1;

            // Offset from the top of the cell to the top of the button
            int editButtonTop = cellBounds.Bottom - editButtonDimension - editButtonHorizontalOffset;

            // Offset from the side of the cell to the button
            int editButtonLeftRight = renderedByThemes ? 3 : 1;

            // Adjust by RightToLeft property
            int editButtonLeft;

            if (DataGridView.RightToLeft == RightToLeft.No)
                editButtonLeft = (cellBounds.Right - editButtonDimension) - editButtonLeftRight;
            else
                editButtonLeft = cellBounds.Left + editButtonLeftRight;

            m_CellBoundsValue = new Rectangle(editButtonLeft, editButtonTop, editButtonDimension + 3, editButtonDimension);
            // Put the button in the middle of the cell
            m_CellBoundsValue.Y = cellBounds.Y + (cellBounds.Height - m_CellBoundsValue.Height) / 2;
            // Adjust text padding
            AdjustPadding(editButtonDimension + editButtonLeftRight);
        }

        /// <summary>
        /// Used to adjust padding
        /// </summary>
        /// <param name="newEditorButtonPaddingOffset"></param>
        private void AdjustPadding(int newEditorButtonPaddingOffset)
        {            
            // Only the change from the last applied offset is added to the inherited right
            // padding. Example: the first call with 24 adds 24; a later call with 24 changes
            // nothing.
            int adjustment = newEditorButtonPaddingOffset - currentEditButtonPaddingOffset;
            if (adjustment != 0)
            {   
                currentEditButtonPaddingOffset = newEditorButtonPaddingOffset;
                Padding newPadding = new Padding(0, 0, adjustment, 0);
                this.Style.Padding = Padding.Add(this.InheritedStyle.Padding, newPadding);
            }            
     
            
        }

        /// <summary>
        /// Used to Paint cell.
        /// </summary>
        /// <param name="graphics">Graphics</param>
        /// <param name="clipBounds">ClipBounds</param>
        /// <param name="cellBounds">CellBounds</param>
        /// <param name="rowIndex">rowIndex</param>
        /// <param name="elementState">elementState</param>
        /// <param name="value">value</param>
        /// <param name="formattedValue">formattedValue</param>
        /// <param name="errorText">errorText</param>
        /// <param name="cellStyle">cellStyle</param>
        /// <param name="advancedBorderStyle">advancedBorderStyle</param>
        /// <param name="paintParts">paintParts</param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, Object value,Object formattedValue, String errorText, 
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Passing null as the formatted value lets the base draw the background and border
            // without its own text; the text is drawn below, trimmed to fit.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, null, errorText, cellStyle, advancedBorderStyle, paintParts);

            PushButtonState state = PushButtonState.Normal;

            // This cast throws if the value is not a string. The constructor sets an empty string
            // so a new cell never starts as null.
            string text = (string)value;
            if (string.IsNullOrEmpty(text))
            {
                text = "";
            }
            // Newlines are removed so the address draws on one line and is measured that way.
            text = text.Replace("\n", "");
            RectangleF rect;
            SizeF textSize = graphics.MeasureString(text, cellStyle.Font);
            float textHeight = (cellBounds.Height - textSize.Height) / 2;
            // The rectangle keeps the full measured width; the shortened text is what keeps it
            // within the cell.
            rect = new RectangleF(cellBounds.X + 2, cellBounds.Y + textHeight, textSize.Width, textSize.Height);

            if ((elementState & DataGridViewElementStates.Selected) == 0)
            {
                int columnWidth = cellBounds.Width;
                if (columnWidth < textSize.Width)
                {
                    int textWidth = Convert.ToInt32(textSize.Width);

                    // Keeps the share of characters that matches the share of width available.
                    // Example: column 50, text 200 px wide with 40 characters gives percent 25 and
                    // keeps 10 characters. Integer division rounds down at each step.
                    int w1 = 100 * columnWidth;
                    int percent = w1 / textWidth;

                    int resultLenngth = text.Length * percent;
                    resultLenngth = resultLenngth / 100;
                    // percent stays below 100 here because columnWidth is less than textWidth, so
                    // the substring stays inside the string.
                    text = text.Substring(0, resultLenngth);
                }
                graphics.DrawString(text, cellStyle.Font, Brushes.Black, rect);
            }
            else
            {
                //Edit button Reducing
                Rectangle edit = GetEditButtonBounds(cellBounds);

                // While selected, the button's width is taken from the space the text may use.
                int columnWidth = cellBounds.Width - edit.Width;
                if (columnWidth < textSize.Width)
                {
                    int textWidth = Convert.ToInt32(textSize.Width);

                    int w1 = 100 * columnWidth;
                    int percent = w1 / textWidth;

                    int resultLenngth = text.Length * percent;
                    resultLenngth = resultLenngth / 100;
                    text = text.Substring(0, resultLenngth);
                }

                graphics.DrawString(text, cellStyle.Font, Brushes.White, rect);
                
                // The button can shrink to zero or less when the header height or cell width is
                // small; in that case it is not drawn.
                if (edit.Width < 1 || edit.Height < 1)
                    return;
                // Draw the cell button
                ButtonRenderer.DrawButton(graphics, edit, "...", this.InheritedStyle.Font, false, state);
            }
        }
        /// <summary>
        /// MouseDown Event
        /// </summary>
        /// <param name="e">DataGridViewCellMouseEventArgs</param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {           
            int rowIdx = e.RowIndex;
            int colIdx = e.ColumnIndex;
            // 행이나 열 인덱스 역시 이벤트 아규멘트 정보를 바탕으로 구한다.
            if (rowIdx < 0 || colIdx < 0)
            {
                return;
            }
            // 클릭한 셀이 선택된 셀일 경우에만!!!
            if (DataGridView.Rows[rowIdx].Cells[colIdx].Selected)
            {
                Rectangle cellRectangle = DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                // Check to see if the column is resizable and is hit in the MouseDown event.
                if (OwningColumn.Resizable == DataGridViewTriState.True)
                {
                    // && binds tighter than ||, so a click within 6 pixels of the left edge always
                    // returns, in either layout. Clicks near the resize edge are left for column
                    // resizing.
                    if (DataGridView.RightToLeft == RightToLeft.No && cellRectangle.Width - e.X < 6
                        || e.X < 6) return;
                }

                // If the click is on the edit button, mark this cell as the one to edit
                int scrolledColumnsRightToLeftWidth = 0;
                if (DataGridView.RightToLeft == RightToLeft.No &&
                    DataGridView.FirstDisplayedScrollingColumnIndex == ColumnIndex &&
                    DataGridView.FirstDisplayedScrollingRowIndex == RowIndex)
                {
                    // When the first visible column is partly scrolled off, its hidden width is
                    // subtracted so the click lines up with the drawn button.
                    scrolledColumnsRightToLeftWidth = DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
                }
                // e.X and e.Y are relative to the cell; adding the cell's left and top puts them
                // in grid coordinates, the same space as EditorButtonBounds.
                if (EditorButtonBounds.Contains(e.X + cellRectangle.Left - scrolledColumnsRightToLeftWidth, e.Y + cellRectangle.Top))
                {
                    try
                    {
                        // If the bound item is not a VMExtTag, this cast throws and the catch
                        // below swallows it; base.OnMouseDown still runs.
                        VM.VMExtTag tObj = (VM.VMExtTag)DataGridView.Rows[e.RowIndex].DataBoundItem;
                        if (tObj != null)
                        {
                            ITagEditorService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(STagEditorService)) as ITagEditorService;
                            if (service == null)
                            {
                                // Without the service this returns early, so base.OnMouseDown is
                                // skipped for this click.
                                return;
                            }
                            service.FireTagAddressDoubleClickedEvent(tObj.GetTagId(), tObj.Name);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Reached only for clicks on a cell that is already selected; other clicks never
                // get the base handling.
                base.OnMouseDown(e);
            }
        }
        #endregion
    }
}
