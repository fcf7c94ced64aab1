// Stand-in for the Syncfusion grouping grid's table descriptors (Syncfusion.Windows.Forms.Grid.Grouping):
// the columns a table shows (one per property of its items), which of them are visible and in what order,
// the relations to child lists, the record filters and the group options. Written from the LCD display
// grid's calls only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Collections;
using Syncfusion.Grouping;

namespace Syncfusion.Collections
{
    public delegate void ListPropertyChangedEventHandler(object sender, ListPropertyChangedEventArgs e);
}

namespace Syncfusion.Windows.Forms.Grid.Grouping
{
    public enum GridListChangedInsertRemoveBehavior { InvalidateAll, ScrollWithImmediateUpdate }
    public enum GridColumnsMaxLengthStrategy { FirstNRecords, AllRecords }

    /// <summary>A column: the property of the items it shows (MappingName) and its width.</summary>
    public class GridColumnDescriptor
    {
        /// <summary>Width of a column that was never sized: 100 pixels (no caller gives one).</summary>
        public const int DefaultWidth = 100;

        public GridColumnDescriptor(string name, string mappingName, string headerText)
        {
            Name = name;
            MappingName = mappingName;
            HeaderText = headerText;
            Width = DefaultWidth;
        }

        public string Name { get; set; }
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public int Width { get; set; }
        public bool AllowFilter { get; set; }
        public bool AllowDropDownCell { get; set; }

        /// <summary>Name of the parent table's column whose width this column follows, or empty.</summary>
        public string TrackWidthOfParentColumn { get; set; }

        internal object GetValue(object item) { return ReadProperty(item, MappingName); }

        internal bool SetValue(object item, object value)
        {
            var property = Find(item, MappingName);
            if (property == null || property.IsReadOnly) return false;
            if (value != null && !property.PropertyType.IsInstanceOfType(value))
            {
                value = property.Converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
            }
            property.SetValue(item, value);
            return true;
        }

        /// <summary>The text a cell shows for the item: the property's value through its converter.</summary>
        internal string GetText(object item)
        {
            var property = Find(item, MappingName);
            if (property == null) return string.Empty;
            var value = property.GetValue(item);
            if (value == null) return string.Empty;
            var converter = property.Converter;
            return converter != null && converter.CanConvertTo(typeof(string)) ? converter.ConvertToString(value) : value.ToString();
        }

        /// <summary>The descriptors of the item itself, so that a type description provider's properties count.</summary>
        internal static PropertyDescriptor Find(object item, string name)
        {
            return item == null || string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(item).Find(name, false);
        }

        internal static object ReadProperty(object item, string name)
        {
            var property = Find(item, name);
            return property == null ? null : property.GetValue(item);
        }
    }

    public class GridColumnDescriptorCollection : IEnumerable<GridColumnDescriptor>
    {
        private readonly List<GridColumnDescriptor> _items = new List<GridColumnDescriptor>();
        public event ListPropertyChangedEventHandler Changed;

        public int Count { get { return _items.Count; } }

        /// <summary>The column of that name, or null.</summary>
        public GridColumnDescriptor this[string name] { get { return _items.FirstOrDefault(c => c.Name == name); } }

        public bool Contains(string name) { return this[name] != null; }

        internal void Reset(IEnumerable<GridColumnDescriptor> columns)
        {
            _items.Clear();
            _items.AddRange(columns);
            if (Changed != null) Changed(this, new ListPropertyChangedEventArgs(ListPropertyChangedType.Refresh, -1, null));
        }

        public IEnumerator<GridColumnDescriptor> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GridVisibleColumnDescriptor
    {
        public GridVisibleColumnDescriptor(string name) { Name = name; }
        public string Name { get; private set; }
        public string GetName() { return Name; }
    }

    /// <summary>The visible columns, in the order they are shown.</summary>
    public class GridVisibleColumnDescriptorCollection : IEnumerable<GridVisibleColumnDescriptor>
    {
        private readonly List<GridVisibleColumnDescriptor> _items = new List<GridVisibleColumnDescriptor>();
        public event ListPropertyChangedEventHandler Changed;

