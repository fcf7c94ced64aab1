/*
 * Provides a DataGridView column whose cells show a color box instead of text and change that
 * color through a button drawn while the cell is selected. ColorPickerColumn supplies
 * ColorPickerCell as its template and reports resizing and editing as off. The cell keeps its
 * color in Value and paints the box over the base cell. It computes the button rectangle twice:
 * from the paint bounds when drawing, and from the cell's display rectangle when hit-testing
 * clicks in OnMouseDown. A click on the button either opens a ColorPicker dialog or, when
 * ColorPalette.IsMono is set, toggles between black and near-white.
 */
namespace JALROTIX.CommonLibrary.Designtime.DataGridView
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using JALROTIX.PVcCommonLibrary.Designtime;

    /// <summary>
    /// Column whose template is a ColorPickerCell; the overridden getters below return fixed values
    /// whatever is assigned through the inherited setters.
    /// </summary>
    public class ColorPickerColumn : DataGridViewColumn
    {
        public ColorPickerColumn()
            : base(new ColorPickerCell())
        {
        }

        /// <summary>
        /// Always False, so users cannot resize this column, and OnMouseDown's edge-margin check
        /// never applies to cells it owns.
        /// </summary>
        public override DataGridViewTriState Resizable
        {
            get
            {
                return DataGridViewTriState.False;
            }
        }

        /// <summary>
        /// Always true, so the grid opens no text editor; Value changes only through the button
        /// handling in OnMouseDown.
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return true;
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Null passes through; any other value throws InvalidCastException unless
            // ColorPickerCell is assignable to that value's type.
            set
            {
                // Ensure that the cell used for the template is a ColorPicker.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(ColorPickerCell)))
                {
                    throw new InvalidCastException("Must be a ColorPicker");

                }
                base.CellTemplate = value;
            }
        }
    }


    /// <summary>
    /// Stores a color in Value and draws it as a filled box, reserving right padding for its
    /// button.
    /// </summary>
    public class ColorPickerCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Right-padding offset last applied by AdjustPadding; 0 means none has been added yet.
        /// </summary>
        private int currentEditButtonPaddingOffset;
        /// <summary>
        /// Button rectangle from the cell's display rectangle, refreshed by SetEditButtonBounds on
        /// every read of EditorButtonBounds.
        /// </summary>
        private Rectangle editButtonBoundsValue = Rectangle.Empty;


        public ColorPickerCell()
        {
            // New cells start as white, in the form ColorPalette.TranslateColor(Color) produces;
            // Paint and OnMouseDown read Value as a color only when it is a uint.
            this.Value = ColorPalette.TranslateColor(Color.White);
        }

        public override bool Resizable
        {
            get
            {
                return false;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds the button rectangle from the bounds the grid passes to Paint. The side is the
        /// font height plus 5, capped by the column-header height less border and padding, and by
        /// the cell width less 2. Example with visual styles, left-to-right layout and font height
        /// 13: side 18, X = Right - 18 - 3, Y = Bottom - 18 - 4, size 21 by 18, so the right edge
        /// lands exactly on the cell's right edge. Without visual styles the offset is 1 and the
        /// button reaches 2 pixels past it.
        /// </summary>
        private Rectangle GetEditButtonBounds(Rectangle cellBounds)
        {
            Rectangle editButtonBounds;
            // Determine editButton size
            int editButtonSize = this.InheritedStyle.Font.Height + 5;
            Rectangle borderWidths = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(this.DataGridView.AdvancedColumnHeadersBorderStyle,
                                                                                    new DataGridViewAdvancedBorderStyle(),
                                                                                    false,
                                                                                    false
                                                                                    ));

            // Vertical space taken by header borders and padding, plus 1; visual styles add 2
            // more. The button side may not exceed the header height minus this amount.
            int visualRowHeight = 1 + borderWidths.Top + borderWidths.Height + this.InheritedStyle.Padding.Vertical;
            bool visualStylesEnabled = Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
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
            // The top of the button, placing it just above the cell's bottom edge with the
            // margin below it.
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
            return editButtonBounds;
        }

        /// <summary>
        /// Recomputed on every read, so hit-tests use the cell's current size and position; each
        /// read also adjusts padding as a side effect.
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
        /// Uses the same sizing and placement as GetEditButtonBounds, but starts from the cell's
        /// display rectangle, the frame OnMouseDown compares clicks against. It then reserves room
        /// on the right through AdjustPadding, passing the side plus the edge offset.
        /// </summary>
        private void SetEditButtonBounds()
        {
            Rectangle r = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
            int size = this.InheritedStyle.Font.Height + 5;
            Rectangle rectangle = this.BorderWidths(this.DataGridView.AdjustColumnHeaderBorderStyle(this.DataGridView.AdvancedColumnHeadersBorderStyle,
                                                                                   new DataGridViewAdvancedBorderStyle(),
                                                                                   false,
                                                                                   false));
            int visualRowHeight = 1 + rectangle.Top + rectangle.Height + this.InheritedStyle.Padding.Vertical;
            bool visualStylesEnabled = Application.RenderWithVisualStyles && this.DataGridView.EnableHeadersVisualStyles;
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

            this.AdjustPadding(size + staticX);
        }


        /// <summary>
        /// Applies only the change since the last call, so repeated calls with the same offset
        /// leave padding alone. Example: a first call with 21 adds 21 to the right padding, a
        /// second call with 21 does nothing, and a call with 19 adds -2. The result is written to
        /// the cell's own Style, starting from the inherited padding.
        /// </summary>
        private void AdjustPadding(int newDropDownButtonPaddingOffset)
        {
            int padDiff = newDropDownButtonPaddingOffset - currentEditButtonPaddingOffset;
            if (padDiff != 0)
            {
                currentEditButtonPaddingOffset = newDropDownButtonPaddingOffset;

                Padding newPadding = new Padding(0, 0, padDiff, 0);
                this.Style.Padding = Padding.Add(this.InheritedStyle.Padding, newPadding);
            }
        }

        /// <summary>
        /// The base cell paints background, border and selection with formattedValue cleared, so no
        /// text appears; the color box is drawn on top. The button is drawn only for selected
        /// cells, matching OnMouseDown, which reacts only to clicks on selected cells.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
           

            formattedValue = null;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            //Implement paint operation for ColorPicker



            Rectangle colorBoxRect = new Rectangle();
            GetDisplayLayout(cellBounds, ref colorBoxRect);
            SolidBrush solidBrush;
            // Only uint values are shown as their color; null or any other type falls back to the
            // style's back color.
            if (value != null && value.GetType() == typeof(uint))
            {
                Color color = ColorPalette.TranslateColor((uint)value);
                 solidBrush = new SolidBrush(color);
            }
            else
            {
                 solidBrush = new SolidBrush(cellStyle.BackColor);
            }
            graphics.FillRectangle(solidBrush, colorBoxRect);
            // White outline around the box. One brush is created per paint and disposed right
            // after the fill.
            graphics.DrawRectangle(Pens.White, colorBoxRect);

            solidBrush.Dispose();


            //Need to paint edit button when cell is selected 
            if ((elementState & DataGridViewElementStates.Selected) != 0)
            {
                Rectangle editButtonBounds = GetEditButtonBounds(cellBounds);
                // A narrow cell or a short header can clamp the side to zero or below; nothing
                // more is drawn then.
                if (editButtonBounds.Width < 1 || editButtonBounds.Height < 1)
                {
                    return;
                }

                // With IsMono false a standard push button labelled with three dots is drawn;
                // otherwise a small square marker is drawn.
                if (ColorPalette.IsMono == false)
                {
                    System.Windows.Forms.VisualStyles.PushButtonState state = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                    ButtonRenderer.DrawButton(graphics, editButtonBounds, "...", this.InheritedStyle.Font, false, state);
                }
                else
                {
                    //Check the color. If black draw white color else black button
                    Color cellValue = (Value is uint) ? ColorPalette.TranslateColor((uint)Value) : cellStyle.BackColor;
                    Color col = Color.FromArgb(248, 248, 248);
                    SolidBrush fillBrush;
                    // A pure black value gets a near-white marker and any other color a black one.
                    // The outline uses the cell's own color.
                    if ((cellValue.R == 0) && (cellValue.G == 0) && (cellValue.B == 0))
                        fillBrush = new SolidBrush(col);
                    else
                        fillBrush = new SolidBrush(Color.Black);

                    // Moves the marker down 1, shrinks its height by 3 when the height is above 3,
                    // then makes it one pixel wider than tall. Example: 21 by 18 becomes 16 by 15.
                    editButtonBounds.Y += 1;
                    if (editButtonBounds.Height > 3)
                    {
                        editButtonBounds.Height -= 3;
                    }
                    editButtonBounds.Width = editButtonBounds.Height + 1;

                    graphics.FillRectangle(fillBrush, editButtonBounds);
                    graphics.DrawRectangle(new Pen(cellValue), editButtonBounds);

                }
            }
        }

        /// <summary>
        /// Insets the box 3 pixels on the left and 1 at the top, and shrinks width and height by 6,
        /// which leaves 3 pixels on the right and 5 at the bottom. Derived cells may override it.
        /// </summary>
        protected virtual void GetDisplayLayout(Rectangle CellRect, ref Rectangle colorBoxRect)
        {
            colorBoxRect.X = (CellRect.X + 3);
            colorBoxRect.Y = (CellRect.Y + 1);
            colorBoxRect.Size = new Size(CellRect.Width - 6, CellRect.Height - 6);
        }



        // Handles the mouse down event to determine whether to display the color
        // picker or not.
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            // Negative indices come from header clicks; they are ignored.
            if (rowIndex < 0 || columnIndex < 0)
            {
                return;
            }

            // Only a click on an already selected cell is handled, so the first click selects and
            // a later click on the button acts; base.OnMouseDown is skipped for unselected cells.
            if (this.DataGridView.Rows[rowIndex].Cells[columnIndex].Selected)
            {

                Rectangle cellDisplayRect = this.DataGridView.
                    GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);

                // For resizable columns, clicks within 6 pixels of the left edge are dropped, and
                // in left-to-right layout also those near the right edge. ColorPickerColumn
                // reports Resizable as False, so this applies only when another column type owns
                // the cell.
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

                // e.X and e.Y are relative to the cell; adding the display rectangle's corner
                // moves them into grid coordinates. When this cell is both the first displayed
                // scrolling column and row in left-to-right layout, the column's hidden width is
                // subtracted.
                int curScroll = 0;
                if (this.DataGridView.RightToLeft == RightToLeft.No &&
                    this.DataGridView.FirstDisplayedScrollingColumnIndex == this.ColumnIndex &&
                    this.DataGridView.FirstDisplayedScrollingRowIndex == this.RowIndex)
                {
                    curScroll = this.DataGridView.FirstDisplayedScrollingColumnHiddenWidth;
                }
                if (this.EditorButtonBounds.Contains(e.X + cellDisplayRect.Left - curScroll, e.Y + cellDisplayRect.Top))
                {
                    // The ColorPicker dialog opens on the current color; Value changes only when
                    // PopupColorPicker returns true.
                    if (ColorPalette.IsMono == false)
                    {
                        ColorPicker colorPicker = new ColorPicker();
                        Color temp = (Value is uint) ? ColorPalette.TranslateColor((uint)Value) : this.InheritedStyle.BackColor;
                        if (colorPicker.PopupColorPicker(temp))
                        {
                            Value = colorPicker.PickedColorUnit;
                        }
                    }
                    else
                    {
                        // In mono mode the click toggles: any non-black color becomes black, and
                        // black becomes RGB 248, 248, 248, the same near-white Paint uses for the
                        // marker.
                        Color cellValue = (Value is uint) ? ColorPalette.TranslateColor((uint)Value) : this.InheritedStyle.BackColor;
                        if (cellValue.R > 0 || cellValue.G > 0 || cellValue.B > 0)
                            Value = ColorPalette.TranslateColor(Color.Black);
                        else
                        {
                            Color col = Color.FromArgb(248, 248, 248);
                            Value = ColorPalette.TranslateColor(col);
                        }
                    }
                }

                base.OnMouseDown(e);
            }
        }
    }

}
