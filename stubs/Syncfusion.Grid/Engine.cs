// Stand-in for the Syncfusion grouping engine (Syncfusion.Grouping): the tables, records and nested tables
// that a grouping grid builds over its data source. Records are kept per data item, so a record keeps its
// selection and expanded state while the list changes; nested tables list the children that a relation's
// property gives for each record. Written from the LCD display grid's calls only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Windows.Forms.Grid.Grouping;

namespace Syncfusion.Grouping
{
    public enum EngineCounters { All, YAmount, FilteredRecords }
    public enum RelationKind { UniformChildList, ListItemReference, RelatedMasterDetails }
    public enum DisplayElementKind { None, Record, AddNewRecord, ColumnHeader, FilterBar, NestedTable, Caption }

    /// <summary>A row or a table of the engine.</summary>
    public abstract class Element
    {
        public virtual DisplayElementKind Kind { get { return DisplayElementKind.None; } }

        /// <summary>The table the element belongs to.</summary>
        public virtual Table ParentTable { get; internal set; }

        /// <summary>The data item behind the element, or null.</summary>
        public virtual object GetData() { return null; }

        /// <summary>The record the element is or belongs to, or null.</summary>
        public virtual Record GetRecord() { return null; }

        /// <summary>True when the element is shown: its record passes the filters and every parent is expanded.</summary>
        public virtual bool GetVisibleInHierarchy() { return true; }

        public bool IsColumnHeader() { return Kind == DisplayElementKind.ColumnHeader; }
    }

    /// <summary>The column header row or the filter bar row of a table.</summary>
    public sealed class HeaderElement : Element
    {
        private readonly DisplayElementKind _kind;

        internal HeaderElement(Table table, DisplayElementKind kind)
        {
            ParentTable = table;
            _kind = kind;
        }

        public override DisplayElementKind Kind { get { return _kind; } }
    }

