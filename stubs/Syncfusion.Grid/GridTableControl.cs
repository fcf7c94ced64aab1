// Stand-in for the Syncfusion grouping grid's table control (GridTableControl): lays the rows out (column
// headers, filter bar, records and the nested records of expanded ones), paints them, and turns mouse and
// keys into selection, expanding, check box and combo box edits and filter text. Written from the LCD
// display grid's calls only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    public class GridViewLayout
    {
        private readonly GridTableControl _control;
        internal GridViewLayout(GridTableControl control) { _control = control; }

        /// <summary>The rows on screen, from the first shown to the last that fits.</summary>
        public GridRangeInfo VisibleCellsRange
        {
            get
            {
                int visible = Math.Max(1, _control.ClientSize.Height / GridTableControl.RowHeight);
                return GridRangeInfo.Rows(_control.TopRowIndex, Math.Min(_control.RowCount - 1, _control.TopRowIndex + visible - 1));
            }
        }
    }

    public class GridTableControl : Control
    {
        /// <summary>Row height and row header width in pixels (no caller gives them).</summary>
        public const int RowHeight = 20;
        public const int RowHeaderWidth = 34;
        private const int PlusMinusWidth = 14;

        private sealed class DisplayRow
        {
            public Element Element;
            public GridTable Table;
            public int Level;
            public int RecordIndex;
        }

        private readonly GridGroupingControl _grid;
        private readonly GridCurrentCell _currentCell = new GridCurrentCell();
        private readonly GridViewLayout _viewLayout;
        private List<DisplayRow> _rows;

        internal GridTableControl(GridGroupingControl grid)
        {
            _grid = grid;
            _viewLayout = new GridViewLayout(this);
            _currentCell.CancelEditAction = CloseEditor;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
        }

        public GridCurrentCell CurrentCell { get { return _currentCell; } }
        public GridViewLayout ViewLayout { get { return _viewLayout; } }
        internal int TopRowIndex { get; private set; }
        internal int RowCount { get { return Rows.Count; } }

        public GridCurrentCell GetNestedCurrentCell() { return _currentCell; }
        public Control GetTableControlWindow() { return this; }

        private List<DisplayRow> Rows
        {
            get { return _rows ?? (_rows = BuildRows()); }
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            _rows = null;
            base.OnInvalidated(e);
        }

        private List<DisplayRow> BuildRows()
        {
            var rows = new List<DisplayRow>();
            var table = _grid.Table;
            var options = _grid.TableDescriptor.TopLevelGroupOptions;
            if (options.ShowColumnHeaders) rows.Add(new DisplayRow { Element = new HeaderElement(table, DisplayElementKind.ColumnHeader), Table = table });
            if (options.ShowFilterBar) rows.Add(new DisplayRow { Element = new HeaderElement(table, DisplayElementKind.FilterBar), Table = table });
            AddRecords(rows, table, table.Records, 0);
            return rows;
        }

        private static void AddRecords(List<DisplayRow> rows, GridTable table, IEnumerable<Record> records, int level)
        {
            int index = 0;
            foreach (var record in records)
            {
                rows.Add(new DisplayRow { Element = record, Table = table, Level = level, RecordIndex = index++ });
                if (!record.IsExpanded) continue;
                foreach (var nested in record.NestedTables)
                {
                    var childTable = (GridTable)nested.ParentTable;
                    if (childTable.TableDescriptor.TopLevelGroupOptions.ShowColumnHeaders)
                    {
                        rows.Add(new DisplayRow { Element = new HeaderElement(childTable, DisplayElementKind.ColumnHeader), Table = childTable, Level = level + 1 });
                    }
                    AddRecords(rows, childTable, nested.Records, level + 1);
                }
            }
        }

        /// <summary>The column descriptor of a view column (1 and up) of the top table, or null.</summary>
        internal GridColumnDescriptor ColumnAt(int col)
        {
            return ColumnAt(_grid.TableDescriptor, col);
        }

        private static GridColumnDescriptor ColumnAt(GridTableDescriptor descriptor, int col)
        {
            var visible = descriptor.VisibleColumns;
            return col >= 1 && col <= visible.Count ? descriptor.Columns[visible[col - 1].Name] : null;
        }

        /// <summary>
        /// The style of a cell of the table view, as the grid's users make it through QueryCellStyleInfo.
        /// </summary>
        public GridTableCellStyleInfo GetTableViewStyleInfo(int rowIndex, int colIndex)
        {
            if (rowIndex < 0 || rowIndex >= Rows.Count) return null;
            var row = Rows[rowIndex];
            var identity = new GridTableCellStyleInfoIdentity { DisplayElement = row.Element, Table = row.Table, RowIndex = rowIndex, ColIndex = colIndex };
            var style = new GridTableCellStyleInfo { TableCellIdentity = identity };
            var appearance = _grid.Appearance;
            var column = colIndex > 0 ? ColumnAt(row.Table.TableDescriptor, colIndex) : null;
            identity.Column = column;
            switch (row.Element.Kind)
            {
                case DisplayElementKind.ColumnHeader:
                    identity.TableCellType = colIndex == 0 ? (row.Level == 0 ? GridTableCellType.TopLeftHeaderCell : GridTableCellType.ColumnHeaderRowHeaderCell) : GridTableCellType.ColumnHeaderCell;
                    CopyLook(colIndex == 0 ? appearance.TopLeftHeaderCell : appearance.ColumnHeaderCell, style);
                    style.Text = column == null ? string.Empty : (column.HeaderText ?? column.Name);
                    break;
                case DisplayElementKind.FilterBar:
                    identity.TableCellType = GridTableCellType.FilterBarCell;
                    CopyLook(appearance.FilterBarCell, style);
                    var filter = column == null ? null : row.Table.TableDescriptor.RecordFilters.FirstOrDefault(f => f.MappingName == column.MappingName);
                    style.Text = filter == null ? string.Empty : filter.Text;
                    break;
                default:
                    if (colIndex < 0)
                    {
                        identity.TableCellType = GridTableCellType.RecordPlusMinusCell;
                    }
                    else if (colIndex == 0)
                    {
                        identity.TableCellType = GridTableCellType.RecordRowHeaderCell;
                        CopyLook(appearance.RowHeaderCell, style);
                    }
                    else
                    {
                        bool alternate = row.RecordIndex % 2 == 1;
                        identity.TableCellType = alternate ? GridTableCellType.AlternateRecordFieldCell : GridTableCellType.RecordFieldCell;
                        if (alternate) CopyLook(appearance.AlternateRecordFieldCell, style);
                        style.Text = column == null ? string.Empty : column.GetText(row.Element.GetData());
                    }
                    break;
            }
            _grid.RaiseQueryCellStyleInfo(new GridTableCellStyleInfoEventArgs(style));
            return style;
        }

        private void CopyLook(GridTableCellStyleInfo from, GridTableCellStyleInfo to)
        {
            to.Interior = from.Interior;
            to.TextColor = from.TextColor;
            to.Font.Bold = from.Font.Bold;
        }

        private int RowAt(int y)
        {
            int row = TopRowIndex + y / RowHeight;
            return y >= 0 && row < Rows.Count ? row : -1;
        }

        private int ColAt(int x)
        {
            if (x < RowHeaderWidth) return 0;
            int left = RowHeaderWidth;
            int count = _grid.TableDescriptor.VisibleColumns.Count;
            for (int col = 1; col <= count; col++)
            {
                left += ColumnAt(col).Width;
                if (x < left) return col;
            }
            return -1;
        }

        private Rectangle CellBounds(int row, int col)
        {
            int y = (row - TopRowIndex) * RowHeight;
            if (col == 0) return new Rectangle(0, y, RowHeaderWidth, RowHeight);
            int left = RowHeaderWidth;
            for (int c = 1; c < col; c++) left += ColumnAt(c).Width;
            return new Rectangle(left, y, ColumnAt(col).Width, RowHeight);
        }

        public Rectangle ElementToRectangle(Element element)
        {
            int row = Rows.FindIndex(r => r.Element == element);
            return row < 0 ? Rectangle.Empty : new Rectangle(0, (row - TopRowIndex) * RowHeight, ClientSize.Width, RowHeight);
        }

        public Element PointToNestedDisplayElement(Point point)
        {
            int row = RowAt(point.Y);
            return row < 0 ? null : Rows[row].Element;
        }

        public bool PointToRowCol(Point point, out int rowIndex, out int colIndex)
        {
            rowIndex = RowAt(point.Y);
            colIndex = ColAt(point.X);
            return rowIndex >= 0 && colIndex >= 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int count = _grid.TableDescriptor.VisibleColumns.Count;
            var border = _grid.Appearance.AnyCell.Borders.All;
            using (var gridPen = new Pen(border != null ? border.Color : SystemColors.ControlDark))
            {
                for (int row = TopRowIndex; row < Rows.Count && (row - TopRowIndex) * RowHeight < ClientSize.Height; row++)
                {
                    for (int col = 0; col <= count; col++)
                    {
                        var bounds = CellBounds(row, col);
                        var style = GetTableViewStyleInfo(row, col);
                        PaintCell(g, bounds, style, row);
                        g.DrawRectangle(gridPen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                        _grid.RaiseCellDrawn(new GridTableControlDrawCellEventArgs(this, new GridDrawCellEventArgs(g, bounds, style)));
                    }
                }
            }
        }

        private void PaintCell(Graphics g, Rectangle bounds, GridTableCellStyleInfo style, int row)
        {
            var record = Rows[row].Element as Record;
            Color back = style.BackColor != Color.Empty ? style.BackColor : style.Interior != null ? style.Interior.BackColor : SystemColors.Window;
            if (record != null && record.IsSelected() && style.TableCellIdentity.ColIndex > 0) back = SystemColors.Highlight;
            using (var brush = new SolidBrush(back)) g.FillRectangle(brush, bounds);
            Color fore = !style.Enabled ? SystemColors.GrayText : style.TextColor != Color.Empty ? style.TextColor : SystemColors.WindowText;
            if (style.TableCellIdentity.ColIndex == 0)
            {
                if (record != null && HasExpander(row)) PaintExpander(g, bounds, record.IsExpanded);
                return;
            }
            var textBounds = bounds;
            if (style.TableCellIdentity.ColIndex == 1) textBounds = new Rectangle(bounds.X + Rows[row].Level * 12, bounds.Y, Math.Max(0, bounds.Width - Rows[row].Level * 12), bounds.Height);
            if (style.CellType == "CheckBox")
            {
                var box = new Rectangle(bounds.X + (bounds.Width - 13) / 2, bounds.Y + (bounds.Height - 13) / 2, 13, 13);
                var state = string.Equals(style.Text, "true", StringComparison.OrdinalIgnoreCase) ? ButtonState.Checked : ButtonState.Normal;
                if (!style.Enabled || style.ReadOnly) state |= ButtonState.Inactive;
                if (style.CheckBoxOptions.FlatLook) state |= ButtonState.Flat;
                ControlPaint.DrawCheckBox(g, box, state);
                return;
            }
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            if (style.HorizontalAlignment == GridHorizontalAlignment.Center) flags |= TextFormatFlags.HorizontalCenter;
            if (style.HorizontalAlignment == GridHorizontalAlignment.Right) flags |= TextFormatFlags.Right;
            using (var font = style.Font.Bold ? new Font(Font, FontStyle.Bold) : (Font)Font.Clone())
            {
                TextRenderer.DrawText(g, style.Text ?? string.Empty, font, textBounds, fore, flags);
            }
        }

        private static void PaintExpander(Graphics g, Rectangle bounds, bool expanded)
        {
            var box = new Rectangle(bounds.X + 3, bounds.Y + (bounds.Height - 9) / 2, 8, 8);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
            if (!expanded) g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
        }

        /// <summary>A record shows a plus/minus button where its table has relations and its style leaves one.</summary>
        private bool HasExpander(int row)
        {
            if (Rows[row].Table.TableDescriptor.Relations.Count == 0) return false;
            var style = GetTableViewStyleInfo(row, -1);
            return style.CellType != "Static";
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            TopRowIndex = Math.Max(0, Math.Min(Math.Max(0, Rows.Count - 1), TopRowIndex - Math.Sign(e.Delta) * 3));
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            _grid.RaiseMouseDown(new GridTableControlMouseEventArgs(this, e));
            if (e.Button != MouseButtons.Left) return;
            int row, col;
            if (!PointToRowCol(e.Location, out row, out col)) return;
            var record = Rows[row].Element as Record;
            if (record != null && col == 0 && e.X < PlusMinusWidth && HasExpander(row))
            {
                record.IsExpanded = !record.IsExpanded;
                return;
            }
            if (record != null) Select(record);
            ActivateCell(row, col);
        }

        /// <summary>A plain click selects the record alone; with Ctrl (multiple selection) it is added or taken away.</summary>
        private void Select(Record record)
        {
            bool extend = _grid.TableOptions.ListBoxSelectionMode == SelectionMode.MultiExtended && (ModifierKeys & Keys.Control) == Keys.Control;
            if (extend)
            {
                record.SetSelected(!record.IsSelected());
                return;
            }
            ClearSelection(_grid.Table);
            record.SetSelected(true);
        }

        private static void ClearSelection(Table table)
        {
            if (table.SelectedRecords.Count > 0) table.SelectedRecords.Clear();
            foreach (var related in table.RelatedTables) ClearSelection(related);
        }

        /// <summary>
        /// Makes the cell current and edits it as its style says: a check box is flipped, a combo box or a filter
        /// bar cell gets its editor.
        /// </summary>
        internal void ActivateCell(int row, int col)
        {
            CloseEditor();
            _currentCell.RowIndex = row;
            _currentCell.ColIndex = col;
            var displayRow = Rows[row];
            var record = displayRow.Element as Record;
            if (record != null) displayRow.Table.CurrentRecord = record;
            _grid.RaiseCurrentCellActivated(new GridTableControlEventArgs(this));
            if (col <= 0) return;
            var style = GetTableViewStyleInfo(row, col);
            if (style == null || !style.Enabled || style.ReadOnly || !style.AllowEnter) return;
            var column = style.TableCellIdentity.Column;
            if (record != null && column != null && style.CellType == "CheckBox")
            {
                if (!StartEditing()) return;
                bool value = string.Equals(style.Text, "true", StringComparison.OrdinalIgnoreCase);
                CommitValue(record, column, !value);
                _currentCell.IsEditing = false;
            }
            else if (record != null && column != null && style.CellType == "ComboBox")
            {
                OpenComboBox(record, column, style, CellBounds(row, col));
            }
            else if (style.TableCellIdentity.TableCellType == GridTableCellType.FilterBarCell)
            {
                OpenFilterBox(style, CellBounds(row, col));
            }
        }

        private bool StartEditing()
        {
            var args = new GridTableControlCancelEventArgs(this);
            _grid.RaiseStartEditing(args);
            if (args.Inner.Cancel) return false;
            _currentCell.IsEditing = true;
            return true;
        }

        /// <summary>Writes the value into the record's item; a value the item refuses is reported as an error message.</summary>
        private void CommitValue(Record record, GridColumnDescriptor column, object value)
        {
            record.BeginEdit();
            try
            {
                column.SetValue(record.GetData(), value);
            }
            catch (Exception ex)
            {
                var args = new GridTableControlCurrentCellErrorMessageEventArgs(this, new GridCurrentCellErrorMessageEventArgs(ex.Message));
                _grid.RaiseErrorMessage(args);
                record.CancelEdit();
                if (!args.Inner.Cancel) MessageBox.Show(this, ex.Message);
                return;
            }
            _grid.RaiseCurrentCellChanged(new GridTableControlEventArgs(this));
            Invalidate();
        }

        private void OpenComboBox(Record record, GridColumnDescriptor column, GridTableCellStyleInfo style, Rectangle bounds)
        {
            if (!StartEditing()) return;
            var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = bounds };
            combo.DisplayMember = style.DisplayMember;
            combo.ValueMember = style.ValueMember;
            combo.DataSource = style.DataSource;
            combo.Text = style.Text;
            combo.SelectionChangeCommitted += (s, e) =>
            {
                CommitValue(record, column, combo.SelectedValue);
            };
            ShowEditor(combo);
        }

        private void OpenFilterBox(GridTableCellStyleInfo style, Rectangle bounds)
        {
            if (!StartEditing()) return;
            var box = new TextBox { Bounds = bounds, Text = style.Text };
            box.TextChanged += (s, e) => _grid.RaiseCurrentCellChanged(new GridTableControlEventArgs(this));
            ShowEditor(box);
        }

        private void ShowEditor(Control editor)
        {
            _currentCell.Renderer.Control = editor;
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Enter) OnCurrentCellKeyDown(e);
            };
            Controls.Add(editor);
            editor.Focus();
        }

        private void CloseEditor()
        {
            var editor = _currentCell.Renderer.Control;
            _currentCell.Renderer.Control = null;
            _currentCell.IsEditing = false;
            if (editor != null)
            {
                Controls.Remove(editor);
                editor.Dispose();
            }
        }

        /// <summary>Escape cancels the edit of the current cell and its record; Enter closes the editor.</summary>
        public void OnCurrentCellKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                var row = _currentCell.RowIndex >= 0 && _currentCell.RowIndex < Rows.Count ? Rows[_currentCell.RowIndex] : null;
                CloseEditor();
                if (row != null && row.Table.CurrentRecord != null) row.Table.CurrentRecord.CancelEdit();
                Invalidate();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                CloseEditor();
            }
        }
    }
}