        public int Count { get { return _items.Count; } }
        public GridVisibleColumnDescriptor this[int index] { get { return _items[index]; } }

        public bool Contains(string name) { return IndexOf(name) >= 0; }
        public int IndexOf(string name) { return _items.FindIndex(c => c.Name == name); }
        public int IndexOf(GridVisibleColumnDescriptor column) { return _items.IndexOf(column); }

        public int Add(string name)
        {
            _items.Add(new GridVisibleColumnDescriptor(name));
            OnChanged(ListPropertyChangedType.Add, _items.Count - 1);
            return _items.Count - 1;
        }

        public void Remove(string name)
        {
            int index = IndexOf(name);
            if (index < 0) return;
            var item = _items[index];
            _items.RemoveAt(index);
            OnChanged(ListPropertyChangedType.Remove, index, item);
        }

        public void Move(int from, int to)
        {
            var item = _items[from];
            _items.RemoveAt(from);
            _items.Insert(to, item);
            OnChanged(ListPropertyChangedType.Move, to, item);
        }

        internal void Reset(IEnumerable<string> names)
        {
            _items.Clear();
            _items.AddRange(names.Select(n => new GridVisibleColumnDescriptor(n)));
            OnChanged(ListPropertyChangedType.Refresh, -1);
        }

        private void OnChanged(ListPropertyChangedType action, int index, object item = null)
        {
            if (Changed != null) Changed(this, new ListPropertyChangedEventArgs(action, index, item ?? (index >= 0 ? _items[index] : null)));
        }

        public IEnumerator<GridVisibleColumnDescriptor> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>
    /// A relation to child lists: the property of each item that gives its children (MappingName). A uniform
    /// child list has children of the parent's shape, shown with the parent's columns.
    /// </summary>
    public class GridRelationDescriptor
    {
        private GridTableDescriptor _childTableDescriptor;

        public string Name { get; set; }
        public string MappingName { get; set; }
        public RelationKind RelationKind { get; set; }

        internal GridTableDescriptor Owner { get; set; }

        public GridTableDescriptor ChildTableDescriptor
        {
            get
            {
                if (_childTableDescriptor == null)
                {
                    _childTableDescriptor = new GridTableDescriptor { Name = Name, UniformFrom = this };
                    if (Owner != null)
                    {
                        _childTableDescriptor.SetColumns(Owner.Columns.Select(c => new GridColumnDescriptor(c.Name, c.MappingName, c.HeaderText) { Width = c.Width }));
                    }
                }
                return _childTableDescriptor;
            }
        }
    }

    public class GridRelationDescriptorCollection : IEnumerable<GridRelationDescriptor>
    {
        private readonly List<GridRelationDescriptor> _items = new List<GridRelationDescriptor>();
        internal GridTableDescriptor Owner { get; private set; }

        public int Count { get { return _items.Count; } }
        public GridRelationDescriptor this[int index] { get { return _items[index]; } }

        public void Add(GridRelationDescriptor relation)
        {
            relation.Owner = Owner;
            _items.Add(relation);
        }

        internal void SetOwner(GridTableDescriptor owner)
        {
            Owner = owner;
            foreach (var relation in _items) relation.Owner = owner;
        }

        public IEnumerator<GridRelationDescriptor> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Keeps the records whose column text contains the filter text (case ignored).</summary>
    public class RecordFilterDescriptor
    {
        public RecordFilterDescriptor(string mappingName, string text)
        {
            MappingName = mappingName;
            Text = text;
        }

        public string MappingName { get; private set; }
        public string Text { get; private set; }

