/*
 * Provides a DataGridView column whose cells show one line of text and edit it through a dialog
 * opened from a button drawn in the selected cell. TextColumn supplies TextCell as its template
 * and holds two settings the cell reads at click time. IsVariableText picks between
 * VariableTextDialog and TextDialog, and GlobalDataService supplies the tag list for the variable
 * dialog. The cell paints its text itself, trimming it to fit, and places its button with the same
 * sizing as the color cell, but centred vertically. Dialog results longer than 255 characters are
 * cut after a warning.
 */
namespace JALROTIX.CommonLibrary.Designtime.DataGridView
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using JALROTIX.PVcGlobalDataService.Interfaces;
    using JALROTIX.PVcCommonLibrary.Designtime;

       
    /// <summary>
    /// IsVariableText defaults to true, so cells open VariableTextDialog unless a caller turns it
    /// off.
    /// </summary>
    public class TextColumn : DataGridViewColumn
    {
        public TextColumn()
            : base(new TextCell())
        {
            IsVariableText = true;
        }

        public bool IsVariableText { get; set; }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Null passes through; any other value throws InvalidCastException unless TextCell is
            // assignable to that value's type.
            set
            {
                // Ensure that the cell used for the template is a TextCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(TextCell)))
                {
                    throw new InvalidCastException("Must be a ColorPicker");

                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// Read by a TextCell each time its button is clicked; when null, the variable-text dialog
        /// gets an empty tag list.
        /// </summary>
        public IPVcGlobalDataService GlobalDataService { get; set; }
    }

    public class TextCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Limit reported by MaxInputLength and applied to dialog results in OnMouseDown.
        /// </summary>
        private const int MAX_TEXT_LEN = 255;
        /// <summary>
        /// Copied from the owning TextColumn on each button click that finds one; it keeps its last
        /// value when a later click has no TextColumn owner.
        /// </summary>
        private IPVcGlobalDataService m_GlobalDataServiceCell = null;
        private int currentEditButtonPaddingOffset;
        private Rectangle editButtonBoundsValue = Rectangle.Empty;

        public TextCell()
        {
            // Starts as an empty string; Paint and OnMouseDown treat Value as a string.
            this.Value = string.Empty;
        }

        /// <summary>
        /// The getter always reports 255, whatever value the setter passes to the base cell.
        /// </summary>
        public override int MaxInputLength
        {
           get
           {
               return MAX_TEXT_LEN;
           }
           set
           {
               base.MaxInputLength = value;
           }
        }

        /// <summary>
        /// Sizes and places the button like the color cell's version, but uses the grid's font and
        /// the cell's own Style padding. It then recentres the button vertically; for example, cell
        /// height 24 and side 18 give Y = top + 3. This version also calls AdjustPadding, so every
        /// selected paint can change the padding.
        /// </summary>
        private Rectangle GetEditButtonBounds(Rectangle cellBounds)
        {
            Rectangle editButtonBounds;
            // Determine editButton size
            int editButtonSize = this.DataGridView.Font.Height + 5;
            Rectangle borderWidths = this.BorderWidths(
                this.DataGridView.AdjustColumnHeaderBorderStyle(this.DataGridView.AdvancedColumnHeadersBorderStyle,
                new DataGridViewAdvancedBorderStyle(), false, false));

            int visualRowHeight = 1 + 
                borderWidths.Top + borderWidths.Height + 
                this.Style.Padding.Vertical;
            bool visualStylesEnabled = 
                Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
            if (visualStylesEnabled)
            {
                visualRowHeight += 2;
            }

            if (editButtonSize > this.DataGridView.ColumnHeadersHeight - visualRowHeight)
            {
                editButtonSize = this.DataGridView.ColumnHeadersHeight - visualRowHeight;
            }
            if (editButtonSize > cellBounds.Width - 2)
            {
                editButtonSize = cellBounds.Width - 2;
            }

            int bottomMargin = visualStylesEnabled ? 4 : 1;
            int editButtonY = cellBounds.Bottom - editButtonSize - bottomMargin;
            int staticX = visualStylesEnabled ? 3 : 1;
            int editButtonX = 0;
            if (this.DataGridView.RightToLeft == RightToLeft.No)
            {
                editButtonX = cellBounds.Right - editButtonSize - staticX;
            }
            else
            {
                editButtonX = cellBounds.Left + staticX;
            }
            editButtonBounds = new Rectangle(editButtonX, editButtonY, editButtonSize + 3, editButtonSize);

            // Replaces the bottom-aligned Y computed above with a vertically centred one.
            editButtonBounds.Y = cellBounds.Y + ((cellBounds.Height - editButtonBounds.Height) / 2);

            this.AdjustPadding(editButtonSize + staticX);

            return editButtonBounds;
        }

        /// <summary>
        /// Recomputed on each read for hit-testing in OnMouseDown; each read also adjusts padding.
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
        /// Display-rectangle counterpart of GetEditButtonBounds used for hit-testing, with the same
        /// centring and padding adjustment.
        /// </summary>
        private void SetEditButtonBounds()
        {
            Rectangle r = this.DataGridView.GetCellDisplayRectangle(
                this.ColumnIndex, this.RowIndex, false);
            int size = this.DataGridView.Font.Height + 5;
            Rectangle rectangle = this.BorderWidths(
                this.DataGridView.AdjustColumnHeaderBorderStyle(
                this.DataGridView.AdvancedColumnHeadersBorderStyle,
                new DataGridViewAdvancedBorderStyle(), 
                false, false));

            int visualRowHeight = 1 + 
                rectangle.Top + rectangle.Height + 
                this.Style.Padding.Vertical;
            bool visualStylesEnabled = 
                Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
            if (visualStylesEnabled)
            {
                visualRowHeight += 2;
            }

            if (size > this.DataGridView.ColumnHeadersHeight - visualRowHeight)
            {
                size = this.DataGridView.ColumnHeadersHeight - visualRowHeight;
            }
            if (size > r.Width - 2)
            {
                size = r.Width - 2;
            }

            int dropDownButtonY = visualStylesEnabled ? 4 : 1;
            int y = r.Bottom - size - dropDownButtonY;
            int staticX = visualStylesEnabled ? 3 : 1;
            int dropDownButtonX = 0;
            if (this.DataGridView.RightToLeft == RightToLeft.No)
            {
                dropDownButtonX = r.Right - size - staticX;
            }
            else
            {
                dropDownButtonX = r.Left + staticX;
            }

            this.editButtonBoundsValue = new Rectangle(dropDownButtonX, y, size + 3, size);

            this.editButtonBoundsValue.Y = r.Y + ((r.Height - this.editButtonBoundsValue.Height) / 2);

            this.AdjustPadding(size + staticX);
        }
        /// <summary>
        /// Adds only the change since the last applied offset to the cell's own Style padding.
        /// Example: offsets 21, 21, then 19 add 21, nothing, then -2.
        /// </summary>
        private void AdjustPadding(int newDropDownButtonPaddingOffset)
        {
            int padDiff = newDropDownButtonPaddingOffset - currentEditButtonPaddingOffset;
            if (padDiff != 0)
            {
                currentEditButtonPaddingOffset = newDropDownButtonPaddingOffset;

                Padding newPadding = new Padding(0, 0, padDiff, 0);
                this.Style.Padding = Padding.Add(this.Style.Padding, newPadding);
            }
        }

        /// <summary>
        /// The base cell paints background and border with formattedValue cleared. The text is then
        /// drawn here in black with newlines removed, 2 pixels in from the left and centred
        /// vertically by its measured height. value is cast straight to string, so it must be a
        /// string or null.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, 
            int rowIndex, DataGridViewElementStates elementState, 
            object value, object formattedValue, string errorText, 
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, 
            DataGridViewPaintParts paintParts)
        {
            formattedValue = null;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, 
                value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            //Just write text            

            //Check if the text is selected
            // Need to paint edit button when cell is selected 
            System.Windows.Forms.VisualStyles.PushButtonState state = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            string text = (string)value;
            if (string.IsNullOrEmpty(text))
                text = "";

            SizeF t = new SizeF();
            text = text.Replace("\n", "");
            t  = graphics.MeasureString(text, cellStyle.Font);
            //Need to Find middle location
            float offsetY = (cellBounds.Height - t.Height) / 2;
            RectangleF renderRect = new RectangleF(cellBounds.X + 2, cellBounds.Y + offsetY, t.Width, t.Height);            
            // Unselected text wider than the cell is cut in proportion to the overflow. Example:
            // cell 50 px, text 200 px and 40 characters gives 100*50/200 = 25 percent, so 10
            // characters remain. Integer division rounds down at each step.
            if ((elementState & DataGridViewElementStates.Selected) == 0)
            {
                double width = cellBounds.Width;
                
                if (width < t.Width)
                {
                    
                       int w = Convert.ToInt32(t.Width);
                       int percentDifference = 100 * (int)width / w;
                       int trimCharacters = (text.Length * percentDifference) / 100;
                       text = text.Substring(0, trimCharacters);
                       
                }
                graphics.DrawString(text, cellStyle.Font, System.Drawing.Brushes.Black, renderRect);
            }
            else
            {
                // For a selected cell the room is the cell width minus the button width, and the
                // same proportional cut applies. Getting the button bounds here also adjusts
                // padding.
                Rectangle buttonRect = GetEditButtonBounds(cellBounds);
                int cellWidthMinusScrollbackWidth = cellBounds.Width - buttonRect.Width;
                if ( cellWidthMinusScrollbackWidth < t.Width)
                {

                    int w = Convert.ToInt32(t.Width);
                    int percentDifference = 100 * cellWidthMinusScrollbackWidth / w;
                    int trimCharacters = (text.Length * percentDifference) / 100;
                    text = text.Substring(0, trimCharacters);

                }
                graphics.DrawString(text, cellStyle.Font, System.Drawing.Brushes.Black, renderRect);
                // A side clamped to zero or below skips the button; the text has already been
                // drawn.
                if (buttonRect.Width < 1 || buttonRect.Height < 1)
                {
                    return;
                }

                ButtonRenderer.DrawButton(graphics, buttonRect, "...", this.DataGridView.Font, false, state);
            }
        }

        // Handles the mouse down event to determine whether to display the text
        // editor or not.
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            // Header clicks, which have negative indices, are ignored.
            if (rowIndex < 0 || columnIndex < 0)
            {
                return;
            }

            // Only clicks on an already selected cell are handled; base.OnMouseDown runs only in
            // that case.
            if (this.DataGridView.Rows[rowIndex].Cells[columnIndex].Selected)
            {

                Rectangle cellDisplayRect = this.DataGridView.
                    GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);

                // When the owning column is resizable, clicks within 6 pixels of the left edge are
                // ignored, and in left-to-right layout also those near the right edge.
                bool resizable = (this.OwningColumn.Resizable == DataGridViewTriState.True);
                if (resizable)
                {
                    if (this.DataGridView.RightToLeft == RightToLeft.No)
                    {
                        if ((cellDisplayRect.Width - e.X) < 6 || e.X < 6)
                        {
                            return;
                        }
                    }
                    if (e.X < 6)
                    {
                        return;
                    }
                }

                // Converts the cell-relative click into grid coordinates to match
                // EditorButtonBounds. The hidden width is subtracted when this cell is the first
                // displayed scrolling column and row.
                int curScroll = 0;
                if (this.DataGridView.RightToLeft == RightToLeft.No &&
                    this.DataGridView.FirstDisplayedScrollingColumnIndex == this.ColumnIndex &&
                    this.DataGridView.FirstDisplayedScrollingRowIndex == this.RowIndex)
                {
                    curScroll = this.DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
                }
                if (this.EditorButtonBounds.Contains(e.X + cellDisplayRect.Left - curScroll, e.Y + cellDisplayRect.Top))
                {
                    // A null value becomes an empty string first; non-string values skip the
                    // dialogs.
                    if (this.Value == null)
                        this.Value = string.Empty;
                    if (this.Value.GetType() == typeof(string))
                    {
                        string val = (string)this.Value;
                        // Any exception raised in this block, including from the dialogs or the
                        // tag service, is caught and discarded.
                        try
                        {
                            // Without a TextColumn owner the variable dialog is used, and the
                            // service from any earlier click is kept.
                            bool variableText = true;
                            TextColumn col = this.OwningColumn as TextColumn;
                            if (col != null)
                            {
                                 variableText = col.IsVariableText;
                                 m_GlobalDataServiceCell = col.GlobalDataService;
                            }
                            if (variableText)
                            {
                                // The list stays empty when no service is set; otherwise
                                // GetTagList replaces it through its out parameter.
                                List<string> lstTagTree = new List<string>();
                                if (m_GlobalDataServiceCell != null)
                                     m_GlobalDataServiceCell.GetTagList(out lstTagTree);
                                VariableTextDialog edtTextVariableSelector = new VariableTextDialog(val, lstTagTree);
                                // Passes the owning column's ReadOnly flag on to the dialog.
                                edtTextVariableSelector.ReadOnly = this.OwningColumn.ReadOnly;
                                if (edtTextVariableSelector.ShowDialog() == DialogResult.OK)
                                {
                                    string result = edtTextVariableSelector.Result;

                                    // Results over 255 characters show a warning formatted with
                                    // the limit and are cut to the first 255 before being stored;
                                    // Value changes only on OK.
                                    if (result.Length > MAX_TEXT_LEN)
                                    {
                                        string message = string.Format(PVcCommonLibraryStrRes.MaximumStringLengthMessage, MAX_TEXT_LEN);
                                        MessageBox.Show(message, PVcCommonLibraryStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        result = result.Substring(0, MAX_TEXT_LEN);
                                    }
                                    this.Value = result;
                                }
                                edtTextVariableSelector.Dispose();
                            }
                            else
                            {

                                TextDialog edtText = new TextDialog(val);
                                edtText.ReadOnly = this.OwningColumn.ReadOnly;
                                if (edtText.ShowDialog() == DialogResult.OK)
                                {
                                    string result = edtText.Result;
                                    if (result.Length > MAX_TEXT_LEN)
                                    {
                                        string message = string.Format(PVcCommonLibraryStrRes.MaximumStringLengthMessage, MAX_TEXT_LEN);
                                        MessageBox.Show(message, PVcCommonLibraryStrRes.ValidationWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        result = result.Substring(0, MAX_TEXT_LEN);
                                    }

                                    this.Value = result;
                                }
                                edtText.Dispose();
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }

                }

                base.OnMouseDown(e);
            }
        }
    }
}