    public class RecordEventArgs : EventArgs
    {
        public RecordEventArgs(Record record) { Record = record; }
        public Record Record { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>The records of a table, in the order of the data source.</summary>
    public class RecordsInTable : List<Record>
    {
        internal RecordsInTable(IEnumerable<Record> records) : base(records) { }
    }

    public class SelectedRecord
    {
        internal SelectedRecord(Record record) { Record = record; }
        public Record Record { get; private set; }
    }

    /// <summary>The selected records of a table.</summary>
    public class SelectedRecordsCollection : IEnumerable<SelectedRecord>
    {
        private readonly List<SelectedRecord> _items = new List<SelectedRecord>();
        internal event EventHandler Changed;

        public int Count { get { return _items.Count; } }

        public void Clear()
        {
            _items.Clear();
            OnChanged();
        }

        public void AddRange(IEnumerable<Record> records)
        {
            foreach (var record in records) AddCore(record);
            OnChanged();
        }

        internal bool Contains(Record record) { return _items.Any(s => s.Record == record); }

        internal void Add(Record record)
        {
            AddCore(record);
            OnChanged();
        }

        internal void Remove(Record record)
        {
            _items.RemoveAll(s => s.Record == record);
            OnChanged();
        }

        private void AddCore(Record record)
        {
            if (record != null && !Contains(record)) _items.Add(new SelectedRecord(record));
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public IEnumerator<SelectedRecord> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A row of data. Editing keeps the values the row had, so CancelEdit can put them back.
    /// </summary>
    public class Record : Element
    {
        private readonly object _data;
        private readonly List<NestedTable> _nestedTables = new List<NestedTable>();
        private Dictionary<GridColumnDescriptor, object> _original;
        private bool _isExpanded;

        internal Record(Table table, object data)
        {
            ParentTable = table;
            _data = data;
        }

        public override DisplayElementKind Kind { get { return DisplayElementKind.Record; } }
        public override object GetData() { return _data; }
        public override Record GetRecord() { return this; }
        public Element GetRecordDisplayElement() { return this; }

        public bool IsDisposed { get; internal set; }
        public bool IsEditing { get { return _original != null; } }

        /// <summary>Nested record of this record, if any: the parent's record.</summary>
        internal Record ParentRecord { get; set; }

        /// <summary>One nested table a relation of the table's descriptor.</summary>
        public List<NestedTable> NestedTables
        {
            get
            {
                var relations = ParentTable.TableDescriptor.Relations;
                if (_nestedTables.Count != relations.Count)
                {
                    _nestedTables.Clear();
                    for (int i = 0; i < relations.Count; i++)
                    {
                        _nestedTables.Add(new NestedTable(this, relations[i], ParentTable.GetRelatedTable(i)));
                    }
                }
                return _nestedTables;
            }
        }

        /// <summary>Expanding or collapsing asks the grid first (RecordExpanding, RecordCollapsing).</summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                var args = new RecordEventArgs(this);
                var grid = ParentTable.Grid;
                if (grid != null)
                {
                    if (value) grid.RaiseRecordExpanding(args); else grid.RaiseRecordCollapsing(args);
                }
                if (args.Cancel) return;
                _isExpanded = value;
                if (grid != null) grid.Refresh();
            }
        }

        public override bool GetVisibleInHierarchy()
        {
            if (IsDisposed) return false;
            for (var parent = ParentRecord; parent != null; parent = parent.ParentRecord)
            {
                if (!parent.IsExpanded) return false;
            }
            return true;
        }

        public bool IsSelected() { return ParentTable.SelectedRecords.Contains(this); }

        public void SetSelected(bool selected)
        {
            if (selected) ParentTable.SelectedRecords.Add(this); else ParentTable.SelectedRecords.Remove(this);
        }

        internal void BeginEdit()
        {
            if (_original != null) return;
            _original = ParentTable.TableDescriptor.Columns.ToDictionary(c => c, c => c.GetValue(_data));
        }

        /// <summary>Keeps the values written since the edit began.</summary>
        public void EndEdit()
        {
            _original = null;
        }

        /// <summary>Writes back the values the record had when the edit began.</summary>
        public void CancelEdit()
        {
            if (_original == null) return;
            foreach (var pair in _original)
            {
                var current = pair.Key.GetValue(_data);
                if (!Equals(current, pair.Value)) pair.Key.SetValue(_data, pair.Value);
            }
            _original = null;
        }
    }

    /// <summary>The child rows that one relation gives for one record.</summary>
    public class NestedTable : Element
    {
        private readonly Record _parentRecord;
        private readonly GridRelationDescriptor _relation;
        private readonly Dictionary<object, Record> _records = new Dictionary<object, Record>();

        internal NestedTable(Record parentRecord, GridRelationDescriptor relation, Table childTable)
        {
            _parentRecord = parentRecord;
            _relation = relation;
            ParentTable = childTable;
        }

        public override DisplayElementKind Kind { get { return DisplayElementKind.NestedTable; } }
        public Record ParentRecord { get { return _parentRecord; } }

        /// <summary>The records of the child list, which the relation's property gives for the parent item.</summary>
        public RecordsInTable Records
        {
            get
            {
                var list = GridColumnDescriptor.ReadProperty(_parentRecord.GetData(), _relation.MappingName) as IEnumerable;
                var records = Table.Sync(list, _records, ParentTable, _parentRecord);
                return new RecordsInTable(records);
            }
        }
    }

    /// <summary>
    /// A table of the engine: the top table over the data source, or the related table of a relation, which
    /// holds the records of every nested table of that relation.
    /// </summary>
    public class Table : Element
    {
        private readonly Dictionary<object, Record> _records = new Dictionary<object, Record>();
        private readonly SelectedRecordsCollection _selectedRecords = new SelectedRecordsCollection();
        private readonly List<Table> _relatedTables = new List<Table>();
        private readonly Table _parent;
        private readonly int _relationIndex;

        internal Table(GridGroupingControl grid, GridTableDescriptor descriptor, Table parent, int relationIndex)
        {
            Grid = grid;
            TableDescriptor = descriptor;
            _parent = parent;
            _relationIndex = relationIndex;
            _selectedRecords.Changed += (s, e) => { if (Grid != null) Grid.Refresh(); };
        }

        internal GridGroupingControl Grid { get; private set; }
        public GridTableDescriptor TableDescriptor { get; private set; }
        public override Table ParentTable { get { return _parent ?? this; } }
        public Record CurrentRecord { get; internal set; }
        public SelectedRecordsCollection SelectedRecords { get { return _selectedRecords; } }

        /// <summary>One related table a relation of the descriptor.</summary>
        public List<Table> RelatedTables
        {
            get
            {
                GetRelatedTable(TableDescriptor.Relations.Count - 1);
                return _relatedTables;
            }
        }

        internal Table GetRelatedTable(int index)
        {
            var relations = TableDescriptor.Relations;
            if (_relatedTables.Count != relations.Count)
            {
                _relatedTables.Clear();
                for (int i = 0; i < relations.Count; i++)
                {
                    _relatedTables.Add(new GridTable(Grid, relations[i].ChildTableDescriptor, this, i));
                }
            }
            return index >= 0 && index < _relatedTables.Count ? _relatedTables[index] : null;
        }

        /// <summary>Every record, filters not applied.</summary>
        public RecordsInTable UnsortedRecords { get { return new RecordsInTable(AllRecords()); } }

        /// <summary>The records that pass the descriptor's record filters.</summary>
        public RecordsInTable Records
        {
            get { return new RecordsInTable(AllRecords().Where(r => TableDescriptor.RecordFilters.Matches(r.GetData()))); }
        }

        private IEnumerable<Record> AllRecords()
        {
            if (_parent == null)
            {
                return Sync(Grid == null ? null : Grid.DataSource as IEnumerable, _records, this, null);
            }
            // A related table gathers the nested tables of its relation under every parent record.
            return _parent.Records.SelectMany(r => r.NestedTables[_relationIndex].Records).ToList();
        }

        /// <summary>Cancels the edit of the current record.</summary>
        public void CancelEdit()
        {
            if (CurrentRecord != null) CurrentRecord.CancelEdit();
        }

        /// <summary>
        /// Records for the items of a list, the same record again for an item already seen; records of items
        /// that are gone are disposed and unselected.
        /// </summary>
        internal static List<Record> Sync(IEnumerable items, Dictionary<object, Record> cache, Table table, Record parentRecord)
        {
            var result = new List<Record>();
            var seen = new HashSet<object>();
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item == null || !seen.Add(item)) continue;
                    Record record;
                    if (!cache.TryGetValue(item, out record))
                    {
                        record = new Record(table, item) { ParentRecord = parentRecord };
                        cache[item] = record;
                    }
                    result.Add(record);
                }
            }
            foreach (var gone in cache.Keys.Where(k => !seen.Contains(k)).ToList())
            {
                var record = cache[gone];
                record.IsDisposed = true;
                if (table.SelectedRecords.Contains(record)) table.SelectedRecords.Remove(record);
                if (table.CurrentRecord == record) table.CurrentRecord = null;
                cache.Remove(gone);
            }
            // A level that has data gets the same relation again (a uniform child list nests like its parent).
            if (result.Count > 0) table.TableDescriptor.AddUniformRelationOnce();
            return result;
        }
    }
}