        internal bool Matches(object item)
        {
            if (string.IsNullOrEmpty(Text)) return true;
            var text = new GridColumnDescriptor(MappingName, MappingName, MappingName).GetText(item);
            return text.IndexOf(Text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }

    public class RecordFilterDescriptorCollection : List<RecordFilterDescriptor>
    {
        internal event EventHandler FiltersChanged;

        /// <summary>Puts the filter of a column in place of its earlier one; an empty text removes it.</summary>
        public void SetFilter(string mappingName, string text)
        {
            RemoveAll(f => f.MappingName == mappingName);
            if (!string.IsNullOrEmpty(text)) Add(new RecordFilterDescriptor(mappingName, text));
            if (FiltersChanged != null) FiltersChanged(this, EventArgs.Empty);
        }

        internal bool Matches(object item) { return this.All(f => f.Matches(item)); }
    }

    public class GridGroupOptions
    {
        public GridGroupOptions() { ShowColumnHeaders = true; }
        public bool ShowAddNewRecordBeforeDetails { get; set; }
        public bool ShowAddNewRecordAfterDetails { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowFilterBar { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public string CaptionText { get; set; }
    }

    public class GridTableOptions
    {
        public SelectionMode ListBoxSelectionMode { get; set; }
        public GridColumnsMaxLengthStrategy ColumnsMaxLengthStrategy { get; set; }
    }

    /// <summary>The shape of a table: its columns, visible columns, relations, filters and options.</summary>
    public class GridTableDescriptor
    {
        private readonly GridColumnDescriptorCollection _columns = new GridColumnDescriptorCollection();
        private readonly GridVisibleColumnDescriptorCollection _visibleColumns = new GridVisibleColumnDescriptorCollection();
        private readonly RecordFilterDescriptorCollection _recordFilters = new RecordFilterDescriptorCollection();
        private readonly GridGroupOptions _topLevelGroupOptions = new GridGroupOptions();
        private GridRelationDescriptorCollection _relations = new GridRelationDescriptorCollection();

        public GridTableDescriptor()
        {
            _relations.SetOwner(this);
        }

        public string Name { get; set; }
        public bool AllowRemove { get; set; }
        public GridColumnDescriptorCollection Columns { get { return _columns; } }
        public GridVisibleColumnDescriptorCollection VisibleColumns { get { return _visibleColumns; } }
        public RecordFilterDescriptorCollection RecordFilters { get { return _recordFilters; } }
        public GridGroupOptions TopLevelGroupOptions { get { return _topLevelGroupOptions; } }

        public GridRelationDescriptorCollection Relations
        {
            get { return _relations; }
            set
            {
                _relations = value ?? new GridRelationDescriptorCollection();
                _relations.SetOwner(this);
            }
        }

        /// <summary>The relation this descriptor is the child level of, when it is a uniform child list.</summary>
        internal GridRelationDescriptor UniformFrom { get; set; }

        /// <summary>Columns, every one visible, in the given order.</summary>
        internal void SetColumns(IEnumerable<GridColumnDescriptor> columns)
        {
            var list = columns.ToList();
            _columns.Reset(list);
            _visibleColumns.Reset(list.Select(c => c.Name));
        }

        /// <summary>
        /// Columns from the properties of the items of a list: those of the first item when there is one (so
        /// that a type description provider of the item counts), else those of the item type. Lists are left
        /// out: they are relations.
        /// </summary>
        internal void BuildColumns(IList list)
        {
            PropertyDescriptorCollection properties;
            if (list is ITypedList)
            {
                properties = ((ITypedList)list).GetItemProperties(null);
            }
            else if (list != null && list.Count > 0 && list[0] != null)
            {
                properties = TypeDescriptor.GetProperties(list[0]);
            }
            else
            {
                properties = ListBindingHelper.GetListItemProperties(list);
            }
            var columns = properties.Cast<PropertyDescriptor>()
                .Where(p => p.IsBrowsable && (p.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(p.PropertyType)))
                .Select(p => new GridColumnDescriptor(p.Name, p.Name, p.DisplayName));
            SetColumns(columns);
        }

        /// <summary>A level of a uniform child list that has data nests like its parent level, once.</summary>
        internal void AddUniformRelationOnce()
        {
            if (UniformFrom != null && _relations.Count == 0)
            {
                _relations.Add(new GridRelationDescriptor { Name = UniformFrom.Name, MappingName = UniformFrom.MappingName, RelationKind = UniformFrom.RelationKind });
            }
        }
    }
}
