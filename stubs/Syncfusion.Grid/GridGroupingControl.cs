// Stand-in for the Syncfusion grouping grid control (Syncfusion.Windows.Forms.Grid.Grouping.GridGroupingControl)
// and its table model. It shows the records of its data source with one column a visible column, a row
// header, a filter bar and the nested records of expanded rows; it raises the style and current-cell events
// that its user styles and edits through. Written from the LCD display grid's calls only.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Grouping;
using Syncfusion.Windows.Forms.Grid;

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    /// <summary>A table of the grid (the top table or a related table).</summary>
    public class GridTable : Table
    {
        internal GridTable(GridGroupingControl grid, GridTableDescriptor descriptor, Table parent, int relationIndex)
            : base(grid, descriptor, parent, relationIndex)
        {
        }
    }

    public class GridEngine
    {
        private readonly GridGroupingControl _grid;
        internal GridEngine(GridGroupingControl grid) { _grid = grid; }
        public GridTable Table { get { return _grid.Table; } }
    }

    public class GridModelOptions
    {
        public int MinResizeColSize { get; set; }
        public GridResizeCellsBehavior ResizeRowsBehavior { get; set; }
        public MouseButtons SelectCellsMouseButtonsMask { get; set; }
    }

    public class GridModelProperties
    {
        public bool Buttons3D { get; set; }
    }

    public class GridModelRowColOperations
    {
        /// <summary>Width of a column that no other size is given for: 65 pixels (the caller gives none).</summary>
        public int DefaultSize { get { return 65; } }
    }

    /// <summary>
    /// Widths of the columns of the table view: 0 is the row header, 1 and up the visible columns in order.
    /// </summary>
    public class GridColWidths
    {
        private readonly GridGroupingControl _grid;
        internal GridColWidths(GridGroupingControl grid) { _grid = grid; }

        public int this[int col]
        {
            get
            {
                if (col == 0) return GridTableControl.RowHeaderWidth;
                var column = _grid.TableControl.ColumnAt(col);
                return column == null ? 0 : column.Width;
            }
            set
            {
                var column = _grid.TableControl.ColumnAt(col);
                if (column != null) column.Width = Math.Max(value, _grid.TableModel.Options.MinResizeColSize);
            }
        }

        /// <summary>Sizes each visible column to its widest text among the header and the rows of the range.</summary>
        public void ResizeToFit(GridRangeInfo range)
        {
            var control = _grid.TableControl;
            var font = control.Font;
            int count = _grid.TableDescriptor.VisibleColumns.Count;
            for (int col = 1; col <= count; col++)
            {
                var column = control.ColumnAt(col);
                if (column == null) continue;
                int width = TextRenderer.MeasureText(column.HeaderText ?? column.Name, font).Width;
                for (int row = Math.Max(0, range.Top); row <= range.Bottom && row < control.RowCount; row++)
                {
                    var style = control.GetTableViewStyleInfo(row, col);
                    if (style != null) width = Math.Max(width, TextRenderer.MeasureText(style.Text ?? string.Empty, font).Width);
                }
                this[col] = width + 8;
            }
        }
    }

    public class GridTableModel
    {
        private readonly GridModelOptions _options = new GridModelOptions();
        private readonly GridModelProperties _properties = new GridModelProperties();
        private readonly GridModelRowColOperations _cols = new GridModelRowColOperations();
        private readonly GridColWidths _colWidths;

        internal GridTableModel(GridGroupingControl grid) { _colWidths = new GridColWidths(grid); }

        public GridModelOptions Options { get { return _options; } }
        public GridModelProperties Properties { get { return _properties; } }
        public GridModelRowColOperations Cols { get { return _cols; } }
        public GridColWidths ColWidths { get { return _colWidths; } }
    }

    /// <summary>
    /// The grid: a data source, the descriptor of its table, the engine's tables and the table control that
    /// shows them.
    /// </summary>
    public class GridGroupingControl : Control, ISupportInitialize
    {
        private readonly GridTableDescriptor _tableDescriptor = new GridTableDescriptor();
        private readonly GridTable _table;
        private readonly GridEngine _engine;
        private readonly GridTableControl _tableControl;
        private readonly GridTableModel _tableModel;
        private readonly GridTableOptions _tableOptions = new GridTableOptions();
        private readonly GridAppearance _appearance = new GridAppearance();
        private readonly GridGroupOptions _childGroupOptions = new GridGroupOptions();
        private readonly GridGroupOptions _nestedTableGroupOptions = new GridGroupOptions();
        private object _dataSource;
        private int _updateCount;

        public GridGroupingControl()
        {
            _table = new GridTable(this, _tableDescriptor, null, 0);
            _engine = new GridEngine(this);
            _tableModel = new GridTableModel(this);
            _tableControl = new GridTableControl(this) { Dock = DockStyle.Fill };
            _tableDescriptor.RecordFilters.FiltersChanged += (s, e) => Refresh();
            Controls.Add(_tableControl);
        }

        public event EventHandler<GridTableCellStyleInfoEventArgs> QueryCellStyleInfo;
        public event EventHandler<GridTableControlCancelEventArgs> TableControlCurrentCellStartEditing;
        public event EventHandler<GridTableControlEventArgs> TableControlCurrentCellChanged;
        public event EventHandler<GridTableControlEventArgs> TableControlCurrentCellActivated;
        public event EventHandler<GridTableControlDrawCellEventArgs> TableControlCellDrawn;
        public event EventHandler<GridTableControlCurrentCellErrorMessageEventArgs> TableControlCurrentCellErrorMessage;
        public event EventHandler<GridTableControlMouseEventArgs> TableControlMouseDown;
        public event EventHandler<RecordEventArgs> RecordExpanding;
        public event EventHandler<RecordEventArgs> RecordCollapsing;

        public GridTableDescriptor TableDescriptor { get { return _tableDescriptor; } }
        public GridTable Table { get { return _table; } }
        public GridEngine Engine { get { return _engine; } }
        public GridTableControl TableControl { get { return _tableControl; } }
        public GridTableModel TableModel { get { return _tableModel; } }
        public GridTableOptions TableOptions { get { return _tableOptions; } }
        public GridAppearance Appearance { get { return _appearance; } }
        public GridGroupOptions TopLevelGroupOptions { get { return _tableDescriptor.TopLevelGroupOptions; } }
        public GridGroupOptions ChildGroupOptions { get { return _childGroupOptions; } }
        public GridGroupOptions NestedTableGroupOptions { get { return _nestedTableGroupOptions; } }

        public GridDelayUpdateBehavior DelayUpdateBehavior { get; set; }
        public EngineCounters CounterLogic { get; set; }
        public GridVisualStyles GridVisualStyles { get; set; }
        public GridListChangedInsertRemoveBehavior InsertRemoveBehavior { get; set; }
        public GridListChangedInsertRemoveBehavior InsertRemoveBehaviorWithEndEdit { get; set; }
        public bool Office2007ScrollBars { get; set; }
        public string VersionInfo { get; set; }
        public bool FilterRuntimeProperties { get; set; }

        /// <summary>The list shown; its columns come from its items' properties.</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                var oldList = _dataSource as IBindingList;
                if (oldList != null) oldList.ListChanged -= DataSource_ListChanged;
                _dataSource = value;
                var newList = _dataSource as IBindingList;
                if (newList != null) newList.ListChanged += DataSource_ListChanged;
                if (_dataSource != null) _tableDescriptor.BuildColumns(_dataSource as IList);
                Refresh();
            }
        }

        /// <summary>Builds the columns again from the data source.</summary>
        public void Reinitialize()
        {
            _tableDescriptor.BuildColumns(_dataSource as IList);
            Refresh();
        }

        public void BeginUpdate() { _updateCount++; }

        public void EndUpdate(bool refresh)
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0 && refresh) Refresh();
        }

        public override void Refresh()
        {
            if (_updateCount > 0) return;
            _tableControl.Invalidate();
            base.Refresh();
        }

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(true); }

        private void DataSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (InvokeRequired) { BeginInvoke(new MethodInvoker(Refresh)); } else { Refresh(); }
        }

        internal void RaiseQueryCellStyleInfo(GridTableCellStyleInfoEventArgs e) { if (QueryCellStyleInfo != null) QueryCellStyleInfo(this, e); }
        internal void RaiseStartEditing(GridTableControlCancelEventArgs e) { if (TableControlCurrentCellStartEditing != null) TableControlCurrentCellStartEditing(this, e); }
        internal void RaiseCurrentCellChanged(GridTableControlEventArgs e) { if (TableControlCurrentCellChanged != null) TableControlCurrentCellChanged(this, e); }
        internal void RaiseCurrentCellActivated(GridTableControlEventArgs e) { if (TableControlCurrentCellActivated != null) TableControlCurrentCellActivated(this, e); }
        internal void RaiseCellDrawn(GridTableControlDrawCellEventArgs e) { if (TableControlCellDrawn != null) TableControlCellDrawn(this, e); }
        internal void RaiseErrorMessage(GridTableControlCurrentCellErrorMessageEventArgs e) { if (TableControlCurrentCellErrorMessage != null) TableControlCurrentCellErrorMessage(this, e); }
        internal void RaiseMouseDown(GridTableControlMouseEventArgs e) { if (TableControlMouseDown != null) TableControlMouseDown(this, e); }
        internal void RaiseRecordExpanding(RecordEventArgs e) { if (RecordExpanding != null) RecordExpanding(this, e); }
        internal void RaiseRecordCollapsing(RecordEventArgs e) { if (RecordCollapsing != null) RecordCollapsing(this, e); }
    }
}
