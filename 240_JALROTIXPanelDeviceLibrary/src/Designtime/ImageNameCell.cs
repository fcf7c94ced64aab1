/*
 * Draws a grid text cell that shows its string value on one line, cut to fit, and adds a "..."
 * button while the cell is selected. Clicking that button on a selected cell opens an image picker
 * through the global data service taken from the owning ImageNameColumn, and the picked name
 * becomes the cell value. GetEditButtonBounds (paint coordinates) and SetEditButtonBounds (grid
 * coordinates) work out the same button geometry, and both also widen the cell's right padding
 * through AdjustPadding.
 */
using System;
using JALROTIX.PVcGlobalDataService.Interfaces;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    /// <summary>
    /// Custom DataGridView-Cell to use an Image-Name-Editor-Dialog in a cell of a DataGridView.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class ImageNameCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Refreshed from the owning ImageNameColumn on each button click; if that column is not an
        /// ImageNameColumn, the value from an earlier click is kept.
        /// </summary>
        private IPVcGlobalDataService m_GlobalDataServiceCell = null;

        /// <summary>
        /// Right-padding offset already added to Style.Padding, so AdjustPadding can add only the
        /// change.
        /// </summary>
        int currentEditButtonPaddingOffset = 0;
        /// <summary>
        /// Button rectangle in grid coordinates, refreshed each time EditorButtonBounds is read.
        /// </summary>
        private Rectangle editButtonBoundsValue = Rectangle.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ImageNameCell()
        {
            // Starts with an empty string, so Paint's string cast and OnMouseDown's string-type
            // check hold for a new cell.
            this.Value = String.Empty;
        }

        //-----------------------------------------------------------

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcomboboxcell.editorbuttonbounds(v=vs.100).aspx
        /// </summary>
        private Rectangle GetEditButtonBounds(Rectangle cellBounds)
        {
            Rectangle EditButtonBounds;
            // Start size is the font height plus 5, so a 13-pixel font gives an 18-pixel button.
            int dropDownButtonSize = this.InheritedStyle.Font.Height + 5;

            Rectangle headerBorderWidths = this.BorderWidths (this.DataGridView.AdjustColumnHeaderBorderStyle(
                                                                            this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(),
                                                                            false, false));

            // Vertical room the header borders and cell padding take up; the button may not be
            // taller than the header height minus this.
            int dropDownVerticalBorderWidth = 1 + headerBorderWidths.Top + headerBorderWidths.Height + this.InheritedStyle.Padding.Vertical;

            bool handleVisualStyles = (Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles);
            if (handleVisualStyles)
            {
                dropDownVerticalBorderWidth = dropDownVerticalBorderWidth + 2;
            }

            // Example: with a header height of 23 and a border width of 8, an 18-pixel button is
            // cut to 15.
            if (dropDownButtonSize > this.DataGridView.ColumnHeadersHeight - dropDownVerticalBorderWidth)
            {
                dropDownButtonSize = this.DataGridView.ColumnHeadersHeight - dropDownVerticalBorderWidth;
            }
            // Leaves at least one pixel on each side of the button inside the cell.
            if (dropDownButtonSize > cellBounds.Width - 2)
            {
                dropDownButtonSize = cellBounds.Width - 2;
            }

            int bottomSpace = (handleVisualStyles ? 4 : 1);

            int yTop = cellBounds.Bottom - dropDownButtonSize - bottomSpace;

            int rightSpace = (handleVisualStyles ? 3 : 1);

            int xLeft = 0;
            // In left-to-right layout the button sits at the right edge; otherwise it sits at the
            // left edge.
            if (this.DataGridView.RightToLeft == RightToLeft.No)
            {
                xLeft = cellBounds.Right - dropDownButtonSize - rightSpace;
            }
            else
            {
                xLeft = cellBounds.Left + rightSpace;
            }

            // The button is 3 pixels wider than it is tall, so an 18-pixel size gives 21 by 18.
            EditButtonBounds = new Rectangle(xLeft, yTop, dropDownButtonSize + 3, dropDownButtonSize);
            // Centres the button vertically in the cell, replacing yTop.
            EditButtonBounds.Y = cellBounds.Y + (cellBounds.Height - EditButtonBounds.Height) / 2;

            // Side effect: while the geometry is worked out, the cell's right padding is reserved
            // for the button.
            AdjustPadding(dropDownButtonSize + rightSpace);

            return EditButtonBounds;
        }

        //-----------------------------------------------------------

        protected Rectangle EditorButtonBounds
        {
            get
            {
                // Recomputed on every read, so the rectangle follows scrolling and column
                // resizing.
                SetEditButtonBounds();
                return editButtonBoundsValue;
            }
        }

        //-----------------------------------------------------------

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcomboboxcell.editorbuttonbounds(v=vs.100).aspx
        /// </summary>
        private void SetEditButtonBounds()
        {
            // Unlike GetEditButtonBounds, this takes the bounds from the grid's display rectangle,
            // so the result is in grid coordinates and can be tested against mouse positions.
            Rectangle cellBounds = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
            int dropDownButtonSize = this.InheritedStyle.Font.Height + 5;

            Rectangle headerBorderWidths = this.BorderWidths (this.DataGridView.AdjustColumnHeaderBorderStyle(
                                                                                this.DataGridView.AdvancedColumnHeadersBorderStyle, new DataGridViewAdvancedBorderStyle(),
                                                                                false, false));

            int dropDownVerticalBorderWidth = 1 + headerBorderWidths.Top + headerBorderWidths.Height + this.InheritedStyle.Padding.Vertical;

            bool handleVisualStyles = (Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles);
            if (handleVisualStyles)
            {
                dropDownVerticalBorderWidth = dropDownVerticalBorderWidth + 2;
            }

            if (dropDownButtonSize > this.DataGridView.ColumnHeadersHeight - dropDownVerticalBorderWidth)
            {
                dropDownButtonSize = this.DataGridView.ColumnHeadersHeight - dropDownVerticalBorderWidth;
            }
            if (dropDownButtonSize > cellBounds.Width - 2)
            {
                dropDownButtonSize = cellBounds.Width - 2;
            }

            int bottomSpace = (handleVisualStyles ? 4 : 1);

            int yTop = cellBounds.Bottom - dropDownButtonSize - bottomSpace;

            int rightSpace = (handleVisualStyles ? 3 : 1);

            int xLeft = 0;
            if (this.DataGridView.RightToLeft == RightToLeft.No)
            {
                xLeft = cellBounds.Right - dropDownButtonSize - rightSpace;
            }
            else
            {
                xLeft = cellBounds.Left + rightSpace;
            }

            editButtonBoundsValue = new Rectangle(xLeft, yTop, dropDownButtonSize + 3, dropDownButtonSize);
            editButtonBoundsValue.Y = cellBounds.Y + (cellBounds.Height - editButtonBoundsValue.Height) / 2;

            AdjustPadding(dropDownButtonSize + rightSpace);
        }

        //-----------------------------------------------------------

        private void AdjustPadding(int newDropDownButtonPaddingOffset)
        {
            // Example: the first call with 19 adds 19 to the right padding; another call with 19
            // changes nothing; a call with 17 adds -2.
            int padDif = newDropDownButtonPaddingOffset - currentEditButtonPaddingOffset;
            if (padDif != 0)
            {
                currentEditButtonPaddingOffset = newDropDownButtonPaddingOffset;

                Padding dropdownPadding = new Padding(0, 0, padDif, 0);
                // The difference is added to the inherited padding, so the total reserved space
                // stays equal to the latest offset.
                this.Style.Padding = Padding.Add(this.InheritedStyle.Padding, dropdownPadding);
            }
        }

        /// <summary>
        /// Passes a null formatted value to the base, so the base paints background and borders but
        /// no text. The text is then drawn in black, with line breaks removed and cut to fit, and
        /// the "..." button is drawn only while the cell is selected.
        /// </summary>
        protected override void Paint (Graphics graphics,
                                        Rectangle clipBounds,
                                        Rectangle cellBounds,
                                        int rowIndex,
                                        DataGridViewElementStates elementState,
                                        Object value,
                                        Object formattedValue,
                                        string errorText,
                                        DataGridViewCellStyle cellStyle,
                                        DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                        DataGridViewPaintParts paintParts)
        {
            formattedValue = null;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,value, formattedValue, errorText, cellStyle,advancedBorderStyle, paintParts);

            PushButtonState pstate = PushButtonState.Normal;

            // The cast needs the value to be a string or null; null and empty both become "".
            String valStr = (String) value;
            if (String.IsNullOrEmpty (valStr))
            {
                valStr = "";
            }

            RectangleF rf;
            SizeF sf = new SizeF();

            valStr = valStr.Replace("\n", "");

            // Measure string.
            sf = graphics.MeasureString (valStr, cellStyle.Font);

            // Centres the text vertically; it starts 2 pixels from the cell's left edge.
            float topMargin = (cellBounds.Height - sf.Height) / 2;

            // Draw the text string in the cell.
            rf = new RectangleF((float) (cellBounds.X + 2), cellBounds.Y + topMargin, sf.Width, sf.Height);

            if ((elementState & DataGridViewElementStates.Selected) == 0)
            {
                // Cell is not selected --> no Editor-Button --> draw text over whole cell
                int colWidth = cellBounds.Width;

                // Cuts the string by the ratio of cell width to text width. Example: a 50-pixel
                // cell, 100 pixels of text and 20 characters give a factor of 50 and keep 10
                // characters.
                if (colWidth < sf.Width)
                {
                    int widthSfWidth = Convert.ToInt32(sf.Width);
                    int widthFactor = (100 * colWidth) / widthSfWidth;

                    int strLength = valStr.Length;
                    int shortStrLen = ((strLength * widthFactor) / 100);

                    valStr = valStr.Substring(0, shortStrLen);
                }

                graphics.DrawString(valStr, cellStyle.Font, Brushes.Black, rf);
            }
            else
            {
	            // Cell selected --> Draw the Editor Button as it should be drawn according to new text width...
	            Rectangle EditButtonBounds = GetEditButtonBounds(cellBounds);
	
	            // While selected, the text gets only the width left beside the button, never below
	            // zero.
	            int drawWidthWithEditButton = Math.Max(0, cellBounds.Width - EditButtonBounds.Width);
	
	
	            // Same proportional cut as above, using the width beside the button.
	            if (drawWidthWithEditButton < sf.Width)
	            {
                    int sfWidth = Convert.ToInt32(sf.Width);

                    int stringWithButtonPart = (100 * drawWidthWithEditButton) / sfWidth;
	
	                int strLengthAll = valStr.Length;
                    int shortStrLenAll = ((strLengthAll * stringWithButtonPart) / 100);
	
	                valStr = valStr.Substring (0, shortStrLenAll);
	            }
	
	            graphics.DrawString(valStr, cellStyle.Font, Brushes.Black, rf);
	
	            // A cell too small to hold any button gets only its text.
	            if ((EditButtonBounds.Width < 1) || (EditButtonBounds.Height < 1))
	            {
	                return;
	            }
	
	            // Draw the editor button
	            ButtonRenderer.DrawButton (graphics, EditButtonBounds, "...", this.InheritedStyle.Font , false, pstate);
            }
        }

        //-----------------------------------------------------------

        /// <summary>
        /// Handler for mouse down events.
        /// </summary>
        /// <param name="e">Particular event that was raised.</param>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Cell-relative event coordinates and indices; negative indices mean a header was
            // clicked.
            int rIdx = e.RowIndex;
            int cIdx = e.ColumnIndex;

            if ((rIdx < 0) || (cIdx < 0))
            {
                return;
            }

            // The button only works on a cell that is already selected, so the first click selects
            // the cell and a later click on the button opens the editor.
            if (this.DataGridView.Rows[rIdx].Cells[cIdx].Selected)
            {
                Rectangle cellRect = this.DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                // On a resizable column, clicks within 6 pixels of the cell edges are left alone
                // so they do not collide with column resizing.
                if (this.OwningColumn.Resizable == DataGridViewTriState.True)
                {
	                if (this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No &&
	                    cellRect.Width - e.X < 6)
	                {
	                    return;
	                }
	                if (e.X < 6)
	                {
	                    return;
	                }
                }

                // When this cell is the first displayed row and column and the column is partly
                // scrolled out of view, the hidden width is subtracted, so the click point matches
                // the grid-coordinate button bounds.
                int offset = 0;
                if (this.DataGridView.RightToLeft == System.Windows.Forms.RightToLeft.No &&
                    this.DataGridView.FirstDisplayedScrollingColumnIndex == this.ColumnIndex &&
                    this.DataGridView.FirstDisplayedScrollingRowIndex == this.RowIndex)
                {
                    offset = this.DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
                }

                // Mouse click was on the editor button
                if (EditorButtonBounds.Contains(e.X + cellRect.Left - offset, e.Y + cellRect.Top) &&
                    this.Value != null &&
                    this.Value.GetType() == typeof(string))
                {
                    // The editor only runs for string values, as checked above.
                    string currentValue = (string) this.Value;

                    // try to get GlobalDataService from OwningColumn:
                    ImageNameColumn ownerCol = this.OwningColumn as ImageNameColumn;
                    if (ownerCol != null)
                    {
                        m_GlobalDataServiceCell = ownerCol.GlobalDataService;
                    }

                    if (m_GlobalDataServiceCell != null)
                    {
                        int curAs = 0;
                        // The application series decides the editor: zero opens ImageEditorDialog,
                        // and any other value uses ImageEditorCategories.
                        m_GlobalDataServiceCell.GetCurrentApplicationSeries (ref curAs);

                        if (curAs == 0)
                        {
                            ImageEditorDialog editor = new ImageEditorDialog (currentValue, m_GlobalDataServiceCell);
                            // The value changes only when the dialog ends with OK; an exception
                            // thrown while assigning Result is swallowed, so the old value stays.
                            if (editor.ShowDialog() == DialogResult.OK)
                            {
                                try
                                {
                                    this.Value = editor.Result;
                                }
                                catch (Exception)
                                {
                                    
                                }
                            }
                            // The dialog is disposed after each use, whatever its result.
                            editor.Dispose();
                        }
                        else
                        {
                            string imgNameFromItems;
                            // The value is replaced only when the picker returns true; otherwise
                            // the old name stays.
                            if (ImageEditorCategories.GetImagepathFromImageEditor (currentValue, m_GlobalDataServiceCell, out imgNameFromItems) == true)
                            {
                                // valid image selected
                                this.Value = imgNameFromItems;
                            }
                        }
                    }
                }

                // The base handler runs only for an already selected cell, and it runs whether or
                // not the button was hit.
                base.OnMouseDown(e);
            }
        }
    }
}
