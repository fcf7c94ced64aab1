// Stand-in for the Syncfusion grouping grid: cell styles and the event arguments of the table control.
// Written from the LCD display grid's calls only.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;
using Syncfusion.Grouping;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    using Syncfusion.Windows.Forms.Grid;

    public enum GridTableCellType
    {
        Empty,
        TopLeftHeaderCell,
        ColumnHeaderCell,
        ColumnHeaderRowHeaderCell,
        FilterBarCell,
        GroupCaptionCell,
        GroupCaptionPlusMinusCell,
        GroupCaptionSummaryCell,
        GroupIndentCell,
        AddNewRecordFieldCell,
        RecordFieldCell,
        AlternateRecordFieldCell,
        RecordRowHeaderCell,
        RecordPreviewRowHeaderCell,
        RecordPlusMinusCell
    }

    /// <summary>Which cell a style is for: its kind, its row element, its column and its table.</summary>
    public class GridTableCellStyleInfoIdentity
    {
        public GridTableCellType TableCellType { get; internal set; }
        public Element DisplayElement { get; internal set; }
        public GridColumnDescriptor Column { get; internal set; }
        public GridTable Table { get; internal set; }
        public int RowIndex { get; internal set; }
        public int ColIndex { get; internal set; }
    }

    /// <summary>The look and behaviour of a cell; the appearance styles of the grid are of this kind too.</summary>
    public class GridTableCellStyleInfo
    {
        private static readonly GridComboBoxCellModel ComboBoxModel = new GridComboBoxCellModel();
        private readonly GridFontInfo _font = new GridFontInfo();
        private readonly GridBordersInfo _borders = new GridBordersInfo();
        private readonly GridCheckBoxOptions _checkBoxOptions = new GridCheckBoxOptions();

        public GridTableCellStyleInfo()
        {
            Enabled = true;
            AllowEnter = true;
            Text = string.Empty;
            CellType = "TextBox";
        }

        public GridTableCellStyleInfoIdentity TableCellIdentity { get; internal set; }

        public string CellType { get; set; }
        public string Text { get; set; }
        public bool Enabled { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowEnter { get; set; }
        public Color BackColor { get; set; }
        public Color TextColor { get; set; }
        public BrushInfo Interior { get; set; }
        public GridBordersInfo Borders { get { return _borders; } }
        public GridFontInfo Font { get { return _font; } }
        public GridCheckBoxOptions CheckBoxOptions { get { return _checkBoxOptions; } }
        public GridHorizontalAlignment HorizontalAlignment { get; set; }
        public bool Themed { get; set; }
        public bool WrapText { get; set; }
        public bool AutoSize { get; set; }
        public RightToLeft RightToLeft { get; set; }
        public GridShowButtons ShowButtons { get; set; }
        public bool StrictValueType { get; set; }

        /// <summary>For combo box cells: the list, and the members shown and written.</summary>
        public object DataSource { get; set; }
        public GridDropDownStyle DropDownStyle { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        /// <summary>The model of the cell kind: a combo box model for "ComboBox" cells, else none.</summary>
        public GridCellModelBase CellModel { get { return CellType == "ComboBox" ? ComboBoxModel : null; } }
    }

    /// <summary>The style classes of the cell kinds that the grid paints.</summary>
    public class GridAppearance
    {
        private readonly GridTableCellStyleInfo _anyCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _columnHeaderCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _rowHeaderCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _topLeftHeaderCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _alternateRecordFieldCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _filterBarCell = new GridTableCellStyleInfo();
        private readonly GridTableCellStyleInfo _addNewRecordFieldCell = new GridTableCellStyleInfo();

        public GridTableCellStyleInfo AnyCell { get { return _anyCell; } }
        public GridTableCellStyleInfo ColumnHeaderCell { get { return _columnHeaderCell; } }
        public GridTableCellStyleInfo RowHeaderCell { get { return _rowHeaderCell; } }
        public GridTableCellStyleInfo TopLeftHeaderCell { get { return _topLeftHeaderCell; } }
        public GridTableCellStyleInfo AlternateRecordFieldCell { get { return _alternateRecordFieldCell; } }
        public GridTableCellStyleInfo FilterBarCell { get { return _filterBarCell; } }
        public GridTableCellStyleInfo AddNewRecordFieldCell { get { return _addNewRecordFieldCell; } }
    }

    public class GridTableCellStyleInfoEventArgs : EventArgs
    {
        public GridTableCellStyleInfoEventArgs(GridTableCellStyleInfo style)
        {
            Style = style;
        }

        public GridTableCellStyleInfo Style { get; private set; }
        public GridTableCellStyleInfoIdentity TableCellIdentity { get { return Style.TableCellIdentity; } }
    }

    public class GridTableControlEventArgs : EventArgs
    {
        public GridTableControlEventArgs(GridTableControl tableControl) { TableControl = tableControl; }
        public GridTableControl TableControl { get; private set; }
    }

    public class GridTableControlCancelEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCancelEventArgs(GridTableControl tableControl) : base(tableControl) { Inner = new CancelEventArgs(); }
        public CancelEventArgs Inner { get; private set; }
    }

    public class GridTableControlMouseEventArgs : GridTableControlEventArgs
    {
        public GridTableControlMouseEventArgs(GridTableControl tableControl, MouseEventArgs inner) : base(tableControl) { Inner = inner; }
        public MouseEventArgs Inner { get; private set; }
    }

    public class GridDrawCellEventArgs : EventArgs
    {
        public GridDrawCellEventArgs(Graphics graphics, Rectangle bounds, GridTableCellStyleInfo style)
        {
            Graphics = graphics;
            Bounds = bounds;
            Style = style;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Style { get; private set; }
    }

    public class GridTableControlDrawCellEventArgs : GridTableControlEventArgs
    {
        public GridTableControlDrawCellEventArgs(GridTableControl tableControl, GridDrawCellEventArgs inner) : base(tableControl) { Inner = inner; }
        public GridDrawCellEventArgs Inner { get; private set; }
    }

    public class GridCurrentCellErrorMessageEventArgs : EventArgs
    {
        public GridCurrentCellErrorMessageEventArgs(string text) { Text = text; }
        public string Text { get; private set; }

        /// <summary>True keeps the message from being shown.</summary>
        public bool Cancel { get; set; }
    }

    public class GridTableControlCurrentCellErrorMessageEventArgs : GridTableControlEventArgs
    {
        public GridTableControlCurrentCellErrorMessageEventArgs(GridTableControl tableControl, GridCurrentCellErrorMessageEventArgs inner) : base(tableControl) { Inner = inner; }
        public GridCurrentCellErrorMessageEventArgs Inner { get; private set; }
    }
}
